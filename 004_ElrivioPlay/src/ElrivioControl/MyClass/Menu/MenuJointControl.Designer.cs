namespace Elrivio.Play.ElrivioControl.MyClass.Menu
{
    partial class MenuJointControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelDetailName = new System.Windows.Forms.Panel();
            this.lblCourseName = new System.Windows.Forms.Label();
            this.panelQuarantine = new System.Windows.Forms.Panel();
            this.panelChapterIndex = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelleftTitle = new System.Windows.Forms.Panel();
            this.pboxPlay = new System.Windows.Forms.PictureBox();
            this.panelDetailName.SuspendLayout();
            this.panelleftTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxPlay)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDetailName
            // 
            this.panelDetailName.Controls.Add(this.lblCourseName);
            this.panelDetailName.Controls.Add(this.panelQuarantine);
            this.panelDetailName.Controls.Add(this.panelChapterIndex);
            this.panelDetailName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelDetailName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDetailName.Location = new System.Drawing.Point(30, 5);
            this.panelDetailName.Name = "panelDetailName";
            this.panelDetailName.Size = new System.Drawing.Size(250, 16);
            this.panelDetailName.TabIndex = 7;
            this.panelDetailName.Click += new System.EventHandler(this.JointControl_Click);
            this.panelDetailName.MouseLeave += new System.EventHandler(this.JoinControl_MouseLeave);
            this.panelDetailName.MouseHover += new System.EventHandler(this.JoinControl_MouseHover);
            // 
            // lblCourseName
            // 
            this.lblCourseName.AutoSize = true;
            this.lblCourseName.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblCourseName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.lblCourseName.Location = new System.Drawing.Point(13, 3);
            this.lblCourseName.Name = "lblCourseName";
            this.lblCourseName.Size = new System.Drawing.Size(53, 12);
            this.lblCourseName.TabIndex = 1;
            this.lblCourseName.Text = "课程名称";
            this.lblCourseName.Click += new System.EventHandler(this.JointControl_Click);
            this.lblCourseName.MouseLeave += new System.EventHandler(this.JoinControl_MouseLeave);
            this.lblCourseName.MouseHover += new System.EventHandler(this.JoinControl_MouseHover);
            // 
            // panelQuarantine
            // 
            this.panelQuarantine.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelQuarantine.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelQuarantine.Location = new System.Drawing.Point(0, 0);
            this.panelQuarantine.Name = "panelQuarantine";
            this.panelQuarantine.Size = new System.Drawing.Size(10, 16);
            this.panelQuarantine.TabIndex = 0;
            this.panelQuarantine.Click += new System.EventHandler(this.JointControl_Click);
            this.panelQuarantine.MouseLeave += new System.EventHandler(this.JoinControl_MouseLeave);
            this.panelQuarantine.MouseHover += new System.EventHandler(this.JoinControl_MouseHover);
            // 
            // panelChapterIndex
            // 
            this.panelChapterIndex.AutoSize = true;
            this.panelChapterIndex.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelChapterIndex.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelChapterIndex.Location = new System.Drawing.Point(0, 0);
            this.panelChapterIndex.Margin = new System.Windows.Forms.Padding(0);
            this.panelChapterIndex.Name = "panelChapterIndex";
            this.panelChapterIndex.Size = new System.Drawing.Size(0, 16);
            this.panelChapterIndex.TabIndex = 4;
            this.panelChapterIndex.MouseLeave += new System.EventHandler(this.JoinControl_MouseLeave);
            this.panelChapterIndex.MouseHover += new System.EventHandler(this.JoinControl_MouseHover);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(30, 21);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(250, 5);
            this.panel2.TabIndex = 6;
            this.panel2.Click += new System.EventHandler(this.JointControl_Click);
            this.panel2.MouseLeave += new System.EventHandler(this.JoinControl_MouseLeave);
            this.panel2.MouseHover += new System.EventHandler(this.JoinControl_MouseHover);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(30, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 5);
            this.panel1.TabIndex = 5;
            this.panel1.Click += new System.EventHandler(this.JointControl_Click);
            this.panel1.MouseLeave += new System.EventHandler(this.JoinControl_MouseLeave);
            this.panel1.MouseHover += new System.EventHandler(this.JoinControl_MouseHover);
            // 
            // panelleftTitle
            // 
            this.panelleftTitle.Controls.Add(this.pboxPlay);
            this.panelleftTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelleftTitle.Location = new System.Drawing.Point(0, 0);
            this.panelleftTitle.Name = "panelleftTitle";
            this.panelleftTitle.Size = new System.Drawing.Size(30, 26);
            this.panelleftTitle.TabIndex = 4;
            this.panelleftTitle.Click += new System.EventHandler(this.JointControl_Click);
            this.panelleftTitle.MouseLeave += new System.EventHandler(this.JoinControl_MouseLeave);
            this.panelleftTitle.MouseHover += new System.EventHandler(this.JoinControl_MouseHover);
            // 
            // pboxPlay
            // 
            this.pboxPlay.BackgroundImage = global::Elrivio.Play.Properties.Resources.list_ico_playingBtn;
            this.pboxPlay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pboxPlay.Location = new System.Drawing.Point(5, 3);
            this.pboxPlay.Name = "pboxPlay";
            this.pboxPlay.Size = new System.Drawing.Size(20, 20);
            this.pboxPlay.TabIndex = 0;
            this.pboxPlay.TabStop = false;
            this.pboxPlay.Visible = false;
            this.pboxPlay.Click += new System.EventHandler(this.JointControl_Click);
            this.pboxPlay.MouseLeave += new System.EventHandler(this.JoinControl_MouseLeave);
            this.pboxPlay.MouseHover += new System.EventHandler(this.JoinControl_MouseHover);
            // 
            // MenuJointControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panelDetailName);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelleftTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuJointControl";
            this.Size = new System.Drawing.Size(280, 26);
            this.Load += new System.EventHandler(this.MenuJointControl_Load);
            this.SizeChanged += new System.EventHandler(this.MenuJointControl_SizeChanged);
            this.panelDetailName.ResumeLayout(false);
            this.panelDetailName.PerformLayout();
            this.panelleftTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pboxPlay)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelleftTitle;
        private System.Windows.Forms.PictureBox pboxPlay;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelDetailName;
        private System.Windows.Forms.Label lblCourseName;
        private System.Windows.Forms.Panel panelQuarantine;
        private System.Windows.Forms.Panel panelChapterIndex;
    }
}
