/*
 * Base form for the dialogs: borderless, with a docked title panel holding a label and buttons,
 * and a fill panel that derived dialogs populate. Title sets both the label and the window text.
 * Dragging on the title label moves the form. On load, list controls bound to a DataSet through
 * "table.column" members are rebound to the table itself before the Load handlers of derived
 * dialogs run.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// 各ダイアログの基底フォーム（枠なし、上部に26ピクセルのタイトルバー、残りにメインパネル）
    /// </summary>
    public partial class CustomDialog : Form
    {
        /// <summary>
        /// ドラッグ開始時のマウス位置（タイトルバー内）
        /// </summary>
        private Point dragStart;

        /// <summary>
        /// タイトル
        /// </summary>
        public string Title
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                this.lblTitle.Text = value;
                // Setting Form.Text as well keeps the window's own caption in line with the drawn
                // title, even though the border is hidden.
                this.Text = value;
            }
        }

        /// <summary>
        /// ポップアップボタンの表示状態
        /// </summary>
        public bool BtnPopupVisible
        {
            get
            {
                return this.btnPopup.Visible;
            }
            set
            {
                this.btnPopup.Visible = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CustomDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// フォームを読込む時の処理
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad, which raises Load, so the Load handlers of derived dialogs
            // already see the rebound lists.
            this.BindTables(this);
            base.OnLoad(e);
        }

        /// <summary>
        /// 「表名.列名」の表示・値メンバーで DataSet につないだリストを、その表に直接つなぎ直します。
        /// </summary>
        /// <remarks>
        /// Mono の ListControl は表名の経路をたどらないため。.NET でも表示と選択値は変わらない。
        /// </remarks>
        /// <param name="parent">親コントロール</param>
        private void BindTables(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                ListControl list = control as ListControl;
                DataSet dataSet = list != null ? list.DataSource as DataSet : null;
                // Only lists bound to a DataSet whose DisplayMember contains a dot are rebound;
                // all others are left as they are.
                if (dataSet != null && list.DisplayMember.Contains("."))
                {
                    // For example, DisplayMember "Drives.Name" with ValueMember "Drives.Id"
                    // becomes DataSource Tables["Drives"], DisplayMember "Name" and ValueMember
                    // "Id". Only the first two parts of the display path are used, and a
                    // ValueMember without a dot is kept whole because IndexOf returns -1.
                    string[] display = list.DisplayMember.Split('.');
                    string valueMember = list.ValueMember.Substring(list.ValueMember.IndexOf('.') + 1);
                    list.DataSource = dataSet.Tables[display[0]];
                    list.DisplayMember = display[1];
                    list.ValueMember = valueMember;
                }
                // Recurses into every child control, so lists nested inside pnlMain or other
                // containers are found too.
                this.BindTables(control);
            }
        }

        /// <summary>
        /// タイトルバーでマウスを押した時の処理（ドラッグ開始）
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Title_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Stores the press point in label coordinates; the move handler measures against
                // it.
                this.dragStart = e.Location;
            }
        }

        /// <summary>
        /// タイトルバーでマウスを動かした時の処理（ドラッグ中はダイアログを移動する）
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Title_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The form moves by the cursor's offset from the press point. For a press at
                // (50,10) and a move to (60,15), the form shifts by (+10,+5); since the label
                // moves with the form, the cursor is back at (50,10) relative to it and the
                // offsets do not build up.
                this.Location = new Point(
                    this.Location.X + e.X - this.dragStart.X,
                    this.Location.Y + e.Y - this.dragStart.Y);
            }
        }

        /// <summary>
        /// 閉じるボタンを押した時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting Cancel makes ShowDialog callers see the close button the same way as a
            // cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
