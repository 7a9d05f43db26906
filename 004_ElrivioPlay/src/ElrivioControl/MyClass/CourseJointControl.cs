/*
 * A WinForms row control that shows one lesson of a course chapter as a label, a play icon and a
 * tips button that is visible only when a downloaded copy of the lesson video is found. Click is
 * wired to btnPlay_Click on the control itself and on most of its children, so clicking almost
 * anywhere on the row starts playback. The lesson shown is looked up on each use from
 * ClassDetailList through 1-based ChapterIndex and JointIndex. PageLoad fills the row on Load. The
 * public SetPlatState marks the playing row through btnPlay.Tag, which the hover handlers check
 * before changing the label colour.
 */
namespace Elrivio.Play.ElrivioControl.MyClass
{
    using Elrivio.Comm;
    using Elrivio.Entity;
    using Elrivio.Play;
    using Elrivio.Play.Frm;
    using Elrivio.Service.API;
    using Elrivio.Service.API.Impl;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    public class CourseJointControl : UserControl
    {
        private ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private Button btnPlay;
        private Button btnTips;
        private Button btnFocus;
        private IContainer components = null;
        private Label lblCourseName;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;

        /// <summary>
        /// The indices and list are stored before InitializeComponent so they are already set when
        /// the Load event runs PageLoad.
        /// </summary>
        public CourseJointControl(int jointIndex, int chapterIndex, ClassDetailList classDetailList)
        {
            this.JointIndex = jointIndex;
            this.ChapterIndex = chapterIndex;
            this.ClassDetailList = classDetailList;
            this.InitializeComponent();
        }

        /// <summary>
        /// ClassDetailList stays null here, so PageLoad fills nothing, and a click makes the
        /// ClassDetail getter throw; btnPlay_Click catches and logs that exception.
        /// </summary>
        public CourseJointControl()
        {
            this.InitializeComponent();
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(this.ClassDetail.outerVideoId))
                {
                    this.lblCourseName.Focus();
                    string strMsg = string.Empty;
                    ICourseApiService service = new CourseApiService();
                    // The Repeat check runs only when the configured ApiAddress is reachable;
                    // without a network, playback goes ahead unchecked. When Repeat returns false,
                    // the message the service put in strMsg is shown, RelistEventHandle runs only
                    // if the user answers OK, and playback is abandoned either way.
                    if ((CommFunction.IsNetworkAvailable(ConfigurationManager.AppSettings["ApiAddress"]) && !service.Repeat(ref strMsg, Gload.UserInfo)))
                    {
                        MessageBoxFrom from = new MessageBoxFrom();
                        from.FatherFrom = Gload.main;
                        from.Msg = strMsg;
                        if (from.ShowDialog(Gload.main) == DialogResult.OK)
                        {
                            Gload.RelistEventHandle();
                        }
                        return;
                    }

                    // Any open video window is closed before a new one is created, so only one
                    // stays open.
                    if (Gload.videoFrom != null)
                    {
                        Gload.videoFrom.CloseVideoFrom();
                    }
                    Gload.main.SetMainVisible(false);
                    VideoFrom videoFrom = new VideoFrom();
                    videoFrom.Year = this.Year;
                    videoFrom.EndTime = this.EndTime;
                    videoFrom.JointIndex = this.JointIndex;
                    // BitRate comes from Gload.GetVideoDefinition, while the other values are
                    // copied from this row.
                    videoFrom.BitRate = Gload.GetVideoDefinition();
                    videoFrom.ChapterIndex = this.ChapterIndex;
                    videoFrom.ClassDetailList = this.ClassDetailList;
                    videoFrom.ClassDetail = this.ClassDetail;
                    videoFrom.Show();
                }
                else
                {
                    MessageBoxFrom from = new MessageBoxFrom();
                    from.FatherFrom = Gload.main;
                    from.Msg = "暂时不存该教程视频";
                    from.ShowDialog(Gload.main);
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged, so a failed click leaves the UI unchanged.
                this.logger.Error(exception);
            }
        }

        private void CourseJoinControl_MouseEnter(object sender, EventArgs e)
        {
            // A Tag of "Play" marks the playing row, and hover must not overwrite its highlight
            // colour.
            if ((this.btnPlay.Tag == null) || (this.btnPlay.Tag.ToString() != "Play"))
            {
                this.lblCourseName.ForeColor = Color.FromArgb(0xfe, 0xfe, 0xfe);
            }
        }

        private void CourseJoinControl_MouseLeave(object sender, EventArgs e)
        {
            if ((this.btnPlay.Tag == null) || (this.btnPlay.Tag.ToString() != "Play"))
            {
                this.lblCourseName.ForeColor = Color.FromArgb(160, 160, 160);
            }
        }

