/*
 * Two static file-system helpers: one reads the free space on the volume that holds a path, the
 * other lists a folder's subfolders sorted by name.
 */
using System;
using System.IO;
using System.Linq;

namespace DataLibrary
{
    /// <summary>
    /// ドライブ・フォルダ操作
    /// </summary>
    public class IOUtil
    {
        /// <summary>
        /// パスを含むドライブの空き容量を取得します。
        /// </summary>
        /// <param name="path">パス</param>
        /// <returns>空き容量（バイト）</returns>
        public static long GetFreeDriveSpace(string path)
        {
            // A relative path is resolved against the current directory so that the prefix match
            // against drive roots works.
            string fullPath = Path.GetFullPath(path);
            // パスを含むドライブのうち、ルートが最も長いもの（マウント先）
            DriveInfo drive = DriveInfo.GetDrives()
                .Where(d => fullPath.StartsWith(d.Name, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(d => d.Name.Length)
                .First();
            // Where roots nest, as with "D:\" and a volume mounted at "D:\mnt\card\", the longer
            // root wins. First throws when no drive root is a prefix of the path.
            return drive.AvailableFreeSpace;
        }

        /// <summary>
        /// サブフォルダの一覧を名前順に取得します。
        /// </summary>
        /// <param name="path">フォルダパス</param>
        /// <returns>サブフォルダのパス（パスが空か存在しない場合は空の配列）</returns>
        public static string[] GetDirectories(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                return new string[0];
            }

            string[] dirs = Directory.GetDirectories(path);
            // The ordinal case-insensitive sort makes the order independent of culture and of the
            // order the file system returns.
            Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
            return dirs;
        }
    }
}
