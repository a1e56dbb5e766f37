// 替身（stand-in）：代替总调度服务器的引导程序接口。
using System;
using System.IO;
using System.Text;
using Quaridor.Client.eNetBoot;

namespace Quaridor.Core
{
    /// <summary>
    /// 总调度服务（替身）
    /// </summary>
    public class MasterService : MarshalByRefObject, INetBootAccessMaster
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public string OnGetMasterServerHostName()
        {
            return Environment.MachineName;
        }

        public string OnGetFileUpdateService(string sParam, ref string errMsg)
        {
            if (MasterServer.G_UpdateDirectory == "")
            {
                errMsg = "总调度服务器未配置文件更新服务器！";
                return "";
            }
            return MasterServer.G_Channel + "|" + MasterServer.G_Host + "|" + MasterServer.G_Port;
        }

        /// <summary>
        /// 企业登录配置表每行：cid|登录信息
        /// </summary>
        public string OnGetCIDCustomLogin(string sCID, ref string errMsg)
        {
            foreach (string myLine in File.ReadAllLines(MasterServer.G_CidTableFile, Encoding.UTF8))
            {
                int mySplit = myLine.IndexOf('|');
                if (mySplit > 0 && string.Equals(myLine.Substring(0, mySplit), sCID, StringComparison.OrdinalIgnoreCase))
                {
                    return myLine.Substring(mySplit + 1);
                }
            }
            errMsg = "企业[" + sCID + "]未在总调度服务器登记！";
            return "";
        }
    }
}
