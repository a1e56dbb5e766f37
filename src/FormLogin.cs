/*
 * A standard login dialog built with the master server's channel, address and port. The caller may
 * set the public fields before showing it, and on load they fill the read-only labels and the
 * user-name box. Login closes with DialogResult.OK only when the user name isn't blank, while
 * Cancel just closes.
 */
using System;
using System.Windows.Forms;

namespace Quaridor.Client.eNetBoot
{
    /// <summary>
    /// 标准登录界面
    /// </summary>
    public class FormLogin : Form
    {
        /// <summary>
        /// These fields are copied into the controls only once, in FormLogin_Load, so they must be
        /// set before the form is shown; later changes never reach the screen.
        /// </summary>
        public string _CID = "";
        public string _Last_Login_UserName = "";
        public string _CurrPC_CPU_ID = "";
        public bool G_IS_OFFLINE_MODEL = false;

        private string _MASTER_CHANNEL = "";
        private string _MASTER_IP = "";
        private int _MASTER_PORT = 0;

        /// <summary>
        /// 初始化函数
        /// </summary>
        /// <param name="sChannel">通讯信道</param>
        /// <param name="sIp">总调度服务器地址</param>
        /// <param name="iPort">端口号</param>
        public FormLogin(string sChannel, string sIp, int iPort)
        {
            InitializeComponent();
            _MASTER_CHANNEL = sChannel;
            _MASTER_IP = sIp;
            _MASTER_PORT = iPort;
        }

        private void FormLogin_Load(object sender, EventArgs e)
        {
            if (G_IS_OFFLINE_MODEL)
            {
                lServer.Text = "离线模式";
            }
            else
            {
                lServer.Text = _MASTER_CHANNEL + "://" + _MASTER_IP + ":" + _MASTER_PORT.ToString();
            }
            lCID.Text = _CID;
            lPcId.Text = _CurrPC_CPU_ID;
            tUserName.Text = _Last_Login_UserName;
        }

        private void bLogin_Click(object sender, EventArgs e)
        {
            // A name of only spaces counts as empty and the dialog stays open with focus back in
            // the box; the check trims, but the box text itself is left untrimmed.
            if (tUserName.Text.Trim() == "")
            {
                MessageBox.Show("请输入用户名！", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                tUserName.Focus();
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal form without setting DialogResult makes ShowDialog return Cancel.
            this.Close();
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lServer = new System.Windows.Forms.Label();
            this.lCID = new System.Windows.Forms.Label();
            this.lPcId = new System.Windows.Forms.Label();
            this.tUserName = new System.Windows.Forms.TextBox();
            this.bLogin = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Text = "总调度服务器：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 48);
            this.label2.Name = "label2";
            this.label2.Text = "企业编号：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 76);
            this.label3.Name = "label3";
            this.label3.Text = "本机标识：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 108);
            this.label4.Name = "label4";
            this.label4.Text = "用户名：";
            // 
            // lServer
            // 
            this.lServer.AutoSize = true;
            this.lServer.Location = new System.Drawing.Point(120, 20);
            this.lServer.Name = "lServer";
            // 
            // lCID
            // 
            this.lCID.AutoSize = true;
            this.lCID.Location = new System.Drawing.Point(120, 48);
            this.lCID.Name = "lCID";
            // 
            // lPcId
            // 
            this.lPcId.AutoSize = true;
            this.lPcId.Location = new System.Drawing.Point(120, 76);
            this.lPcId.Name = "lPcId";
            // 
            // tUserName
            // 
            this.tUserName.Location = new System.Drawing.Point(120, 104);
            this.tUserName.Name = "tUserName";
            this.tUserName.Size = new System.Drawing.Size(200, 21);
            this.tUserName.TabIndex = 0;
            // 
            // bLogin
            // 
            this.bLogin.Location = new System.Drawing.Point(120, 145);
            this.bLogin.Name = "bLogin";
            this.bLogin.Size = new System.Drawing.Size(82, 26);
            this.bLogin.TabIndex = 1;
            this.bLogin.Text = "登录";
            this.bLogin.UseVisualStyleBackColor = true;
            this.bLogin.Click += new System.EventHandler(this.bLogin_Click);
            // 
            // bCancel
            // 
            this.bCancel.Location = new System.Drawing.Point(238, 145);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(82, 26);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "取消";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // FormLogin
            // 
            this.AcceptButton = this.bLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 195);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lServer);
            this.Controls.Add(this.lCID);
            this.Controls.Add(this.lPcId);
            this.Controls.Add(this.tUserName);
            this.Controls.Add(this.bLogin);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FormLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户登录";
            this.Load += new System.EventHandler(this.FormLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// No designer component uses this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lServer;
        private System.Windows.Forms.Label lCID;
        private System.Windows.Forms.Label lPcId;
        private System.Windows.Forms.TextBox tUserName;
        private System.Windows.Forms.Button bLogin;
        private System.Windows.Forms.Button bCancel;
        #endregion

    }
}
