/*
 * Checks how ExportPictureDialog narrows its options in the two display modes. A Normal-mode
 * dialog built with true is the baseline: all its checkboxes are locked off. An AllInOne dialog
 * built with false is then compared against it, by height and by which checkboxes are visible.
 * Only the date option works there.
 */
using System.Linq;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class ExportTests
    {
        [Fact]
        public void AllInOneOffersOnlyTheDateAndCutVideoNothing()
        {
            int fullHeight;
            // Here every checkbox is disabled, and each property still reads false even though it
            // was just set to true.
            using (ExportPictureDialog dialog = new ExportPictureDialog(CommonConst.DispMode.Normal, true))
            {
                dialog.ChkDatetime = true;
                dialog.ChkSpeed = true;
                dialog.ChkAcceleration = true;
                dialog.ChkPoint = true;
                Assert.False(dialog.ChkDatetime || dialog.ChkSpeed || dialog.ChkAcceleration || dialog.ChkPoint);
                Assert.All(Ui.Controls(dialog).OfType<CheckBox>(), c => Assert.False(c.Enabled));
                // This height includes lblCutVideo, as the second dialog's height comparison
                // shows.
                fullHeight = dialog.Height;
            }

            using (ExportPictureDialog dialog = new ExportPictureDialog(CommonConst.DispMode.AllInOne, false))
            {
                // Without the cut-video warning the dialog is that much shorter.
                Assert.Equal(fullHeight - Ui.Field<Label>(dialog, "lblCutVideo").Height, dialog.Height);
                Assert.Equal("映像に日時を埋め込む場合はチェックしてください。", Ui.Field<Label>(dialog, "label1").Text);
                // Show is needed before the Visible check, because a WinForms control reports
                // Visible as false while its form is not shown.
                dialog.Show();
                Assert.Equal(new[] { "chkDatetime" }, Ui.Controls(dialog).OfType<CheckBox>().Where(c => c.Visible).Select(c => c.Name));
                dialog.ChkDatetime = true;
                Assert.True(dialog.ChkDatetime);
            }
        }
    }
}
