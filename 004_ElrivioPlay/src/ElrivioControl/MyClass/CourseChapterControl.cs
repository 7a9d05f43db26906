/*
 * Shows one course chapter as a clickable header above a collapsible list of lesson rows. The
 * header's click handlers call ControlTelescopic, which builds the rows on first use through
 * LoadCourseJoint, then opens or closes panelControl, resizes the control and raises
 * TelescopicClassChapter with the signed height change. SetPlatState marks a playing course by id
 * and opens the chapter when that course belongs to it, while Unload closes it without raising the
 * event and returns the height it removed. CourseJointHeight doubles as the "rows loaded" flag,
 * with zero meaning nothing has been built. ClassChapter and the other data properties must be set
 * before use; most of them are copied into each row.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;



namespace Elrivio.Play.ElrivioControl.MyClass
{
    /// <summary>
    /// 课程的章节显示
    /// </summary>
    public partial class CourseChapterControl : Elrivio.Base.BaseUserControl
    {
        /// <summary>
        /// Most methods here catch exceptions and log them through this logger, returning 0 where a
        /// value is expected.
        /// </summary>
        private log4net.ILog logger = LogManager.GetLogger(typeof(CourseChapterControl));

        public CourseChapterControl()
        {
            // The designer layout starts collapsed, with the 40-pixel header above a panelControl
            // of height 0, giving a 41-pixel control.
            InitializeComponent();
        }
        #region 属性

        /// <summary>
        /// 每一个章节
        /// </summary>
        public ClassChapter ClassChapter { get; set; }

        /// <summary>
        /// 章节进行伸缩的时候发生的事件
        /// </summary>
        public event Action<string, int> TelescopicClassChapter;

        /// <summary>
        /// 子页面的高度
        /// </summary>
        public int CourseJointHeight { get; set; }
        /// <summary>
        /// 班级详细列表
        /// </summary>
        public ClassDetailList ClassDetailList { get; set; }

        /// <summary>
        /// 章节索引
        /// </summary>
        public int ChapterIndex { get; set; }

        /// <summary>
        /// 课程  结束时间
        /// </summary>
        public string EndTime { get; set; }
        /// <summary>
        /// 做过下载的课程列表
        /// </summary>
        public List<Dictionary<string, string>> DownloadList { get; set; }

        /// <summary>
        /// 课程年份
        /// </summary>
        public string Year { get; set; }
        #endregion

        #region 事件


        /// <summary>
        /// 页面加载，设置相关的值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CourseChapterControl_Load(object sender, EventArgs e)
        {
            try
            {
                // If ClassChapter is null the exception is logged and the label keeps its designer
                // text.
                lblChapter.Text = this.ClassChapter.ChapterName;
                // No rows are built at load; the list stays empty until LoadCourseJoint runs.
                this.panelCourseJoin.Height = 0;


            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }

        /// <summary>
        /// 加载所有的课程
        /// </summary>
        public int LoadCourseJoint(string courseId = "")
        {
            try
            {
                // Row numbers count only rows that are built, so if the second of three details
                // has no outerVideoId the rows are numbered 1 and 2.
                int index = 1;
                // Rows are constructed on a separate task and only handed to Invode for adding, so
                // the method can return before the rows exist.
                Task task = new Task(() =>
                {
                    int height = 0;
                    List<Control> lists = new List<Control>();
                    for (int i = 0; i < this.ClassChapter.myClassDetail.Count; i++)
                    {
                        // Details without an outerVideoId get no row; the height count below uses
                        // the same filter, keeping the two in step.
                        if (!string.IsNullOrEmpty(this.ClassChapter.myClassDetail[i].outerVideoId))
                        {
                            CourseJointControl courseJoint = new CourseJointControl(index, ChapterIndex, ClassDetailList);
                            courseJoint.JointIndex = index;
                            courseJoint.ChapterIndex = this.ChapterIndex;
                            courseJoint.ClassDetailList = this.ClassDetailList;
                            courseJoint.EndTime = this.EndTime;
                            // Only the row whose dCourseId equals the requested courseId is marked
                            // as playing.
                            if (ClassChapter.myClassDetail[i].dCourseId == courseId)
                            {
                                courseJoint.SetPlatState(courseId);

                            }
                            if (DownloadList != null)
                            {
                                // The download entry is matched on its "dCourseId" key and is null
                                // when no entry matches.
                                var downloadJoin = this.DownloadList.FirstOrDefault(x => x["dCourseId"] == ClassChapter.myClassDetail[i].dCourseId);
                                courseJoint.DownloadJoin = downloadJoin;
                            }
                            courseJoint.Year = this.Year;
                            courseJoint.ChapterIndex = this.ChapterIndex;
                            courseJoint.Dock = DockStyle.Bottom;
                            // height sums the heights of the built rows and is added to
                            // panelCourseJoin once they are attached.
                            height += courseJoint.Height;
                            lists.Add(courseJoint);
                            index++;

                        }
                    }
                    Invode(new Action(() =>
                    {

                        this.panelCourseJoin.Controls.AddRange(lists.ToArray());
                        this.panelCourseJoin.Height = this.panelCourseJoin.Height + height;
                    }));

                });
                task.Start();

                // Before the control has a window handle the sizes are set directly; otherwise the
                // same block is passed to Invode.
                if (!IsHandleCreated && !InvokeRequired)
                {
                    CourseJointControl courseJointControl = new CourseJointControl();
                    // The height comes from a default CourseJointControl, not the built rows: if a
                    // row were 40 pixels high, three video details would give 120, plus the two
                    // 5-pixel spacers, 130.
                    this.CourseJointHeight = this.ClassChapter.myClassDetail.Where(x => !string.IsNullOrEmpty(x.outerVideoId)).ToList().Count * courseJointControl.Height;
                    this.CourseJointHeight = this.CourseJointHeight + this.panellower.Height + this.panelupper.Height;
                    this.panelControl.Height = this.CourseJointHeight;
                    // Only chapter 1 starts open here, but the control's own Height is not
                    // changed, so the caller must add the returned value.
                    if (this.ChapterIndex != 1)
                    {
                        this.panelControl.Height = 0;//只有第一个章节在第一次的时候需要打开。

                    }
                    else
                    {
                        this.pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_down;
                    }
                }
                else
                {


                    Invode(new Action(() =>
                    {
                        CourseJointControl courseJointControl = new CourseJointControl();
                        this.CourseJointHeight = this.ClassChapter.myClassDetail.Where(x => !string.IsNullOrEmpty(x.outerVideoId)).ToList().Count * courseJointControl.Height;
                        this.CourseJointHeight = this.CourseJointHeight + this.panellower.Height + this.panelupper.Height;
                        this.panelControl.Height = this.CourseJointHeight;
                        if (this.ChapterIndex != 1)
                        {
                            this.panelControl.Height = 0;//只有第一个章节在第一次的时候需要打开。

                        }
                        else
                        {
                            this.pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_down;
                        }
                    }));


                }
                // In the Invode branch this holds the new height only if that action has already
                // run by this point.
                return this.CourseJointHeight;




            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // A return of 0 also leaves CourseJointHeight unchanged, so a later request tries
                // the lazy load again.
                return 0;
            }
        }

        /// <summary>
        /// 具体的计算展示与否
        /// </summary>
        /// <param name="isPlay"></param>
        /// <param name="courseId"></param>
        private void ControlTelescopic(bool isPlay, string courseId = "")
        {
            try
            {

                // Rows are created lazily on the first expand or play request, and the requested
                // course is marked as playing while they are built. CourseJointHeight is set at
                // once, so a second request before the rows arrive does not build them again. A
                // lazy load leaves the panel closed, as the control has not grown, so the branch
                // below opens it.
                if (this.CourseJointHeight == 0)
                {
                    this.LoadCourseJoint(courseId);
                    this.panelControl.Height = 0;
                }
                // A closed list always opens; a play request on an open chapter leaves it open,
                // and only a plain click on an open chapter closes it.
                if (this.panelControl.Height == 0 || isPlay)
                {
                    if (this.panelControl.Height == 0)
                    {
                        this.pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_down;
                        this.panelControl.Height = this.CourseJointHeight;
                        // Example: a 41-pixel control with a 130-pixel list grows to 171, and
                        // listeners receive the chapter ID and 130.
                        this.Height = this.Height + this.panelControl.Height;
                        if (TelescopicClassChapter != null)
                        {
                            this.TelescopicClassChapter(this.ClassChapter.ID, this.CourseJointHeight);
                        }
                    }

                }
                else
                {
                    this.pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_up;
                    // Listeners then receive the negative height, such as -130, which undoes the
                    // earlier growth.
                    this.Height = this.Height - this.panelControl.Height;
                    this.panelControl.Height = 0;
                    if (TelescopicClassChapter != null)
                    {
                        this.TelescopicClassChapter(this.ClassChapter.ID, -this.CourseJointHeight);
                    }

                }

            }
            catch (Exception ex)
            {

                logger.Error(ex);

            }
        }

        /// <summary>
        /// 点击伸缩列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlTelescopic_Click(object sender, EventArgs e)
        {
            // Header, label and arrow clicks all arrive here with isPlay false, so a click toggles
            // the list.
            this.ControlTelescopic(false);
        }
        #endregion


        #region 公共方法

        /// <summary>
        /// 卸载页面数据
        /// </summary>
        /// <returns></returns>

        public int Unload()
        {
            try
            {
                // The caller adjusts its own layout from the returned height, because no event is
                // raised here.
                this.pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_up;
                if (this.panelControl.Height > 0)
                {
                    this.Height = this.Height - this.CourseJointHeight;
                    this.panelControl.Height = 0;
                    // The "0" prefix leaves the value unchanged: "0" + 130 parses as 130.
                    return int.Parse("0" + this.CourseJointHeight);
                }
                return 0;


            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// 根据播放的Id设置课程样式
        /// </summary>
        /// <param name="courseId"></param>
        public void SetPlatState(string courseId)
        {
            // Membership is decided across all details of the chapter, including those that get no
            // row.
            ClassDetail ClassDetail = this.ClassChapter.myClassDetail.FirstOrDefault(x => x.dCourseId == courseId);
            if (ClassDetail != null)
            {
                // Zero height means the rows were never built, so the lazy path in
                // ControlTelescopic builds them with this course already marked.
                if (CourseJointHeight == 0)
                {
                    this.SetPlayTelescopic(courseId, true);
                }
                else
                {
                    this.setLoadPlayState(courseId, true);
                }


            }
            else
            {
                // A course from another chapter is still passed to every existing row, but this
                // chapter is neither loaded nor opened.
                this.setLoadPlayState(courseId, false);
            }
        }

        private void setLoadPlayState(string courseId, bool isPlay)
        {
            for (int i = 0; i < this.panelCourseJoin.Controls.Count; i++)
            {
                // Controls in the list that are not rows are skipped by the as cast.
                CourseJointControl ctr = this.panelCourseJoin.Controls[i] as CourseJointControl;
                if (ctr != null)
                {
                    ctr.SetPlatState(courseId);
                }
            }
            if (isPlay)
            {
                this.SetPlayTelescopic(courseId, isPlay);
            }
        }

        /// <summary>
        /// 设置课节打开还是关闭
        /// </summary>
        /// <param name="courseId"></param>
        private void SetPlayTelescopic(string courseId, bool isPlay)
        {
            // This uses the same handle test as LoadCourseJoint: a direct call before a handle
            // exists, otherwise through Invode.
            if (!IsHandleCreated && !InvokeRequired)
            {
                this.ControlTelescopic(isPlay, courseId);
            }
            else
            {
                Invode(new Action(() =>
                {
                    this.ControlTelescopic(isPlay, courseId);
                }));


            }
        }
        #endregion

    }
}
