/*
 * Lets the user edit the recorder unit's settings: sensor sensitivity, cross-axis correction,
 * heading angle correction, sound recording and three buzzer volumes. On Load it fills the
 * in-memory lookup tables behind the combo boxes and picks defaults. It then overwrites each
 * control from the SettingInfo supplied by the caller, keeping the default whenever a value is
 * absent or fails its range check. Each trackbar and its numeric box mirror each other through
 * paired ValueChanged handlers. OK builds a fresh SettingInfo, saves it to a file under
 * DefaultDirPath, reads it back and compares the two before reporting success and closing with
 * DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DataLibrary.Util;

using SportsDriveRecorder.Const;
using SportsDriveRecorder.Types;
using SportsDriveRecorder.Util;

namespace SportsDriveRecorder.Dialogs
{
    /// <summary>
    /// 本体設定ダイアログ
    /// </summary>
    public partial class ConfigSeparateDialog : CustomDialog
    {
        /// <summary>
        /// 初期センサー感度（標準）
        /// </summary>
        private readonly decimal SENSOR_NORMAL = 0.5M;
        /// <summary>
        /// 初期センサー感度（低）
        /// </summary>
        private readonly decimal SENSOR_HIGH = 0.45M;

        /// <summary>
        /// 動作ディレクトリパス
        /// </summary>
        /// <remarks>ダイアログを表示する時に設定する</remarks>
        private string defaultDirPath = null;

        /// <summary>
        /// 動作ディレクトリパス
        /// </summary>
        /// <remarks>ダイアログを表示する時に設定する</remarks>
        public string DefaultDirPath
        {
            // Read only by the OK handler, which joins it with the setting file name to form the
            // write path, so the caller must set it before the user presses OK.
            get
            {
                return this.defaultDirPath;
            }
            set
            {
                this.defaultDirPath = value;
            }
        }

        /// <summary>
        /// SDR本体設定情報
        /// </summary>
        /// <remarks>ダイアログを表示する時に設定する</remarks>
        private SettingInfo settingInfo = null;

        /// <summary>
        /// SDR本体設定情報
        /// </summary>
        /// <remarks>ダイアログを表示する時に設定する</remarks>
        public SettingInfo SettingInfo
        {
            // When left null, Dialog_Load skips reading and every control keeps its designer or
            // Load default; the OK handler never writes into this object but builds a new one.
            get
            {
                return this.settingInfo;
            }
            set
            {
                this.settingInfo = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfigSeparateDialog()
        {
            // Creates the controls and the DataSet whose four tables are still empty at this
            // point; Dialog_Load fills them.
            InitializeComponent();
        }

        /// <summary>
        /// ダイアログの読込が完了した時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Dialog_Load(object sender, EventArgs e)
        {
            // 対象テーブルにデータがなかったら追加する
            if (0 == this.tblRec.Rows.Count)
            {
                // 録音
                this.tblRec.Rows.Add(1, "する");
                // Each row is (Id, Name); the combo shows Name and returns Id as SelectedValue, so
                // the Ids added here are the numbers later saved to the file.
                this.tblRec.Rows.Add(0, "しない");
            }

            // 対象テーブルにデータがなかったら追加する
            if (0 == this.tblBuzzerAction.Rows.Count)
            {
                // ブザー動作音
                this.tblBuzzerAction.Rows.Add(0, "小");
                this.tblBuzzerAction.Rows.Add(1, "大");
                this.tblBuzzerAction.Rows.Add(2, "消音");
            }

            // 対象テーブルにデータがなかったら追加する
            if (0 == this.tblBuzzerOperation.Rows.Count)
            {
                // ブザー操作音
                this.tblBuzzerOperation.Rows.Add(0, "小");
                this.tblBuzzerOperation.Rows.Add(1, "大");
                this.tblBuzzerOperation.Rows.Add(2, "消音");
            }

            // 対象テーブルにデータがなかったら追加する
            if (0 == this.tblBuzzerNoCard.Rows.Count)
            {
                // カード未挿入エラーブザー音
                this.tblBuzzerNoCard.Rows.Add(0, "小");
                this.tblBuzzerNoCard.Rows.Add(1, "大");
                this.tblBuzzerNoCard.Rows.Add(2, "消音");
            }

            // 初期選択状態を設定する
            this.cmbRec.SelectedValue = 1;
            // Id 1 exists in all four tables, so every combo has a selection even when no settings
            // object is given or a stored value is rejected below.
            this.cmbBuzzerAction.SelectedValue = 1;
            this.cmbBuzzerOperation.SelectedValue = 1;
            this.cmbBuzzerNoCard.SelectedValue = 1;

            // SDR本体設定ファイルを読込む
            if (null != this.settingInfo)
            {
                // Each setting has its own inner try so that one unreadable value falls back to
                // its default without stopping the others; the outer catch only receives
                // exceptions that escape those inner handlers.
                try
                {
                    // Gトリガレベル（データの型はG*100）
                    try
                    {
                        // The value is stored as G times 100, so a stored 45 becomes 0.45 G; a
                        // null result leaves the designer default of 0.50.
                        int? nGTrg = this.settingInfo.GetGTrgLevel();
                        if (nGTrg.HasValue)
                        {
                            decimal dGTrg = (decimal)nGTrg / 100;
                            // データ範囲内ならコンボボックスの初期値に設定する
                            if (SettingInfo.checkRange(dGTrg, this.nmrDtlSns.Minimum, this.nmrDtlSns.Maximum, true))
                            {
                                // The range check matters because assigning NumericUpDown.Value
                                // outside Minimum..Maximum (0.30 to 0.70 here) throws; this
                                // assignment also raises nmrDtlSns_ValueChanged, which moves the
                                // trackbar.
                                this.nmrDtlSns.Value = dGTrg;
                            }
                        }
                    }
                    catch
                    {
                        // 発生しない想定
                        this.nmrDtlSns.Value = SENSOR_NORMAL;
                    }

                    // 横G補正値
                    try
                    {
                        // 横G補正値（データの型はG*100）
                        int? nGTrg = this.settingInfo.GetGTrgCross();
                        // Same G*100 encoding: a stored 25 gives 0.25, which is accepted only
                        // within 0.10 to 0.50; otherwise the designer default of 0.10 stays.
                        if (nGTrg.HasValue)
                        {
                            decimal dGTrg = (decimal)nGTrg / 100;
                            // データ範囲内ならコンボボックスの初期値に設定する
                            if (SettingInfo.checkRange(dGTrg, this.nmrDtlCrs.Minimum, this.nmrDtlCrs.Maximum, true))
                            {
                                this.nmrDtlCrs.Value = dGTrg;
                            }
                        }
                    }
                    catch
                    {
                        // 発生しない想定
                        this.nmrDtlCrs.Value = .1M;
                    }

                    // 角度補正値
                    try
                    {
                        bool? bUse;
                        int? nModAngle;
                        // Both parts come back through out parameters, and both must have values
                        // before either control is touched.
                        this.settingInfo.GetModAngle(out bUse, out nModAngle);
                        // データ範囲内ならコンボボックスの初期値に設定する
                        if (bUse.HasValue && nModAngle.HasValue)
                        {
                            if (SettingInfo.checkRange(nModAngle.Value, this.nmrDtlAngle.Minimum, this.nmrDtlAngle.Maximum, true))
                            {
                                // Checked starts true from the designer, so only a stored false
                                // raises chkDtlAngle_CheckedChanged, which finds the numeric box
                                // disabled and enables it; a stored true leaves the box disabled
                                // while it still shows the stored angle.
                                this.chkDtlAngle.Checked = bUse.Value;
                                this.nmrDtlAngle.Value = nModAngle.Value;
                            }
                        }
                    }
                    catch
                    {
                        // Falls back to the designer state: automatic learning on and an angle of
                        // 0.
                        this.chkDtlAngle.Checked = true;
                        this.nmrDtlAngle.Value = 0;
                    }

                    // 録音
                    try
                    {
                        // The Rec table holds only Ids 0 and 1, hence the range 0..1; the buzzer
                        // settings below check 0..2 to match their three rows.
                        int? nRec = this.settingInfo.GetRecSound();
                        // 規定内ならコンボボックスの初期値に設定する
                        if(nRec.HasValue && SettingInfo.checkRange(nRec.Value, 0, 1, true))
                        {
                            this.cmbRec.SelectedValue = nRec.Value;
                        }
                    }
                    catch
                    {
                        // 発生しない想定
                        this.cmbRec.SelectedValue = 1;
                    }

                    // ブザー動作音
                    try
                    {
                        int? nBuzzerAction = this.settingInfo.GetBuzzAction();
                        // 規定内ならコンボボックスの初期値に設定する
                        if (nBuzzerAction.HasValue && SettingInfo.checkRange(nBuzzerAction.Value, 0, 2, true))
                        {
                            this.cmbBuzzerAction.SelectedValue = nBuzzerAction.Value;
                        }
                    }
                    catch
                    {
                        // 発生しない想定
                        this.cmbBuzzerAction.SelectedValue = 1;
                    }

                    // ブザー操作音
                    try
                    {
                        int? nBuzzerOperation = this.settingInfo.GetBuzzOperation();
                        // 規定内ならコンボボックスの初期値に設定する
                        if (nBuzzerOperation.HasValue && SettingInfo.checkRange(nBuzzerOperation.Value, 0, 2, true))
                        {
                            this.cmbBuzzerOperation.SelectedValue = nBuzzerOperation.Value;
                        }
                    }
                    catch
                    {
                        // 発生しない想定
                        this.cmbBuzzerOperation.SelectedValue = 1;
                    }

                    // カード未挿入エラーブザー音
                    try
                    {
                        int? nBuzzerNoCard = this.settingInfo.GetBuzzNoCard();
                        // 規定内ならコンボボックスの初期値に設定する
                        if (nBuzzerNoCard.HasValue && SettingInfo.checkRange(nBuzzerNoCard.Value, 0, 2, true))
                        {
                            this.cmbBuzzerNoCard.SelectedValue = nBuzzerNoCard.Value;
                        }
                    }
                    catch
                    {
                        // 発生しない想定
                        this.cmbBuzzerNoCard.SelectedValue = 1;
                    }
                }
                catch (Exception e1)
                {
                    // Logs the message as a warning and the full exception at debug level, then
                    // tells the user; the dialog stays open with whatever values had already been
                    // applied.
                    Loggers lg = new Loggers();
                    lg.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), e1.Message));
                    lg.Debug(e1);

                    MessageBox.Show(this, "設定ファイルを読込めません。",
                                          "警告",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Warning,
                                          MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// ダイアログが閉まった時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void ConfigSeparateDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// 標準ボタンを押下した時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btnDtlSnsNormal_Click(object sender, EventArgs e)
        {
            // センサー感度を標準値に設定する
            this.nmrDtlSns.Value = SENSOR_NORMAL;
        }

        /// <summary>
        /// 高感度ボタンを押下した時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btnDtlSnsHigh_Click(object sender, EventArgs e)
        {
            // センサー感度を低値（高感度）に設定する
            this.nmrDtlSns.Value = SENSOR_HIGH;
        }

        /// <summary>
        /// センサー感度の値が変更された時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void trcDtlSns_ValueChanged(object sender, EventArgs e)
        {
            // The trackbar runs opposite to the numeric value, so moving toward the end labelled 高
            // lowers the G threshold. With bounds 30 and 70, d is 100, and slider 45 gives
            // (100-45)/100 = 0.55. This assignment raises nmrDtlSns_ValueChanged, which computes
            // the same slider position back, and the exchange ends there because an unchanged
            // value raises no event.
            decimal d = this.trcDtlSns.Minimum + this.trcDtlSns.Maximum;
            this.nmrDtlSns.Value = (d - this.trcDtlSns.Value) / 100;
        }

        /// <summary>
        /// 感度の値が変更された時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void nmrDtlSns_ValueChanged(object sender, EventArgs e)
        {
            // Inverse of trcDtlSns_ValueChanged: d is 0.30+0.70 = 1.00, so 0.45 maps to
            // (1.00-0.45)*100 = 55. The Minimum+Maximum sums of the two controls must stay in step
            // (30+70 and 0.30+0.70), or the two mappings disagree.
            decimal d = this.nmrDtlSns.Minimum + this.nmrDtlSns.Maximum;
            this.trcDtlSns.Value = Decimal.ToInt32((d - this.nmrDtlSns.Value) * 100);
        }

        /// <summary>
        /// 横軸補正の値が変更された時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void trcDtlCross_ValueChanged(object sender, EventArgs e)
        {
            // Direct mapping: slider 25 gives 0.25, because the trackbar range 10..50 is the
            // numeric range 0.10..0.50 times 100.
            this.nmrDtlCrs.Value = (decimal)this.trcDtlCrs.Value / 100;
        }

        /// <summary>
        /// 横軸補正の数値が変更された時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void nmrDtlCrs_ValueChanged(object sender, EventArgs e)
        {
            // Decimal.ToInt32 truncates, but with the box's two decimal places the product is a
            // whole number; for example, 0.37 gives 37.
            this.trcDtlCrs.Value = Decimal.ToInt32(this.nmrDtlCrs.Value * 100);
        }

        /// <summary>
        /// 角度調整のCheckBoxが変更された時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void chkDtlAngle_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box (automatic learning) disables the angle box and resets it to 0, and
            // unchecking enables it for manual entry. The branch is chosen from Enabled rather
            // than Checked, so this works only while Enabled stays the opposite of Checked, as the
            // designer sets them.
            if (this.nmrDtlAngle.Enabled)
            {
                this.nmrDtlAngle.Enabled = false;
                this.nmrDtlAngle.Value = 0;
            }
            else
            {
                this.nmrDtlAngle.Enabled = true;
            }
        }

        /// <summary>
        /// キャンセルボタンを押下した時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it; the designer also makes this
            // button the form's CancelButton, so pressing Esc ends here too.
            DialogResult = DialogResult.Cancel;
        }
        
        /// <summary>
        /// OKボタンを押下した時の処理
        /// </summary>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Nothing is written unless the user confirms; choosing Cancel in this prompt leaves
            // the dialog open with its current values.
            DialogResult dialogResult = MessageBox.Show(this, "設定ファイルを書き込みます。よろしいですか？",
                              "確認",
                              MessageBoxButtons.OKCancel,
                              MessageBoxIcon.Question,
                              MessageBoxDefaultButton.Button1);
            if (DialogResult.OK == dialogResult)
            {
                // 書き込む設定ファイルパス
                string sWritePath = FileUtil.CombinePath(this.defaultDirPath, CommonConst.FILE_NAME_SETTING_WRITE);

                // 設定情報を作成する
                SettingInfo oSettingInfo = new SettingInfo();

                // Gトリガレベル（データの型はG*100）
                oSettingInfo.SetGTrgLevel(Decimal.ToInt32(this.nmrDtlSns.Value * 100));
                // Gトリガ時間
                oSettingInfo.SetGTrgTime(10);
                // そよ風トリガレベル
                oSettingInfo.SetPTrgLevel(20);
                // そよ風トリガ時間
                oSettingInfo.SetPTrgTime(4);
                // 横G補正値（データの型はG*100）
                oSettingInfo.SetGTrgCross(Decimal.ToInt32(this.nmrDtlCrs.Value * 100));
                // 角度補正
                oSettingInfo.SetModAngle(this.chkDtlAngle.Checked, Decimal.ToInt32(this.nmrDtlAngle.Value));
                // 音声録音
                oSettingInfo.SetRecSound((int)this.cmbRec.SelectedValue);
                // ブザー動作音
                oSettingInfo.SetBuzzAction((int)this.cmbBuzzerAction.SelectedValue);
                // ブザー操作音
                oSettingInfo.SetBuzzOperation((int)this.cmbBuzzerOperation.SelectedValue);
                // ブザー未挿入エラー音
                oSettingInfo.SetBuzzNoCard((int)this.cmbBuzzerNoCard.SelectedValue);

                // The new object is filled from the controls plus fixed numbers for the G trigger
                // time and the breeze trigger level and time, not from the SettingInfo property.
                // Save and the read-back share one try, so any I/O error ends in the same warning.
                try
                {
                    // 本体設定ファイルにセーブする
                    oSettingInfo.Save(sWritePath);

                    // セットした設定をファイルから読み込み
                    SettingInfo SetSettingInfo = new SettingInfo();
                    // Reading the file back into a second object and comparing it with Equals
                    // confirms that what was saved loads as the same settings.
                    SetSettingInfo.Load(sWritePath);

                    // 設定値がファイルに保存できたかどうか
                    if (!oSettingInfo.Equals(SetSettingInfo))
                    {
                        try
                        {
                            // 作成途中のの設定ファイルを削除する
                            FileInfo fi = new FileInfo(sWritePath);
                            // The file that failed the comparison is removed so it is not left in
                            // place; any error from the delete is ignored, and the warning below
                            // still appears.
                            fi.Delete();
                        }
                        catch
                        {
                            // 何もしない
                        }
                        MessageBox.Show(this, "設定ファイルを書き込めません。",
                                          "警告",
                                           MessageBoxButtons.OK,
                                           MessageBoxIcon.Warning,
                                           MessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        MessageBox.Show(this, "設定ファイルを書き込みました。",
                                             "情報",
                                             MessageBoxButtons.OK,
                                             MessageBoxIcon.Information,
                                             MessageBoxDefaultButton.Button1);
                        // Only this path closes the dialog with OK; every failure path keeps the
                        // dialog open so the user can retry or cancel.
                        DialogResult = DialogResult.OK;
                    }
                }
                catch (Exception e1)
                {
                    // Uses the same logging and warning as the load path; DialogResult is left
                    // unset, so the dialog stays open.
                    Loggers lg = new Loggers();
                    lg.Warn(string.Format("{0} 警告内容:{1}", Loggers.GetMethodName(), e1.Message));
                    lg.Debug(e1);

                    MessageBox.Show(this, "設定ファイルを書き込めません。",
                                          "警告",
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Warning,
                                          MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// NumericUpDownの値が確定する時の処理
        /// </summary>
        /// <remarks>
        /// NumericUpDownの値が確定する時、
        /// 値が入っていなかったら、現在値を表示する
        /// </remarks>
        /// <param name="sender">呼び出し元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void nmr_Validating(object sender, CancelEventArgs e)
        {
            // This handler is shared by the three numeric boxes and ignores any other sender.
            if (sender is NumericUpDown)
            {
                NumericUpDown nmr = (NumericUpDown)sender;

                // A user who clears the box leaves empty text while Value still holds the last
                // accepted number; rewriting the text from Value with two decimals, so that 0.5
                // becomes "0.50", restores it before focus moves on.
                if (string.IsNullOrEmpty(nmr.Text))
                {
                    nmr.Text = nmr.Value.ToString("0.00");
                }
            }
        }
    }
}
