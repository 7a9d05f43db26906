namespace Elrivio.Play.Frm
{
    partial class VideoFrom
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
            this.components = new System.ComponentModel.Container();
            this.panelVideo = new System.Windows.Forms.Panel();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.panelBar = new System.Windows.Forms.Panel();
            this.btnBefore = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.trackPosition = new System.Windows.Forms.TrackBar();
            this.trackVolume = new System.Windows.Forms.TrackBar();
            this.cboSpeed = new System.Windows.Forms.ComboBox();
            this.timerPosition = new System.Windows.Forms.Timer(this.components);
            this.panelBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackVolume)).BeginInit();
            this.SuspendLayout();
            // 
            // panelVideo
            // 
            this.panelVideo.BackColor = System.Drawing.Color.Black;
            this.panelVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelVideo.Location = new System.Drawing.Point(0, 0);
            this.panelVideo.Name = "panelVideo";
            this.panelVideo.Size = new System.Drawing.Size(800, 520);
            this.panelVideo.TabIndex = 0;
            // 
            // panelMenu
            // 
            this.panelMenu.AutoScroll = true;
            this.panelMenu.BackColor = System.Drawing.Color.FromArgb(44, 45, 48);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelMenu.Location = new System.Drawing.Point(800, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(300, 560);
            this.panelMenu.TabIndex = 1;
            // 
            // panelBar
            // 
            this.panelBar.BackColor = System.Drawing.Color.FromArgb(44, 45, 48);
            this.panelBar.Controls.Add(this.btnBefore);
            this.panelBar.Controls.Add(this.btnPlay);
            this.panelBar.Controls.Add(this.btnNext);
            this.panelBar.Controls.Add(this.trackPosition);
            this.panelBar.Controls.Add(this.trackVolume);
            this.panelBar.Controls.Add(this.cboSpeed);
            this.panelBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBar.Location = new System.Drawing.Point(0, 520);
            this.panelBar.Name = "panelBar";
            this.panelBar.Size = new System.Drawing.Size(800, 40);
            this.panelBar.TabIndex = 2;
            // 
            // btnBefore
            // 
            this.btnBefore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBefore.ForeColor = System.Drawing.Color.White;
            this.btnBefore.Location = new System.Drawing.Point(6, 8);
            this.btnBefore.Name = "btnBefore";
            this.btnBefore.Size = new System.Drawing.Size(60, 24);
            this.btnBefore.TabIndex = 0;
            this.btnBefore.Text = "上一节";
            this.btnBefore.Click += new System.EventHandler(this.btnBefore_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlay.ForeColor = System.Drawing.Color.White;
            this.btnPlay.Location = new System.Drawing.Point(72, 8);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(60, 24);
            this.btnPlay.TabIndex = 1;
            this.btnPlay.Text = "暂停";
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnNext
            // 
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.Location = new System.Drawing.Point(138, 8);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(60, 24);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "下一节";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // trackPosition
            // 
            this.trackPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackPosition.AutoSize = false;
            this.trackPosition.Location = new System.Drawing.Point(204, 8);
            this.trackPosition.Name = "trackPosition";
            this.trackPosition.Size = new System.Drawing.Size(420, 24);
            this.trackPosition.TabIndex = 3;
            this.trackPosition.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackPosition.Scroll += new System.EventHandler(this.trackPosition_Scroll);
            // 
            // trackVolume
            // 
            this.trackVolume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.trackVolume.AutoSize = false;
            this.trackVolume.Location = new System.Drawing.Point(630, 8);
            this.trackVolume.Maximum = 100;
            this.trackVolume.Name = "trackVolume";
            this.trackVolume.Size = new System.Drawing.Size(100, 24);
            this.trackVolume.TabIndex = 4;
            this.trackVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackVolume.Scroll += new System.EventHandler(this.trackVolume_Scroll);
            // 
            // cboSpeed
            // 
            this.cboSpeed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpeed.Items.AddRange(new object[] {
            "1.0",
            "1.25",
            "1.5",
            "2.0"});
            this.cboSpeed.Location = new System.Drawing.Point(736, 9);
            this.cboSpeed.Name = "cboSpeed";
            this.cboSpeed.Size = new System.Drawing.Size(58, 20);
            this.cboSpeed.TabIndex = 5;
            this.cboSpeed.SelectedIndexChanged += new System.EventHandler(this.cboSpeed_SelectedIndexChanged);
            // 
            // timerPosition
            // 
            this.timerPosition.Interval = 1000;
            this.timerPosition.Tick += new System.EventHandler(this.timerPosition_Tick);
            // 
            // VideoFrom
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1100, 560);
            this.Controls.Add(this.panelVideo);
            this.Controls.Add(this.panelBar);
            this.Controls.Add(this.panelMenu);
            this.Name = "VideoFrom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "播放";
            this.Load += new System.EventHandler(this.VideoFrom_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VideoFrom_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VideoFrom_FormClosed);
            this.panelBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackVolume)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelVideo;
        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.Panel panelBar;
        private System.Windows.Forms.Button btnBefore;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.TrackBar trackPosition;
        private System.Windows.Forms.TrackBar trackVolume;
        private System.Windows.Forms.ComboBox cboSpeed;
        private System.Windows.Forms.Timer timerPosition;
    }
}
