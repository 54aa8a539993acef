/*
 * Shows a card's trips as header rows, each followed by indented rows for its chapters, with a
 * checkbox column that callers read back as a selection. The row's Tag tells the two kinds apart:
 * trip rows keep a null Tag and chapter rows hold their Chapter, and every query filters on that.
 * SetData fills the grid, replacing what was there. Because the grid is read-only, clicks on the
 * checkbox column toggle the value directly, and a trip row's click spreads to its chapter rows.
 * Each click or bulk change raises CheckedChanged once, after which callers query the checked
 * count, paths or size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SportsDriveRecorder.Types;

namespace SportsDriveRecorder.Controls
{
    /// <summary>
    /// 工程の行の下にそのチャプタの行を並べ、チェックボックスで選択するグリッド
    /// </summary>
    public class TreeDataGridView : DataGridView
    {
        /// <summary>
        /// チェックボックス列
        /// </summary>
        private readonly DataGridViewCheckBoxColumn colCheck = new DataGridViewCheckBoxColumn();

        /// <summary>
        /// イベント列
        /// </summary>
        private readonly DataGridViewTextBoxColumn colEvent = new DataGridViewTextBoxColumn();

        /// <summary>
        /// チェック状態が変わった時に発生するイベントです。
        /// </summary>
        public event EventHandler CheckedChanged;

        /// <summary>
        /// チャプタの数
        /// </summary>
        public int ChapterCount
        {
            // Counts only rows with a non-null Tag, so trip header rows are left out; the rows are
            // rescanned on every read.
            get { return this.ChapterRows().Count(); }
        }

        /// <summary>
        /// イベント列の表示状態
        /// </summary>
        public bool EventVisible
        {
            get { return this.colEvent.Visible; }
            set { this.colEvent.Visible = value; }
        }

        /// <summary>
        /// コンストラクタ（列を作成する）
        /// </summary>
        public TreeDataGridView()
        {
            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn colSize = new DataGridViewTextBoxColumn();

            this.colCheck.Width = 30;
            colName.HeaderText = "工程／チャプタ";
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colSize.HeaderText = "サイズ(MB)";
            colSize.Width = 90;
            colSize.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colEvent.HeaderText = "イベント";
            this.colEvent.Width = 60;
            this.colEvent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // The column order fixed here is the cell order that each Rows.Add call in SetData
            // relies on: check, name, size, event.
            this.Columns.AddRange(new DataGridViewColumn[] { this.colCheck, colName, colSize, this.colEvent });
            // チェックはクリックで直接切り替えるため、編集はさせない
            this.ReadOnly = true;
        }

        /// <summary>
        /// カードデータの工程とチャプタを表示します。
        /// </summary>
        /// <param name="cardData">カードデータ（null の場合は空にする）</param>
        public void SetData(CardData cardData)
        {
            // Clearing first makes each call replace the previous card, and a null card leaves the
            // grid empty.
            this.Rows.Clear();
            if (cardData == null)
            {
                return;
            }

            for (int i = 0; i < cardData.TripList.Count; i++)
            {
                // The trip row's size is the sum of its chapters, so chapters of 1,048,576 and
                // 524,288 bytes show "1.5".
                List<CardData.Chapter> trip = cardData.TripList[i];
                // 工程の行（Tag は null）
                this.Rows.Add(false, string.Format("工程{0}", i + 1), ToMegaBytes(trip.Sum(chapter => chapter.FileSize)), "");
                foreach (CardData.Chapter chapter in trip)
                {
                    // Rows.Add returns the new row's index, which is then used to attach the Tag;
                    // the two full-width spaces indent the chapter under its trip.
                    int index = this.Rows.Add(false, "　　" + chapter.Name, ToMegaBytes(chapter.FileSize), chapter.IsEvent ? "●" : "");
                    // The Tag is set only on chapter rows, and ChapterRows and the click cascade
                    // both use it to tell chapter rows from trip rows.
                    this.Rows[index].Tag = chapter;
                }
            }
        }

        /// <summary>
        /// すべてチェックします。
        /// </summary>
        public void CheckOnAll()
        {
            this.SetCheckAll(true);
        }

        /// <summary>
        /// すべてのチェックを外します。
        /// </summary>
        public void CheckOffAll()
        {
            this.SetCheckAll(false);
        }

        /// <summary>
        /// チェックされているチャプタの数を取得します。
        /// </summary>
        /// <returns>チャプタの数</returns>
        public int GetCheckChapterCount()
        {
            return this.CheckedChapters().Count();
        }

        /// <summary>
        /// チェックされているチャプタのすべてのファイルのパスを取得します。
        /// </summary>
        /// <returns>ファイルのパス</returns>
        public List<string> GetPathList()
        {
            // Flattens each checked chapter's file list in grid order into one list.
            return this.CheckedChapters().SelectMany(chapter => chapter.FilePathList).ToList();
        }

        /// <summary>
        /// チェックされているチャプタのファイルの合計サイズを取得します。
        /// </summary>
        /// <returns>サイズ（バイト）</returns>
        public long GetFileSize()
        {
            // Sums as long, so the result is 0 when nothing is checked.
            return this.CheckedChapters().Sum(chapter => chapter.FileSize);
        }

        /// <summary>
        /// セルをクリックした時の処理（チェックボックスならすぐに切り替える）
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            // Header clicks arrive with RowIndex -1 and are ignored, as are clicks in any other
            // column.
            if (e.RowIndex < 0 || e.ColumnIndex != this.colCheck.Index)
            {
                return;
            }

            DataGridViewRow row = this.Rows[e.RowIndex];
            // Toggles from the cell's current value; anything but true counts as unchecked, so the
            // first click checks the row.
            bool value = !this.IsChecked(row);
            row.Cells[this.colCheck.Index].Value = value;
            if (row.Tag == null)
            {
                // 工程の行はその工程のチャプタをまとめて切り替える
                for (int i = e.RowIndex + 1; i < this.Rows.Count && this.Rows[i].Tag != null; i++)
                {
                    // Walks down from the next row and stops at the first row with a null Tag,
                    // which is the next trip. For example, with a trip in row 0, its chapters in
                    // rows 1 to 3 and the next trip in row 4, rows 1 to 3 are set.
                    this.Rows[i].Cells[this.colCheck.Index].Value = value;
                }
            }
            // Raised once per click, even when a trip's whole set of chapters changed.
            this.OnCheckedChanged();
        }

        /// <summary>
        /// すべての行のチェックを設定します。
        /// </summary>
        /// <param name="value">チェックするかどうか</param>
        private void SetCheckAll(bool value)
        {
            foreach (DataGridViewRow row in this.Rows)
            {
                // Trip rows are set as well, so their header checkboxes match their chapters.
                row.Cells[this.colCheck.Index].Value = value;
            }
            // A single event covers the whole bulk change.
            this.OnCheckedChanged();
        }

        /// <summary>
        /// CheckedChanged イベントを発生させます。
        /// </summary>
        private void OnCheckedChanged()
        {
            // The delegate is null when no handler is attached.
            if (this.CheckedChanged != null)
            {
                this.CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// チャプタの行
        /// </summary>
        private IEnumerable<DataGridViewRow> ChapterRows()
        {
            return this.Rows.Cast<DataGridViewRow>().Where(row => row.Tag != null);
        }

        /// <summary>
        /// チェックされているチャプタ
        /// </summary>
        private IEnumerable<CardData.Chapter> CheckedChapters()
        {
            // The cast back to Chapter depends on SetData storing only Chapter objects in Tag.
            return this.ChapterRows().Where(this.IsChecked).Select(row => (CardData.Chapter)row.Tag);
        }

        /// <summary>
        /// 行がチェックされているかどうか
        /// </summary>
        private bool IsChecked(DataGridViewRow row)
        {
            // true.Equals gives false for both null and false, so a cell without a value counts as
            // unchecked without a failed cast.
            return true.Equals(row.Cells[this.colCheck.Index].Value);
        }

        /// <summary>
        /// バイトをMB単位の表示文字列にします。
        /// </summary>
        private static string ToMegaBytes(long size)
        {
            // Divides by 2^20 bytes and formats with group separators and one decimal, so
            // 3,145,728 bytes gives "3.0" and 2,147,483,648 bytes gives "2,048.0".
            return (size / 1048576.0).ToString("#,##0.0");
        }
    }
}
