/*
 * Drives frmMain through its menus with Ui.Run, which answers each form as it opens. One test
 * opens a backup folder through the movie-type dialog and the backup list. The other saves a
 * capture of the window as a JPEG through Mono's save picker.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void MenuOpensABackupFromTheBackupRoot()
        {
            // The backup root lies under the tests' own HOME (test.runsettings).
            if (Directory.Exists(CommonConst.DIR_PATH_BACKUP))
            {
                // Clearing the root leaves the folder made below as the only backup. The list
                // preselects its first entry, so btnOk picks that folder.
                Directory.Delete(CommonConst.DIR_PATH_BACKUP, true);
            }
            string backup = Directory.CreateDirectory(Path.Combine(CommonConst.DIR_PATH_BACKUP, "20261214")).FullName;
            // One trip of one chapter gives the folder a RECORD.VREC for the form to open.
            Ui.Card(backup, new[] { new[] { "REC0001.MP4" } });

            using (frmMain main = new frmMain())
            {
                main.Show();
                // The config menu stays disabled until a recording has been opened.
                Assert.False(main.MainMenuStrip.Items["mnuConfig"].Enabled);
                // The steps go to forms in the order they appear: btnBackup on the movie-type
                // dialog, then btnOk on the backup list.
                Ui.Run(() => main.MainMenuStrip.Items["mnuSelectMovie"].PerformClick(), Ui.Click("btnBackup"), Ui.Click("btnOk"));
                // The title becomes the program name followed by the full path of the opened
                // RECORD.VREC.
                Assert.Equal("SportsDriveRecorder - " + Path.Combine(backup, "RECORD.VREC"), main.Text);
                Assert.True(main.MainMenuStrip.Items["mnuConfig"].Enabled);
            }
        }

        [Fact]
        public void MenuCaptureSavesTheWindowAsAJpeg()
        {
            string path = Path.Combine(Ui.NewFolder(), "cap1.jpg");
            using (frmMain main = new frmMain())
            {
                main.Show();
                // The save picker is a form of Mono's: its file name box, then its Save button.
                Ui.Run(() => main.MainMenuStrip.Items["mnuCapture"].PerformClick(), Ui.Click("btnOk"), form =>
                {
                    Ui.Controls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    Ui.Click("Save")(form);
                });
            }
            // Every JPEG file starts with the start-of-image marker FF D8, so two bytes are enough
            // to tell the file was written as JPEG.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(path).Take(2));
        }
    }
}
