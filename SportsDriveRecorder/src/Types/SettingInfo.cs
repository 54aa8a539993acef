using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// SDR本体設定情報（SETTING.INI の KEY=VALUE 行、値は整数）
    /// </summary>
    public class SettingInfo
    {
        private const string GTRG_LEVEL = "GTRG_LEVEL";
        private const string GTRG_TIME = "GTRG_TIME";
        private const string PTRG_LEVEL = "PTRG_LEVEL";
        private const string PTRG_TIME = "PTRG_TIME";
        private const string GTRG_CROSS = "GTRG_CROSS";
        private const string MOD_ANGLE_USE = "MOD_ANGLE_USE";
        private const string MOD_ANGLE = "MOD_ANGLE";
        private const string REC_SOUND = "REC_SOUND";
        private const string BUZZ_ACTION = "BUZZ_ACTION";
        private const string BUZZ_OPERATION = "BUZZ_OPERATION";
        private const string BUZZ_NOCARD = "BUZZ_NOCARD";

        /// <summary>
        /// 設定ファイルのキー（書き込み順）
        /// </summary>
        private static readonly string[] KEYS = {
            GTRG_LEVEL, GTRG_TIME, PTRG_LEVEL, PTRG_TIME, GTRG_CROSS, MOD_ANGLE_USE, MOD_ANGLE,
            REC_SOUND, BUZZ_ACTION, BUZZ_OPERATION, BUZZ_NOCARD };

        /// <summary>
        /// 設定値（ないキーは未設定）
        /// </summary>
        private readonly Dictionary<string, int> values = new Dictionary<string, int>();

        /// <summary>Gトリガレベル（G*100）を取得します。</summary>
        public int? GetGTrgLevel() { return this.GetValue(GTRG_LEVEL); }
        /// <summary>横G補正値（G*100）を取得します。</summary>
        public int? GetGTrgCross() { return this.GetValue(GTRG_CROSS); }
        /// <summary>音声録音を取得します。</summary>
        public int? GetRecSound() { return this.GetValue(REC_SOUND); }
        /// <summary>ブザー動作音を取得します。</summary>
        public int? GetBuzzAction() { return this.GetValue(BUZZ_ACTION); }
        /// <summary>ブザー操作音を取得します。</summary>
        public int? GetBuzzOperation() { return this.GetValue(BUZZ_OPERATION); }
        /// <summary>カード未挿入エラーブザー音を取得します。</summary>
        public int? GetBuzzNoCard() { return this.GetValue(BUZZ_NOCARD); }

        /// <summary>
        /// 角度補正を取得します。
        /// </summary>
        /// <param name="use">自動学習するかどうか</param>
        /// <param name="angle">補正角度</param>
        public void GetModAngle(out bool? use, out int? angle)
        {
            int? nUse = this.GetValue(MOD_ANGLE_USE);
            use = nUse.HasValue ? nUse.Value != 0 : (bool?)null;
            angle = this.GetValue(MOD_ANGLE);
        }

        /// <summary>Gトリガレベル（G*100）を設定します。</summary>
        public void SetGTrgLevel(int value) { this.values[GTRG_LEVEL] = value; }
        /// <summary>Gトリガ時間を設定します。</summary>
        public void SetGTrgTime(int value) { this.values[GTRG_TIME] = value; }
        /// <summary>そよ風トリガレベルを設定します。</summary>
        public void SetPTrgLevel(int value) { this.values[PTRG_LEVEL] = value; }
        /// <summary>そよ風トリガ時間を設定します。</summary>
        public void SetPTrgTime(int value) { this.values[PTRG_TIME] = value; }
        /// <summary>横G補正値（G*100）を設定します。</summary>
        public void SetGTrgCross(int value) { this.values[GTRG_CROSS] = value; }
        /// <summary>音声録音を設定します。</summary>
        public void SetRecSound(int value) { this.values[REC_SOUND] = value; }
        /// <summary>ブザー動作音を設定します。</summary>
        public void SetBuzzAction(int value) { this.values[BUZZ_ACTION] = value; }
        /// <summary>ブザー操作音を設定します。</summary>
        public void SetBuzzOperation(int value) { this.values[BUZZ_OPERATION] = value; }
        /// <summary>カード未挿入エラーブザー音を設定します。</summary>
        public void SetBuzzNoCard(int value) { this.values[BUZZ_NOCARD] = value; }

        /// <summary>
        /// 角度補正を設定します。
        /// </summary>
        /// <param name="use">自動学習するかどうか</param>
        /// <param name="angle">補正角度</param>
        public void SetModAngle(bool use, int angle)
        {
            this.values[MOD_ANGLE_USE] = use ? 1 : 0;
            this.values[MOD_ANGLE] = angle;
        }

        /// <summary>
        /// 設定ファイルに書き込みます。
        /// </summary>
        /// <param name="path">設定ファイルのパス</param>
        public void Save(string path)
        {
            File.WriteAllLines(path, KEYS.Where(this.values.ContainsKey).Select(key => key + "=" + this.values[key]));
        }

        /// <summary>
        /// 設定ファイルを読込みます（ないキーや数値でない値は未設定）。
        /// </summary>
        /// <param name="path">設定ファイルのパス</param>
        public void Load(string path)
        {
            this.values.Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                int index = line.IndexOf('=');
                if (index <= 0)
                {
                    continue;
                }

                string key = line.Substring(0, index).Trim();
                int value;
                if (KEYS.Contains(key) && int.TryParse(line.Substring(index + 1).Trim(), out value))
                {
                    this.values[key] = value;
                }
            }
        }

        /// <summary>
        /// 値が範囲内かどうかを判定します。
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <param name="isInclude">最小値・最大値を範囲に含めるかどうか</param>
        /// <returns>範囲内なら true</returns>
        public static bool checkRange(decimal value, decimal min, decimal max, bool isInclude)
        {
            if (isInclude)
            {
                return min <= value && value <= max;
            }
            return min < value && value < max;
        }

        /// <summary>
        /// すべての設定値が等しいかどうかを判定します。
        /// </summary>
        /// <param name="obj">比較する設定情報</param>
        /// <returns>等しければ true</returns>
        public override bool Equals(object obj)
        {
            SettingInfo other = obj as SettingInfo;
            return other != null && KEYS.All(key => this.GetValue(key) == other.GetValue(key));
        }

        /// <summary>
        /// ハッシュ値を取得します。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode()
        {
            return KEYS.Aggregate(17, (hash, key) => hash * 31 + this.GetValue(key).GetHashCode());
        }

        /// <summary>
        /// キーの値を取得します。
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>値（未設定なら null）</returns>
        private int? GetValue(string key)
        {
            int value;
            return this.values.TryGetValue(key, out value) ? value : (int?)null;
        }
    }
}
