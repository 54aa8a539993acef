/*
 * Appends timestamped lines to a log file in the application's base folder. The Warn and Debug
 * instance methods both go through one static writer, and a static lock keeps writes from
 * different instances or threads from interleaving. GetMethodName reads its caller's name from the
 * stack.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace DataLibrary.Util
{
    /// <summary>
    /// ログ出力（プログラムと同じフォルダのログファイルに時刻付きで追記する）
    /// </summary>
    public class Loggers
    {
        /// <summary>
        /// ログファイルのパス
        /// </summary>
        private static readonly string LOG_FILE_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SportsDriveRecorder.log");

        /// <summary>
        /// 書き込み時のロックオブジェクト
        /// </summary>
        private static readonly object lockObj = new object();

        /// <summary>
        /// 警告を出力します。
        /// </summary>
        /// <param name="message">メッセージ</param>
        public void Warn(string message)
        {
            Write("WARN", message);
        }

        /// <summary>
        /// 例外の詳細を出力します。
        /// </summary>
        /// <param name="err">例外</param>
        public void Debug(Exception err)
        {
            // The exception's ToString includes its type, message and stack trace; a null
            // exception throws here.
            Write("DEBUG", err.ToString());
        }

        /// <summary>
        /// 呼び出し元のメソッド名を取得します。
        /// </summary>
        /// <returns>メソッド名</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetMethodName()
        {
            // Frame 1 is the method that called GetMethodName. NoInlining keeps this method in its
            // own frame so that index 1 still points at the caller.
            return new StackFrame(1).GetMethod().Name;
        }

        /// <summary>
        /// ログファイルに1行追記します。
        /// </summary>
        /// <param name="level">レベル</param>
        /// <param name="message">メッセージ</param>
        private static void Write(string level, string message)
        {
            lock (lockObj)
            {
                // Each call opens, appends to and closes the file, creating it if needed. The line
                // reads as a millisecond timestamp, the level in brackets, then the message.
                File.AppendAllText(LOG_FILE_PATH, string.Format("{0:yyyy/MM/dd HH:mm:ss.fff} [{1}] {2}{3}",
                    DateTime.Now, level, message, Environment.NewLine));
            }
        }
    }
}
