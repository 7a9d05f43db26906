using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elrivio.Play.ElrivioControl.PlayRecord;
using Elrivio.Play.Properties;

namespace Elrivio.Play.ElrivioControl.OfflineDownload
{
    partial class JointControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            ClerEvent();
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblVideoName = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panel22 = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.DownloadProgress = new Elrivio.Play.ElrivioControl.PlayRecord.PlayProgressBar();
            this.panel23 = new System.Windows.Forms.Panel();
            this.lblDownloadSpeed = new System.Windows.Forms.Label();
            this.panel21 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.lblDownloadSize = new System.Windows.Forms.Label();
            this.panel19 = new System.Windows.Forms.Panel();
            this.panel20 = new System.Windows.Forms.Panel();
            this.lblDefinition = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel18 = new System.Windows.Forms.Panel();
            this.btnSuspend = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.panel17 = new System.Windows.Forms.Panel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.btnDel = new System.Windows.Forms.Button();
            this.panel10 = new System.Windows.Forms.Panel();
            this.btnFcous = new System.Windows.Forms.Button();
            this.panelControl.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panel22.SuspendLayout();
            this.panel15.SuspendLayout();
            this.panel23.SuspendLayout();
            this.panel21.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel19.SuspendLayout();
            this.panel20.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel18.SuspendLayout();
            this.panel16.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panelControl.Controls.Add(this.panel1);
            this.panelControl.Controls.Add(this.panelRight);
            this.panelControl.Controls.Add(this.btnFcous);
            this.panelControl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(835, 30);
            this.panelControl.TabIndex = 30;
            this.panelControl.MouseEnter += new System.EventHandler(this.JointControl_MouseEnter);
            this.panelControl.MouseLeave += new System.EventHandler(this.JointControl_MouserLeave);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel1.Controls.Add(this.lblVideoName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(372, 30);
            this.panel1.TabIndex = 35;
            // 
            // lblVideoName
            // 
            this.lblVideoName.AutoSize = true;
            this.lblVideoName.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.lblVideoName.CausesValidation = false;
            this.lblVideoName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblVideoName.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblVideoName.Location = new System.Drawing.Point(1, 5);
            this.lblVideoName.Name = "lblVideoName";
            this.lblVideoName.Size = new System.Drawing.Size(0, 20);
            this.lblVideoName.TabIndex = 0;
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panel22);
            this.panelRight.Controls.Add(this.panel21);
            this.panelRight.Controls.Add(this.panel19);
            this.panelRight.Controls.Add(this.panel5);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(372, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(463, 30);
            this.panelRight.TabIndex = 31;
            // 
            // panel22
            // 
            this.panel22.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel22.Controls.Add(this.panel15);
            this.panel22.Controls.Add(this.panel23);
            this.panel22.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel22.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel22.Location = new System.Drawing.Point(0, 0);
            this.panel22.Margin = new System.Windows.Forms.Padding(0);
            this.panel22.Name = "panel22";
            this.panel22.Size = new System.Drawing.Size(137, 30);
            this.panel22.TabIndex = 39;
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel15.Controls.Add(this.DownloadProgress);
            this.panel15.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel15.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel15.Location = new System.Drawing.Point(0, 0);
            this.panel15.Margin = new System.Windows.Forms.Padding(0);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(47, 30);
            this.panel15.TabIndex = 42;
            // 
            // DownloadProgress
            // 
            this.DownloadProgress.BackColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.DownloadProgress.BackgroundImageLayout = ImageLayout.None;
            this.DownloadProgress.Location = new System.Drawing.Point(3, 10);
            this.DownloadProgress.Maximum = 0;
            this.DownloadProgress.Minimum = 0;
            this.DownloadProgress.Name = "DownloadProgress";
            this.DownloadProgress.Size = new System.Drawing.Size(40, 10);
            this.DownloadProgress.SolidBrushColor = System.Drawing.Color.FromArgb(237, 89, 52);
            this.DownloadProgress.TabIndex = 41;
            this.DownloadProgress.Text = "playProgressBar21";
            this.DownloadProgress.Value = 0;
            // 
            // panel23
            // 
            this.panel23.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel23.Controls.Add(this.lblDownloadSpeed);
            this.panel23.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel23.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel23.Location = new System.Drawing.Point(47, 0);
            this.panel23.Margin = new System.Windows.Forms.Padding(0);
            this.panel23.Name = "panel23";
            this.panel23.Size = new System.Drawing.Size(90, 30);
            this.panel23.TabIndex = 41;
            // 
            // lblDownloadSpeed
            // 
            this.lblDownloadSpeed.AutoSize = true;
            this.lblDownloadSpeed.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblDownloadSpeed.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblDownloadSpeed.Location = new System.Drawing.Point(-1, 5);
            this.lblDownloadSpeed.Name = "lblDownloadSpeed";
            this.lblDownloadSpeed.Size = new System.Drawing.Size(85, 20);
            this.lblDownloadSpeed.TabIndex = 1;
            this.lblDownloadSpeed.Text = "900.01 kb/s";
            this.lblDownloadSpeed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel21
            // 
            this.panel21.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel21.Controls.Add(this.panel13);
            this.panel21.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel21.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel21.Location = new System.Drawing.Point(137, 0);
            this.panel21.Margin = new System.Windows.Forms.Padding(0);
            this.panel21.Name = "panel21";
            this.panel21.Size = new System.Drawing.Size(116, 30);
            this.panel21.TabIndex = 38;
            // 
            // panel13
            // 
            this.panel13.AutoSize = true;
            this.panel13.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel13.Controls.Add(this.lblDownloadSize);
            this.panel13.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel13.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel13.Location = new System.Drawing.Point(73, 0);
            this.panel13.Margin = new System.Windows.Forms.Padding(0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(43, 30);
            this.panel13.TabIndex = 40;
            // 
            // lblDownloadSize
            // 
            this.lblDownloadSize.AutoSize = true;
            this.lblDownloadSize.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblDownloadSize.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblDownloadSize.Location = new System.Drawing.Point(4, 5);
            this.lblDownloadSize.Name = "lblDownloadSize";
            this.lblDownloadSize.Size = new System.Drawing.Size(36, 20);
            this.lblDownloadSize.TabIndex = 1;
            this.lblDownloadSize.Text = "0.00";
            // 
            // panel19
            // 
            this.panel19.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel19.Controls.Add(this.panel20);
            this.panel19.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel19.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel19.Location = new System.Drawing.Point(253, 0);
            this.panel19.Margin = new System.Windows.Forms.Padding(0);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(70, 30);
            this.panel19.TabIndex = 36;
            // 
            // panel20
            // 
            this.panel20.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel20.Controls.Add(this.lblDefinition);
            this.panel20.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel20.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel20.Location = new System.Drawing.Point(14, 0);
            this.panel20.Margin = new System.Windows.Forms.Padding(0);
            this.panel20.Name = "panel20";
            this.panel20.Size = new System.Drawing.Size(56, 30);
            this.panel20.TabIndex = 37;
            // 
            // lblDefinition
            // 
            this.lblDefinition.AutoSize = true;
            this.lblDefinition.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblDefinition.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblDefinition.Location = new System.Drawing.Point(4, 5);
            this.lblDefinition.Name = "lblDefinition";
            this.lblDefinition.Size = new System.Drawing.Size(51, 20);
            this.lblDefinition.TabIndex = 0;
            this.lblDefinition.Text = "清晰度";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel5.Controls.Add(this.panel18);
            this.panel5.Controls.Add(this.panel17);
            this.panel5.Controls.Add(this.panel16);
            this.panel5.Controls.Add(this.panel10);
            this.panel5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(323, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(140, 30);
            this.panel5.TabIndex = 32;
            // 
            // panel18
            // 
            this.panel18.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel18.Controls.Add(this.btnSuspend);
            this.panel18.Controls.Add(this.btnPlay);
            this.panel18.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel18.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel18.Location = new System.Drawing.Point(64, 0);
            this.panel18.Margin = new System.Windows.Forms.Padding(0);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(29, 30);
            this.panel18.TabIndex = 35;
            // 
            // btnSuspend
            // 
            this.btnSuspend.BackColor = System.Drawing.Color.Transparent;
            this.btnSuspend.BackgroundImage = Resources.download_ico_pause_min;
            this.btnSuspend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSuspend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSuspend.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnSuspend.FlatAppearance.BorderSize = 0;
            this.btnSuspend.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnSuspend.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnSuspend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSuspend.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSuspend.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnSuspend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSuspend.Location = new System.Drawing.Point(9, 8);
            this.btnSuspend.Margin = new System.Windows.Forms.Padding(0);
            this.btnSuspend.Name = "btnSuspend";
            this.btnSuspend.Size = new System.Drawing.Size(12, 13);
            this.btnSuspend.TabIndex = 29;
            this.btnSuspend.Tag = "暂停下载";
            this.btnSuspend.UseVisualStyleBackColor = false;
            this.btnSuspend.Visible = false;
            this.btnSuspend.Click += new System.EventHandler(this.btnSuspend_Click);
            this.btnSuspend.MouseEnter += new System.EventHandler(this.JointControl_MouseEnter);
            this.btnSuspend.MouseLeave += new System.EventHandler(this.JointControl_MouserLeave);
            // 
            // btnPlay
            // 
            this.btnPlay.BackColor = System.Drawing.Color.Transparent;
            this.btnPlay.BackgroundImage = Resources.list_ico_playBtn;
            this.btnPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPlay.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPlay.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnPlay.FlatAppearance.BorderSize = 0;
            this.btnPlay.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnPlay.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlay.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnPlay.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnPlay.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPlay.Location = new System.Drawing.Point(5, 5);
            this.btnPlay.Margin = new System.Windows.Forms.Padding(0);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(20, 20);
            this.btnPlay.TabIndex = 30;
            this.btnPlay.Tag = "暂停";
            this.btnPlay.UseVisualStyleBackColor = false;
            this.btnPlay.Visible = false;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // panel17
            // 
            this.panel17.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel17.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel17.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel17.Location = new System.Drawing.Point(93, 0);
            this.panel17.Margin = new System.Windows.Forms.Padding(0);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(10, 30);
            this.panel17.TabIndex = 34;
            // 
            // panel16
            // 
            this.panel16.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel16.Controls.Add(this.btnDel);
            this.panel16.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel16.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel16.Location = new System.Drawing.Point(103, 0);
            this.panel16.Margin = new System.Windows.Forms.Padding(0);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(17, 30);
            this.panel16.TabIndex = 33;
            // 
            // btnDel
            // 
            this.btnDel.BackColor = System.Drawing.Color.Transparent;
            this.btnDel.BackgroundImage = Resources.download_ico_cross;
            this.btnDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnDel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDel.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnDel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDel.Location = new System.Drawing.Point(3, 10);
            this.btnDel.Margin = new System.Windows.Forms.Padding(0);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(11, 11);
            this.btnDel.TabIndex = 30;
            this.btnDel.Tag = "暂停";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panel10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel10.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel10.Location = new System.Drawing.Point(120, 0);
            this.panel10.Margin = new System.Windows.Forms.Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(20, 30);
            this.panel10.TabIndex = 32;
            // 
            // btnFcous
            // 
            this.btnFcous.Location = new System.Drawing.Point(169, 4);
            this.btnFcous.Name = "btnFcous";
            this.btnFcous.Size = new System.Drawing.Size(0, 0);
            this.btnFcous.TabIndex = 31;
            this.btnFcous.Text = "button1";
            this.btnFcous.UseVisualStyleBackColor = true;
            // 
            // JointControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.Controls.Add(this.panelControl);
            this.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "JointControl";
            this.Size = new System.Drawing.Size(835, 30);
            this.Load += new System.EventHandler(this.JointControl_Load);
            this.SizeChanged += new System.EventHandler(this.JointControl_SizeChanged);
            this.panelControl.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panel22.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panel23.ResumeLayout(false);
            this.panel23.PerformLayout();
            this.panel21.ResumeLayout(false);
            this.panel21.PerformLayout();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.panel19.ResumeLayout(false);
            this.panel20.ResumeLayout(false);
            this.panel20.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel18.ResumeLayout(false);
            this.panel16.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        Panel panelControl;
        Button btnFcous;
        PlayProgressBar DownloadProgress;
        Label lblDownloadSpeed;
        Label lblDownloadSize;

        Label lblDefinition;
        Button btnSuspend;
        Button btnPlay;
        Button btnDel;
        Panel panel1;
        Label lblVideoName;
        Panel panelRight;
        Panel panel22;
        Panel panel15;
        Panel panel23;
        Panel panel21;
        Panel panel13;
        Panel panel19;
        Panel panel20;
        Panel panel5;
        Panel panel18;
        Panel panel17;
        Panel panel16;
        Panel panel10;
    }
}
