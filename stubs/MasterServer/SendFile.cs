// 替身（stand-in）：代替文件交换服务，提供更新文件目录下的文件。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Quaridor.FileExchangeService;

namespace Quaridor.Core
{
    /// <summary>
    /// 文件交换服务（替身）
    /// </summary>
    public class SendFile : MarshalByRefObject, ISendFile
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// 更新文件目录（以目录分隔符结尾）
        /// </summary>
        private static string OnGetUpdateRoot()
        {
            return Path.GetFullPath(MasterServer.G_UpdateDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        public string OnGetFileDownList(string sParam)
        {
            string myRoot = OnGetUpdateRoot();
            List<string> myFileList = new List<string>();
            foreach (string myFile in Directory.GetFiles(myRoot, "*", SearchOption.AllDirectories))
            {
                FileInfo myFileInfo = new FileInfo(myFile);
                string myServerFile = myFile.Substring(myRoot.Length);
                string mySubDir = Path.GetDirectoryName(myServerFile).Replace(Path.DirectorySeparatorChar, '\\');
                myFileList.Add(myServerFile + "|" + myFileInfo.Name + "|" + mySubDir + "|" + myFileInfo.Length + "|" + myFileInfo.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
            return string.Join(",", myFileList);
        }

        public bool OnGetFileBytes(string sServerFileName, int iStart, int iCount, ref byte[] bytes)
        {
            string myRoot = OnGetUpdateRoot();
            string myFile = Path.GetFullPath(myRoot + sServerFileName);
            if (!myFile.StartsWith(myRoot) || !File.Exists(myFile))
            {
                return false;
            }
            using (FileStream myfs = new FileStream(myFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (myfs.Length < (long)iStart + iCount)
                {
                    return false;
                }
                bytes = new byte[iCount];
                myfs.Seek(iStart, SeekOrigin.Begin);
                int myRead = 0;
                while (myRead < iCount)
                {
                    myRead += myfs.Read(bytes, myRead, iCount - myRead);
                }
            }
            return true;
        }
    }
}
