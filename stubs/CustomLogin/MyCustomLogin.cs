// 替身（stand-in）：代替企业自己的个性化登录插件，显示一个由MasterNodeDict构成的登录界面。
using System.Collections.Generic;
using System.Windows.Forms;
using Quaridor.Client.eNetBoot;

namespace Enterprise.CustomLogin
{
    /// <summary>
    /// 企业个性化登录插件（替身）
    /// </summary>
    public class MyCustomLogin : IMyCustomLogin
    {
        public Dictionary<string, string> MasterNodeDict { get; set; }

        public void OnCallShowLoginForm()
        {
            FormMyLogin myFrmLogin = new FormMyLogin(MasterNodeDict);
            myFrmLogin.ShowDialog();
        }
    }

    /// <summary>
    /// 个性化登录界面
    /// </summary>
    public class FormMyLogin : Form
    {
        public FormMyLogin(Dictionary<string, string> myMasterNodeDict)
        {
            InitializeComponent();
            lServer.Text = myMasterNodeDict["masterchannel"] + "://" + myMasterNodeDict["masterserviceip"] + ":" + myMasterNodeDict["masterport"];
            lCID.Text = myMasterNodeDict["cid"];
            tUserName.Text = myMasterNodeDict["lastuser"];
        }

        private void bLogin_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.lServer = new System.Windows.Forms.Label();
            this.lCID = new System.Windows.Forms.Label();
            this.tUserName = new System.Windows.Forms.TextBox();
            this.bLogin = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lServer
            // 
            this.lServer.AutoSize = true;
            this.lServer.Location = new System.Drawing.Point(20, 20);
            this.lServer.Name = "lServer";
            // 
            // lCID
            // 
            this.lCID.AutoSize = true;
            this.lCID.Location = new System.Drawing.Point(20, 48);
            this.lCID.Name = "lCID";
            // 
            // tUserName
            // 
            this.tUserName.Location = new System.Drawing.Point(20, 76);
            this.tUserName.Name = "tUserName";
            this.tUserName.Size = new System.Drawing.Size(200, 21);
            this.tUserName.TabIndex = 0;
            // 
            // bLogin
            // 
            this.bLogin.Location = new System.Drawing.Point(20, 110);
            this.bLogin.Name = "bLogin";
            this.bLogin.Size = new System.Drawing.Size(82, 26);
            this.bLogin.TabIndex = 1;
            this.bLogin.Text = "登录";
            this.bLogin.Click += new System.EventHandler(this.bLogin_Click);
            // 
            // FormMyLogin
            // 
            this.AcceptButton = this.bLogin;
            this.ClientSize = new System.Drawing.Size(260, 155);
            this.Controls.Add(this.lServer);
            this.Controls.Add(this.lCID);
            this.Controls.Add(this.tUserName);
            this.Controls.Add(this.bLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMyLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "企业登录";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lServer;
        private System.Windows.Forms.Label lCID;
        private System.Windows.Forms.TextBox tUserName;
        private System.Windows.Forms.Button bLogin;
        #endregion

    }
}
