using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json;

namespace Remote.Base.Helper
{
    /// <summary>
    /// 写日志到程序目录下的Logs\yyyyMMdd.log
    /// </summary>
    public static class LoggerHelper
    {
        /// <summary>
        /// Serializes appends from concurrent callers, so lines from different threads do not
        /// collide on the same daily file.
        /// </summary>
        private static readonly object fileLock = new object();

        /// <summary>
        /// Never throws. Any failure, such as a directory that cannot be created or a locked file,
        /// is swallowed so that logging cannot break the caller.
        /// </summary>
        public static void WriteLog(string message)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                Directory.CreateDirectory(dir);
                lock (fileLock)
                {
                    // The file name uses the date at the moment of writing, so entries made after
                    // midnight go to the next day's file.
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static class JsonHelper
    {
        public static string ToJsonString(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }

    /// <summary>
    /// 服务端返回的DataSet：带架构的XML，GZip压缩
    /// </summary>
    public static class DSHelper
    {
        public static DataSet DeCompress(byte[] data)
        {
            var ds = new DataSet();
            // Disposing the GZipStream also disposes the MemoryStream it wraps.
            using (var zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                // ReadSchema applies the schema carried inline in the XML, so column types come
                // through as sent instead of being inferred.
                ds.ReadXml(zip, XmlReadMode.ReadSchema);
            }
            return ds;
        }
    }
}

namespace Remote.Base.Utils
{
    public static class CommonUtil
    {
        /// <summary>
        /// 执行action，异常只记日志；action抛出异常时返回false
        /// </summary>
        public static bool TryCatch(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                // Only the method name and message are logged; the stack trace is dropped.
                Remote.Base.Helper.LoggerHelper.WriteLog("Method:" + action.Method.Name + "|Message:" + e.Message);
                return false;
            }
        }
    }
}
