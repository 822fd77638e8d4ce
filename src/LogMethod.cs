/*
 * Buffers log lines in a static queue and appends them to a text file from a background thread.
 * Log and Flush enqueue through LogAction. LogAction starts a writer only when no write is running
 * and one of these holds: the call is immediate, more than ten seconds have passed since the last
 * write, or more than 30 entries are waiting. Otherwise entries stay queued until a later call
 * meets one of those conditions. WriteToFile owns the _writing flag under _oLock, drains the queue
 * under the queue's own lock, and resets the flag and write time when done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Services.PUBLIC
{
    /// <summary>
    /// 日志相关操作
    /// </summary>
    public class LogMethod
    {
        /// <summary>
        /// Shared buffer; every Enqueue and Dequeue takes Monitor on this instance.
        /// </summary>
        private static volatile Queue<string> _que = new Queue<string>();
        private static object _oLock = new object();

        /// <summary>
        /// Holds a directory prefix only; path appends the file name directly, so a value set here
        /// needs a trailing separator.
        /// </summary>
        private static string _path = "";

        /// <summary>
        /// 记录日志文件路径
        /// </summary>
        public static string path
        {
            get
            {
                var cpath = _path;
                if (string.IsNullOrEmpty(cpath))
                {
                    // _isLocal is read on every access, so changing it redirects later writes to
                    // the other file.
                    if (_isLocal)
                        cpath = Environment.CurrentDirectory + Path.DirectorySeparatorChar;
                    else
                        cpath = AppDomain.CurrentDomain.BaseDirectory + @"bin\Logs\";
                }
                // Non-local mode writes one file per day, named with DateTimeMethod.ShortFormat
                // plus ".txt", so the name changes at midnight while the process runs.
                return cpath + (_isLocal ? "AppError.log" : DateTime.Now.ToString(DateTimeMethod.ShortFormat) + ".txt");
            }
            set
            {
                _path = value;
            }
        }

        private static object _oLocalLock = new object();


        private static volatile bool _writing = false;
        /// <summary>
        /// The start time counts as the last write, so the ten-second rule first applies ten
        /// seconds after the class is initialized.
        /// </summary>
        private static DateTime _writeTime = DateTime.Now;


        public static void Flush()
        {
            // Passing true bypasses the time and count thresholds, so queued entries are written
            // now unless a write is already in progress.
            LogAction(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "--Flush--" + Environment.NewLine, true);
        }

        public static bool _isLocal = false;

        /// <param name="str">必须已经是完整的</param>
        public static void Log(string str)
        {
            // Callers pass the message body only; the timestamp, mode tag and newline are added
            // here.
            LogAction(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + (_isLocal ? "[Client]" : "[System] ") + str + Environment.NewLine);
        }

        public static void Log(string userName, string edition, string assemblyName, string classFullName, string methodName, object result, object[] parameters)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // The header has second precision, and "yyyy-MM-dd HH:mm:ss [User] " is 19 + 8 =
                // 27 characters, so the 27-space indent lines continuation rows up under the text
                // after it.
                sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                .Append(" [User] ")
                .Append("UserName:")
                .Append(userName)
                .Append(";")
                .Append("Edition:")
                .Append(edition)
                .Append(";")
                .Append("AssemblyName:")
                .Append(assemblyName)
                .Append(";")
                .Append("ClassFullName:")
                .Append(classFullName)
                .Append(";")
                .Append("MethodName:")
                .Append(methodName)
                .AppendLine()
                .Append(new string(' ', 27))
                .Append("Result:")
                .Append(JSonMethod.Serialize(result))
                .Append(";")
                .AppendLine()
                .Append(new string(' ', 27))
                .Append("Parameters:")
                .Append(JSonMethod.Serialize(parameters))
                .AppendLine();
                // Any exception from serialization or queuing is caught and dropped, so the caller
                // is not interrupted.
                LogAction(sb.ToString());
            }
            catch (Exception ex)
            { }
        }

        private static void LogAction(string log)
        {
            LogAction(log, false);
        }
        private static void LogAction(string log, bool imme)
        {
            Monitor.Enter(_que);
            try
            {
                _que.Enqueue(log);
            }
            finally
            {
                Monitor.Exit(_que);
            }

            // Example: with 31 entries queued and no write running, a writer starts even if the
            // last write was two seconds ago.
            if (!_writing && (imme || (DateTime.Now > _writeTime.AddSeconds(10) || _que.Count > 30)))
            {
                ThreadMethod.ThreadStart(() =>
                {
                    // Makes up to 20 attempts 100 ms apart, about two seconds in all; a true
                    // result, which includes finding another writer already active, ends the loop.
                    int st = 20;
                    while (st > 0)
                    {
                        if (WriteToFile()) return;
                        st--;
                        Thread.Sleep(100);
                    }
                }, true);
            }

        }

        private static bool WriteToFile()
        {
            Monitor.Enter(_oLock);
            try
            {
                // Another thread is already draining the queue, and that counts as success for the
                // caller's retry loop.
                if (_writing)
                    return true;
                _writing = true;
            }
            finally
            {
                Monitor.Exit(_oLock);
            }
            FileStream fileStrm = null;

            string addStr = string.Empty;
            try
            {
                if (!System.IO.File.Exists(path))
                    System.IO.File.Create(path).Close();
                fileStrm = new FileStream(path, FileMode.Append, FileAccess.Write);
                while (_que.Count > 0)
                {
                    Monitor.Enter(_que);
                    try
                    {
                        // Each entry is taken under the queue lock one at a time, so producers can
                        // keep enqueuing while the file is written.
                        addStr = _que.Dequeue();
                    }
                    finally
                    {
                        Monitor.Exit(_que);
                    }
                    if (string.IsNullOrEmpty(addStr)) continue;

                    var bs = Encoding.UTF8.GetBytes(addStr);
                    fileStrm.Write(bs, 0, bs.Length);
                    addStr = string.Empty;
                }
                fileStrm.Flush();
                return true;
            }
            catch (Exception ex)
            {
                // The entry being written when the failure happened goes back at the tail of the
                // queue, so it may land after newer entries; entries already written stay in the
                // file.
                if (addStr != string.Empty)
                {
                    Monitor.Enter(_que);
                    try
                    {
                        _que.Enqueue(addStr);
                    }
                    finally
                    {
                        Monitor.Exit(_que);
                    }
                }

                return false;
            }
            finally
            {
                Monitor.Enter(_oLock);
                try
                {
                    // Cleared in finally so a failed write does not block later writers.
                    _writing = false;
                }
                finally
                {
                    Monitor.Exit(_oLock);
                }
                // Resetting the time restarts the ten-second window for the next automatic write.
                _writeTime = DateTime.Now;
                if (null != fileStrm)
                    fileStrm.Close();
            }
        }

        /// <summary>
        /// 日志文件超过4M时删除
        /// </summary>
        public static void DeleteLogFile()
        {
            try
            {
                if (System.IO.File.Exists(path))
                {
                    var f = new FileInfo(path);
                    // The limit is 4 * 1024 * 1024 = 4,194,304 bytes; only the file at the current
                    // path is checked, which in non-local mode is today's file.
                    if (f.Length > 4 * 1024 * 1024)
                        f.Delete();
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
