using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SportsDriveRecorder.Const;

namespace SportsDriveRecorder.Types
{
    /// <summary>
    /// カード（またはバックアップフォルダ）の工程とチャプタの一覧
    /// </summary>
    public class CardData : IDisposable
    {
        /// <summary>
        /// チャプタ（チャプタファイルと、同じフォルダの同じ名前のファイル）
        /// </summary>
        public class Chapter
        {
            /// <summary>チャプタファイル名</summary>
            public string Name { get; private set; }
            /// <summary>チャプタのファイルのパス</summary>
            public List<string> FilePathList { get; private set; }
            /// <summary>チャプタのファイルの合計サイズ（バイト）</summary>
            public long FileSize { get; private set; }
            /// <summary>イベントを含むかどうか</summary>
            public bool IsEvent { get; private set; }

            /// <summary>
            /// チャプタを初期化します。
            /// </summary>
            /// <param name="name">チャプタファイル名</param>
            /// <param name="filePathList">チャプタのファイルのパス</param>
            /// <param name="isEvent">イベントを含むかどうか</param>
            public Chapter(string name, List<string> filePathList, bool isEvent)
            {
                this.Name = name;
                this.FilePathList = filePathList;
                this.FileSize = filePathList.Sum(path => new FileInfo(path).Length);
                this.IsEvent = isEvent;
            }
        }

        /// <summary>
        /// 工程（チャプタの並び）の一覧
        /// </summary>
        public List<List<Chapter>> TripList { get; private set; }

        /// <summary>
        /// フォルダの工程ファイルとイベントファイルを読込みます。
        /// </summary>
        /// <param name="dirPath">カードのルートまたはバックアップフォルダのパス</param>
        /// <param name="isEventOnly">イベントを含むチャプタだけを読込むかどうか</param>
        public CardData(string dirPath, bool isEventOnly)
        {
            this.TripList = new List<List<Chapter>>();

            // 工程ファイルがなければ何も読込まない
            string vrecPath = Path.Combine(dirPath, CommonConst.FILE_NAME_VREC);
            if (!File.Exists(vrecPath))
            {
                return;
            }

            HashSet<string> eventNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            string prctPath = Path.Combine(dirPath, CommonConst.FILE_NAME_PRCT);
            if (File.Exists(prctPath))
            {
                eventNames.UnionWith(File.ReadAllLines(prctPath).Select(line => line.Trim()));
            }

            string[] dirFiles = Directory.GetFiles(dirPath);
            foreach (string line in File.ReadAllLines(vrecPath))
            {
                List<Chapter> trip = new List<Chapter>();
                foreach (string name in line.Split(',').Select(item => item.Trim()).Where(item => item.Length > 0))
                {
                    bool isEvent = eventNames.Contains(name);
                    // チャプタファイルがないチャプタは除く
                    if (!File.Exists(Path.Combine(dirPath, name)) || (isEventOnly && !isEvent))
                    {
                        continue;
                    }

                    string baseName = Path.GetFileNameWithoutExtension(name);
                    List<string> filePathList = dirFiles
                        .Where(path => string.Equals(Path.GetFileNameWithoutExtension(path), baseName, StringComparison.OrdinalIgnoreCase))
                        .OrderBy(path => path, StringComparer.OrdinalIgnoreCase)
                        .ToList();
                    trip.Add(new Chapter(name, filePathList, isEvent));
                }

                // チャプタが残らない工程は除く
                if (trip.Count > 0)
                {
                    this.TripList.Add(trip);
                }
            }
        }

        /// <summary>
        /// 読込んだ一覧を破棄します。
        /// </summary>
        public void Dispose()
        {
            this.TripList.Clear();
        }
    }
}
