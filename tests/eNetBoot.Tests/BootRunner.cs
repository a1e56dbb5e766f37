/*
 * Runs the boot flow in-process the way the launcher would, against MasterService and TestSendFile
 * published over TCP remoting on a loopback port of this same process. A test calls OnReset to
 * rebuild the client directory and the server's static configuration, then calls OnRunBoot with
 * steps made by Box and Step. A WinForms timer tries those steps in order while Boot's modal forms
 * are up. The server statics, TestSendFile.G_ExtraFileItem and G_Seen are shared by every run,
 * which is why the assembly turns off parallel tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;
using Quaridor.Core;
using Quaridor.FileExchangeService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaridor.Client.eNetBoot.Tests
{
    /// <summary>
    /// 像启动程序一样运行引导程序，由测试回答它的对话框
    /// </summary>
    public static class BootRunner
    {
        /// <summary>
        /// Static fields initialise in textual order, so the closed port is picked before the
        /// server starts; the server is started once, on first use of BootRunner.
        /// </summary>
        public static readonly string G_BaseDir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string G_UpdateDir = G_BaseDir + "upd/";
        public static readonly int G_ClosedPort = OnGetFreePort();
        public static readonly int G_ServerPort = OnStartServer();
        /// <summary>
        /// 运行中出现过的窗体名和消息框内容
        /// </summary>
        public static readonly List<string> G_Seen = new List<string>();

        /// <summary>
        /// Port 0 lets the OS choose a free loopback port; the listener stops at once, so the port
        /// is only likely to stay free and unlistened.
        /// </summary>
        private static int OnGetFreePort()
        {
            TcpListener myListener = new TcpListener(IPAddress.Loopback, 0);
            myListener.Start();
            int myPort = ((IPEndPoint)myListener.LocalEndpoint).Port;
            myListener.Stop();
            return myPort;
        }

        /// <summary>
        /// 替身服务器在本进程的回环端口上提供服务
        /// </summary>
        private static int OnStartServer()
        {
            int myPort = OnGetFreePort();
            Hashtable myProps = new Hashtable();
            myProps["port"] = myPort;
            myProps["bindTo"] = "127.0.0.1";
            // An empty channel name lets this server channel register alongside another TCP
            // channel in the same process without a name clash.
            myProps["name"] = "";
            ChannelServices.RegisterChannel(new TcpServerChannel(myProps, null), false);
            RemotingServices.Marshal(new MasterService(), "Core.MasterService.soap");
            // Published under the same URI that SendFile uses, so the client's file requests reach
            // the wrapper that can prepend a list item.
            RemotingServices.Marshal(new TestSendFile(), "Quaridor_File_Exchange_Service");
            // MasterService hands these values out as the file update server, so downloads come
            // back to this same channel.
            MasterServer.G_Host = "127.0.0.1";
            MasterServer.G_Port = myPort;
            return myPort;
        }

        public static string Ini(int iPort)
        {
            return "[MasterChannel]TCP\r\n[MasterServiceip]127.0.0.1\r\n[Masterport]" + iPort + "\r\n[CID]SHOP01\r\n[LastUser]Admin\r\n";
        }

        /// <summary>
        /// 清理客户端目录，写入client.ini(null则不写)，设置服务器的更新目录和企业登录配置表
        /// </summary>
        public static void OnReset(string sIni, bool bUpdate, string sCidTable)
        {
            // Deletes everything a previous run could leave so each test starts alike; File.Delete
            // on a missing file does nothing, and eNetBoot.dll is kept.
            foreach (string myDir in new[] { "ShopStore", "sub", "plug", "upd" })
            {
                if (Directory.Exists(G_BaseDir + myDir))
                {
                    Directory.Delete(G_BaseDir + myDir, true);
                }
            }
            foreach (string myFile in new[] { "client.ini", "eNetBoot.log", "a.txt", "kept.txt", "~eNetBoot.dll" })
            {
                File.Delete(G_BaseDir + myFile);
            }
            Directory.CreateDirectory(G_UpdateDir);
            if (sIni != null)
            {
                File.WriteAllText(G_BaseDir + "client.ini", sIni);
            }
            // An empty table makes every CID lookup fail; a line such as shop01| matches SHOP01
            // ignoring case and yields an empty login string.
            File.WriteAllText(G_BaseDir + "cid.txt", sCidTable);
            MasterServer.G_CidTableFile = G_BaseDir + "cid.txt";
            // An empty update directory makes MasterService report that no file update server is
            // configured.
            MasterServer.G_UpdateDirectory = bUpdate ? G_UpdateDir : "";
            TestSendFile.G_ExtraFileItem = "";
            //每次运行如同新的进程
            typeof(frmNetBoot).GetField("G_IS_OFFLINE_MODEL", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }

        /// <summary>
        /// 运行new Boot().OnShowNetBootForm()；窗体计时器每100毫秒试一次当前步骤，步骤返回true后进入下一步
        /// </summary>
        public static void OnRunBoot(params Func<bool>[] steps)
        {
            // Steps run strictly in order: each tick tries only the current step, and a step
            // returning false is simply retried on the next tick.
            int myStep = 0;
            // After 60 seconds the ticks cancel every open form, so the modal loop can return and
            // the assertion below names the stuck step.
            DateTime myDeadline = DateTime.Now.AddSeconds(60);
            G_Seen.Clear();
            // A WinForms Timer ticks on this thread's message loop, which keeps pumping inside
            // Boot's modal dialogs, so steps run between UI events.
            Timer myTimer = new Timer();
            myTimer.Interval = 100;
            myTimer.Tick += delegate
            {
                Form[] myForms = OpenForms();
                foreach (Form myForm in myForms)
                {
                    // Message boxes are recorded by their text and other forms by Name, each once,
                    // for the failure text and DoesNotContain checks.
                    string mySeen = BoxText(myForm) ?? myForm.Name;
                    if (!G_Seen.Contains(mySeen))
                    {
                        G_Seen.Add(mySeen);
                    }
                }
                if (myStep < steps.Length && steps[myStep]())
                {
                    myStep++;
                }
                else if (DateTime.Now > myDeadline)
                {
                    foreach (Form myForm in myForms.Where(f => f.IsHandleCreated))
                    {
                        // Setting DialogResult closes a modal form; BeginInvoke defers it until
                        // after this tick returns.
                        myForm.BeginInvoke((MethodInvoker)delegate { myForm.DialogResult = DialogResult.Cancel; });
                    }
                }
            };
            myTimer.Start();
            try
            {
                // Returns when the boot flow's last modal form closes; an ObjectDisposedException
                // is swallowed only if all steps already ran.
                new Boot().OnShowNetBootForm();
            }
            catch (ObjectDisposedException) when (myStep == steps.Length)
            {
                //Mono：引导界面从连接线程关闭时（回答“否”），ShowDialog结束时偶尔已被释放
            }
            finally
            {
                myTimer.Dispose();
                // Forms left open, for example after the deadline, are disposed so the next run
                // starts with none.
                foreach (Form myForm in OpenForms())
                {
                    myForm.Dispose();
                }
            }
            // Reports the 1-based number of the first unfinished step, e.g. 2 when only the first
            // box was answered.
            Assert.True(myStep == steps.Length, "第" + (myStep + 1) + "步未完成，出现过：" + string.Join(" | ", G_Seen));
        }

        /// <summary>
        /// 回答内容包含sText的消息框
        /// </summary>
        public static Func<bool> Box(string sText, DialogResult result)
        {
            return delegate
            {
                // Matches by substring, so a step needn't repeat the whole message; only forms
                // with a handle can take BeginInvoke.
                Form myBox = OpenForms().FirstOrDefault(f => f.IsHandleCreated && (BoxText(f) ?? "").Contains(sText));
                if (myBox != null)
                {
                    myBox.BeginInvoke((MethodInvoker)delegate { myBox.DialogResult = result; });
                }
                // The step counts as done as soon as the box is found, before the deferred answer
                // is applied.
                return myBox != null;
            };
        }

        /// <summary>
        /// 名为sFormName的窗体显示着且check成立时，点击按钮sButton
        /// </summary>
        public static Func<bool> Step(string sFormName, Func<Form, bool> check, string sButton)
        {
            return delegate
            {
                Form[] myForms = OpenForms();
                Form myForm = myForms.FirstOrDefault(f => f.Name == sFormName && f.Visible);
                // Waits while any message box is open, so a click never lands under a modal box,
                // and until check passes; check may also change the form first.
                if (myForm == null || myForms.Any(f => BoxText(f) != null) || !check(myForm))
                {
                    return false;
                }
                Button myButton = (Button)Find(myForm, sButton);
                // The click is deferred, because a click that opens another modal form would
                // otherwise block inside this tick.
                myForm.BeginInvoke((MethodInvoker)delegate { myButton.PerformClick(); });
                return true;
            };
        }

        public static Control Find(Control parent, string sName)
        {
            // Takes the first match at any depth; a missing name throws IndexOutOfRangeException.
            return parent.Controls.Find(sName, true)[0];
        }

        private static Form[] OpenForms()
        {
            try
            {
                // Enumeration throws InvalidOperationException if a form opens or closes
                // meanwhile; that tick then sees no forms.
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        private static string BoxText(Form f)
        {
            // A form counts as a message box only if its type declares a private instance field
            // named msgbox_text, whose value Box matches against.
            FieldInfo myText = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return myText == null ? null : (string)myText.GetValue(f);
        }
    }

    /// <summary>
    /// 替身的文件交换服务，另可在文件列表前加一项
    /// </summary>
    public class TestSendFile : MarshalByRefObject, ISendFile
    {
        /// <summary>
        /// Prepended verbatim to the listing, so it must end with ',' to stay a separate item;
        /// OnReset clears it.
        /// </summary>
        public static string G_ExtraFileItem = "";
        /// <summary>
        /// Delegates to SendFile, which serves files under MasterServer.G_UpdateDirectory.
        /// </summary>
        private SendFile _SendFile = new SendFile();

        public string OnGetFileDownList(string sParam)
        {
            return G_ExtraFileItem + _SendFile.OnGetFileDownList(sParam);
        }

        public bool OnGetFileBytes(string sServerFileName, int iStart, int iCount, ref byte[] bytes)
        {
            return _SendFile.OnGetFileBytes(sServerFileName, iStart, iCount, ref bytes);
        }
    }
}