        private void CourseJointControl_Load(object sender, EventArgs e)
        {
            this.PageLoad();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel6 is a left spacer and panel1 holds the label. Panel2, docked right, holds panel3
        /// with the play button, spacer panel4, and panel5 with the tips button, which starts
        /// hidden. Click is not wired on panel1 or panel3, and btnFocus has zero size.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCourseName = new Label();
            this.panel2 = new Panel();
            this.panel5 = new Panel();
            this.btnTips = new Button();
            this.panel4 = new Panel();
            this.panel3 = new Panel();
            this.btnPlay = new Button();
            this.panel6 = new Panel();
            this.panel1 = new Panel();
            this.btnFocus = new Button();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.lblCourseName.AutoSize = true;
            this.lblCourseName.BackColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.lblCourseName.Cursor = Cursors.Hand;
            this.lblCourseName.Font = new Font("微软雅黑", 10f);
            this.lblCourseName.ForeColor = Color.FromArgb(160, 160, 160);
            this.lblCourseName.Location = new Point(-5, 5);
            this.lblCourseName.Margin = new Padding(0);
            this.lblCourseName.Name = "lblCourseName";
            this.lblCourseName.Size = new Size(0x41, 20);
            this.lblCourseName.TabIndex = 0;
            this.lblCourseName.Text = "课程名称";
            this.lblCourseName.Click += new EventHandler(this.btnPlay_Click);
            this.lblCourseName.MouseEnter += new EventHandler(this.CourseJoinControl_MouseEnter);
            this.lblCourseName.MouseLeave += new EventHandler(this.CourseJoinControl_MouseLeave);
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = DockStyle.Right;
            this.panel2.Location = new Point(450, 0);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x6f, 30);
            this.panel2.TabIndex = 4;
            this.panel5.AutoSize = true;
            this.panel5.Controls.Add(this.btnTips);
            this.panel5.Dock = DockStyle.Right;
            this.panel5.Location = new Point(0, 0);
            this.panel5.Margin = new Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(0x39, 30);
            this.panel5.TabIndex = 8;
            this.panel5.Click += new EventHandler(this.btnPlay_Click);
            this.panel5.MouseEnter += new EventHandler(this.CourseJoinControl_MouseEnter);
            this.panel5.MouseLeave += new EventHandler(this.CourseJoinControl_MouseLeave);
            this.btnTips.BackColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.btnTips.BackgroundImage = (Image) Properties.Resources.list_ico_tips_bg;
            this.btnTips.BackgroundImageLayout = ImageLayout.None;
            this.btnTips.Cursor = Cursors.Hand;
            this.btnTips.FlatAppearance.BorderColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.btnTips.FlatAppearance.BorderSize = 0;
            this.btnTips.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.btnTips.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.btnTips.FlatStyle = FlatStyle.Flat;
            this.btnTips.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0x86);
            this.btnTips.ForeColor = Color.FromArgb(0x66, 0x66, 0x66);
            this.btnTips.Location = new Point(2, 4);
            this.btnTips.Name = "btnTips";
            this.btnTips.Size = new Size(0x34, 0x16);
            this.btnTips.TabIndex = 6;
            this.btnTips.Text = "已下载";
            this.btnTips.UseCompatibleTextRendering = true;
            this.btnTips.UseVisualStyleBackColor = true;
            this.btnTips.Visible = false;
            this.btnTips.Click += new EventHandler(this.btnPlay_Click);
            this.btnTips.MouseEnter += new EventHandler(this.CourseJoinControl_MouseEnter);
            this.btnTips.MouseLeave += new EventHandler(this.CourseJoinControl_MouseLeave);
            this.panel4.Dock = DockStyle.Right;
            this.panel4.Location = new Point(0x39, 0);
            this.panel4.Margin = new Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(30, 30);
            this.panel4.TabIndex = 7;
            this.panel4.Click += new EventHandler(this.btnPlay_Click);
            this.panel4.MouseEnter += new EventHandler(this.CourseJoinControl_MouseEnter);
            this.panel4.MouseLeave += new EventHandler(this.CourseJoinControl_MouseLeave);
            this.panel3.BackColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.panel3.Controls.Add(this.btnPlay);
            this.panel3.Dock = DockStyle.Right;
            this.panel3.Location = new Point(0x57, 0);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(0x18, 30);
            this.panel3.TabIndex = 6;
            this.panel3.MouseEnter += new EventHandler(this.CourseJoinControl_MouseEnter);
            this.panel3.MouseLeave += new EventHandler(this.CourseJoinControl_MouseLeave);
            this.btnPlay.BackColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.btnPlay.BackgroundImage = (Image) Properties.Resources.list_ico_playBtn;
            this.btnPlay.BackgroundImageLayout = ImageLayout.None;
            this.btnPlay.Cursor = Cursors.Hand;
            this.btnPlay.FlatAppearance.BorderColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.btnPlay.FlatAppearance.BorderSize = 0;
            this.btnPlay.FlatAppearance.MouseDownBackColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.btnPlay.FlatAppearance.MouseOverBackColor = Color.FromArgb(0x22, 0x22, 0x22);
            this.btnPlay.FlatStyle = FlatStyle.Flat;
            this.btnPlay.ForeColor = Color.Transparent;
            this.btnPlay.Location = new Point(2, 5);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new Size(20, 20);
            this.btnPlay.TabIndex = 5;
            this.btnPlay.UseCompatibleTextRendering = true;
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new EventHandler(this.btnPlay_Click);
            this.btnPlay.MouseEnter += new EventHandler(this.CourseJoinControl_MouseEnter);
            this.btnPlay.MouseLeave += new EventHandler(this.CourseJoinControl_MouseLeave);
            this.panel6.Dock = DockStyle.Left;
            this.panel6.Location = new Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(0x25, 30);
            this.panel6.TabIndex = 5;
            this.panel6.Click += new EventHandler(this.btnPlay_Click);
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lblCourseName);
            this.panel1.Dock = DockStyle.Left;
            this.panel1.Location = new Point(0x25, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(60, 30);
            this.panel1.TabIndex = 6;
            this.btnFocus.Location = new Point(0x7d, 6);
            this.btnFocus.Name = "btnFocus";
            this.btnFocus.Size = new Size(0, 0);
            this.btnFocus.TabIndex = 7;
            this.btnFocus.Text = "button1";
            this.btnFocus.UseVisualStyleBackColor = true;
            base.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(0x22, 0x22, 0x22);
            base.Controls.Add(this.btnFocus);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.panel6);
            base.Controls.Add(this.panel2);
            base.Cursor = Cursors.Hand;
            this.DoubleBuffered = true;
            base.Margin = new Padding(0);
            base.Name = "CourseJointControl";
            base.Size = new Size(0x231, 30);
            base.Load += new EventHandler(this.CourseJointControl_Load);
            base.Click += new EventHandler(this.btnPlay_Click);
            base.MouseEnter += new EventHandler(this.CourseJoinControl_MouseEnter);
            base.MouseLeave += new EventHandler(this.CourseJoinControl_MouseLeave);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// A row whose dCourseId differs from courseId gets the idle icon, a grey label and an
        /// empty Tag. A matching row gets Tag "Play", the playing icon and an orange-red label
        /// (237, 89, 52). In both cases the button is resized to its new image.
        /// </summary>
        public void SetPlatState(string courseId)
        {
            try
            {
                if (this.ClassDetail.dCourseId != courseId)
                {
                    this.btnPlay.BackgroundImage = Properties.Resources.list_ico_playBtn;
                    this.btnPlay.Size = this.btnPlay.BackgroundImage.Size;
                    this.lblCourseName.ForeColor = Color.FromArgb(160, 160, 160);
                    this.btnPlay.Tag = string.Empty;
                }
                else if (this.ClassDetail.dCourseId == courseId)
                {
                    this.btnPlay.Tag = "Play";
                    this.btnPlay.BackgroundImage = Properties.Resources.list_ico_playingBtn;
                    this.btnPlay.Size = this.btnPlay.BackgroundImage.Size;
                    this.lblCourseName.ForeColor = Color.FromArgb(0xed, 0x59, 0x34);
                }
            }
            catch (Exception exception)
            {
                this.logger.Error(exception);
            }
        }

        private void PageLoad()
        {
            try
            {
                if (this.ClassDetailList != null)
                {
                    // A JointIndex of 0 is shown as 1. For example, JointIndex 3 gives "3、"
                    // followed by the lesson name.
                    int jointIndex = this.JointIndex == 0 ? 1 : this.JointIndex;
                    this.lblCourseName.Text = jointIndex + "、" + this.ClassDetail.name;
                    if (string.IsNullOrEmpty(this.ClassDetail.outerVideoId))
                    {
                        this.btnPlay.Visible = false;
                    }
                    if ((this.DownloadJoin != null) && (this.DownloadJoin.Count > 0))
                    {
                        int bitRate = 0;
                        string directoryName = string.Empty;
                        // The bit rate and directory name returned by IsVideoExistence are
                        // discarded. A non-empty DownloadJoin without a "VideoFilePath" key throws
                        // KeyNotFoundException, which is caught and logged.
                        this.btnTips.Visible = Gload.DownLoadManage.IsVideoExistence(this.ClassDetail.outerVideoId, this.DownloadJoin["VideoFilePath"], ref bitRate, ref directoryName);
                    }
                    else
                    {
                        this.btnTips.Visible = false;
                    }
                }
            }
            catch (Exception exception)
            {
                this.logger.Error(exception);
            }
        }

        /// <summary>
        /// Each index is 1-based, and 0 is treated as 1. For example, ChapterIndex 2 and JointIndex
        /// 0 read myClassChapter[1].myClassDetail[0]. The lookup is not cached and throws when the
        /// list is null or an index is out of range.
        /// </summary>
        public ClassDetail ClassDetail
        {
            get
            {
                int chapterIndex = (this.ChapterIndex == 0) ? 0 : (this.ChapterIndex - 1);
                int jointIndex = (this.JointIndex == 0) ? 0 : (this.JointIndex - 1);
                return this.ClassDetailList.myClassChapter[chapterIndex].myClassDetail[jointIndex];
            }
        }

        public ClassDetailList ClassDetailList { get; set; }

        public int JointIndex { get; set; }

        public int ChapterIndex { get; set; }

        /// <summary>
        /// EndTime and Year are only passed on to VideoFrom when playback starts.
        /// </summary>
        public string EndTime { get; set; }

        public Dictionary<string, string> DownloadJoin { get; set; }

        public string Year { get; set; }
    }
}
