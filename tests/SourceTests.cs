/*
 * Drives MovieTypeSelectDialog's backup choice. With subfolders under DirPathBackup, the dialog
 * lists them, and the picked one comes back as SelectBackupPath with MovieType.Backup. With an
 * empty root, it shows a message and stays open.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SportsDriveRecorder.Dialogs;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class SourceTests
    {
        [Fact]
        public void BackupButtonReturnsTheChosenBackupFolder()
        {
            string root = Ui.NewFolder();
            Directory.CreateDirectory(Path.Combine(root, "20261202"));
            // The folders are created out of order, and the list still shows them ascending.
            Directory.CreateDirectory(Path.Combine(root, "20261201"));
            string[] listed = null;
            int selected = -1;
            using (MovieTypeSelectDialog dialog = new MovieTypeSelectDialog())
            {
                dialog.DirPathBackup = root;
                // ShowDialog blocks, so Ui.Run's timer answers the forms from inside its modal
                // loop. The first form gets btnBackup clicked, and the next one, the folder list,
                // is handled by the lambda below.
                Ui.Run(() => Assert.Equal(DialogResult.OK, dialog.ShowDialog()),
                    Ui.Click("btnBackup"),
                    form =>
                    {
                        ListBox list = Ui.Controls(form).OfType<ListBox>().Single();
                        listed = list.Items.Cast<string>().ToArray();
                        selected = list.SelectedIndex;
                        // Index 1 is 20261202, which becomes the returned path.
                        list.SelectedIndex = 1;
                        Ui.Click("btnOk")(form);
                    });
                Assert.Equal(new[] { "20261201", "20261202" }, listed);
                // The first entry is preselected before the user chooses.
                Assert.Equal(0, selected);
                Assert.Equal(MovieTypeSelectDialog.MovieType.Backup, dialog.SelectMovieType);
                Assert.Equal(Path.Combine(root, "20261202"), dialog.SelectBackupPath);
            }
        }

        [Fact]
        public void EmptyBackupRootIsRefused()
        {
            using (MovieTypeSelectDialog dialog = new MovieTypeSelectDialog())
            {
                dialog.DirPathBackup = Ui.NewFolder();
                dialog.Show();
                // An empty root produces the one message saying the backup folder does not exist,
                // and DialogResult stays None.
                Assert.Equal(new[] { "バックアップフォルダが存在しません。" }, Ui.Run(() => Ui.Handle(dialog, "btnBackup_Click"), Ui.Click("OK")));
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            }
        }
    }
}
