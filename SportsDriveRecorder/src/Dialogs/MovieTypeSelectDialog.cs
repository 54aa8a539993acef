/*
 * Asks where to load video from: a removable card, a backup folder or a single MP4 file on the PC.
 * Each button opens its own chooser, and only when that chooser returns OK does the handler record
 * the source type and path and close this dialog with OK. The caller fills the directory
 * properties and MainForm beforehand, then reads SelectMovieType together with DirPathCard,
 * SelectBackupPath or DirPathPC. Esc closes without a selection.
 */
using DataLibrary;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;
using System;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    public partial class MovieTypeSelectDialog : CustomDialog
    {
        /// <summary>
        /// Passed in and read back: the card chooser starts from it and its result replaces it.
        /// </summary>
        private string dirPathCard = string.Empty;
        /// <summary>
        /// Root handed to the backup chooser; it is not changed here, since the pick goes to
        /// selectBackupPath.
        /// </summary>
        private string dirPathBackup = string.Empty;
        /// <summary>
        /// Holds a file path after a PC pick; its directory seeds the next open dialog.
        /// </summary>
        private string dirPathPC = string.Empty;

        /// <summary>
        /// Starts at PC, and a cancelled dialog leaves it at PC or at the last selection, so it
        /// only means something after an OK result.
        /// </summary>
        private MovieType selectMovieType = MovieType.PC;
        private string selectBackupPath = string.Empty;

        /// <summary>
        /// May stay null: btnPC_Click then skips its permission check, and the other choosers
        /// receive null.
        /// </summary>
        private frmMain frmMain;

        #region プロパティ

        /// <summary>
        /// カードデータのフォルダパス
        /// </summary>
        public string DirPathCard
        {
            get { return dirPathCard; }
            set { dirPathCard = value; }
        }

        /// <summary>
        /// バックアップフォルダパス
        /// </summary>
        public string DirPathBackup
        {
            get { return dirPathBackup; }
            set { dirPathBackup = value; }
        }

        /// <summary>
        /// PC映像のファイルパス
        /// </summary>
        public string DirPathPC
        {
            get { return dirPathPC; }
            set { dirPathPC = value; }
        }

        /// <summary>
        /// 選択した映像種別
        /// </summary>
        public MovieType SelectMovieType
        {
            get { return selectMovieType; }
        }

        /// <summary>
        /// 選択したバックアップパス
        /// </summary>
        public string SelectBackupPath
        {
            get { return selectBackupPath; }
        }

        /// <summary> 
        /// frmMainのセット（PC映像選択時の処理に必要）
        /// </summary>
        public frmMain MainForm
        {
            set { this.frmMain = value; }
        }
        #endregion プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MovieTypeSelectDialog()
        {
            InitializeComponent();

            // Replaces the designer filter, leaving only MP4 files with no .dat or all-files
            // entry.
            this.openFileDialog.Filter = "画像情報データファイル (*.MP4)|*.MP4";
        }

        #region イベント

        /// <summary>
        /// Escキーを押してこのダイアログを閉じる際のイベント
        /// </summary>
        /// <param name="e">KeyPressEventArgs</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            //エスケープキーを押した場合
            if (e.KeyChar == (char)Keys.Escape)
            {
                // No CancelButton is set on this form, so Esc is handled here; Close ends the
                // dialog without touching the selection fields.
                this.Close();
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// カードデータボタンクリック時の処理
        /// </summary>
        private void btnCard_Click(object sender, EventArgs e)
        {
            using (CardDriveSelectDialog dialog = new CardDriveSelectDialog())
            {
                // Checked before the chooser is shown, so an empty drive list gives a warning and
                // this dialog stays open.
                if (dialog.GetRemovableDrives().Length == 0)
                {
                    MessageBox.Show(this, "ドライブが見つかりません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                dialog.DirPathCard = dirPathCard;
                dialog.Location = this.Location;
                dialog.MainForm = this.frmMain;

                if (dialog.ShowDialog(this.Owner) == DialogResult.OK)
                {
                    // フォルダパスを設定
                    this.dirPathCard = dialog.DirPathCard;
                    // Type and path are updated only on OK, so a cancelled chooser leaves the
                    // earlier selection intact.
                    this.selectMovieType = MovieType.Card;

                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// バックアップフォルダボタンクリック時の処理
        /// </summary>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            using (BackupFolderSelectDialog dialog = new BackupFolderSelectDialog())
            {
                // A backup root yielding no subfolders gives a warning and the chooser is not
                // shown.
                if (IOUtil.GetDirectories(this.dirPathBackup).Length == 0)
                {
                    MessageBox.Show(this, "バックアップフォルダが存在しません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                dialog.PathBackup = dirPathBackup;
                dialog.Location = this.Location;
                dialog.MainForm = this.frmMain;

                if (dialog.ShowDialog(this.Owner) == DialogResult.OK)
                {
                    // フォルダパスを設定
                    this.selectBackupPath = dialog.SelectBackupPath;
                    this.selectMovieType = MovieType.Backup;

                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// PC映像ボタンクリック時の処理
        /// </summary>
        private void btnPC_Click(object sender, EventArgs e)
        {
            // PC映像読み込み禁止の場合は何もしない
            if (this.frmMain != null && !this.frmMain.LapResetAndMessage())
            {
                return;
            }

            string dirPath;
            string fileName;

            // Only the directory part of the previous file path is used.
            FileUtil.GetFileName(this.dirPathPC, out dirPath, out fileName);

            // Falls back to the PC file folder when that directory is missing, as on first use
            // with an empty path.
            this.openFileDialog.InitialDirectory = System.IO.Directory.Exists(dirPath) ? dirPath : CommonConst.DIR_PATH_FILEPC;
            this.openFileDialog.FileName = string.Empty;

            if (this.openFileDialog.ShowDialog(this.Owner) == DialogResult.OK)
            {
                this.dirPathPC = this.openFileDialog.FileName;
                this.selectMovieType = MovieType.PC;

                // Setting the result closes this dialog; cancelling the file dialog leaves it open
                // so another source can be chosen.
                this.DialogResult = DialogResult.OK;
            }

        }
        #endregion イベント

        /// <summary>
        /// 映像種別
        /// </summary>
        public enum MovieType
        {
            /// <summary>カードデータ</summary>
            Card,
            /// <summary>バックアップフォルダ</summary>
            Backup,
            /// <summary>PC映像</summary>
            PC
        }
    }
}
