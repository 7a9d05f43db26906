namespace Elrivio.Play.ElrivioControl.MyClass.Menu
{
    partial class MenuChapterControl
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
            this.panelControl = new System.Windows.Forms.Panel();
            this.panelTelescopic = new System.Windows.Forms.Panel();
            this.panelRight = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.pBoxTelescopic = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblChapter = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panelCourseJoin = new System.Windows.Forms.Panel();
            this.panelControl.SuspendLayout();
            this.panelTelescopic.SuspendLayout();
            this.panelRight.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBoxTelescopic)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(36)))), ((int)(((byte)(36)))));
            this.panelControl.Controls.Add(this.panelTelescopic);
            this.panelControl.Controls.Add(this.panel3);
            this.panelControl.Controls.Add(this.panel2);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(317, 36);
            this.panelControl.TabIndex = 5;
            // 
            // panelTelescopic
            // 
            this.panelTelescopic.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(36)))), ((int)(((byte)(36)))));
            this.panelTelescopic.Controls.Add(this.panelRight);
            this.panelTelescopic.Controls.Add(this.panel5);
            this.panelTelescopic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelTelescopic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTelescopic.Location = new System.Drawing.Point(0, 10);
            this.panelTelescopic.Margin = new System.Windows.Forms.Padding(0);
            this.panelTelescopic.Name = "panelTelescopic";
            this.panelTelescopic.Size = new System.Drawing.Size(317, 16);
            this.panelTelescopic.TabIndex = 2;
            this.panelTelescopic.Click += new System.EventHandler(this.Telescopic_Click);
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.panel6);
            this.panelRight.Controls.Add(this.panel4);
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRight.Location = new System.Drawing.Point(275, 0);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(42, 16);
            this.panelRight.TabIndex = 1;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.pBoxTelescopic);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(2, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(20, 16);
            this.panel6.TabIndex = 5;
            this.panel6.Click += new System.EventHandler(this.Telescopic_Click);
            // 
            // pBoxTelescopic
            // 
            this.pBoxTelescopic.BackgroundImage = global::Elrivio.Play.Properties.Resources.video_list_ico_down;
            this.pBoxTelescopic.Location = new System.Drawing.Point(6, 2);
            this.pBoxTelescopic.Name = "pBoxTelescopic";
            this.pBoxTelescopic.Size = new System.Drawing.Size(9, 5);
            this.pBoxTelescopic.TabIndex = 2;
            this.pBoxTelescopic.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel4.Location = new System.Drawing.Point(22, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(20, 16);
            this.panel4.TabIndex = 4;
            this.panel4.Click += new System.EventHandler(this.Telescopic_Click);
            // 
            // panel5
            // 
            this.panel5.AutoSize = true;
            this.panel5.Controls.Add(this.lblChapter);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(56, 16);
            this.panel5.TabIndex = 0;
            this.panel5.Click += new System.EventHandler(this.Telescopic_Click);
            // 
            // lblChapter
            // 
            this.lblChapter.AutoSize = true;
            this.lblChapter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.lblChapter.Location = new System.Drawing.Point(3, 2);
            this.lblChapter.Margin = new System.Windows.Forms.Padding(0);
            this.lblChapter.Name = "lblChapter";
            this.lblChapter.Size = new System.Drawing.Size(53, 12);
            this.lblChapter.TabIndex = 0;
            this.lblChapter.Text = "章节名称";
            this.lblChapter.Click += new System.EventHandler(this.Telescopic_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(36)))), ((int)(((byte)(36)))));
            this.panel3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 26);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(317, 10);
            this.panel3.TabIndex = 1;
            this.panel3.Click += new System.EventHandler(this.Telescopic_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(36)))), ((int)(((byte)(36)))));
            this.panel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(317, 10);
            this.panel2.TabIndex = 0;
            this.panel2.Click += new System.EventHandler(this.Telescopic_Click);
            // 
            // panelCourseJoin
            // 
            this.panelCourseJoin.AutoScroll = true;
            this.panelCourseJoin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(26)))), ((int)(((byte)(26)))));
            this.panelCourseJoin.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCourseJoin.Location = new System.Drawing.Point(0, 36);
            this.panelCourseJoin.Margin = new System.Windows.Forms.Padding(0);
            this.panelCourseJoin.Name = "panelCourseJoin";
            this.panelCourseJoin.Size = new System.Drawing.Size(317, 0);
            this.panelCourseJoin.TabIndex = 8;
            // 
            // MenuChapterControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(26)))), ((int)(((byte)(26)))), ((int)(((byte)(26)))));
            this.Controls.Add(this.panelCourseJoin);
            this.Controls.Add(this.panelControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuChapterControl";
            this.Size = new System.Drawing.Size(317, 37);
            this.panelControl.ResumeLayout(false);
            this.panelTelescopic.ResumeLayout(false);
            this.panelTelescopic.PerformLayout();
            this.panelRight.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBoxTelescopic)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelTelescopic;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lblChapter;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.PictureBox pBoxTelescopic;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panelCourseJoin;
    }
}
