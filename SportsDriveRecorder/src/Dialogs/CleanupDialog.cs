/*
 * Lets the user pick chapters of a backup folder in a tree grid, shows how much free space the
 * drive would have after deleting them, and deletes the checked files, or the whole folder, on a
 * background worker run by TaskProgressDialog. The owner sets CleanupDirPath, OpenSourcePath and
 * MainForm. OnLoad then calls Init, which loads CardData into the grid and caches the vrec and
 * prct file sizes. btnOk_Click confirms the choice and closes the playing file if it lives in the
 * folder. It then runs DoWork, and afterwards reloads through Init and reopens the file. When a
 * delete fails, the worker marshals a message box to the UI thread through ShowLockMessage, which
 * stores the answer in lockMsgResult under lockObjMessage for the worker to read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Controls;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// Needs CleanupDirPath set before the dialog loads, because Init, UpdateCleanupSize and
    /// btnOk_Click all read cleanupDirPath. Its Owner must be a frmMain whenever the open source
    /// file lies in the cleanup folder.
    /// </summary>
    public class CleanupDialog : CustomDialog
    {
        #region Methods
        /// <summary>
        /// バックグラウンドスレッド用の引数
        /// </summary>
        private struct BwArgument
        {
            /// <summary>
            /// クリーンアップ対象のフォルダのパス
            /// </summary>
            public string CleanupDirPath;
            /// <summary>
            /// フォルダやファイルのパスリスト
            /// </summary>
            public List<string> FilePathList;
            /// <summary>
            /// フォルダを削除するかどうか
            /// </summary>
            public bool IsFolderDelete;

            /// <summary>
            /// 引数の初期化
            /// </summary>
            /// <param name="cleanupDirPath">クリーンアップ対象のフォルダのパス</param>
            /// <param name="filePathList">フォルダやファイルのパスリスト</param>
            /// <param name="isFolderDelete">フォルダを削除するかどうか</param>
            private BwArgument(
                string cleanupDirPath,
                List<string> filePathList,
                bool isFolderDelete)
            {
                this.CleanupDirPath = cleanupDirPath;
                this.FilePathList = filePathList;
                this.IsFolderDelete = isFolderDelete;
            }

            /// <summary>
            /// バックグラウンドワーカーの引数の初期化
            /// </summary>
            public void Initialize()
            {
                // Puts every field in a known state: empty folder path, no file list, and
                // whole-folder delete off. btnOk_Click calls this before filling in the path and
                // the mode.
                this.CleanupDirPath = string.Empty;
                this.FilePathList = null;
                this.IsFolderDelete = false;
            }
        }

        /// <summary>
        /// メッセージボックスを表示するデリゲート
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="caption"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <param name="defaultButton"></param>
        private delegate void ShowMessageDelegate(
            string msg,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton);
        #endregion

        #region Fields
        /// <summary>
        /// カードデータ
        /// </summary>
        private CardData cardData;

        /// <summary>
        /// クリーンアップ対象のディレクトリ
        /// </summary>
        private string cleanupDirPath = null;

        /// <summary>
        /// 再生対象のファイル
        /// </summary>
        private string openSourcePath = null;

        /// <summary>
        /// vrecファイルのサイズ
        /// </summary>
        private long vrecFileSize = 0;

        /// <summary>
        /// prctファイルのサイズ
        /// </summary>
        private long prctFileSize = 0;

        /// <summary>
        /// ロック時のメッセージボックスのオブジェクト
        /// </summary>
        private object lockObjMessage = new object();

        /// <summary>
        /// ロック時のメッセージボックスの表示結果
        /// </summary>
        private DialogResult lockMsgResult;

        /// <summary>
        /// メインフォーム
        /// </summary>
        private frmMain frmMain;

        /// <summary>
        /// 必須のデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 実行ボタン
        /// </summary>
        private Button btnOk;

        /// <summary>
        /// 一括チェック解除ボタン
        /// </summary>
        private Button btnCheckOff;

        /// <summary>
        /// 一括チェックボタン
        /// </summary>
        private Button btnCheckOn;

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private Button btnCancel;

        /// <summary>
        /// クリーンアップ後の空き容量 ラベル
        /// </summary>
        private CustomLabel lblCleanupSizeTitle;

        /// <summary>
        /// クリーンアップ後の空き容量
        /// </summary>
        private System.Windows.Forms.Label lblCleanupSize;

        /// <summary>
        /// データグリッドビュー
        /// </summary>
        private TreeDataGridView dgvBackup;

        /// <summary>
        /// フォルダ名 パネル
        /// </summary>
        private Panel pnlFolderName;

        /// <summary>
        /// フォルダ名 ラベル
        /// </summary>
        private CustomLabel lblFolderNameTitle;

        /// <summary>
        /// フォルダ名
        /// </summary>
        private TextBox txtFolderName;
        #endregion

        #region Properties
        /// <summary>
        /// クリーンアップ対象のディレクトリ
        /// </summary>
        public string CleanupDirPath
        {
            // Mirrors the path into the read-only folder name box, so it only works after the
            // constructor has built the controls. A null or empty value leaves the box blank but
            // still stores the value, which Init then treats as a missing folder.
            set
            {
                this.cleanupDirPath = value;
                if (!string.IsNullOrEmpty(value))
                {
                    this.txtFolderName.Text = value;
                }
                else
                {
                    this.txtFolderName.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 再生対象のファイル
        /// </summary>
        public string OpenSourcePath
        {
            set
            {
                // Path of the file or folder currently open for playback. btnOk_Click compares its
                // folder part with the cleanup folder to decide whether to close it before
                // deleting and reopen it afterwards.
                this.openSourcePath = value;
            }
        }

        /// <summary>
        /// メインフォーム
        /// </summary>
        public frmMain MainForm
        {
            set
            {
                // Used only to ask for a lap time reset before cleaning a folder that is playing.
                // Leaving it null skips that step, but the Owner is still cast to frmMain.
                this.frmMain = value;
            }
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// <c>CleanupDialog</c>インスタンスを初期化します。
        /// </summary>
        public CleanupDialog()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }
        #endregion

        #region オーバーライドメソッド
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 <c>true</c>、破棄されない場合は <c>false</c> です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// フォームのロード時発生するイベントを処理します。
        /// </summary>
        /// <param name="e">イベント データを格納している <c>EventArgs</c>。</param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // The base load runs before Init, so the form is set up before the grid is filled.
                // An exception from Init, such as a failure while reading CardData, is logged and
                // shown, and the dialog stays open with whatever state Init reached.
                base.OnLoad(e);
                this.Init();
            }
            catch (Exception err)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}",
                    DataLibrary.Util.Loggers.GetMethodName(), err.Message));
                logger.Debug(err);
                MessageBox.Show(err.Message, "警告",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// 実行ボタンを押した時に発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベント データを格納している <c>EventArgs</c>。</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                bool isNowOpenedFile = false;

                // チェックされているチャプタの数を取得
                int checkChapterCount = this.dgvBackup.GetCheckChapterCount();
                // With nothing checked, warns and returns focus to the grid without starting any
                // work.
                if (checkChapterCount == 0)
                {
                    // チャプタが選択されていない場合
                    MessageBox.Show(this, "チャプタが選択されていません。", "警告",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    this.dgvBackup.Focus();
                    return;
                }

                BwArgument bwa = new BwArgument();
                bwa.Initialize();
                bwa.CleanupDirPath = this.cleanupDirPath;

                // When every chapter is checked, the worker deletes the whole folder, including
                // the vrec and prct files, instead of removing single files. The confirmation
                // defaults to Cancel (Button2), so pressing Enter does not delete.
                if (checkChapterCount == this.dgvBackup.ChapterCount)
                {
                    // 全チャプタを削除する場合
                    if (MessageBox.Show(this, "バックアップフォルダ内のすべてのファイルとバックアップフォルダを削除します。よろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        this.dgvBackup.Focus();
                        return;
                    }

                    bwa.IsFolderDelete = true;
                }
                else
                {
                    // 一部チャプタを削除する場合
                    if (MessageBox.Show(this, "選択したチャプタを削除します。よろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        this.dgvBackup.Focus();
                        return;
                    }
                }

                string dirPath, imgName;
                // The folder part of the open source path is compared with the cleanup folder
                // case-insensitively through ToUpper. A match means the files about to be deleted
                // are in use by playback. A null folder part skips this whole block.
                FileUtil.GetFileName(this.openSourcePath, out dirPath, out imgName);
                if (dirPath != null && dirPath.ToUpper() == this.cleanupDirPath.ToUpper())
                {
                    // 該当のフォルダが開かれている場合
                    if (MessageBox.Show(this, "バックアップフォルダは現在再生中です。クリーンアップを実施してよろしいですか？",
                        "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        this.dgvBackup.Focus();
                        return;
                    }

                    // If the main form refuses the lap reset, the cleanup is abandoned before
                    // anything is closed.
                    if (this.frmMain != null
                        && !this.frmMain.LapResetAndMessage())
                    {
                        // ラップタイムをリセットしてメッセージを表示する
                        this.dgvBackup.Focus();
                        return;
                    }

                    // 再度ファイルを閉じておく
                    frmMain owner = (frmMain)this.Owner;
                    // The file is closed on the UI thread before the worker starts, so playback
                    // does not hold the files open. If the Owner is not a frmMain, the cast throws
                    // and the outer catch reports it.
                    owner.CloseFile();

                    // Remembered so the file is reopened once the cleanup has finished or stopped.
                    isNowOpenedFile = true;
                }

                // ファイルのパスリストを渡す
                bwa.FilePathList = this.dgvBackup.GetPathList();

                // BwArgument is a struct, so the dialog receives a copy. This method keeps reading
                // its own local bwa afterwards, which the worker never changes.
                TaskProgressDialog dialog = new TaskProgressDialog("クリーンアップ", bwa);
                dialog.DoWork += new DoWorkEventHandler(DoWork);
                dialog.Comment = "";
                DialogResult result = dialog.ShowDialog(this);

                // DoWork leaves e.Result null on every early return, so a Cancel result with no
                // worker result means the user stopped the run, either from the progress dialog or
                // by answering Cancel or Abort to a lock message.
                if (result == DialogResult.Cancel
                    && dialog.Result == null)
                {
                    MessageBox.Show(this, "クリーンアップはキャンセルされました。", "情報",
                        MessageBoxButtons.OK, MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);
                }
                else if (result == DialogResult.Abort)
                {
                    // Abort carries the worker's exception, and its message is shown as is.
                    MessageBox.Show(this, dialog.Error.Message, "警告",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button1);
                }
                else if (result == DialogResult.OK)
                {
                    MessageBox.Show(this, "クリーンアップが完了しました。", "情報",
                        MessageBoxButtons.OK, MessageBoxIcon.Information,
                        MessageBoxDefaultButton.Button1);

                    // After a successful whole-folder delete the folder is gone, so the dialog
                    // closes with OK. The reload and the reopen of the playing file are skipped.
                    if (bwa.IsFolderDelete)
                    {
                        this.DialogResult = DialogResult.OK;
                        return;
                    }
                }

                // データの初期化
                this.Init();

                if (isNowOpenedFile)
                {
                    // ファイルが開かれていた場合は再度オープンする
                    if (Directory.Exists(openSourcePath) || File.Exists(openSourcePath))
                    {
                        frmMain owner = (frmMain)this.Owner;
                        owner.ReadFile(openSourcePath);
                    }
                }
            }
            catch (Exception err)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}",
                    DataLibrary.Util.Loggers.GetMethodName(), err.Message));
                logger.Debug(err);
                MessageBox.Show(err.Message, "警告",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// クリーンアップを実施するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベント データを格納している <c>DoWorkEventArgs</c>。</param>
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so any UI access must go through Invoke, as the lock
            // messages do.
            BackgroundWorker bw = (BackgroundWorker)sender;
            double step = 0;
            // Stays null until the very end, so every cancel path returns with no result.
            // btnOk_Click relies on this to tell a cancel apart from success.
            e.Result = null;

            bw.ReportProgress(0, "ファイルをクリーンアップしています。");

            // 引数の取得
            BwArgument bwa = (BwArgument)e.Argument;

            // The whole-folder branch retries until the folder no longer exists or the user
            // chooses Cancel.
            if (bwa.IsFolderDelete)
            {
                string errMsg = "\"{0}\"バックアップフォルダ内に削除できないファイルが存在します。" +
                                "\n再試行する前に、使用しているプログラムを閉じてください。";
                while (true)
                {
                    // 一括削除の場合
                    bool isDeleted = false;
                    try
                    {
                        if (Directory.Exists(bwa.CleanupDirPath))
                        {
                            // 属性がシステムファイルか隠しファイルの場合、エラーになるので属性を外す
                            foreach (string entryPath in Directory.GetFileSystemEntries(
                                bwa.CleanupDirPath, "*", SearchOption.AllDirectories))
                            {
                                // Clears the attributes of every file and subfolder under the
                                // folder before the recursive delete. Without this,
                                // Directory.Delete fails on entries whose attributes block
                                // deletion.
                                File.SetAttributes(entryPath, 0);
                            }
                            Directory.Delete(bwa.CleanupDirPath, true);
                        }

                        // Success is judged by the folder no longer existing, not by the absence
                        // of an exception. Every exception above is swallowed and turned into the
                        // retry prompt.
                        if (!Directory.Exists(bwa.CleanupDirPath))
                        {
                            // 削除できていたら終了
                            isDeleted = true;
                        }
                    }
                    catch (Exception)
                    {
                    }

                    if (isDeleted)
                    {
                        break;
                    }

                    // 削除できない場合
                    this.Invoke(new ShowMessageDelegate(ShowLockMessage),
                        string.Format(errMsg,
                        bwa.CleanupDirPath), "警告",
                        MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2);

                    // 同期オブジェクトのロック
                    #region lock
                    lock (this.lockObjMessage)
                    {
                        // Retry starts another full delete attempt. Cancel, or any other answer,
                        // sets e.Cancel and returns with e.Result still null.
                        if (this.lockMsgResult == DialogResult.Retry)
                        {
                            // 再試行
                            continue;
                        }
                        else
                        {
                            // キャンセル
                            e.Cancel = true;
                            return;
                        }
                    }
                    #endregion
                }
                // Reported only after the folder is confirmed gone, so progress jumps straight
                // from 0 to 100 in this mode.
                bw.ReportProgress(100, "ファイルをクリーンアップしています。");
            }
            else
            {
                string errMsg = "\"{0}\"は削除できません。\n再試行する前に、使用しているプログラムを閉じてください。";
                // Held as a double so the progress division below is done in floating point.
                // Example with 4 files: after the third file, 3 / 4.0 * 100 gives 75. An empty
                // list skips the loop and still ends with an OK result.
                double listCount = bwa.FilePathList.Count;
                // ファイルリストを順次削除する
                foreach (string path in bwa.FilePathList)
                {
                    // Cancellation from the progress dialog is checked only between files, so a
                    // file whose delete or retry prompt is in progress is finished first.
                    if (bw.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Per-file retry loop. A successful delete reaches the trailing break. A
                    // failure asks the user, where Retry loops again, Ignore leaves the file in
                    // place and moves on, and Abort, or any other answer, cancels the whole run.
                    while (true)
                    {
                        // クリーンアップ対象のファイルを削除する
                        try
                        {
                            // 属性がシステムファイルか隠しファイルの場合、エラーになるので属性を外す
                            File.SetAttributes(path, 0);
                            File.Delete(path);
                        }
                        catch
                        {
                            // Abort is the default button here, so pressing Enter stops the
                            // cleanup instead of retrying.
                            this.Invoke(new ShowMessageDelegate(ShowLockMessage),
                                string.Format(errMsg,
                                path), "警告",
                                MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1);

                            // 同期オブジェクトのロック
                            #region lock
                            lock (this.lockObjMessage)
                            {
                                if (this.lockMsgResult == DialogResult.Retry)
                                {
                                    // 再試行
                                    continue;
                                }
                                else if (this.lockMsgResult == DialogResult.Ignore)
                                {
                                    // 無視
                                    break;
                                }
                                else
                                {
                                    // 中止
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            #endregion
                        }
                        break;
                    }
                    // Progress advances for ignored files as well as deleted ones, so it reaches
                    // 100 once every path has been handled.
                    bw.ReportProgress((int)(++step / listCount * 100),
                        "ファイルをクリーンアップしています。");
                }
            }
            // Set only when every file has been processed, or the folder is gone. btnOk_Click
            // treats this as completion.
            e.Result = DialogResult.OK;
            // Delays the worker's completion, and with it the close of the progress dialog, by 400
            // ms after the last progress report.
            Thread.Sleep(400);
        }

        /// <summary>
        /// キャンセルボタンを押した時に発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベント データを格納している <c>EventArgs</c>。</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // キャンセル
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 一括チェックボタンを押した時に発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベント データを格納している <c>EventArgs</c>。</param>
        private void btnCheckOn_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks every row through the grid. The size label follows through the grid's
                // CheckedChanged event, if the grid raises it for bulk changes.
                this.dgvBackup.CheckOnAll();
            }
            catch (Exception err)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}",
                    DataLibrary.Util.Loggers.GetMethodName(), err.Message));
                logger.Debug(err);
                MessageBox.Show(err.Message, "警告",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 一括チェック解除ボタンを押した時に発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベント データを格納している <c>EventArgs</c>。</param>
        private void btnCheckOff_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgvBackup.CheckOffAll();
            }
            catch (Exception err)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}",
                    DataLibrary.Util.Loggers.GetMethodName(), err.Message));
                logger.Debug(err);
                MessageBox.Show(err.Message, "警告",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// チェックボックスの値が更新された時に発生するイベントを処理します。
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト。</param>
        /// <param name="e">イベント データを格納している <c>EventArgs</c>。</param>
        private void dgvBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Each change in the checked rows recalculates the projected free space shown
                // under the grid.
                this.UpdateCleanupSize();
            }
            catch (Exception err)
            {
                DataLibrary.Util.Loggers logger = new DataLibrary.Util.Loggers();
                logger.Warn(string.Format("{0} 警告内容:{1}",
                    DataLibrary.Util.Loggers.GetMethodName(), err.Message));
                logger.Debug(err);
                MessageBox.Show(err.Message, "警告",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
            }
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// データを初期化します。
        /// </summary>
        private void Init()
        {
            // Disposes the previous CardData before loading again, so a reload after cleanup does
            // not keep the old data alive.
            if (this.cardData != null)
            {
                this.cardData.Dispose();
                this.cardData = null;
            }

            // When the folder is missing, for example after an error left it partly deleted,
            // cardData stays null and the grid is given null.
            if (Directory.Exists(this.cleanupDirPath))
            {
                this.cardData = new CardData(this.cleanupDirPath, false);
            }
            this.dgvBackup.SetData(this.cardData);

            // vrecファイルのサイズを取得
            string vrecFilePath = FileUtil.CombinePath(this.cleanupDirPath, CommonConst.FILE_NAME_VREC);
            // The vrec size is read only when the file exists; it is counted only when every
            // chapter is checked.
            if (File.Exists(vrecFilePath))
            {
                FileInfo vrecInfo = new FileInfo(vrecFilePath);
                this.vrecFileSize = vrecInfo.Length;
            }

            // prctファイルのサイズを取得
            string prctFilePath = FileUtil.CombinePath(this.cleanupDirPath, CommonConst.FILE_NAME_PRCT);
            if (File.Exists(prctFilePath))
            {
                // Shows the grid's event column only when a prct file is present, and caches that
                // file's size for the projected free space.
                this.dgvBackup.EventVisible = true;
                FileInfo prctInfo = new FileInfo(prctFilePath);
                this.prctFileSize = prctInfo.Length;
            }
            else
            {
                this.dgvBackup.EventVisible = false;
            }

            // Refreshes the free-space label for the newly loaded check state before giving focus
            // to the folder name box.
            this.UpdateCleanupSize();
            this.txtFolderName.Focus();
        }

        /// <summary>
        /// クリーンアップ後の空き容量を更新します。
        /// </summary>
        private void UpdateCleanupSize()
        {
            long checkFileSize = this.dgvBackup.GetFileSize();
            // Projected free space is the drive's current free space plus the size of the checked
            // files. Example: 1,000,000,000 bytes free with 500,000,000 bytes checked gives
            // 1,500,000,000.
            long freeSize = DataLibrary.IOUtil.GetFreeDriveSpace(this.cleanupDirPath) + checkFileSize;

            int checkChapterCount = this.dgvBackup.GetCheckChapterCount();
            // The check count must be above zero, or an empty grid, where both counts are 0, would
            // wrongly add the vrec and prct sizes. Adding them when every chapter is checked
            // matches the whole-folder delete in btnOk_Click.
            if (0 < checkChapterCount && checkChapterCount == this.dgvBackup.ChapterCount)
            {
                // 全チャプタを削除する場合はvrecファイルとprctファイルも含める
                freeSize += this.vrecFileSize + this.prctFileSize;
            }

            this.lblCleanupSize.Text = this.GetCapacityString(freeSize);
        }

        /// <summary>
        /// 容量をMB単位の文字列に変換します。
        /// </summary>
        /// <param name="size">容量（バイト）</param>
        /// <returns>MB単位の文字列</returns>
        private string GetCapacityString(long size)
        {
            // Negative sizes produce an empty label. Otherwise bytes become MiB cut down to two
            // decimals and then formatted with one decimal and thousands separators. Example:
            // 1,500,000,000 / 1,048,576 = 1430.511…, truncated to 1430.51, shown as "1,430.5 MB".
            if (size >= 0)
            {
                return string.Format("{0} MB",
                    (Math.Floor(size / 1048576.0 * 100) / 100).ToString("#,##0.0"));
            }
            return "";
        }

        /// <summary>
        /// ロック時のメッセージボックスを表示します。
        /// </summary>
        /// <param name="msg">メッセージ</param>
        /// <param name="caption">キャプション</param>
        /// <param name="buttons">ボタン</param>
        /// <param name="icon">アイコン</param>
        /// <param name="defaultButton">既定のボタン</param>
        private void ShowLockMessage(
            string msg,
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton)
        {
            // 同期オブジェクトのロック
            lock (this.lockObjMessage)
            {
                // Runs on the UI thread through Invoke from DoWork, with this form as the owner of
                // the message box. The lock pairs with the worker's lock when it reads
                // lockMsgResult after Invoke returns.
                this.lockMsgResult = MessageBox.Show(this, msg, caption, buttons, icon, defaultButton);
            }
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCheckOn = new System.Windows.Forms.Button();
            this.btnCheckOff = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblCleanupSizeTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.lblCleanupSize = new System.Windows.Forms.Label();
            this.dgvBackup = new SportsDriveRecorder.Controls.TreeDataGridView();
            this.pnlFolderName = new System.Windows.Forms.Panel();
            this.lblFolderNameTitle = new SportsDriveRecorder.Controls.CustomLabel();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).BeginInit();
            this.pnlFolderName.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.pnlFolderName);
            this.pnlMain.Controls.Add(this.lblCleanupSizeTitle);
            this.pnlMain.Controls.Add(this.lblCleanupSize);
            this.pnlMain.Controls.Add(this.dgvBackup);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnCheckOff);
            this.pnlMain.Controls.Add(this.btnCheckOn);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Size = new System.Drawing.Size(464, 310);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(283, 275);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "実行";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCheckOn
            // 
            this.btnCheckOn.Location = new System.Drawing.Point(15, 243);
            this.btnCheckOn.Name = "btnCheckOn";
            this.btnCheckOn.Size = new System.Drawing.Size(75, 23);
            this.btnCheckOn.TabIndex = 2;
            this.btnCheckOn.Text = "全選択";
            this.btnCheckOn.UseVisualStyleBackColor = true;
            this.btnCheckOn.Click += new System.EventHandler(this.btnCheckOn_Click);
            // 
            // btnCheckOff
            // 
            this.btnCheckOff.Location = new System.Drawing.Point(94, 243);
            this.btnCheckOff.Name = "btnCheckOff";
            this.btnCheckOff.Size = new System.Drawing.Size(75, 23);
            this.btnCheckOff.TabIndex = 3;
            this.btnCheckOff.Text = "全選択解除";
            this.btnCheckOff.UseVisualStyleBackColor = true;
            this.btnCheckOff.Click += new System.EventHandler(this.btnCheckOff_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(376, 275);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblCleanupSizeTitle
            // 
            this.lblCleanupSizeTitle.AutoSize = true;
            this.lblCleanupSizeTitle.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCleanupSizeTitle.Location = new System.Drawing.Point(182, 245);
            this.lblCleanupSizeTitle.Name = "lblCleanupSizeTitle";
            this.lblCleanupSizeTitle.Size = new System.Drawing.Size(163, 15);
            this.lblCleanupSizeTitle.TabIndex = 4;
            this.lblCleanupSizeTitle.Text = "クリーンアップ後の空き容量";
            // 
            // lblCleanupSize
            // 
            this.lblCleanupSize.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCleanupSize.Location = new System.Drawing.Point(331, 245);
            this.lblCleanupSize.Name = "lblCleanupSize";
            this.lblCleanupSize.Size = new System.Drawing.Size(121, 15);
            this.lblCleanupSize.TabIndex = 5;
            this.lblCleanupSize.Text = "0 MB";
            this.lblCleanupSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dgvBackup
            // 
            this.dgvBackup.AllowUserToAddRows = false;
            this.dgvBackup.AllowUserToDeleteRows = false;
            this.dgvBackup.AllowUserToResizeColumns = false;
            this.dgvBackup.AllowUserToResizeRows = false;
            this.dgvBackup.AutoGenerateColumns = false;
            this.dgvBackup.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvBackup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBackup.DataMember = "tblBackup";
            this.dgvBackup.Location = new System.Drawing.Point(12, 42);
            this.dgvBackup.MultiSelect = false;
            this.dgvBackup.Name = "dgvBackup";
            this.dgvBackup.RowHeadersVisible = false;
            this.dgvBackup.RowTemplate.Height = 21;
            this.dgvBackup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvBackup.Size = new System.Drawing.Size(440, 180);
            this.dgvBackup.TabIndex = 1;
            this.dgvBackup.CheckedChanged += new System.EventHandler(this.dgvBackup_CheckedChanged);
            // 
            // pnlFolderName
            // 
            this.pnlFolderName.Controls.Add(this.lblFolderNameTitle);
            this.pnlFolderName.Controls.Add(this.txtFolderName);
            this.pnlFolderName.Location = new System.Drawing.Point(15, 8);
            this.pnlFolderName.Name = "pnlFolderName";
            this.pnlFolderName.Size = new System.Drawing.Size(437, 23);
            this.pnlFolderName.TabIndex = 0;
            // 
            // lblFolderNameTitle
            // 
            this.lblFolderNameTitle.AutoSize = true;
            this.lblFolderNameTitle.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFolderNameTitle.Location = new System.Drawing.Point(3, 3);
            this.lblFolderNameTitle.Name = "lblFolderNameTitle";
            this.lblFolderNameTitle.Size = new System.Drawing.Size(65, 15);
            this.lblFolderNameTitle.TabIndex = 0;
            this.lblFolderNameTitle.Text = "フォルダ名";
            // 
            // txtFolderName
            // 
            this.txtFolderName.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtFolderName.Location = new System.Drawing.Point(74, 0);
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.ReadOnly = true;
            this.txtFolderName.Size = new System.Drawing.Size(360, 22);
            this.txtFolderName.TabIndex = 1;
            // 
            // CleanupDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BtnPopupVisible = false;
            this.ClientSize = new System.Drawing.Size(464, 336);
            this.Name = "CleanupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Title = "クリーンアップデータ選択";
            this.Controls.SetChildIndex(this.pnlMain, 0);
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBackup)).EndInit();
            this.pnlFolderName.ResumeLayout(false);
            this.pnlFolderName.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
