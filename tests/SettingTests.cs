/*
 * Writes a SETTING.INI, loads it into SettingInfo and shows it in ConfigSeparateDialog. The tests
 * check what the controls display, what btnOK_Click writes back, and what happens with
 * out-of-range values or a folder that cannot be written. They also check how Load treats
 * malformed lines, how SettingInfo equality behaves, and the end-point rule of checkRange.
 */
using System.IO;
using System.Windows.Forms;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class SettingTests
    {
        /// <summary>
        /// The file is loaded, and DefaultDirPath and SettingInfo are assigned, all before Show.
        /// Callers read the controls right after this returns, with no further call.
        /// </summary>
        private static ConfigSeparateDialog Open(string dir, params string[] lines)
        {
            string path = Path.Combine(dir, "SETTING.INI");
            File.WriteAllLines(path, lines);
            SettingInfo info = new SettingInfo();
            info.Load(path);
            ConfigSeparateDialog dialog = new ConfigSeparateDialog();
            dialog.DefaultDirPath = dir;
            dialog.SettingInfo = info;
            dialog.Show();
            return dialog;
        }

        [Fact]
        public void DialogShowsTheFileAndWritesWhatItShows()
        {
            string dir = Ui.NewFolder();
            using (ConfigSeparateDialog dialog = Open(dir, "GTRG_LEVEL=45", "GTRG_CROSS=20", "MOD_ANGLE_USE=0", "MOD_ANGLE=-10", "REC_SOUND=0", "BUZZ_ACTION=2"))
            {
                // The file holds 45 and the number box shows 0.45. The track bar reads 55 instead,
                // so it does not hold the level directly.
                Assert.Equal(0.45M, Ui.Field<NumericUpDown>(dialog, "nmrDtlSns").Value);
                Assert.Equal(55, Ui.Field<TrackBar>(dialog, "trcDtlSns").Value);
                Assert.Equal(0.20M, Ui.Field<NumericUpDown>(dialog, "nmrDtlCrs").Value);
                // MOD_ANGLE_USE=0 leaves the box unchecked, yet the angle box stays enabled and
                // still shows -10.
                Assert.False(Ui.Field<CheckBox>(dialog, "chkDtlAngle").Checked);
                NumericUpDown angle = Ui.Field<NumericUpDown>(dialog, "nmrDtlAngle");
                Assert.True(angle.Enabled);
                Assert.Equal(-10, angle.Value);
                Assert.Equal("しない", Ui.Field<ComboBox>(dialog, "cmbRec").Text);
                Assert.Equal("消音", Ui.Field<ComboBox>(dialog, "cmbBuzzerAction").Text);
                // BUZZ_OPERATION is absent from the file, yet the combo box still selects value 1.
                Assert.Equal(1, Ui.Field<ComboBox>(dialog, "cmbBuzzerOperation").SelectedValue);

                Ui.Handle(dialog, "btnDtlSnsHigh_Click");
                // The cross bar maps straight to the file: 35 here is written as GTRG_CROSS=35.
                Ui.Field<TrackBar>(dialog, "trcDtlCrs").Value = 35;
                // Saving shows a confirmation and then a completion message, and each is answered
                // with OK.
                Assert.Equal(new[] { "設定ファイルを書き込みます。よろしいですか？", "設定ファイルを書き込みました。" },
                    Ui.Run(() => Ui.Handle(dialog, "btnOK_Click"), Ui.Click("OK"), Ui.Click("OK")));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // The written file holds eleven keys in a fixed order. Keys missing from the
                // input, such as GTRG_TIME, PTRG_LEVEL and BUZZ_NOCARD, are written with the
                // values the dialog shows.
                Assert.Equal(new[] { "GTRG_LEVEL=45", "GTRG_TIME=10", "PTRG_LEVEL=20", "PTRG_TIME=4", "GTRG_CROSS=35", "MOD_ANGLE_USE=0",
                    "MOD_ANGLE=-10", "REC_SOUND=0", "BUZZ_ACTION=2", "BUZZ_OPERATION=1", "BUZZ_NOCARD=1" },
                    File.ReadAllLines(Path.Combine(dir, "SETTING.INI")));
            }

            // Out of range keeps the default; a folder that can't be written keeps the dialog open.
            using (ConfigSeparateDialog dialog = Open(dir, "GTRG_LEVEL=99"))
            {
                // GTRG_LEVEL=99 is out of range, so the box shows 0.50 rather than 0.99.
                Assert.Equal(0.50M, Ui.Field<NumericUpDown>(dialog, "nmrDtlSns").Value);
                dialog.DefaultDirPath = Path.Combine(dir, "missing");
                Assert.Equal(new[] { "設定ファイルを書き込みます。よろしいですか？", "設定ファイルを書き込めません。" },
                    Ui.Run(() => Ui.Handle(dialog, "btnOK_Click"), Ui.Click("OK"), Ui.Click("OK")));
                // The failure message appears after the confirmation, and DialogResult stays None,
                // so the dialog does not close.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
            }
        }

        [Fact]
        public void LoadReadsMissingOrBadValuesAsNull()
        {
            string path = Path.Combine(Ui.NewFolder(), "SETTING.INI");
            // The lines cover a non-number, an empty value, padding around the key and value, a
            // key with no '=', an unknown key, and a missing key (GTRG_CROSS).
            File.WriteAllLines(path, new[] { "GTRG_LEVEL=abc", "REC_SOUND=", " BUZZ_ACTION = 2 ", "BUZZ_NOCARD", "OTHER=3", "MOD_ANGLE_USE=1" });
            SettingInfo info = new SettingInfo();
            info.Load(path);

            Assert.Null(info.GetGTrgLevel());
            Assert.Null(info.GetRecSound());
            Assert.Null(info.GetBuzzNoCard());
            Assert.Null(info.GetGTrgCross());
            // Padding is tolerated: " BUZZ_ACTION = 2 " still reads as 2.
            Assert.Equal(2, info.GetBuzzAction());
            bool? use;
            int? angle;
            info.GetModAngle(out use, out angle);
            // The flag and the angle are read separately, so use is true while angle is null.
            Assert.True(use);
            Assert.Null(angle);

            SettingInfo other = new SettingInfo();
            other.Load(path);
            // Equality compares the loaded values: two loads of one file are equal, and changing
            // one setting makes them differ.
            Assert.Equal(info, other);
            other.SetBuzzAction(1);
            Assert.NotEqual(info, other);
        }

        [Fact]
        public void CheckRangeCountsTheEndsOnlyWhenAsked()
        {
            Assert.True(SettingInfo.checkRange(0.30M, 0.30M, 0.70M, true));
            Assert.True(SettingInfo.checkRange(0.70M, 0.30M, 0.70M, true));
            Assert.False(SettingInfo.checkRange(0.29M, 0.30M, 0.70M, true));
            Assert.False(SettingInfo.checkRange(0.71M, 0.30M, 0.70M, true));
            // With the flag false the lower end 0.30 is rejected, while 0.50 inside the range
            // passes either way.
            Assert.False(SettingInfo.checkRange(0.30M, 0.30M, 0.70M, false));
            Assert.True(SettingInfo.checkRange(0.50M, 0.30M, 0.70M, false));
        }
    }
}
