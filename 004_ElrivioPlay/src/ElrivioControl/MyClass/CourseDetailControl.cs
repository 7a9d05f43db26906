/*
 * Shows one subject of a class as a vertical stack of chapter controls and opens the download
 * dialog for it. Set ClassInfo and ScomtentClassInfo before calling LoadChapter. LoadChapter
 * fetches the detail list, builds one CourseChapterControl per chapter, expands only the first,
 * and reports the resulting bottom edge to the host through Gload.ContainerEventHandle. Later
 * expand and collapse events arrive as height deltas, which keep panelChapter and the host in
 * step. The download button works on the ClassDetailList that LoadChapter stored, so it does
 * nothing until a load has succeeded.
 */
using Elrivio.Base;
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Elrivio.Play.ElrivioControl.MyClass
{
    /// <summary>
    /// 班级的章节页面：每个章节一个CourseChapterControl
    /// </summary>
    public partial class CourseDetailControl : BaseUserControl
    {
        ILog logger = LogManager.GetLogger(typeof(CourseDetailControl));

        public CourseDetailControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 班级
        /// </summary>
        public ClassInfo ClassInfo { get; set; }

        /// <summary>
        /// 班级下的科目
        /// </summary>
        public ScomtentClassInfo ScomtentClassInfo { get; set; }

        /// <summary>
        /// 班级详细列表（章节、课节）
        /// </summary>
        public ClassDetailList ClassDetailList { get; private set; }

        /// <summary>
        /// 加载章节
        /// </summary>
        public void LoadChapter()
        {
            try
            {
                // Both properties must already be set. If either is null, this line throws before
                // the panel is cleared, so the old chapters stay on screen and the error is only
                // logged.
                lblClassName.Text = ClassInfo.MyClassName + " - " + ScomtentClassInfo.MyClassName;
                ClassDetailList = IocContainer.GetInstance().Resolve<IClassDetailService>().GetDetail(Gload.UserInfo, ScomtentClassInfo.MyClassId, "0", "0");
                panelChapter.Controls.Clear();
                // The height is reset before the null check, so an empty or failed result reports
                // only panelChapter.Top to the host. That collapses the page down to its header.
                panelChapter.Height = 0;
                if (ClassDetailList == null || ClassDetailList.myClassChapter == null)
                {
                    Gload.ContainerEventHandle(this, panelChapter.Top);
                    return;
                }
                // 做过下载的课程
                XmlHelper xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                // The subject's MyClassId is inserted into the XPath inside single quotes. The
                // same list of matching download records is handed to every chapter.
                List<Dictionary<string, string>> downloadList = xmlHelper.GetNodes("/VideoDownload/Item[@MyClassId='" + ScomtentClassInfo.MyClassId + "']");
                List<CourseChapterControl> chapters = new List<CourseChapterControl>();
                for (int i = 0; i < ClassDetailList.myClassChapter.Count; i++)
                {
                    CourseChapterControl chapter = new CourseChapterControl();
                    chapter.ClassChapter = ClassDetailList.myClassChapter[i];
                    // ChapterIndex is 1-based. The loop below uses index 1 to pick the chapter
                    // that starts expanded.
                    chapter.ChapterIndex = i + 1;
                    chapter.ClassDetailList = ClassDetailList;
                    chapter.EndTime = ClassInfo.EndDateTime;
                    chapter.Year = ClassDetailList.YearTh;
                    chapter.DownloadList = downloadList;
                    chapter.Dock = DockStyle.Top;
                    // Each chapter reports its own expand and collapse through this event, so the
                    // page height can follow without rebuilding.
                    chapter.TelescopicClassChapter += Chapter_TelescopicClassChapter;
                    chapters.Add(chapter);
                }
                // 上停靠时后加入的在上面，倒序加入使章节按顺序从上到下
                for (int i = chapters.Count - 1; i >= 0; i--)
                {
                    panelChapter.Controls.Add(chapters[i]);
                }
                int height = 0;
                // The list keeps the original chapter order, which is independent of the reversed
                // order in which controls were added.
                foreach (CourseChapterControl chapter in chapters)
                {
                    // 第一个章节打开，其它章节在点击时加载
                    if (chapter.ChapterIndex == 1)
                    {
                        // LoadCourseJoint returns the height its lessons add, so the first chapter
                        // grows by that much before the sum. For example, three 40 px chapters
                        // with a 200 px first expansion give 320.
                        chapter.Height += chapter.LoadCourseJoint();
                    }
                    height += chapter.Height;
                }
                panelChapter.Height = height;
                // The host receives the absolute bottom edge of the content, not just the panel
                // height.
                Gload.ContainerEventHandle(this, panelChapter.Top + height);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 章节伸缩：页面随之变化
        /// </summary>
        private void Chapter_TelescopicClassChapter(string chapterId, int height)
        {
            try
            {
                // The delta is added as given, so a collapsing chapter must pass a negative value.
                // The new bottom edge is then reported the same way LoadChapter reports it.
                panelChapter.Height += height;
                Gload.ContainerEventHandle(this, panelChapter.Top + panelChapter.Height);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 返回我的课程
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                Gload.main.ShowMyClass();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 下载
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                if (ClassDetailList == null)
                {
                    return;
                }
                // 第一次下载先同意视频授课确认书，同意后记下，不再询问
                if (ClassDetailList.IsDown == 0)
                {
                    Frm.SafeguardAgreement agreement = new Frm.SafeguardAgreement();
                    agreement.FatherFrom = Gload.main;
                    agreement.MyclassId = ClassDetailList.MyClassId;
                    if (agreement.ShowDialog(Gload.main) != DialogResult.OK)
                    {
                        return;
                    }
                    // The flag is changed on the cached list before the service call persists it.
                    // Later clicks on this page therefore skip the agreement dialog.
                    ClassDetailList.IsDown = 1;
                    IocContainer.GetInstance().Resolve<IClassDetailService>().UpdateCourseDetail(ClassDetailList);
                }
                Frm.VideoDownload download = new Frm.VideoDownload();
                download.ClassDetail = ClassDetailList;
                download.ShowInTaskbar = false;
                download.Year = ClassDetailList.YearTh;
                download.FatherFrom = Gload.main;
                download.EndTime = ClassInfo.EndDateTime;
                // The message box appears only when the dialog did not return OK and left a
                // non-empty Msg. A plain cancel shows nothing.
                if (download.ShowDialog(Gload.main) != DialogResult.OK && !string.IsNullOrEmpty(download.Msg))
                {
                    Frm.MessageBoxFrom frm = new Frm.MessageBoxFrom();
                    frm.FatherFrom = Gload.main;
                    frm.Msg = download.Msg;
                    frm.ShowDialog(Gload.main);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
