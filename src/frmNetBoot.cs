/*
 * Boots the client. When the form is shown, it reads the master channel, address, port, company id
 * and last user from client.ini. It then runs the connection on a background thread, while the UI
 * thread pumps messages until that thread sets a finished flag. The worker reaches the master
 * service by remoting and rewrites client.ini. It then asks the master for the file update
 * service, syncs local files from that service chunk by chunk, and records a MAC address. Results
 * come back through shared fields: an update status of 0, -1 or 1, the finished flag and an
 * offline flag. The form then opens the standard login form, loads a custom login class from a
 * plug-in assembly, or grows to show the server settings for another attempt.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Threading;
using System.Reflection; //引用反射命名空间
using System.Management;
using Quaridor.FileExchangeService;
using System.Collections.Generic;

namespace Quaridor.Client.eNetBoot
{
    /// <summary>
    /// 项目应用的主程序启动入口
    /// </summary>
    public class frmNetBoot : Form
    {
        public bool _StopGo = false;
        /// <summary>
        /// Holds the file update service descriptor last received from the master, as
        /// pipe-separated channel, host and port. Being static, it stays readable after this form
        /// closes.
        /// </summary>
        public static string _FileUpdateServerInfo = "";

        /// <summary>
        /// Win32 message and values that picBox_MouseDown sends together, so that dragging the
        /// picture moves this borderless window.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        /// <summary>
        /// Bytes requested per remote read when downloading a file. A 25000-byte file takes reads
        /// of 10240, 10240 and 4520 bytes.
        /// </summary>
        private const int ONE_TRANC_BYTE_COUNT = 10240;   //10K 
        /// <summary>
        /// Local database in the ShopStore folder. Offline mode is offered only when this file
        /// exists.
        /// </summary>
        private const string CLIENT_SHOP_LOCAL_ACCESS_FILE_NAME = "shopData.mdb";//客户端离线模式下shopData.mdb存储文件
        /// <summary>
        /// Set by the connecting thread when the user chooses offline mode, and passed on to the
        /// standard login form.
        /// </summary>
        private static bool G_IS_OFFLINE_MODEL = false;

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// MAC address of the last IP-enabled adapter. OnGetCurrPc_CPU_ID fills it after a
        /// successful update, and it is handed to the login form.
        /// </summary>
        public string _Curr_Pc_Cpu_Id = "";

        /// <summary>
        /// Read when the form is shown and rewritten by OnSaveConifgIni, both relative to the
        /// application base directory.
        /// </summary>
        private string _INI_FILE_NAME = "client.ini";

        /// <summary>
        /// Set to true whenever the channel, server or port input changes.
        /// </summary>
        private bool G_ChangeConfig = false;
        /// <summary>
        /// Remoting proxy to the master service, created in OnConnectingThread. OnLoginSys reuses
        /// it, and that method only runs after status 1, which the worker sets only after this
        /// proxy has answered.
        /// </summary>
        private INetBootAccessMaster G_dcl = null;

        /// <summary>
        /// Background thread that runs the gray pulse of the loading label. It is aborted when the
        /// connection fails and no offline database exists.
        /// </summary>
        private static System.Threading.Thread G_ShowFlashThread = null;
        /// <summary>
        /// The worker resets this to 0 at start, and bReConnectiong_Click reads it only after
        /// _Is_FILE_UPDATE_OVER turns true.
        /// </summary>
        private int _Is_FILE_UPDATE_OK = 0; //标识文件更新是否成功，-1识文件更新服务器访问有误，总调度服务器可以访问正常，1文件更新成功
        /// <summary>
        /// Set to false before each attempt and to true in the worker's finally block. The UI
        /// thread spins on it, so every path through OnConnectingThread must reach that finally.
        /// </summary>
        private bool _Is_FILE_UPDATE_OVER = false;

        //CustomLogin
        public delegate void Client_Login_OK_EventHandler(string sCidUserID);

        public event Client_Login_OK_EventHandler Client_Login_Ok_Event;
        /// <summary>
        /// Raises Client_Login_Ok_Event with the user id. The null check skips the call when nobody
        /// has subscribed.
        /// </summary>
        public void OnClient_Login_Ok_MESSAGE(string sCidUserID)
        {
            if (Client_Login_Ok_Event != null)
            {
                Client_Login_Ok_Event(sCidUserID);
            }
        }

        /// <summary>
        /// Host name that bGet1_Click resolves to IP addresses.
        /// </summary>
        private string FILE_DOWN_URL = "www.update-host.example";
        /// <summary>
        /// Master connection values and company and user data. They are filled from client.ini,
        /// overwritten from the inputs by OnConnectingThread, and written back by OnSaveConifgIni.
        /// The port default of 3099 applies only when the ini has no masterport line.
        /// </summary>
        private string _MASTER_IP = "";
        private string _MASTER_CHANNEL = "TCP";
        private int _MASTER_PORT = 3099;
        private string _CID = "";
        private string _Last_login_user = "";
        /// <summary>
        /// 初始化函数
        /// </summary>
        public frmNetBoot()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 获取网址对应的IP地址
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bGet1_Click(object sender, EventArgs e)
        {
            string resultMsg = "";
            List<string> iPResultList = new List<string>();
            //获取主机对应的IP地址
            iPResultList = Common.GetIpByHostName(FILE_DOWN_URL, ref resultMsg);
            // A non-empty resultMsg after the lookup marks failure. Otherwise each address is
            // shown on its own line.
            if (resultMsg != "")
            {
                MessageBox.Show("获取主机【" + FILE_DOWN_URL + "】的IP地址失败：" + resultMsg);
            }
            else
            {
                string Ip_s = "";
                for (int i = 0; i < iPResultList.Count; i++)
                {
                    Ip_s = Ip_s + "\r\n" + iPResultList[i]; 
                }
                MessageBox.Show("主机【" + FILE_DOWN_URL+"】对应IP地址为：\r\n" + Ip_s);
            }
        }
        /// <summary>
        /// 界面启动时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmNetBoot_Load(object sender, EventArgs e)
        {
            lMessage.Text = "正在启动系统，请稍等... ...";
            try
            {
                // Resets the update status before any connection attempt starts.
                _Is_FILE_UPDATE_OK = 0;
                string bootImageFileName = AppDomain.CurrentDomain.BaseDirectory + "boot.jpg";
                if (File.Exists(bootImageFileName))
                {
                    // When boot.jpg exists in the base directory, it replaces the designer image,
                    // and the UI thread then blocks for 2000 ms before Load returns.
                    Image backgrImg = Image.FromFile(bootImageFileName);
                    this.picBox.Image = backgrImg;
                    this.picBox.BackgroundImageLayout = ImageLayout.None;
                    Thread.Sleep(2000);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                lMessage.ForeColor = Color.Red;
            }
            // At 228 pixels the form shows only the picture, the progress bar and the loading
            // label. The settings group, which ends at 412, stays hidden below until the form
            // grows to 420.
            this.Height = 228;
            this.Refresh();
        }

        private void bLogin_Click(object sender, EventArgs e)
        {
            // Opens the login form modally and closes this form when it returns.
            FormLogin myFrmLogin = new FormLogin(_MASTER_CHANNEL,_MASTER_IP,_MASTER_PORT);
            myFrmLogin.ShowDialog();
            this.Close();
        }

        private void bCallClientMain_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 显示标准登录界面
        /// </summary>
        /// <remarks>缺省登录界面</remarks>
        private void OnCallStandardLoginGui()
        {
            try
            {
                // Hands over the company id, the last user, the MAC id and the offline flag.
                FormLogin frmLogin = new FormLogin(_MASTER_CHANNEL, _MASTER_IP, _MASTER_PORT);
                frmLogin._CID = _CID;
                frmLogin._Last_Login_UserName = _Last_login_user;
                frmLogin._CurrPC_CPU_ID = _Curr_Pc_Cpu_Id;
                frmLogin.G_IS_OFFLINE_MODEL = G_IS_OFFLINE_MODEL;
                // The form is hidden while the modal login runs and closed once it returns, which
                // ends the boot form.
                this.Visible = false;
                frmLogin.ShowDialog();
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("标准登录发生异常：" + "\r\n" + ex.ToString());
            }
        }
        /// <summary>
        /// 显示个性化登录界面
        /// </summary>
        private void OnCallMyCustomLoginGui(string sDllFileName,string sFullClassName)
        {
            // The plug-in must resolve to a file inside the plug folder under the startup path. A
            // name that climbs out with .. or a missing file shows a message and closes the form.
            string my_dllFileName = System.Windows.Forms.Application.StartupPath + "\\plug\\" + sDllFileName;
            if (!IsPathUnderDirectory(System.Windows.Forms.Application.StartupPath + "\\plug\\", my_dllFileName) || !File.Exists(my_dllFileName))
            {
                System.Windows.Forms.MessageBox.Show("未能获取[" + sFullClassName + "]的客户端对象界面元素数据(" + my_dllFileName + "),请联系系统管理员!");
                Close();
                return;
            }
            //指定加载dll
            Assembly myAssembly = Assembly.LoadFrom(my_dllFileName);
            //获取指定的类型，返回Type对象     
            Type myType = myAssembly.GetType(sFullClassName);
            // GetType returns null for an unknown class name; that case is reported and closes the
            // form.
            if (myType == null)
            {
                System.Windows.Forms.MessageBox.Show("未能获取[" + sFullClassName + "]的客户端对象界面元素数据(" + my_dllFileName + "),请联系系统管理员!");
                Close();
            }
            else
            {
                //创建一个对象
                IMyCustomLogin myCustomLogin1 = (IMyCustomLogin)Activator.CreateInstance(myType);
                // The cast above throws InvalidCastException if the class does not implement
                // IMyCustomLogin. The dictionary keys match the lowercase ini item names, so the
                // plug-in gets the same master settings.
                Dictionary<string, string> myDict = new Dictionary<string, string>();
                myDict.Add("masterchannel", _MASTER_CHANNEL);
                myDict.Add("masterport", _MASTER_PORT.ToString());
                myDict.Add("masterserviceip", _MASTER_IP);
                myDict.Add("cid", _CID);
                myDict.Add("lastuser", _Last_login_user);
                myCustomLogin1.MasterNodeDict = myDict;
                this.Visible = false;
                // Hides this form and lets the plug-in show its own login; this form closes once
                // that call returns.
                myCustomLogin1.OnCallShowLoginForm();
                Close();
            }
        }
        // 表单第一次显示
        private void frmNetBoot_Shown(object sender, EventArgs e)
        {
            lMessage.Text = "正在读取连接总调度服务器参数，请稍等... ...";
            this.Refresh();
            //显示读取客户端参数
            System.IO.StreamReader myStreamReader = null;
            try
            {
                // Shared read-write access lets the file be read even while another handle has it
                // open for writing.
                string myfileName = System.AppDomain.CurrentDomain.BaseDirectory + "\\" + _INI_FILE_NAME;
                FileStream myfs = new FileStream(myfileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                myStreamReader = new System.IO.StreamReader(myfs, System.Text.Encoding.UTF8);
                string readStr = null;
                string itemName = "";
                string myItemValue = "";
                while ((readStr = myStreamReader.ReadLine()) != null)
                {
                    //分析读取内容
                    if (readStr.IndexOf(']') > 0)
                    {
                        // Each line has the form [Name]value. The name, taken between the first
                        // character and the first ']', and the value after that ']' are both
                        // lowercased, so [Masterport]3099 gives item masterport with value 3099.
                        // Lines without ']' past position 0, and unknown names, are ignored.
                        itemName = readStr.Substring(1, readStr.IndexOf(']') - 1).ToLower();
                        myItemValue = readStr.Substring(readStr.IndexOf(']') + 1).Trim().ToLower();
                        switch (itemName)
                        {
                            case "masterchannel":
                                {
                                    this._MASTER_CHANNEL = myItemValue;
                                    this.Channel.Text = myItemValue;
                                    break;
                                }
                            case "masterport":
                                {
                                    // int.Parse throws on a non-numeric value, which lands in the
                                    // catch below and expands the form.
                                    this._MASTER_PORT = int.Parse(myItemValue);
                                    this.port.Value = decimal.Parse(myItemValue);
                                    break;
                                }
                            case "masterserviceip":
                                {
                                    this._MASTER_IP = myItemValue.Trim();
                                    this.tServerIp.Text = myItemValue.Trim();
                                    break;
                                }
                            case "cid":
                                {
                                    this._CID = myItemValue.Trim();
                                    break;
                                }
                            case "lastuser":
                                {
                                    _Last_login_user = myItemValue.Trim();
                                    break;
                                }
                        }
                    }
                }
                //关闭读取
                myStreamReader.Close();

                //判定总调通讯参数是否齐全
                if (string.IsNullOrEmpty(_MASTER_IP) || string.IsNullOrEmpty(_MASTER_PORT.ToString()) || string.IsNullOrEmpty(_MASTER_CHANNEL))
                {
                    // A missing master address or channel expands the form to 420 so that the
                    // settings group can be edited.
                    MessageBox.Show("读取客户端配置参数文件client.ini未能获取服务器连接信息，请检查客户端参数配置！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Height = 420;
                }
                else
                {
                    this.Height = 228;
                }
            }
            catch (Exception ex)
            {
                // Closing the reader also closes the FileStream it wraps.
                if (myStreamReader != null)
                {
                    myStreamReader.Close();
                }
                WTextLogManager.WriteLogTxtFileMessage("读取client.ini配置文件异常：" + ex.ToString() );
                MessageBox.Show("读取客户端配置参数文件client.ini异常：" + ex.ToString(), "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Height = 420;
            }
            lMessage.Text = "正在读取连接总调度服务器参数，请稍等... ...";
            //设置全局可以访问文本对象  
            Control.CheckForIllegalCrossThreadCalls = false;
            // Starts the endless gray pulse on a background thread, then begins connecting at once
            // through the same handler the reconnect button uses.
            G_ShowFlashThread = new Thread(new ThreadStart(OnShowLoadingFlash));
            G_ShowFlashThread.IsBackground = true;
            G_ShowFlashThread.Start();
            this.bReConnectiong_Click(sender, e);
        }
        /// <summary>
        /// 界面关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bClose_Click(object sender, EventArgs e)
        {
            // Marks the update as failed before closing.
            _Is_FILE_UPDATE_OK = -1;
            this.Close();
        }
        
        /// <summary>
        /// 下载文件更新服务器更新的文件
        /// </summary>
        /// <param name="sFileUpdateServerInfo"></param>
        /// <returns></returns>
        private bool OnDownBaseFilesFromFileServer(string sFileUpdateServerInfo)
        {
            // Downloads changed files from the file exchange service. It returns true only when
            // the whole list has been processed without an exception; a single failed file is
            // logged and deleted but does not make the result false.
            byte[] downFileStreams = null;
            bool downBaseFileOK = false;
            this._Is_FILE_UPDATE_OK = 0;
            this.lMessage.Text = "正在从服务器["+sFileUpdateServerInfo+"]下载更新文件...";
            this.Refresh();

            // An empty or blank descriptor returns false before any remote call.
            if (sFileUpdateServerInfo.Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show("文件更新服务器信息为空，更新文件失败！");
                return downBaseFileOK;
            }
            FileStream myfs = null;
            try
            {
                //根据sFileUpdateServerInfo信息，生成文件更新接口
                string[] myFileUpdateServerInfoList = sFileUpdateServerInfo.Split('|');
                //添加服务单元
                string serviceAddress = myFileUpdateServerInfoList[0] + @"://" + myFileUpdateServerInfoList[1] + @":" + myFileUpdateServerInfoList[2] + @"/Quaridor_File_Exchange_Service";
                // The descriptor is split on '|' into channel, host and port, so it needs at least
                // three parts.
                ISendFile m_Sfl = (ISendFile)Activator.GetObject(typeof(ISendFile), serviceAddress);

                //获取文件列表
                string myReturnFileList = m_Sfl.OnGetFileDownList("");
                // The list is comma-separated, and each entry is server file|client
                // file|sub-directory|size|last write time. The overall bar counts entries,
                // including ones skipped later.
                string[] fileList = myReturnFileList.Split(',');
                progressBarDown.Maximum = fileList.Length;
                progressBarDown.Value = 0;
                this.Refresh();
                List<string> myValidFileList = new List<string>();
                string myFileBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

                foreach (string fileItem in fileList)
                {
                    //循环读取文件
                    int tranc_seq = 0;

                    string[] fileItempropertys = fileItem.Split('|');

                    // Entries with fewer than five fields are skipped, including the single empty
                    // entry that an empty list produces.
                    if (fileItempropertys.Length < 5)
                    {
                        continue;
                    }
                    string f_server_filename = fileItempropertys[0];
                    string f_client_filename = fileItempropertys[1];
                    string f_client_subDir = fileItempropertys[2];

                    long f_file_size = long.Parse(fileItempropertys[3]);
                    string f_file_last_write_time = fileItempropertys[4];

                    // Only top-level files count as valid for the .dll cleanup below. They are
                    // recorded before the path check, so a skipped entry still protects its name.
                    if (f_client_subDir == "")
                    {
                        myValidFileList.Add(f_client_filename);
                    }
                    progressBarDown.Value = progressBarDown.Value + 1;
                    progressBarDown.Refresh();
                    
                    bool isNeedDownFile = true;
                    //如果客户端存在该文件
                    string fileFullName = myFileBaseDirectory + f_client_subDir + @"\" + f_client_filename;
                    // The target, its ^ backup name and its ~ temporary name must all resolve
                    // inside the base directory. A sub-directory or name that climbs out with ..
                    // is logged and skipped.
                    if (!IsPathUnderDirectory(myFileBaseDirectory, fileFullName)
                        || !IsPathUnderDirectory(myFileBaseDirectory, myFileBaseDirectory + f_client_subDir + @"\" + "^" + f_client_filename)
                        || !IsPathUnderDirectory(myFileBaseDirectory, myFileBaseDirectory + f_client_subDir + @"\" + "~" + f_client_filename))
                    {
                        WTextLogManager.WriteLogTxtFileMessage("服务器文件：" + f_server_filename + "的客户端存储路径无效，已跳过！");
                        continue;
                    }
                    if (File.Exists(fileFullName ))
                    {
                        //原文件时间
                        FileInfo myFileInfo = new FileInfo(fileFullName);
                        // A local copy at least as new as the server time is kept. A finished
                        // download is stamped with the server time, so on the next run the times
                        // compare equal and the file is skipped.
                        if (myFileInfo.LastWriteTime >= DateTime.Parse(f_file_last_write_time))
                        {
                            isNeedDownFile = false;
                        }
                    }
                    else
                    {
                        isNeedDownFile = true;
                    }

                    //如果需要更改文件
                    if (isNeedDownFile)
                    {
                        //定义客户端文件名、临时接收文件名、后备文件名
                        string f_client_fileName = AppDomain.CurrentDomain.BaseDirectory + f_client_subDir + @"\" + f_client_filename;
                        string f_client_fileNameBak = AppDomain.CurrentDomain.BaseDirectory + f_client_subDir + @"\" + "^" + f_client_filename;
                        string f_client_fileNameNew = AppDomain.CurrentDomain.BaseDirectory + f_client_subDir + @"\" + "~" + f_client_filename;
                        // A ~ file left over from an earlier interrupted run is removed before
                        // writing.
                        if (File.Exists(f_client_fileNameNew))
                        {
                            File.Delete(f_client_fileNameNew);
                        }
                        //判断文件存储目录是否存在，如果不存在，则创建目录
                        if (!System.IO.Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + f_client_subDir))
                        {
                            System.IO.Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + f_client_subDir);
                        }
                        myfs = new FileStream(f_client_fileNameNew, FileMode.OpenOrCreate, FileAccess.Write);
                        BinaryWriter writer = new BinaryWriter(myfs);

                        //设置进度条大小
                        progressBarFile.Maximum = int.Parse(f_file_size.ToString());
                        long remaining_size = f_file_size;  //剩余文件大小

                        int iTakeFileBytes = ONE_TRANC_BYTE_COUNT;
                        bool getDown = false;
                        // The first read starts at offset 0. A file smaller than one chunk is
                        // fetched whole, for example 3000 bytes in one read. A larger file takes
                        // one full chunk and leaves the rest for the loop, and a file of exactly
                        // 10240 bytes never enters the loop.
                        if (remaining_size < ONE_TRANC_BYTE_COUNT)
                        {
                            iTakeFileBytes = int.Parse(remaining_size.ToString());
                            getDown = m_Sfl.OnGetFileBytes(f_server_filename, 0, iTakeFileBytes, ref downFileStreams);
                            if (getDown)
                            {
                                writer.Write(downFileStreams, 0, iTakeFileBytes);
                            }
                            remaining_size = 0;
                        }
                        else
                        {
                            getDown = m_Sfl.OnGetFileBytes(f_server_filename, 0, ONE_TRANC_BYTE_COUNT, ref downFileStreams);
                            if (getDown)
                            {
                                writer.Write(downFileStreams, 0, iTakeFileBytes);
                            }
                            remaining_size = remaining_size - iTakeFileBytes;
                        }
                        bool getDownSucceed = getDown;
                        string lablelMessage = lDownFileMsg.Text;
                        // Each pass reads at offset tranc_seq * 10240. For 25000 bytes, pass 1
                        // reads 10240 bytes at offset 10240, leaving 4520; pass 2 reads 4520 bytes
                        // at offset 20480, leaving 0. A failed read forces remaining_size to 0 and
                        // marks the file as failed.
                        while (remaining_size > 0 )
                        {

                            progressBarFile.Value = int.Parse((f_file_size - remaining_size).ToString());
                            progressBarFile.Refresh();
                            lDownFileMsg.Text = lablelMessage + "[剩余：" + (remaining_size / 1024).ToString() + "K]";
                            lDownFileMsg.Refresh();
                            tranc_seq = tranc_seq + 1;

                            //未下载的数据
                            downFileStreams = new byte[0];
                            getDown = false;
                            if (remaining_size > ONE_TRANC_BYTE_COUNT)
                            {
                                getDown = m_Sfl.OnGetFileBytes(f_server_filename, tranc_seq * ONE_TRANC_BYTE_COUNT, ONE_TRANC_BYTE_COUNT, ref downFileStreams);
                                remaining_size = remaining_size - ONE_TRANC_BYTE_COUNT;
                                iTakeFileBytes = ONE_TRANC_BYTE_COUNT;
                            }
                            else
                            {
                                iTakeFileBytes = int.Parse(remaining_size.ToString());
                                getDown = m_Sfl.OnGetFileBytes(f_server_filename, tranc_seq*ONE_TRANC_BYTE_COUNT, iTakeFileBytes, ref downFileStreams);
                                remaining_size = 0;
                            }
                            if (!getDown)
                            {
                                getDownSucceed = false;
                                remaining_size = 0;
                            }
                            else
                            {
                                writer.Write(downFileStreams, 0, iTakeFileBytes);
                            }
                        }
                        writer.Close();
                        myfs.Close();
                        // A failed file leaves the existing copy untouched and deletes only the ~
                        // temporary file.
                        if (!getDownSucceed)
                        {
                            WTextLogManager.WriteLogTxtFileMessage("服务器文件：" + f_server_filename + "下载失败，已自动删除！");
                            File.Delete(f_client_fileNameNew);
                        }
                        else
                        {
                            //设置回文件完成时间
                            File.SetLastWriteTime(f_client_fileNameNew, DateTime.Parse(f_file_last_write_time));
                            if (File.Exists(f_client_fileNameBak))
                            {
                                File.Delete(f_client_fileNameBak);
                            }
                            // For every file except eNetBoot.dll, the old file is deleted and the
                            // ~ file is renamed into place. The new eNetBoot.dll stays as
                            // ~eNetBoot.dll beside the existing copy.
                            if (f_client_filename != "eNetBoot.dll")
                            {
                                if (File.Exists(f_client_fileName))
                                {
                                    File.Delete(f_client_fileName);
                                }
                                if (File.Exists(f_client_fileNameNew))
                                {
                                    File.Move(f_client_fileNameNew, f_client_fileName);
                                }

                            }
                        }
                    }
                }
                this.Refresh();
                //增加文件同步功能（删除客户端不需要的文件）
                string[] files = System.IO.Directory.GetFiles(myFileBaseDirectory, "*.dll", System.IO.SearchOption.TopDirectoryOnly);
                foreach (string fileName_item in files)
                {
                    string TheFileName = fileName_item;
                    //删除原始文件的目录
                    if (TheFileName.LastIndexOf("\\") > 0)
                    {
                        TheFileName = TheFileName.Substring(TheFileName.LastIndexOf("\\") + 1);
                        if (TheFileName != "eNetBoot.dll" && TheFileName != "~eNetBoot.dll")
                        {
                            if (!myValidFileList.Contains(TheFileName))
                            {
                                string deleteFileName = myFileBaseDirectory + @"\" + TheFileName;
                                try
                                {
                                    System.IO.File.Delete(deleteFileName);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                //获取当前电脑信息
                OnGetCurrPc_CPU_ID();
                // Status 1 is set only here, after the file loop, the cleanup and the MAC lookup.
                this._Is_FILE_UPDATE_OK = 1;
                downBaseFileOK = true;
            }
            catch (Exception ex0)
            {
                // Closes the stream of the last file opened for writing before the exception is
                // reported.
                if (myfs != null)
                {
                    myfs.Close();
                }
                downBaseFileOK = false;
                MessageBox.Show("更新文件异常：" + ex0.Message, "系统提示");
            }
            return downBaseFileOK;
        }
        /// <summary>
        /// Resolves both paths with Path.GetFullPath, which collapses .. segments, then checks
        /// case-insensitively that the result starts with the base plus a trailing separator. The
        /// separator keeps a sibling such as C:\app2 from matching C:\app, and C:\app\..\x.dll
        /// resolves to C:\x.dll and fails. Any exception, such as one from invalid path characters,
        /// yields false.
        /// </summary>
        private static bool IsPathUnderDirectory(string baseDirectory, string path)
        {
            try
            {
                string root = Path.GetFullPath(baseDirectory);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void OnConnectingThread()
        {
            _Is_FILE_UPDATE_OVER = false;
            _Is_FILE_UPDATE_OK = 0;
            this.bReConnectiong.Enabled = false;
            this.lMessage.ForeColor = Color.FromName("white");
            this._MASTER_CHANNEL = this.Channel.Text;
            this._MASTER_IP = this.tServerIp.Text.Trim();
            this._MASTER_PORT = int.Parse(this.port.Value.ToString());
            string masterServerUrl = this._MASTER_CHANNEL + @"://" + this._MASTER_IP + @":" + this._MASTER_PORT.ToString() + @"/Core.MasterService.soap";
            this.lMessage.Text = "正在通过信道["+this._MASTER_CHANNEL +"]连接总调度服务器["+ this._MASTER_IP + ":"+this._MASTER_PORT + "]，请稍等... ...";
            this.Refresh();

            try
            {
                G_dcl = (INetBootAccessMaster)Activator.GetObject(typeof(INetBootAccessMaster), masterServerUrl);

                // This is the first remote call; a master that cannot be reached throws here and
                // goes to the catch block.
                string callMasterMachine = G_dcl.OnGetMasterServerHostName();

                this.lMessage.Text = "正在从总调度服务器[" + callMasterMachine + "]获取企业登录信息，请稍等... ...";
                this.Refresh();

                // Saves the settings to client.ini only after the master has answered. Because
                // this runs on the worker thread, InvokeRequired keeps OnSaveConifgIni from
                // closing the form.
                OnSaveConifgIni();
                //获取企标文件目录信息


                string errMsg = "";
                // A non-empty errMsg means the master could not supply the file update service.
                // The user may go on without updating, which sets status 1 and leads to login.
                string fileUpdate_loginfo = G_dcl.OnGetFileUpdateService("",ref errMsg);
                if (errMsg != "")
                {
                    _Is_FILE_UPDATE_OK = -1;
                    if (MessageBox.Show("读取总调度服务器中配置的文件更新服务器信息失败：\r\n" + errMsg + "\r\n  确认要继续登录系统？", "系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton .Button1 ) == DialogResult.No)
                    {
                        this.Close();
                    }
                    else
                    {
                        _Is_FILE_UPDATE_OK = 1;
                    }
                }
                else
                {
                    _FileUpdateServerInfo = fileUpdate_loginfo;
                    // The status stays -1 while downloading and becomes 1 only on success.
                    _Is_FILE_UPDATE_OK = -1;
                    if (!OnDownBaseFilesFromFileServer(fileUpdate_loginfo))
                    {
                        this.bReConnectiong.Enabled = true;
                        _Is_FILE_UPDATE_OK = -1;
                        System.Windows.Forms.MessageBox.Show("文件更新过程发生了错误，请查看客户端日志文件！", "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        G_IS_OFFLINE_MODEL = false;
                        _Is_FILE_UPDATE_OK = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                G_IS_OFFLINE_MODEL = false;
                _Is_FILE_UPDATE_OK = -1;
                // Offline mode is offered only when the local shop database exists in the
                // ShopStore folder.
                string  shopLocalDatabaseFile = AppDomain.CurrentDomain.BaseDirectory+@"\ShopStore\" + CLIENT_SHOP_LOCAL_ACCESS_FILE_NAME;
                if (File.Exists(shopLocalDatabaseFile))
                {
                    if (System.Windows.Forms.MessageBox.Show ("无法连接总调度服务器，是否需要[离线模式]使用本系统？","系统提示",MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button2 ) == DialogResult.Yes )
                    {
                        // On the offline choice the status stays -1, and bReConnectiong_Click then
                        // opens the standard login with the offline flag set.
                        G_IS_OFFLINE_MODEL = true;
                        _Is_FILE_UPDATE_OK = -1;
                        this.bReConnectiong.Enabled = true;
                    }
                    else
                    {
                        G_IS_OFFLINE_MODEL = false;
                        _Is_FILE_UPDATE_OK = -1;
                    }
                }
                else
                {
                    // With no local database, the error is shown, the form expands and the pulse
                    // thread is stopped.
                    MessageBox.Show("连接服务器发生异常：" + ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.Height = 420;
                    G_ShowFlashThread.Abort();
                    this.bReConnectiong.Enabled = true;
                    G_IS_OFFLINE_MODEL = false;
                    _Is_FILE_UPDATE_OK = -1;
                }
            }
            finally
            {
                // Releases the UI thread waiting in bReConnectiong_Click, whichever path was
                // taken.
                _Is_FILE_UPDATE_OVER = true;
                this.bReConnectiong.Enabled = true;
            }
        }

        /// <summary>
        /// One up-and-down cycle sleeps at least 188 × 4 + 188 × 5 = 1692 ms. The loop has no exit;
        /// as a background thread it ends with the process or when aborted.
        /// </summary>
        private void OnShowLoadingFlash()
        {
            //设置全局可以访问文本对象     
            Control.CheckForIllegalCrossThreadCalls = false;
            while (true)
            {
                for (int i = 0; i < 188; i++)
                {
                    OnSetLoadingColor(i);
                    System.Threading.Thread.Sleep(4);
                }
                for (int i = 188; i > 0; i--)
                {                    
                    OnSetLoadingColor(i);
                    System.Threading.Thread.Sleep(5);
                }
            }
        }
        //在界面线程设置加载动画的颜色（Mono下后台线程直接设置会与界面绘制冲突）
        private void OnSetLoadingColor(int i)
        {
            // Skips updates until the window handle exists, since BeginInvoke needs one. The
            // colour itself is applied on the UI thread.
            if (this.IsHandleCreated)
            {
                this.BeginInvoke((MethodInvoker)delegate { wLableLODING.ForeColor = Color.FromArgb(i, i, i); });
            }
        }
        /// <summary>
        /// 引发重新启动系统
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bReConnectiong_Click(object sender, EventArgs e)
        {
            // A blank channel or server stops the attempt and shows the settings.
            if (Channel.Text.Trim() == "" || tServerIp.Text.Trim() == "")
            {
                MessageBox.Show("未找到配置的服务器地址和通讯信道，请检查！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Height = 420;
                return;
            }
            this.Height = 228;
            this.Refresh();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            _Is_FILE_UPDATE_OVER = false;
            System.Threading.Thread t1 = new System.Threading.Thread(OnConnectingThread);
            t1.IsBackground = true;
            t1.Start();
            // The UI thread keeps pumping messages until the worker's finally block sets
            // _Is_FILE_UPDATE_OVER, so the form keeps repainting while this handler waits.
            while (!_Is_FILE_UPDATE_OVER )
            {
                Application.DoEvents();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            // Status 1 leads to login, and offline mode leads to the standard login. Any other
            // outcome leaves the settings group visible for another try.
            if (_Is_FILE_UPDATE_OK == 1)
            {
                OnLoginSys();
                return;
            }
            if (G_IS_OFFLINE_MODEL)
            {
                this.OnCallStandardLoginGui();
                return;
            }
            this.Height = 420;
        }

        /// <summary>
        /// The last IP-enabled adapter in WMI enumeration order wins. If no adapter is IP-enabled
        /// the id is an empty string, and any WMI failure stores unknown_mac.
        /// </summary>
        private void OnGetCurrPc_CPU_ID()
        {
            try
            {
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                string strMac = "";
                foreach (ManagementObject mo in moc)
                {
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        strMac = mo["MacAddress"].ToString();
                    }
                }
                this._Curr_Pc_Cpu_Id = strMac;
                moc = null;
                mc = null;
            }
            catch (Exception)
            {
                this._Curr_Pc_Cpu_Id = "unknown_mac";
                
            }
        }
        private void OnLoginSys()
        {
            string errMsg = "";
            // The custom login answer is '|'-separated: a boolean flag, then the plug-in file name
            // and the full class name. An error or an empty answer falls back to the standard
            // login form, and bool.Parse throws if the first field is neither true nor false.
            string myCustomLoginUiInfo = G_dcl.OnGetCIDCustomLogin(_CID, ref errMsg);
            string[] myListArray = new string[] { };
            if (errMsg != "")
            {
                this.lMessage.Text = "获取企业个性化登录信息失败，将启动标准登录界面。\r\n[" + errMsg + "]";
                this.OnCallStandardLoginGui();
            }
            else
            {
                if (myCustomLoginUiInfo == "")
                {
                    OnCallStandardLoginGui();
                }
                else
                {
                    //判断是否采用了个性化登录界面技术
                    myListArray = myCustomLoginUiInfo.Split('|');
                    if (bool.Parse(myListArray[0]))
                    {
                        this.lMessage.Text = "正在加载个性化登录界面，请稍等... ...";
                        this.Refresh();
                        OnCallMyCustomLoginGui(myListArray[1], myListArray[2]);
                    }
                    else
                    {
                        OnCallStandardLoginGui();
                    }
                }
            }
        }

        /// <summary>
        /// 个人测试按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void bTest_Click(object sender, EventArgs e)
        {
        }
        #region 保存配置值
        //保存配置文件
        private void OnSaveConifgIni()
        {
            try
            {
                // Refuses to save without a channel and a server.
                if (Channel.Text.Trim() == "" || tServerIp.Text.Trim() == "")
                {
                    MessageBox.Show("必须选择通讯信道和服务器信息才能保存，请检查！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    tServerIp.Focus();
                    return;
                }

                // The file is deleted and rewritten in full with mixed-case item names; the reader
                // lowercases names, so they still match.
                string fileName = AppDomain.CurrentDomain.BaseDirectory + @"\" + _INI_FILE_NAME;
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }

                FileStream myfs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                StreamWriter mysw = new StreamWriter(myfs, System.Text.Encoding.UTF8);     //用文件方式写入到磁盘
                mysw.WriteLine(@"[MasterChannel]" + Channel.Text);
                mysw.WriteLine(@"[MasterServiceip]" + tServerIp.Text.Trim());
                mysw.WriteLine(@"[Masterport]" + port.Value.ToString());
                mysw.WriteLine(@"[CID]" + this._CID);
                mysw.WriteLine(@"[LastUser]" + _Last_login_user);

                mysw.Close();
                myfs.Close();
                //连接线程中保存时不关闭窗体
                if (!this.InvokeRequired)
                {
                    this.Close();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("保存配置的参数失败：" + err.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// 另存配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bSave_Click(object sender, EventArgs e)
        {
            OnSaveConifgIni();
        }
        #endregion
        /// <summary>
        /// 更改服务器连接信道
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Channel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each of the three settings handlers only sets G_ChangeConfig.
            G_ChangeConfig = true;
        }

        private void tServerIp_TextChanged(object sender, EventArgs e)
        {
            G_ChangeConfig = true;
        }

        private void port_ValueChanged(object sender, EventArgs e)
        {
            G_ChangeConfig = true;
        }

        private void picBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing mouse capture and sending SC_MOVE plus HTCAPTION as a system command
            // starts a native window move, so the borderless form can be dragged by its picture.
            ReleaseCapture();
            SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lMessage = new System.Windows.Forms.Label();
            this.bReConnectiong = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.port = new System.Windows.Forms.NumericUpDown();
            this.Channel = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tServerIp = new System.Windows.Forms.TextBox();
            this.progressBarDown = new System.Windows.Forms.ProgressBar();
            this.lDownFileMsg = new System.Windows.Forms.Label();
            this.picBox = new System.Windows.Forms.PictureBox();
            this.progressBarFile = new System.Windows.Forms.ProgressBar();
            this.wLableLODING = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.port)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lMessage
            // 
            this.lMessage.AutoSize = true;
            this.lMessage.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lMessage.ForeColor = System.Drawing.Color.White;
            this.lMessage.Location = new System.Drawing.Point(11, 305);
            this.lMessage.Name = "lMessage";
            this.lMessage.Size = new System.Drawing.Size(239, 22);
            this.lMessage.TabIndex = 0;
            this.lMessage.Text = ".NET客户端引导程序，请稍等...";
            this.lMessage.Visible = false;
            // 
            // bReConnectiong
            // 
            this.bReConnectiong.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bReConnectiong.ForeColor = System.Drawing.Color.Black;
            this.bReConnectiong.Location = new System.Drawing.Point(385, 320);
            this.bReConnectiong.Name = "bReConnectiong";
            this.bReConnectiong.Size = new System.Drawing.Size(119, 26);
            this.bReConnectiong.TabIndex = 1;
            this.bReConnectiong.Text = "尝试重新连接";
            this.bReConnectiong.UseVisualStyleBackColor = true;
            this.bReConnectiong.Click += new System.EventHandler(this.bReConnectiong_Click);
            // 
            // bClose
            // 
            this.bClose.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.bClose.ForeColor = System.Drawing.Color.Black;
            this.bClose.Location = new System.Drawing.Point(539, 320);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(82, 26);
            this.bClose.TabIndex = 1;
            this.bClose.Text = "关闭";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.port);
            this.groupBox1.Controls.Add(this.Channel);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tServerIp);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(15, 349);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(608, 63);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "总调度服务器参数";
            // 
            // port
            // 
            this.port.ForeColor = System.Drawing.Color.Black;
            this.port.Location = new System.Drawing.Point(524, 25);
            this.port.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.port.Name = "port";
            this.port.Size = new System.Drawing.Size(63, 21);
            this.port.TabIndex = 2;
            this.port.Value = new decimal(new int[] {
            30001,
            0,
            0,
            0});
            this.port.ValueChanged += new System.EventHandler(this.port_ValueChanged);
            // 
            // Channel
            // 
            this.Channel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Channel.ForeColor = System.Drawing.Color.Black;
            this.Channel.FormattingEnabled = true;
            this.Channel.Items.AddRange(new object[] {
            "TCP",
            "HTTP",
            "IPC"});
            this.Channel.Location = new System.Drawing.Point(86, 24);
            this.Channel.Name = "Channel";
            this.Channel.Size = new System.Drawing.Size(101, 20);
            this.Channel.TabIndex = 0;
            this.Channel.SelectedIndexChanged += new System.EventHandler(this.Channel_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(462, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "端口号：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(211, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "服务器：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(15, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "通讯信道：";
            // 
            // tServerIp
            // 
            this.tServerIp.ForeColor = System.Drawing.Color.Black;
            this.tServerIp.Location = new System.Drawing.Point(270, 24);
            this.tServerIp.Name = "tServerIp";
            this.tServerIp.Size = new System.Drawing.Size(167, 21);
            this.tServerIp.TabIndex = 1;
            this.tServerIp.TextChanged += new System.EventHandler(this.tServerIp_TextChanged);
            // 
            // progressBarDown
            // 
            this.progressBarDown.BackColor = System.Drawing.Color.White;
            this.progressBarDown.Location = new System.Drawing.Point(81, 211);
            this.progressBarDown.Name = "progressBarDown";
            this.progressBarDown.Size = new System.Drawing.Size(558, 16);
            this.progressBarDown.Step = 5;
            this.progressBarDown.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarDown.TabIndex = 4;
            // 
            // lDownFileMsg
            // 
            this.lDownFileMsg.AutoSize = true;
            this.lDownFileMsg.BackColor = System.Drawing.Color.Transparent;
            this.lDownFileMsg.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lDownFileMsg.ForeColor = System.Drawing.Color.Black;
            this.lDownFileMsg.Location = new System.Drawing.Point(15, 327);
            this.lDownFileMsg.Name = "lDownFileMsg";
            this.lDownFileMsg.Size = new System.Drawing.Size(137, 17);
            this.lDownFileMsg.TabIndex = 0;
            this.lDownFileMsg.Text = "正在更新文件，请稍等...";
            this.lDownFileMsg.Visible = false;
            // 
            // picBox
            // 
            this.picBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.picBox.Image = global::eNetBoot.Properties.Resources.w;
            this.picBox.Location = new System.Drawing.Point(0, 0);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(639, 211);
            this.picBox.TabIndex = 5;
            this.picBox.TabStop = false;
            this.picBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBox_MouseDown);
            // 
            // progressBarFile
            // 
            this.progressBarFile.BackColor = System.Drawing.Color.White;
            this.progressBarFile.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.progressBarFile.Location = new System.Drawing.Point(18, 418);
            this.progressBarFile.Name = "progressBarFile";
            this.progressBarFile.Size = new System.Drawing.Size(560, 16);
            this.progressBarFile.Step = 5;
            this.progressBarFile.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarFile.TabIndex = 4;
            this.progressBarFile.Visible = false;
            // 
            // wLableLODING
            // 
            this.wLableLODING.AutoSize = true;
            this.wLableLODING.BackColor = System.Drawing.Color.Transparent;
            this.wLableLODING.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.wLableLODING.ForeColor = System.Drawing.Color.DarkGray;
            this.wLableLODING.Location = new System.Drawing.Point(1, 210);
            this.wLableLODING.Name = "wLableLODING";
            this.wLableLODING.Size = new System.Drawing.Size(80, 17);
            this.wLableLODING.TabIndex = 6;
            this.wLableLODING.Text = "Loading... ...";
            // 
            // frmNetBoot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(639, 419);
            this.Controls.Add(this.progressBarFile);
            this.Controls.Add(this.wLableLODING);
            this.Controls.Add(this.lDownFileMsg);
            this.Controls.Add(this.progressBarDown);
            this.Controls.Add(this.picBox);
            this.Controls.Add(this.lMessage);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.bReConnectiong);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmNetBoot";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ".NET客户端引导程序";
            this.Load += new System.EventHandler(this.frmNetBoot_Load);
            this.Shown += new System.EventHandler(this.frmNetBoot_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.port)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// It is not assigned anywhere here, so Dispose finds it null and skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Status line whose text follows each stage of startup.
        /// </summary>
        private System.Windows.Forms.Label lMessage;
        private System.Windows.Forms.Button bReConnectiong;
        private System.Windows.Forms.Button bClose;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Range 0 to 65535 with a designer default of 30001; the ini masterport value replaces
        /// that default.
        /// </summary>
        private System.Windows.Forms.NumericUpDown port;
        private System.Windows.Forms.ComboBox Channel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tServerIp;
        /// <summary>
        /// Its maximum is the number of file list entries, and it advances once per entry.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBarDown;
        private System.Windows.Forms.Label lDownFileMsg;
        private System.Windows.Forms.PictureBox picBox;
        /// <summary>
        /// Its maximum is the size in bytes of the file being downloaded.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBarFile;
        /// <summary>
        /// Label whose gray level the pulse thread changes.
        /// </summary>
        private System.Windows.Forms.Label wLableLODING;
        #endregion

    }
}
