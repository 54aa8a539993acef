using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DataLibrary;
using DataLibrary.Util;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Dialogs;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder
{
    /// <summary>
    /// メイン画面
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// 画面のタイトル
        /// </summary>
        private const string TITLE = "SportsDriveRecorder";

        /// <summary>
        /// 開いているファイル（カード・バックアップフォルダは RECORD.VREC、PC映像はそのファイル）
        /// </summary>
        private string openFilePath = null;

        /// <summary>
        /// 前回のカードデータのフォルダパス
        /// </summary>
        private string dirPathCard = string.Empty;

        /// <summary>
        /// 前回のPC映像のファイルパス
        /// </summary>
        private string dirPathPC = string.Empty;

        /// <summary>
        /// 前回の画面キャプチャの出力パス
        /// </summary>
        private string pathExport = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            this.CloseFile();
        }

        /// <summary>
        /// ファイルを開きます。
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        public void ReadFile(string path)
        {
            this.openFilePath = path;
            this.Text = string.Format("{0} - {1}", TITLE, path);
            this.mnuConfig.Enabled = this.GetDataDirPath() != null;
        }

        /// <summary>
        /// 開いているファイルを閉じます。
        /// </summary>
        public void CloseFile()
        {
            this.openFilePath = null;
            this.Text = TITLE;
            this.mnuConfig.Enabled = false;
        }

        /// <summary>
        /// ファイルを開いている場合は、ラップタイムのリセットを確認します。
        /// </summary>
        /// <returns>続けてよい場合は true</returns>
        public bool LapResetAndMessage()
        {
            if (this.openFilePath == null)
            {
                return true;
            }

            return MessageBox.Show(this, "ラップタイムをリセットします。よろしいですか？", "確認",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.OK;
        }

        /// <summary>
        /// 映像選択メニューを選んだ時の処理
        /// </summary>
        private void mnuSelectMovie_Click(object sender, EventArgs e)
        {
            try
            {
                using (MovieTypeSelectDialog dialog = new MovieTypeSelectDialog())
                {
                    dialog.DirPathCard = this.dirPathCard;
                    dialog.DirPathBackup = CommonConst.DIR_PATH_BACKUP;
                    dialog.DirPathPC = this.dirPathPC;
                    dialog.MainForm = this;
                    dialog.Location = this.Location;
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    switch (dialog.SelectMovieType)
                    {
                        case MovieTypeSelectDialog.MovieType.Card:
                            this.dirPathCard = dialog.DirPathCard;
                            this.ReadFile(FileUtil.CombinePath(dialog.DirPathCard, CommonConst.FILE_NAME_VREC));
                            break;
                        case MovieTypeSelectDialog.MovieType.Backup:
                            this.ReadFile(FileUtil.CombinePath(dialog.SelectBackupPath, CommonConst.FILE_NAME_VREC));
                            break;
                        default:
                            this.dirPathPC = dialog.DirPathPC;
                            this.ReadFile(dialog.DirPathPC);
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                this.ShowWarning(Loggers.GetMethodName(), err);
            }
        }

        /// <summary>
        /// クリーンアップメニューを選んだ時の処理
        /// </summary>
        private void mnuCleanup_Click(object sender, EventArgs e)
        {
            try
            {
                if (IOUtil.GetDirectories(CommonConst.DIR_PATH_BACKUP).Length == 0)
                {
                    MessageBox.Show(this, "バックアップフォルダが存在しません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }

                using (BackupFolderSelectDialog folderDialog = new BackupFolderSelectDialog())
                {
                    folderDialog.PathBackup = CommonConst.DIR_PATH_BACKUP;
                    folderDialog.Location = this.Location;
                    folderDialog.MainForm = this;
                    if (folderDialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    using (CleanupDialog dialog = new CleanupDialog())
                    {
                        dialog.CleanupDirPath = folderDialog.SelectBackupPath;
                        dialog.OpenSourcePath = this.openFilePath;
                        dialog.MainForm = this;
                        dialog.ShowDialog(this);
                    }
                }
            }
            catch (Exception err)
            {
                this.ShowWarning(Loggers.GetMethodName(), err);
            }
        }

        /// <summary>
        /// 本体設定メニューを選んだ時の処理
        /// </summary>
        private void mnuConfig_Click(object sender, EventArgs e)
        {
            try
            {
                using (ConfigSeparateDialog dialog = new ConfigSeparateDialog())
                {
                    dialog.DefaultDirPath = this.GetDataDirPath();
                    string settingPath = FileUtil.CombinePath(dialog.DefaultDirPath, CommonConst.FILE_NAME_SETTING_WRITE);
                    if (File.Exists(settingPath))
                    {
                        dialog.SettingInfo = new SettingInfo();
                        dialog.SettingInfo.Load(settingPath);
                    }
                    dialog.ShowDialog(this);
                }
            }
            catch (Exception err)
            {
                this.ShowWarning(Loggers.GetMethodName(), err);
            }
        }

        /// <summary>
        /// 画面キャプチャメニューを選んだ時の処理
        /// </summary>
        private void mnuCapture_Click(object sender, EventArgs e)
        {
            try
            {
                using (ExportPictureDialog dialog = new ExportPictureDialog(CommonConst.DispMode.Normal, false))
                {
                    dialog.PathExport = this.pathExport;
                    dialog.Location = this.Location;
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    // メイン画面の画像をJPEGで保存する
                    this.pathExport = dialog.PathExport;
                    using (Bitmap bitmap = new Bitmap(this.Width, this.Height))
                    {
                        this.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                        bitmap.Save(this.pathExport, ImageFormat.Jpeg);
                    }
                }
            }
            catch (Exception err)
            {
                this.ShowWarning(Loggers.GetMethodName(), err);
            }
        }

        /// <summary>
        /// 開いているカードデータ・バックアップフォルダのフォルダパスを取得します。
        /// </summary>
        /// <returns>フォルダパス（開いていない場合は null）</returns>
        private string GetDataDirPath()
        {
            string dirPath, fileName;
            FileUtil.GetFileName(this.openFilePath, out dirPath, out fileName);
            return string.Equals(fileName, CommonConst.FILE_NAME_VREC, StringComparison.OrdinalIgnoreCase) ? dirPath : null;
        }

        /// <summary>
        /// 例外をログに出力し、警告を表示します。
        /// </summary>
        /// <param name="methodName">例外が発生したメソッド名</param>
        /// <param name="err">例外</param>
        private void ShowWarning(string methodName, Exception err)
        {
            Loggers logger = new Loggers();
            logger.Warn(string.Format("{0} 警告内容:{1}", methodName, err.Message));
            logger.Debug(err);
            MessageBox.Show(this, err.Message, "警告",
                MessageBoxButtons.OK, MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1);
        }
    }
}
