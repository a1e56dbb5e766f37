// 替身（stand-in）：代替总调度服务器和文件交换服务，只提供引导程序调用的功能。
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels.Tcp;

namespace Quaridor.Core
{
    /// <summary>
    /// 总调度服务器（替身）
    /// </summary>
    public class MasterServer
    {
        public static string G_Channel = "tcp";
        public static string G_Host = "";
        public static int G_Port = 0;
        public static string G_CidTableFile = "";
        public static string G_UpdateDirectory = "";

        /// <summary>
        /// 参数：信道(tcp|http|ipc) 主机 端口 企业登录配置表 [更新文件目录]
        /// </summary>
        static void Main(string[] args)
        {
            OnStartService(args[0], args[1], int.Parse(args[2]), args[3], args.Length > 4 ? args[4] : "");
            Console.WriteLine("总调度服务器已启动：" + G_Channel + "://" + G_Host + ":" + G_Port + "，按回车键停止。");
            Console.ReadLine();
        }

        /// <summary>
        /// 注册信道，发布总调度服务和文件交换服务
        /// </summary>
        public static void OnStartService(string sChannel, string sHost, int iPort, string sCidTableFile, string sUpdateDirectory)
        {
            G_Channel = sChannel.ToLower();
            G_Host = sHost;
            G_Port = iPort;
            G_CidTableFile = sCidTableFile;
            G_UpdateDirectory = sUpdateDirectory;
            Hashtable myProps = new Hashtable();
            myProps["port"] = iPort;
            myProps["bindTo"] = sHost;
            IChannel myChannel;
            if (G_Channel == "http")
            {
                myChannel = new HttpServerChannel(myProps, null);
            }
            else if (G_Channel == "ipc")
            {
                myProps["portName"] = sHost + ":" + iPort;
                myChannel = new IpcServerChannel(myProps, null);
            }
            else
            {
                myChannel = new TcpServerChannel(myProps, null);
            }
            ChannelServices.RegisterChannel(myChannel, false);
            RemotingServices.Marshal(new MasterService(), "Core.MasterService.soap");
            RemotingServices.Marshal(new SendFile(), "Quaridor_File_Exchange_Service");
        }
    }
}
