/*
 * Lists removable drives that are ready and preselects the one whose root matches DirPathCard,
 * falling back to the first drive. On OK it writes the chosen root back into DirPathCard. The
 * property is both the input (the previous choice) and the output.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// カードドライブ選択ダイアログ
    /// </summary>
    public partial class CardDriveSelectDialog : CustomDialog
    {
        /// <summary>
        /// Left unchanged unless OK is pressed with a drive selected, so Cancel keeps the previous
        /// value.
        /// </summary>
        private string dirPathCard = string.Empty;

        private frmMain frmMain;

        /// <summary>
        /// カードデータのフォルダパス（前回の選択、OK で選択したドライブのルート）
        /// </summary>
        public string DirPathCard
        {
            get { return dirPathCard; }
            set { dirPathCard = value; }
        }

        /// <summary>
        /// frmMainのセット
        /// </summary>
        public frmMain MainForm
        {
            set { this.frmMain = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CardDriveSelectDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 準備ができているリムーバブルドライブを取得します。
        /// </summary>
        /// <returns>ドライブ</returns>
        public DriveInfo[] GetRemovableDrives()
        {
            // Only drives of the Removable type that report IsReady are returned, so fixed and
            // network drives and drives without media are left out.
            return DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.Removable && drive.IsReady).ToArray();
        }

        /// <summary>
        /// ダイアログの読込が完了した時の処理（ドライブを一覧にし、前回のドライブを選択する）
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Dialog_Load(object sender, EventArgs e)
        {
            foreach (DriveInfo drive in this.GetRemovableDrives())
            {
                // Each item is the drive's root path, such as "E:\", and that text is what OK
                // returns.
                int index = this.lstDrive.Items.Add(drive.RootDirectory.FullName);
                // The compare ignores case but needs the full root form: a stored "E:" does not
                // match "E:\", so the fallback below applies.
                if (string.Equals(drive.RootDirectory.FullName, this.dirPathCard, StringComparison.OrdinalIgnoreCase))
                {
                    this.lstDrive.SelectedIndex = index;
                }
            }

            // When no drive matched the previous choice, the first drive is selected instead.
            if (this.lstDrive.SelectedIndex < 0 && this.lstDrive.Items.Count > 0)
            {
                this.lstDrive.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// OKボタンクリック時の処理
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no drives listed, OK does nothing and the dialog stays open.
            if (this.lstDrive.SelectedItem == null)
            {
                return;
            }

            this.dirPathCard = (string)this.lstDrive.SelectedItem;
            this.DialogResult = DialogResult.OK;
        }
    }
}
