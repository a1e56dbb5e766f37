/*
 * End-to-end tests of the boot flow. Most reset the client directory and server configuration with
 * OnReset, then drive Boot through OnRunBoot with an ordered list of box answers and button
 * clicks. Afterwards they check the files, the log and which forms appeared. One test instead runs
 * the launcher executable under mono in a temporary folder, and another only raises the login
 * event on an unshown boot form. All share the base directory, the hosted services and static
 * fields, so they rely on running one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static Quaridor.Client.eNetBoot.Tests.BootRunner;

namespace Quaridor.Client.eNetBoot.Tests
{
    public class BootTests
    {
        /// <summary>
        /// The tests take a 420-pixel-tall boot form with the default cursor as the state after a
        /// failed attempt, waiting for a retry or close.
        /// </summary>
        private static bool IsWaitingForRetry(Form f)
        {
            return f.Height == 420 && f.Cursor == Cursors.Default;
        }

        [Fact]
        public void StartPutsDownloadedBootInPlaceBeforeLoadingIt()
        {
            // A fresh temporary folder keeps the eNetBoot.dll in the test directory untouched.
            string myDir = Path.Combine(Path.GetTempPath(), "eNetBootStart" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(myDir);
            File.Copy(G_BaseDir + "eNetBootStart.exe", myDir + "eNetBootStart.exe");
            File.WriteAllText(myDir + "eNetBoot.dll", "old boot");
            File.WriteAllText(myDir + "~eNetBoot.dll", "new boot");
            ProcessStartInfo myStartInfo = new ProcessStartInfo("mono", myDir + "eNetBootStart.exe");
            myStartInfo.UseShellExecute = false;
            myStartInfo.RedirectStandardError = true;
            Process myStart = Process.Start(myStartInfo);
            // The launcher is expected to fail loading the text file as eNetBoot and say so on
            // standard error; reading it all before WaitForExit avoids blocking on a full pipe.
            Assert.Contains("eNetBoot", myStart.StandardError.ReadToEnd());
            myStart.WaitForExit();
            //替换后的文件不是程序集，加载失败，启动程序退出
            Assert.Equal("new boot", File.ReadAllText(myDir + "eNetBoot.dll"));
            Assert.False(File.Exists(myDir + "~eNetBoot.dll"));
            Directory.Delete(myDir, true);
        }

        [Fact]
        public void UnreachableMasterLeavesSettingsForRetry()
        {
            // Nothing listens on G_ClosedPort, so the connection fails and the form should still
            // show the ini's channel, address and port for editing.
            OnReset(Ini(G_ClosedPort), true, "");
            OnRunBoot(
                Box("连接服务器发生异常", DialogResult.OK),
                Step("frmNetBoot", f => IsWaitingForRetry(f) && Find(f, "Channel").Text == "TCP" && Find(f, "tServerIp").Text == "127.0.0.1"
                    && ((NumericUpDown)Find(f, "port")).Value == G_ClosedPort, "bClose"));
            Assert.DoesNotContain("FormLogin", G_Seen);
        }

        [Fact]
        public void MissingClientIniAsksForSettings()
        {
            // Without client.ini, two boxes are expected in this order: first the read error, then
            // no configured server address and channel.
            OnReset(null, true, "");
            OnRunBoot(
                Box("读取客户端配置参数文件client.ini异常", DialogResult.OK),
                Box("未找到配置的服务器地址和通讯信道", DialogResult.OK),
                Step("frmNetBoot", f => f.Height == 420, "bClose"));
        }

        [Fact]
        public void LoginOkEventReachesSubscribers()
        {
            // Builds the boot form without showing it and checks that the event reaches only
            // handlers still subscribed.
            frmNetBoot myBoot = new frmNetBoot();
            string myGot = null;
            string myRemovedGot = null;
            frmNetBoot.Client_Login_OK_EventHandler myRemoved = s => myRemovedGot = s;
            myBoot.Client_Login_Ok_Event += s => myGot = s;
            myBoot.Client_Login_Ok_Event += myRemoved;
            myBoot.Client_Login_Ok_Event -= myRemoved;
            myBoot.OnClient_Login_Ok_MESSAGE("shop01_admin");
            Assert.Equal("shop01_admin", myGot);
            Assert.Null(myRemovedGot);
        }

        [Fact]
        public void OnlineUpdateThenStandardLogin()
        {
            // The table's lowercase shop01 still matches the ini's SHOP01; afterwards client.ini
            // is expected to hold shop01 and admin.
            OnReset(Ini(G_ServerPort), true, "shop01|");
            DateTime myServerTime = new DateTime(2020, 1, 2, 3, 4, 5);
            File.WriteAllText(G_UpdateDir + "a.txt", "new file");
            File.SetLastWriteTime(G_UpdateDir + "a.txt", myServerTime);
            // 25000 seeded random bytes in a subfolder check that a larger binary file and its
            // folder arrive intact.
            byte[] myBig = new byte[25000];
            new Random(1).NextBytes(myBig);
            Directory.CreateDirectory(G_UpdateDir + "sub");
            File.WriteAllBytes(G_UpdateDir + "sub/big.bin", myBig);
            File.WriteAllText(G_UpdateDir + "kept.txt", "server copy");
            // The client copy is written after the server copy, so it is not older, and the test
            // expects it left alone.
            File.WriteAllText(G_BaseDir + "kept.txt", "client copy");
            OnRunBoot(Step("FormLogin", f => Find(f, "lServer").Text == "TCP://127.0.0.1:" + G_ServerPort && ((FormLogin)f)._CID == "shop01"
                && ((FormLogin)f)._Last_Login_UserName == "admin" && !((FormLogin)f).G_IS_OFFLINE_MODEL, "bCancel"));
            Assert.Equal("new file", File.ReadAllText(G_BaseDir + "a.txt"));
            // The downloaded file is expected to take the server's last write time, which SendFile
            // lists.
            Assert.Equal(myServerTime, File.GetLastWriteTime(G_BaseDir + "a.txt"));
            Assert.Equal(myBig, File.ReadAllBytes(G_BaseDir + "sub/big.bin"));
            Assert.Equal("client copy", File.ReadAllText(G_BaseDir + "kept.txt"));
            Assert.Equal(new[] { "[MasterChannel]TCP", "[MasterServiceip]127.0.0.1", "[Masterport]" + G_ServerPort, "[CID]shop01", "[LastUser]admin" },
                File.ReadAllLines(G_BaseDir + "client.ini"));
        }

        [Fact]
        public void UpdateRules()
        {
            //客户端路径离开客户端目录的文件跳过并记录日志；eNetBoot.dll只下载为~eNetBoot.dll
            OnReset(Ini(G_ServerPort), true, "shop01|");
            // The client subfolder in this extra item is .., which would place the file outside
            // the client directory.
            TestSendFile.G_ExtraFileItem = "evil.txt|evil.txt|..|4|2030-01-01 00:00:00,";
            File.WriteAllText(G_UpdateDir + "eNetBoot.dll", "new boot");
            // Dated a day ahead so it counts as newer; the loaded eNetBoot.dll must stay as it
            // was, for the launcher to swap in at the next start.
            File.SetLastWriteTime(G_UpdateDir + "eNetBoot.dll", DateTime.Now.AddDays(1));
            byte[] myBoot = File.ReadAllBytes(G_BaseDir + "eNetBoot.dll");
            OnRunBoot(Step("FormLogin", f => true, "bCancel"));
            Assert.Contains("服务器文件：evil.txt的客户端存储路径无效，已跳过！", File.ReadAllText(G_BaseDir + "eNetBoot.log"));
            Assert.Equal("new boot", File.ReadAllText(G_BaseDir + "~eNetBoot.dll"));
            Assert.Equal(myBoot, File.ReadAllBytes(G_BaseDir + "eNetBoot.dll"));

            //总调度服务器没有配置文件更新服务器：询问是否继续，“否”关闭引导界面，“是”不更新直接登录
            OnReset(Ini(G_ServerPort), false, "shop01|");
            OnRunBoot(Box("读取总调度服务器中配置的文件更新服务器信息失败", DialogResult.No));
            Assert.DoesNotContain("FormLogin", G_Seen);
            OnRunBoot(Box("读取总调度服务器中配置的文件更新服务器信息失败", DialogResult.Yes), Step("FormLogin", f => true, "bCancel"));
        }

        [Fact]
        public void OfflineModeWithLocalDatabase()
        {
            OnReset(Ini(G_ClosedPort), true, "");
            Directory.CreateDirectory(G_BaseDir + "ShopStore");
            // With ShopStore/shopData.mdb present, the failed connection is expected to bring up
            // the offline-mode question.
            File.WriteAllText(G_BaseDir + "ShopStore/shopData.mdb", "");
            OnRunBoot(Box("是否需要[离线模式]", DialogResult.No), Step("frmNetBoot", IsWaitingForRetry, "bClose"));
            Assert.DoesNotContain("FormLogin", G_Seen);

            OnRunBoot(Box("是否需要[离线模式]", DialogResult.Yes),
                Step("FormLogin", f => ((FormLogin)f).G_IS_OFFLINE_MODEL && Find(f, "lServer").Text == "离线模式", "bCancel"));
        }

        [Fact]
        public void RetryWithEditedSettingsReachesLogin()
        {
            OnReset(Ini(G_ClosedPort), true, "shop01|");
            OnRunBoot(
                Box("连接服务器发生异常", DialogResult.OK),
                Step("frmNetBoot", f =>
                {
                    ((NumericUpDown)Find(f, "port")).Value = G_ServerPort;
                    return IsWaitingForRetry(f);
                }, "bReConnectiong"),
                Step("FormLogin", f => Find(f, "lServer").Text == "TCP://127.0.0.1:" + G_ServerPort, "bCancel"));

            //更新失败后引导界面留下等待重试
            OnReset(Ini(G_ServerPort), true, "shop01|");
            // Without the update folder, SendFile's listing throws, so the update fails with two
            // boxes; the next check recreates the folder before the retry.
            Directory.Delete(G_UpdateDir);
            OnRunBoot(
                Box("更新文件异常", DialogResult.OK),
                Box("文件更新过程发生了错误", DialogResult.OK),
                Step("frmNetBoot", f =>
                {
                    Directory.CreateDirectory(G_UpdateDir);
                    return IsWaitingForRetry(f);
                }, "bReConnectiong"),
                Step("FormLogin", f => true, "bCancel"));
        }

        [Fact]
        public void UnknownCidGetsStandardLoginWhichNeedsUserName()
        {
            OnReset(Ini(G_ServerPort), true, "other|");
            OnRunBoot(
                Step("FormLogin", f => (Find(f, "tUserName").Text = "") == "", "bLogin"),
                Box("请输入用户名", DialogResult.OK),
                Step("FormLogin", f => (Find(f, "tUserName").Text = "admin") != "", "bLogin"));
        }

        //更新目录的plug下放插件，企业登录配置表指向类sFullClassName
        private static void OnResetWithPlugin(string sFullClassName)
        {
            OnReset(Ini(G_ServerPort), true, "shop01|true|MyCustomLogin.dll|" + sFullClassName);
            Directory.CreateDirectory(G_UpdateDir + "plug");
            // The plugin is placed only in the update folder's plug subfolder, so it can reach the
            // client only through the update.
            File.Copy(G_BaseDir + "MyCustomLogin.dll", G_UpdateDir + "plug/MyCustomLogin.dll");
        }

        [Fact]
        public void CustomLoginPluginFromUpdate()
        {
            OnResetWithPlugin("Enterprise.CustomLogin.MyCustomLogin");
            // An assembly location containing plug shows the form came from the downloaded copy,
            // not from the test folder's copy.
            OnRunBoot(Step("FormMyLogin", f => f.GetType().Assembly.Location.Contains("plug") && Find(f, "lServer").Text == "TCP://127.0.0.1:" + G_ServerPort
                && Find(f, "lCID").Text == "shop01" && Find(f, "tUserName").Text == "admin", "bLogin"));
        }

        [Fact]
        public void CustomLoginClassOrPluginMissingShowsError()
        {
            OnResetWithPlugin("Enterprise.CustomLogin.NoSuchLogin");
            // A class that is not in the plugin is expected to give an error box, and neither
            // login form should appear.
            OnRunBoot(Box("未能获取[Enterprise.CustomLogin.NoSuchLogin]", DialogResult.OK));
            Assert.DoesNotContain("FormLogin", G_Seen);
            Assert.DoesNotContain("FormMyLogin", G_Seen);

            //更新目录中没有企业登录配置的插件
            OnReset(Ini(G_ServerPort), true, "shop01|true|NoSuchLogin.dll|Enterprise.CustomLogin.MyCustomLogin");
            // Here the named dll is never in the update folder, and the expected box still names
            // the class.
            OnRunBoot(Box("未能获取[Enterprise.CustomLogin.MyCustomLogin]", DialogResult.OK));
        }
    }
}
