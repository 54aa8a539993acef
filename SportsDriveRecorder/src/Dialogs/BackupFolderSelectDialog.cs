/*
 * Lists the subfolders of a backup root by name. On OK it joins the root and the chosen name into
 * SelectBackupPath and closes with OK. PathBackup has to be set before the dialog is shown,
 * because Load reads it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DataLibrary;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// バックアップフォルダ選択ダイアログ
    /// </summary>
    public partial class BackupFolderSelectDialog : CustomDialog
    {
        /// <summary>
        /// If this stays empty, GetDirectories returns an empty array and the list stays empty.
        /// </summary>
        private string pathBackup = string.Empty;
        private string selectBackupPath = string.Empty;

        private frmMain frmMain;

        /// <summary>
        /// バックアップフォルダのルート
        /// </summary>
        public string PathBackup
        {
            set { pathBackup = value; }
        }

        /// <summary>
        /// 選択したバックアップフォルダのパス
        /// </summary>
        public string SelectBackupPath
        {
            get { return selectBackupPath; }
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
        public BackupFolderSelectDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ダイアログの読込が完了した時の処理（バックアップフォルダを一覧にし、先頭を選択する）
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Dialog_Load(object sender, EventArgs e)
        {
            // IOUtil returns the folders sorted by name, ignoring case, so the first item
            // preselected below is the first name in that order.
            foreach (string dirPath in IOUtil.GetDirectories(this.pathBackup))
            {
                // Only the last path segment is shown; btnOk_Click rebuilds the full path from it.
                this.lstFolder.Items.Add(Path.GetFileName(dirPath));
            }

            if (this.lstFolder.Items.Count > 0)
            {
                this.lstFolder.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// OKボタンクリック時の処理
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // With nothing selected, for example when the list is empty, the dialog stays open and
            // no path is set.
            if (this.lstFolder.SelectedItem == null)
            {
                return;
            }

            // For example, root "…\Backup" and item "Run1" give "…\Backup\Run1".
            this.selectBackupPath = Path.Combine(this.pathBackup, (string)this.lstFolder.SelectedItem);
            // Setting DialogResult on a modal dialog closes it.
            this.DialogResult = DialogResult.OK;
        }
    }
}
