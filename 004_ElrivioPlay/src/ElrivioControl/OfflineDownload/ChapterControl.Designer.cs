namespace Elrivio.Play.ElrivioControl.OfflineDownload
{
    partial class ChapterControl
    {
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblChapter = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.pboxArrow = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelControl = new System.Windows.Forms.Panel();
            this.panellower = new System.Windows.Forms.Panel();
            this.panelJoint = new System.Windows.Forms.Panel();
            this.panelupper = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxArrow)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(44, 45, 48);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(830, 40);
            this.panel1.TabIndex = 3;
            this.panel1.Click += new System.EventHandler(this.ControlTelescopic_Click);
            // 
            // panel4
            // 
            this.panel4.AutoSize = true;
            this.panel4.Controls.Add(this.lblChapter);
            this.panel4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(38, 0);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(63, 40);
            this.panel4.TabIndex = 5;
            this.panel4.Click += new System.EventHandler(this.ControlTelescopic_Click);
            // 
            // lblChapter
            // 
            this.lblChapter.AutoSize = true;
            this.lblChapter.BackColor = System.Drawing.Color.FromArgb(44, 45, 48);
            this.lblChapter.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblChapter.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblChapter.Location = new System.Drawing.Point(0, 10);
            this.lblChapter.Name = "lblChapter";
            this.lblChapter.Size = new System.Drawing.Size(65, 20);
            this.lblChapter.TabIndex = 2;
            this.lblChapter.Text = "章节名称";
            this.lblChapter.Click += new System.EventHandler(this.ControlTelescopic_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(38, 40);
            this.panel2.TabIndex = 3;
            this.panel2.Click += new System.EventHandler(this.ControlTelescopic_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.pboxArrow);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel5.Location = new System.Drawing.Point(12, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(9, 40);
            this.panel5.TabIndex = 1;
            // 
            // pboxArrow
            // 
            this.pboxArrow.BackgroundImage = global::Elrivio.Play.Properties.Resources.video_list_ico_up;
            this.pboxArrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pboxArrow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pboxArrow.Location = new System.Drawing.Point(0, 17);
            this.pboxArrow.Margin = new System.Windows.Forms.Padding(0);
            this.pboxArrow.Name = "pboxArrow";
            this.pboxArrow.Size = new System.Drawing.Size(9, 5);
            this.pboxArrow.TabIndex = 2;
            this.pboxArrow.TabStop = false;
            this.pboxArrow.Click += new System.EventHandler(this.ControlTelescopic_Click);
            // 
            // panel3
            // 
            this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(12, 40);
            this.panel3.TabIndex = 0;
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.panellower);
            this.panelControl.Controls.Add(this.panelJoint);
            this.panelControl.Controls.Add(this.panelupper);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl.Location = new System.Drawing.Point(0, 40);
            this.panelControl.Name = "panelControl";
            this.panelControl.Size = new System.Drawing.Size(830, 0);
            this.panelControl.TabIndex = 4;
            // 
            // panellower
            // 
            this.panellower.Dock = System.Windows.Forms.DockStyle.Top;
            this.panellower.Location = new System.Drawing.Point(0, 5);
            this.panellower.Name = "panellower";
            this.panellower.Size = new System.Drawing.Size(830, 5);
            this.panellower.TabIndex = 10;
            // 
            // panelJoint
            // 
            this.panelJoint.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panelJoint.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelJoint.Location = new System.Drawing.Point(0, 5);
            this.panelJoint.Margin = new System.Windows.Forms.Padding(0);
            this.panelJoint.Name = "panelJoint";
            this.panelJoint.Size = new System.Drawing.Size(830, 0);
            this.panelJoint.TabIndex = 9;
            // 
            // panelupper
            // 
            this.panelupper.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelupper.Location = new System.Drawing.Point(0, 0);
            this.panelupper.Name = "panelupper";
            this.panelupper.Size = new System.Drawing.Size(830, 5);
            this.panelupper.TabIndex = 8;
            // 
            // ChapterControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.Controls.Add(this.panelControl);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ChapterControl";
            this.Size = new System.Drawing.Size(830, 40);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pboxArrow)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pboxArrow;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lblChapter;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelJoint;
        private System.Windows.Forms.Panel panelupper;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panellower;
    }
}
