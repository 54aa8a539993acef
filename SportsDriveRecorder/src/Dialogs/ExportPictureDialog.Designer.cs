namespace SportsDriveRecorder.Dialogs
{
    partial class ExportPictureDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new SportsDriveRecorder.Controls.CustomLabel();
            this.chkDatetime = new System.Windows.Forms.CheckBox();
            this.chkSpeed = new System.Windows.Forms.CheckBox();
            this.chkAcceleration = new System.Windows.Forms.CheckBox();
            this.chkPoint = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.lblCutVideo = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.lblCutVideo);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.label1);
            this.pnlMain.Controls.Add(this.chkDatetime);
            this.pnlMain.Controls.Add(this.chkPoint);
            this.pnlMain.Controls.Add(this.chkSpeed);
            this.pnlMain.Controls.Add(this.chkAcceleration);
            this.pnlMain.Size = new System.Drawing.Size(261, 122);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "映像に埋め込む付加情報を選択します。";
            // 
            // chkDatetime
            // 
            this.chkDatetime.AutoSize = true;
            this.chkDatetime.Location = new System.Drawing.Point(19, 30);
            this.chkDatetime.Name = "chkDatetime";
            this.chkDatetime.Size = new System.Drawing.Size(48, 16);
            this.chkDatetime.TabIndex = 1;
            this.chkDatetime.Text = "日時";
            this.chkDatetime.UseVisualStyleBackColor = true;
            // 
            // chkSpeed
            // 
            this.chkSpeed.AutoSize = true;
            this.chkSpeed.Location = new System.Drawing.Point(73, 30);
            this.chkSpeed.Name = "chkSpeed";
            this.chkSpeed.Size = new System.Drawing.Size(48, 16);
            this.chkSpeed.TabIndex = 2;
            this.chkSpeed.Text = "速度";
            this.chkSpeed.UseVisualStyleBackColor = true;
            // 
            // chkAcceleration
            // 
            this.chkAcceleration.AutoSize = true;
            this.chkAcceleration.Location = new System.Drawing.Point(127, 30);
            this.chkAcceleration.Name = "chkAcceleration";
            this.chkAcceleration.Size = new System.Drawing.Size(60, 16);
            this.chkAcceleration.TabIndex = 3;
            this.chkAcceleration.Text = "加速度";
            this.chkAcceleration.UseVisualStyleBackColor = true;
            // 
            // chkPoint
            // 
            this.chkPoint.AutoSize = true;
            this.chkPoint.Location = new System.Drawing.Point(193, 30);
            this.chkPoint.Name = "chkPoint";
            this.chkPoint.Size = new System.Drawing.Size(48, 16);
            this.chkPoint.TabIndex = 4;
            this.chkPoint.Text = "座標";
            this.chkPoint.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.Location = new System.Drawing.Point(52, 87);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(133, 87);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "jpg";
            this.saveFileDialog.Filter = "JPGファイル (*.jpg)|*.jpg";
            this.saveFileDialog.Title = "保存先";
            // 
            // lblCutVideo
            // 
            this.lblCutVideo.ForeColor = System.Drawing.Color.Red;
            this.lblCutVideo.Location = new System.Drawing.Point(12, 49);
            this.lblCutVideo.Name = "lblCutVideo";
            this.lblCutVideo.Size = new System.Drawing.Size(229, 35);
            this.lblCutVideo.TabIndex = 9;
            this.lblCutVideo.Text = "※切り取り画像の場合は、新たに付加情報の埋め込みはできません";
            this.lblCutVideo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ExportPictureDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BtnPopupVisible = false;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(261, 148);
            this.Name = "ExportPictureDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Title = "画面キャプチャ";
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private SportsDriveRecorder.Controls.CustomLabel label1;
        private System.Windows.Forms.CheckBox chkDatetime;
        private System.Windows.Forms.CheckBox chkSpeed;
        private System.Windows.Forms.CheckBox chkAcceleration;
        private System.Windows.Forms.CheckBox chkPoint;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label lblCutVideo;
    }
}
