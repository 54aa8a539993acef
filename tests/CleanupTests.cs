using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataLibrary;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class CleanupTests
    {
        private static readonly string[][] Trips =
        {
            new[] { "REC0001.MP4", "REC0002.MP4", "REC0003.MP4" },
            new[] { "REC0004.MP4", "REC0005.MP4" },
        };

        private static CleanupDialog Open(string dir)
        {
            CleanupDialog dialog = new CleanupDialog();
            dialog.CleanupDirPath = dir;
            dialog.Show();
            return dialog;
        }

        /// <summary>Clicks the check box of a grid row.</summary>
        private static void Check(TreeDataGridView grid, int row)
        {
            Ui.Call(grid, "OnCellClick", new DataGridViewCellEventArgs(0, row));
        }

        /// <summary>
        /// The label's MB less the drive's free space, updated while the free space (which other
        /// processes change) stands still.
        /// </summary>
        private static double CheckedMegaBytes(CleanupDialog dialog, string dir)
        {
            while (true)
            {
                long free = IOUtil.GetFreeDriveSpace(dir);
                Ui.Call(dialog, "UpdateCleanupSize");
                if (free == IOUtil.GetFreeDriveSpace(dir))
                {
                    return double.Parse(Ui.Field<Label>(dialog, "lblCleanupSize").Text.Replace(" MB", "")) - free / 1048576.0;
                }
            }
        }

        [Fact]
        public void PartialThenFullCleanupDeletesCheckedChaptersThenTheFolder()
        {
            string dir = Ui.Card(Ui.NewFolder(), Trips, "REC0002.MP4");
            using (CleanupDialog dialog = Open(dir))
            {
                TreeDataGridView grid = Ui.Field<TreeDataGridView>(dialog, "dgvBackup");
                // 工程1, its three chapters, 工程2, its two chapters; REC0002 has the event mark.
                Assert.Equal(new[] { "工程1", "REC0001.MP4", "REC0002.MP4", "REC0003.MP4", "工程2", "REC0004.MP4", "REC0005.MP4" },
                    grid.Rows.Cast<DataGridViewRow>().Select(r => ((string)r.Cells[1].Value).Trim()));
                Assert.Equal("●", grid.Rows[2].Cells[3].Value);
                Assert.Equal("3.0", grid.Rows[0].Cells[2].Value);
                Assert.True(grid.EventVisible);

                Check(grid, 2);
                Check(grid, 4);
                Check(grid, 5);
                Check(grid, 4);
                Assert.Equal(1, grid.GetCheckChapterCount());
                Check(grid, 6);
                Assert.InRange(CheckedMegaBytes(dialog, dir), 1.9, 2.1);

                Assert.Equal(new[] { "選択したチャプタを削除します。よろしいですか？", "クリーンアップ", "クリーンアップが完了しました。" },
                    Ui.Run(() => Ui.Handle(dialog, "btnOk_Click"), Ui.Click("OK"), Ui.Leave, Ui.Click("OK")));
                Assert.Equal(new[] { "PROTECT.PRCT", "REC0001.DAT", "REC0001.MP4", "REC0003.DAT", "REC0003.MP4", "REC0004.DAT", "REC0004.MP4", "RECORD.VREC" },
                    Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Equal(3, grid.ChapterCount);

                Ui.Handle(dialog, "btnCheckOn_Click");
                Assert.Equal(new[] { "バックアップフォルダ内のすべてのファイルとバックアップフォルダを削除します。よろしいですか？", "クリーンアップ", "クリーンアップが完了しました。" },
                    Ui.Run(() => Ui.Handle(dialog, "btnOk_Click"), Ui.Click("OK"), Ui.Leave, Ui.Click("OK")));
                Assert.False(Directory.Exists(dir));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        [Fact]
        public void NothingCheckedOrUndeletableFilesFollowTheAnswers()
        {
            string dir = Ui.Card(Ui.NewFolder(), Trips);
            using (CleanupDialog dialog = Open(dir))
            {
                TreeDataGridView grid = Ui.Field<TreeDataGridView>(dialog, "dgvBackup");
                Assert.Equal(new[] { "チャプタが選択されていません。" }, Ui.Run(() => Ui.Handle(dialog, "btnOk_Click"), Ui.Click("OK")));
                Assert.Equal(12, Directory.GetFiles(dir).Length);

                // Checking 工程1 checks its three chapters; two of their files vanish before the
                // delete, so each brings the Abort/Retry/Ignore prompt.
                Check(grid, 0);
                File.Delete(Path.Combine(dir, "REC0001.DAT"));
                File.Delete(Path.Combine(dir, "REC0002.DAT"));
                string retry = "\"" + Path.Combine(dir, "REC0001.DAT") + "\"は削除できません。\n再試行する前に、使用しているプログラムを閉じてください。";
                Assert.Equal(new[] { "選択したチャプタを削除します。よろしいですか？", "クリーンアップ", retry, retry, retry.Replace("REC0001", "REC0002"), "クリーンアップはキャンセルされました。" },
                    Ui.Run(() => Ui.Handle(dialog, "btnOk_Click"),
                        Ui.Click("OK"), Ui.Leave, Ui.Click("Retry"), Ui.Click("Ignore"), Ui.Click("Abort"), Ui.Click("OK")));
                // Ignore went on to the chapter's MP4; Abort stopped before the rest.
                Assert.False(File.Exists(Path.Combine(dir, "REC0001.MP4")));
                Assert.True(File.Exists(Path.Combine(dir, "REC0002.MP4")));
                Assert.True(File.Exists(Path.Combine(dir, "REC0003.MP4")));

                // The folder is removed outside the dialog; after Abort the listing is empty and the
                // disposed card data is not kept.
                Check(grid, 1);
                Directory.Delete(dir, true);
                Ui.Run(() => Ui.Handle(dialog, "btnOk_Click"), Ui.Click("OK"), Ui.Leave, Ui.Click("Abort"), Ui.Click("OK"));
                Assert.Equal(0, grid.Rows.Count);
                Assert.Null(Ui.Field<CardData>(dialog, "cardData"));
            }
        }

        [Fact]
        public void ListingLeavesOutMissingChaptersEmptyTripsAndFoldersWithoutVrec()
        {
            string dir = Ui.Card(Ui.NewFolder(), Trips, "REC0005.MP4");
            File.Delete(Path.Combine(dir, "REC0002.MP4"));
            File.Delete(Path.Combine(dir, "REC0004.MP4"));
            File.Delete(Path.Combine(dir, "REC0005.MP4"));
            using (CardData card = new CardData(dir, false))
            {
                Assert.Equal(new[] { "REC0001.MP4", "REC0003.MP4" }, card.TripList.Single().Select(c => c.Name));
                Assert.Equal(new[] { "REC0003.DAT", "REC0003.MP4" }, card.TripList[0][1].FilePathList.Select(Path.GetFileName));
                Assert.Equal(1049576, card.TripList[0][1].FileSize);
            }

            File.Delete(Path.Combine(dir, "RECORD.VREC"));
            using (CardData card = new CardData(dir, false))
            {
                Assert.Empty(card.TripList);
            }
        }

        [Fact]
        public void ProgressDialogReportsCancelAndError()
        {
            using (TaskProgressDialog dialog = new TaskProgressDialog("t", 7))
            {
                dialog.DoWork += (sender, e) =>
                {
                    BackgroundWorker worker = (BackgroundWorker)sender;
                    Assert.Equal(7, e.Argument);
                    worker.ReportProgress(50, "half");
                    while (!worker.CancellationPending)
                    {
                        Thread.Sleep(20);
                    }
                    e.Cancel = true;
                    e.Result = "unused";
                };
                // Cancels once the report has reached the bar; until then the step posts itself again.
                ProgressBar bar = Ui.Field<ProgressBar>(dialog, "progressBar");
                Action<Form> cancelAtHalf = null;
                cancelAtHalf = form =>
                {
                    if (bar.Value == 50)
                    {
                        Ui.Click("キャンセル")(form);
                    }
                    else
                    {
                        form.BeginInvoke(cancelAtHalf, form);
                    }
                };
                Ui.Run(() => Assert.Equal(DialogResult.Cancel, dialog.ShowDialog()), cancelAtHalf);
                Assert.Null(dialog.Result);
                Assert.Equal(50, bar.Value);
            }

            using (TaskProgressDialog dialog = new TaskProgressDialog("t", null))
            {
                dialog.DoWork += (sender, e) => { throw new IOException("broken"); };
                Assert.Equal(DialogResult.Abort, dialog.ShowDialog());
                Assert.Equal("broken", dialog.Error.Message);
            }
        }
    }
}
