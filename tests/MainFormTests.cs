using System.IO;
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
                Directory.Delete(CommonConst.DIR_PATH_BACKUP, true);
            }
            string backup = Directory.CreateDirectory(Path.Combine(CommonConst.DIR_PATH_BACKUP, "20261214")).FullName;
            Ui.Card(backup, new[] { new[] { "REC0001.MP4" } });

            using (frmMain main = new frmMain())
            {
                main.Show();
                Assert.False(main.MainMenuStrip.Items["mnuConfig"].Enabled);
                Ui.Run(() => main.MainMenuStrip.Items["mnuSelectMovie"].PerformClick(), Ui.Click("btnBackup"), Ui.Click("btnOk"));
                Assert.Equal("SportsDriveRecorder - " + Path.Combine(backup, "RECORD.VREC"), main.Text);
                Assert.True(main.MainMenuStrip.Items["mnuConfig"].Enabled);
            }
        }
    }
}
