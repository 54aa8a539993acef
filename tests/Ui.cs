using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// The forms share one display and Application.OpenForms, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SportsDriveRecorder.Tests
{
    /// <summary>
    /// Plays the user: answers the forms that open while an action runs, and reaches the forms'
    /// own private handlers and fields.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Runs the action; each form shown meanwhile, oldest first, gets the next step (a form
        /// beyond the steps is closed). Returns the message, or the title, of each form.
        /// </summary>
        public static List<string> Run(Action action, params Action<Form>[] steps)
        {
            List<string> shown = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !seen.Contains(f));
                    if (form == null)
                    {
                        return;
                    }
                    seen.Add(form);
                    FieldInfo message = form.GetType().GetField("msgbox_text", Private);
                    shown.Add(message != null ? (string)message.GetValue(form) : form.Text);
                    form.BeginInvoke(queue.Count > 0 ? queue.Dequeue() : f => f.Close(), form);
                };
                timer.Start();
                action();
            }
            return shown;
        }

        /// <summary>A step that clicks the button with this name or text.</summary>
        public static Action<Form> Click(string nameOrText)
        {
            return form => Controls(form).OfType<Button>().First(b => b.Name == nameOrText || b.Text == nameOrText).PerformClick();
        }

        /// <summary>A step that leaves the form to close by itself.</summary>
        public static readonly Action<Form> Leave = form => { };

        /// <summary>Calls a handler or method of the object, private ones included.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(Private)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        /// <summary>Calls an event handler (sender null, empty arguments).</summary>
        public static void Handle(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>A private field of the object, from its class or a base class.</summary>
        public static T Field<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Private | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(target);
                }
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Every control inside the parent.</summary>
        public static IEnumerable<Control> Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        /// <summary>A new empty folder of the test's own.</summary>
        public static string NewFolder(string parent = null)
        {
            string path = Path.Combine(parent ?? Path.GetTempPath(), "sdr-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Writes a card folder: RECORD.VREC with one line a trip, each chapter an .MP4 of 1 MiB
        /// and a small .DAT, and PROTECT.PRCT naming the event chapters.
        /// </summary>
        public static string Card(string dir, string[][] trips, params string[] events)
        {
            File.WriteAllLines(Path.Combine(dir, "RECORD.VREC"), trips.Select(trip => string.Join(",", trip)));
            foreach (string chapter in trips.SelectMany(trip => trip))
            {
                File.WriteAllBytes(Path.Combine(dir, chapter), new byte[1048576]);
                File.WriteAllBytes(Path.Combine(dir, Path.ChangeExtension(chapter, ".DAT")), new byte[1000]);
            }
            File.WriteAllLines(Path.Combine(dir, "PROTECT.PRCT"), events);
            return dir;
        }
    }
}
