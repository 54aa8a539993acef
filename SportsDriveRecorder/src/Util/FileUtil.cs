using System.IO;

namespace SportsDriveRecorder.Util
{
    /// <summary>
    /// ファイルパス操作
    /// </summary>
    public class FileUtil
    {
        /// <summary>
        /// パスをフォルダパスとファイル名に分けます。
        /// </summary>
        /// <param name="path">パス</param>
        /// <param name="dirPath">フォルダパス（パスが null か空の場合は null）</param>
        /// <param name="fileName">ファイル名（パスが null か空の場合は null）</param>
        public static void GetFileName(string path, out string dirPath, out string fileName)
        {
            if (string.IsNullOrEmpty(path))
            {
                dirPath = null;
                fileName = null;
                return;
            }

            dirPath = Path.GetDirectoryName(path);
            fileName = Path.GetFileName(path);
        }

        /// <summary>
        /// フォルダパスとファイル名を結合します。
        /// </summary>
        /// <param name="dirPath">フォルダパス</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>結合したパス</returns>
        public static string CombinePath(string dirPath, string fileName)
        {
            return Path.Combine(dirPath, fileName);
        }
    }
}
