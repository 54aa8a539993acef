/*
 * Runs a caller-supplied DoWork handler on a background worker once the dialog appears, passing it
 * the constructor's argument, and shows the percentage and message the handler reports. Handlers
 * must be added to DoWork before the dialog is shown. Closing the form or pressing Cancel only
 * requests cancellation, and the form stays open until the worker finishes. Completion then stores
 * Result or Error and sets DialogResult, which closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// 処理をバックグラウンドで実行し、進捗を表示するダイアログ
    /// </summary>
    /// <remarks>
    /// 完了で OK、キャンセルで Cancel（Result は null）、処理の例外で Abort（Error に例外）を返す
    /// </remarks>
    public partial class TaskProgressDialog : CustomDialog
    {
        /// <summary>
        /// 処理に渡す引数
        /// </summary>
        private object argument;

        /// <summary>
        /// バックグラウンドで実行する処理（sender はバックグラウンドワーカー、e.Argument は引数）
        /// </summary>
        public event DoWorkEventHandler DoWork
        {
            add { this.backgroundWorker.DoWork += value; }
            remove { this.backgroundWorker.DoWork -= value; }
        }

        /// <summary>
        /// コメント
        /// </summary>
        public string Comment
        {
            get { return this.lblComment.Text; }
            set { this.lblComment.Text = value; }
        }

        /// <summary>
        /// 処理の結果（e.Result）
        /// </summary>
        public object Result { get; private set; }

        /// <summary>
        /// 処理で発生した例外
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="title">タイトル</param>
        /// <param name="argument">処理に渡す引数</param>
        public TaskProgressDialog(string title, object argument)
        {
            InitializeComponent();

            this.Title = title;
            this.argument = argument;
        }

        /// <summary>
        /// ダイアログが表示された時の処理（処理を開始する）
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Starting in OnShown rather than in the constructor means progress reports arrive
            // while the bar and labels are already on screen.
            this.backgroundWorker.RunWorkerAsync(this.argument);
        }

        /// <summary>
        /// ダイアログを閉じる時の処理（処理中は中止を要求し、完了を待つ）
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.backgroundWorker.IsBusy)
            {
                this.backgroundWorker.CancelAsync();
                // Keeps the form open until the completion handler has set Result or Error and
                // chosen DialogResult, so the caller never sees a close without an outcome.
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// 進捗が報告された時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A percentage outside the bar's Minimum to Maximum range makes this setter throw.
            this.progressBar.Value = e.ProgressPercentage;
            // A UserState that is not a string becomes null here and clears the message.
            this.lblMessage.Text = e.UserState as string;
        }

        /// <summary>
        /// 処理が終わった時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first because reading e.Result after the handler threw would itself
            // throw, and an exception outranks a cancellation.
            if (e.Error != null)
            {
                this.Error = e.Error;
                this.DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                // e.Result is not read here because it throws when the run was cancelled.
                this.Result = null;
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                this.Result = e.Result;
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// キャンセルボタンを押した時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancellation takes effect only if the DoWork handler checks CancellationPending and
            // sets e.Cancel.
            this.backgroundWorker.CancelAsync();
        }
    }
}
