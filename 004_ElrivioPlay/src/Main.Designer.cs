namespace Elrivio.Play
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.panelTop = new System.Windows.Forms.Panel();
            this.lblUserName = new System.Windows.Forms.Label();
            this.btnOfflineDownload = new System.Windows.Forms.Button();
            this.btnMyClass = new System.Windows.Forms.Button();
            this.panelPage = new System.Windows.Forms.Panel();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.panelTop.SuspendLayout();
            this.panelPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BackColor = System.Drawing.Color.FromArgb(44, 45, 48);
            this.panelTop.Controls.Add(this.lblUserName);
            this.panelTop.Controls.Add(this.btnOfflineDownload);
            this.panelTop.Controls.Add(this.btnMyClass);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(900, 50);
            this.panelTop.TabIndex = 0;
            // 
            // lblUserName
            // 
            this.lblUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUserName.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUserName.ForeColor = System.Drawing.Color.FromArgb(254, 254, 254);
            this.lblUserName.Location = new System.Drawing.Point(680, 15);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(200, 20);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.Text = "用户名";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnOfflineDownload
            // 
            this.btnOfflineDownload.FlatAppearance.BorderSize = 0;
            this.btnOfflineDownload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOfflineDownload.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOfflineDownload.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnOfflineDownload.Location = new System.Drawing.Point(130, 8);
            this.btnOfflineDownload.Name = "btnOfflineDownload";
            this.btnOfflineDownload.Size = new System.Drawing.Size(110, 34);
            this.btnOfflineDownload.TabIndex = 1;
            this.btnOfflineDownload.Text = "离线下载";
            this.btnOfflineDownload.UseVisualStyleBackColor = true;
            this.btnOfflineDownload.Click += new System.EventHandler(this.btnOfflineDownload_Click);
            // 
            // btnMyClass
            // 
            this.btnMyClass.FlatAppearance.BorderSize = 0;
            this.btnMyClass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMyClass.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnMyClass.ForeColor = System.Drawing.Color.FromArgb(237, 89, 52);
            this.btnMyClass.Location = new System.Drawing.Point(12, 8);
            this.btnMyClass.Name = "btnMyClass";
            this.btnMyClass.Size = new System.Drawing.Size(110, 34);
            this.btnMyClass.TabIndex = 0;
            this.btnMyClass.Text = "我的课程";
            this.btnMyClass.UseVisualStyleBackColor = true;
            this.btnMyClass.Click += new System.EventHandler(this.btnMyClass_Click);
            // 
            // panelPage
            // 
            this.panelPage.AutoScroll = true;
            this.panelPage.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panelPage.Controls.Add(this.panelContainer);
            this.panelPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPage.Location = new System.Drawing.Point(0, 50);
            this.panelPage.Name = "panelPage";
            this.panelPage.Size = new System.Drawing.Size(900, 590);
            this.panelPage.TabIndex = 1;
            // 
            // panelContainer
            // 
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelContainer.Location = new System.Drawing.Point(0, 0);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(900, 100);
            this.panelContainer.TabIndex = 0;
            // 
            // Main
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.panelPage);
            this.Controls.Add(this.panelTop);
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "我的课程";
            this.Load += new System.EventHandler(this.Main_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Main_FormClosed);
            this.panelTop.ResumeLayout(false);
            this.panelPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Button btnOfflineDownload;
        private System.Windows.Forms.Button btnMyClass;
        private System.Windows.Forms.Panel panelPage;
        private System.Windows.Forms.Panel panelContainer;
    }
}
