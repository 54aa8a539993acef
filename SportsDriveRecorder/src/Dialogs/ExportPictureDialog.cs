/*
 * Lets the user pick which overlay items (date and time, speed, acceleration, coordinates) to
 * embed in a captured picture, then a JPG destination. The constructor sets the layout from the
 * display mode and the cut-picture flag, and that flag makes the property setters keep every check
 * box cleared. OK opens the save dialog; only a confirmed file name stores the path and closes
 * this dialog with OK, after which the caller reads PathExport and the check properties.
 */
using System;
using System.Windows.Forms;
using SportsDriveRecorder.Const;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// 付加情報選択ダイアログ
    /// </summary>
    public partial class ExportPictureDialog : CustomDialog
    {
        /// <summary>
        /// Used both ways: its directory seeds the save dialog, and after OK it holds the chosen
        /// file path.
        /// </summary>
        private string pathExport = string.Empty;
        private CommonConst.DispMode dispMode;
        /// <summary>
        /// Set once in the constructor; the setters below rely on it so a cut picture is never
        /// given overlay items.
        /// </summary>
        private bool isCutVideo;

        /// <summary>
        /// 出力パス
        /// </summary>
        public string PathExport
        {
            get { return pathExport; }
            set { pathExport = value; }
        }

        /// <summary>
        /// 日時チェック
        /// </summary>
        public bool ChkDatetime
        {
            get { return this.chkDatetime.Checked; }
            set
            {
                // 書き出し映像が切り取り画像の場合は、チェックは常に外しておく
                if (this.isCutVideo)
                {
                    if (this.chkDatetime.Checked)
                        this.chkDatetime.Checked = false;
                }
                else
                {
                    // Outside cut-picture mode the value is applied as given, even to boxes hidden
                    // in AllInOne mode; btnOk_Click clears those later.
                    this.chkDatetime.Checked = value;            
                }
            }
        }

        /// <summary>
        /// 速度チェック
        /// </summary>
        public bool ChkSpeed
        {
            get { return this.chkSpeed.Checked; }
            set
            {
                // 書き出し映像が切り取り画像の場合は、チェックは常に外しておく
                if (this.isCutVideo)
                {
                    if (this.chkSpeed.Checked)
                        this.chkSpeed.Checked = false;
                }
                else
                {
                    this.chkSpeed.Checked = value;
                }
            }
        }

        /// <summary>
        /// 加速度チェック
        /// </summary>
        public bool ChkAcceleration
        {
            get { return this.chkAcceleration.Checked; }
            set
            {
                // 書き出し映像が切り取り画像の場合は、チェックは常に外しておく
                if (this.isCutVideo)
                {
                    if (this.chkAcceleration.Checked)
                        this.chkAcceleration.Checked = false;
                }
                else
                {
                    this.chkAcceleration.Checked = value;
                }
            }
        }

        /// <summary>
        /// 座標チェック
        /// </summary>
        public bool ChkPoint
        {
            get { return this.chkPoint.Checked; }
            set
            {
                // 書き出し映像が切り取り画像の場合は、チェックは常に外しておく
                if (this.isCutVideo)
                {
                    if (this.chkPoint.Checked)
                        this.chkPoint.Checked = false;
                }
                else
                {
                    this.chkPoint.Checked = value;
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExportPictureDialog(CommonConst.DispMode dispMode,bool isCutVideo)
        {
            // Must run first, since every line below touches controls it creates.
            InitializeComponent();

            this.dispMode = dispMode;
            this.isCutVideo = isCutVideo;

            if (dispMode == CommonConst.DispMode.AllInOne)
            {
                this.chkSpeed.Visible = false;
                this.chkAcceleration.Visible = false;
                this.chkPoint.Visible = false;

                System.Drawing.Point location = this.chkDatetime.Location;
                // Centres the lone check box: for example, a form width of 261 and the box's
                // designer width of 48 give X = (261 - 48) / 2 = 106.
                location.X = (this.Width - this.chkDatetime.Width) / 2;
                this.chkDatetime.Location = location;

                this.label1.Text = "映像に日時を埋め込む場合はチェックしてください。";
            }

            if (isCutVideo)
            {
                // The boxes stay visible but disabled, and the red label explains why.
                this.chkDatetime.Enabled = false;
                this.chkSpeed.Enabled = false;
                this.chkAcceleration.Enabled = false;
                this.chkPoint.Enabled = false;
            }
            else
            {
                this.lblCutVideo.Visible = false;
                // Removes the space the hidden label took (35 pixels in the designer) so no gap is
                // left.
                this.Height -= this.lblCutVideo.Height;
            }

        }

        /// <summary>
        /// OKボタンクリック時の処理
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string dirPath;
            string fileName;

            // Only the directory part is used; fileName is discarded.
            FileUtil.GetFileName(this.pathExport, out dirPath, out fileName);

            // Falls back to the snapshot folder when that directory is missing, as with the
            // initial empty PathExport.
            this.saveFileDialog.InitialDirectory = System.IO.Directory.Exists(dirPath) ? dirPath : CommonConst.DIR_PATH_SNAPSHOT;
            this.saveFileDialog.FileName = string.Empty;

            // Cancelling the save dialog leaves this dialog open with no result, so the user can
            // retry.
            if (this.saveFileDialog.ShowDialog(this.Owner) == DialogResult.OK)
            {
                this.pathExport = this.saveFileDialog.FileName;

                // 付加情報画像併用モード時のみ、
                // チェックをすべて外しておく（付加情報画像併用モード時の付加情報オフをここで拾って外しておく）
                if (this.dispMode == CommonConst.DispMode.AllInOne)
                {
                    // The hidden items may still be checked through the setters; clearing them
                    // here makes ChkSpeed, ChkAcceleration and ChkPoint read false in AllInOne
                    // mode.
                    this.chkSpeed.Checked = false;
                    this.chkAcceleration.Checked = false;
                    this.chkPoint.Checked = false;
                }

                // Assigning the result closes the modal dialog.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// キャンセルボタンクリック時の処理
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

    }
}
