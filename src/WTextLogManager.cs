/*
 * Appends one timestamped UTF-8 line per call to eNetBoot.log in the application's base directory.
 */
using System;
using System.IO;
using System.Text;

namespace Quaridor.Client.eNetBoot
{
    /// <summary>
    /// 客户端文本日志（程序目录下的eNetBoot.log）
    /// </summary>
    public class WTextLogManager
    {
        private static readonly object _LogLock = new object();

        /// <summary>
        /// 写入一条带时间的日志信息
        /// </summary>
        public static void WriteLogTxtFileMessage(string sMessage)
        {
            // The lock keeps concurrent calls in this process from interleaving their appends.
            lock (_LogLock)
            {
                File.AppendAllText(AppDomain.CurrentDomain.BaseDirectory + "eNetBoot.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + sMessage + "\r\n", Encoding.UTF8);
            }
        }
    }
}
