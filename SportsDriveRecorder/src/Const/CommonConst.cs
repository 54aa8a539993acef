using System;
using System.IO;

namespace SportsDriveRecorder.Const
{
    /// <summary>
    /// 共通定数
    /// </summary>
    public class CommonConst
    {
        /// <summary>
        /// 工程ファイル名（1行に1工程、チャプタファイル名をカンマ区切りで並べる）
        /// </summary>
        public const string FILE_NAME_VREC = "RECORD.VREC";

        /// <summary>
        /// イベントファイル名（1行に1つ、イベントを含むチャプタファイル名）
        /// </summary>
        public const string FILE_NAME_PRCT = "PROTECT.PRCT";

        /// <summary>
        /// 本体設定ファイル名（書き込み用）
        /// </summary>
        public const string FILE_NAME_SETTING_WRITE = "SETTING.INI";

        /// <summary>
        /// 画面キャプチャの既定の保存先フォルダ
        /// </summary>
        public static readonly string DIR_PATH_SNAPSHOT = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

        /// <summary>
        /// PC映像の既定のフォルダ
        /// </summary>
        public static readonly string DIR_PATH_FILEPC = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);

        /// <summary>
        /// バックアップフォルダのルート（サブフォルダ1つが1バックアップ）
        /// </summary>
        public static readonly string DIR_PATH_BACKUP = Path.Combine(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "SportsDriveRecorder"), "Backup");

        /// <summary>
        /// 表示モード
        /// </summary>
        public enum DispMode
        {
            /// <summary>通常</summary>
            Normal,
            /// <summary>付加情報画像併用</summary>
            AllInOne
        }
    }
}
