/*
 * Lets the user pick lessons of one class and a video definition, then registers each pick with
 * the course API, stores it as an Item in the user's VideoDownload XML file and queues it with the
 * shared download manager. On load it reads this class's existing Items to mark lessons already
 * recorded, builds a tree of chapters with lesson children, and presets the definition from the
 * saved setting. Checking a chapter cascades to its lessons, and the OK handler gathers checked
 * lessons that are not yet downloaded. The caller reads DialogResult and Msg after the form
 * closes.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Elrivio.Play.Frm
{
    /// <summary>
    /// 选择要下载的课时和清晰度，登记下载并交给下载管理
    /// </summary>
    public partial class VideoDownload : Elrivio.BaseFrm.BaseFrm
    {
        private ILog logger = LogManager.GetLogger(typeof(VideoDownload));

        /// <summary>
        /// 班级详细信息（章节、课时）
        /// </summary>
        public ClassDetailList ClassDetail { get; set; }

        /// <summary>
        /// 年份
        /// </summary>
        public string Year { get; set; }

        /// <summary>
        /// 截止时间
        /// </summary>
        public string EndTime { get; set; }

        /// <summary>
        /// 父窗体
        /// </summary>
        public Form FatherFrom { get; set; }

        /// <summary>
        /// 不能下载时服务器返回的提示
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 一个课时节点的数据
        /// </summary>
        private class LessonNode
        {
            /// <summary>
            /// ChapterIndex and JointIndex are 1-based, and Downloaded is true when an XML Item for
            /// this class already carries the lesson's dCourseId.
            /// </summary>
            public ClassChapter Chapter;
            public ClassDetail Detail;
            public int ChapterIndex;
            public int JointIndex;
            public bool Downloaded;
        }

        public VideoDownload()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 班级ID：下载记录按取班级详细信息时用的ID（ClassDetail.Id）记，离线时按它从本地取回详细信息
        /// </summary>
        private string MyClassId
        {
            // API calls in btnOk_Click use ClassDetail.MyClassId, while XML lookups and records
            // use this value.
            get { return ClassDetail.Id; }
        }

        /// <summary>
        /// 加载章节课时
        /// </summary>
        private void VideoDownload_Load(object sender, EventArgs e)
        {
            try
            {
                lblClassName.Text = ClassDetail.MyClassName;
                // A setting of 2 selects high and 3 selects super; any other value, 1 included,
                // falls back to standard.
                switch (Gload.GetVideoDefinition())
                {
                    case 2:
                        rbHigh.Checked = true;
                        break;
                    case 3:
                        rbSuper.Checked = true;
                        break;
                    default:
                        rbStandard.Checked = true;
                        break;
                }
                // The download manager's write flag is lowered only for the duration of this read
                // and raised right after.
                Gload.DownLoadManage.CanWriteXml = false;
                var xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                // The XPath matches Items whose MyClassId attribute equals this class; a null
                // result becomes an empty list, so no lesson is marked downloaded.
                List<Dictionary<string, string>> nodes = xmlHelper.GetNodes("/VideoDownload/Item[@MyClassId='" + MyClassId + "']") ?? new List<Dictionary<string, string>>();
                Gload.DownLoadManage.CanWriteXml = true;
                // Items without a dCourseId attribute are ignored.
                List<string> downloaded = nodes.Where(x => x.ContainsKey("dCourseId")).Select(x => x["dCourseId"]).ToList();

                tvLesson.BeginUpdate();
                tvLesson.Nodes.Clear();
                // A null chapter list leaves the tree empty; a chapter with no video lessons still
                // gets an empty chapter node.
                List<ClassChapter> chapters = ClassDetail.myClassChapter ?? new List<ClassChapter>();
                for (int i = 0; i < chapters.Count; i++)
                {
                    TreeNode chapterNode = new TreeNode(chapters[i].ChapterName);
                    // 课时序号只数有视频的课时，与章节页一致
                    int jointIndex = 1;
                    foreach (ClassDetail detail in chapters[i].myClassDetail ?? new List<ClassDetail>())
                    {
                        // Lessons without a video get no node and don't advance the counter; for
                        // lessons A (no video), B and C the tree shows 1、B and 2、C.
                        if (string.IsNullOrEmpty(detail.outerVideoId))
                        {
                            continue;
                        }
                        LessonNode lesson = new LessonNode() { Chapter = chapters[i], Detail = detail, ChapterIndex = i + 1, JointIndex = jointIndex, Downloaded = downloaded.Contains(detail.dCourseId) };
                        TreeNode lessonNode = new TreeNode(jointIndex + "、" + detail.name + (lesson.Downloaded ? "（已下载）" : string.Empty));
                        lessonNode.Tag = lesson;
                        if (lesson.Downloaded)
                        {
                            lessonNode.ForeColor = Color.Gray;
                        }
                        chapterNode.Nodes.Add(lessonNode);
                        jointIndex++;
                    }
                    tvLesson.Nodes.Add(chapterNode);
                }
                tvLesson.ExpandAll();
                tvLesson.EndUpdate();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 勾选章节时勾选其下的课时；已下载的课时不能勾选
        /// </summary>
        private void tvLesson_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Checks set by code, such as the cascade below or the forced uncheck, raise
                // AfterCheck with Action Unknown; returning here keeps those from cascading again.
                if (e.Action == TreeViewAction.Unknown)
                {
                    return;
                }
                LessonNode lesson = e.Node.Tag as LessonNode;
                if (lesson != null)
                {
                    // A lesson node: a downloaded lesson is unchecked as soon as the user checks
                    // it.
                    if (lesson.Downloaded && e.Node.Checked)
                    {
                        e.Node.Checked = false;
                    }
                    return;
                }
                // A chapter node: each child copies the chapter's state, except downloaded
                // lessons, which are always set unchecked.
                foreach (TreeNode child in e.Node.Nodes)
                {
                    LessonNode childLesson = child.Tag as LessonNode;
                    child.Checked = e.Node.Checked && childLesson != null && !childLesson.Downloaded;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 选中的课时
        /// </summary>
        private List<LessonNode> GetSelectedLessons()
        {
            List<LessonNode> list = new List<LessonNode>();
            foreach (TreeNode chapterNode in tvLesson.Nodes)
            {
                foreach (TreeNode lessonNode in chapterNode.Nodes)
                {
                    LessonNode lesson = lessonNode.Tag as LessonNode;
                    // Downloaded lessons are filtered again, so they are excluded even if their
                    // node ends up checked.
                    if (lessonNode.Checked && lesson != null && !lesson.Downloaded)
                    {
                        list.Add(lesson);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 视频保存目录：用户设置的目录，没有设置时为数据目录下用户的 Video 目录
        /// </summary>
        private string GetVideoPath()
        {
            // A non-empty VideoPath in the user's settings wins; otherwise the path is base
            // directory, the dataPath app setting, login name and Video. If dataPath is absolute,
            // Path.Combine drops the base directory.
            SetUpItem setUp = IocContainer.GetInstance().Resolve<ISetUpItemService>().GetByUserId(Gload.UserInfo.UserId);
            if (setUp != null && !string.IsNullOrEmpty(setUp.VideoPath))
            {
                return setUp.VideoPath;
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["dataPath"], Gload.LoginUserName, "Video");
        }

        /// <summary>
        /// 确定下载
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                List<LessonNode> lessons = GetSelectedLessons();
                // An empty selection shows a message and keeps the dialog open.
                if (lessons.Count == 0)
                {
                    lblMsg.Text = "请选择要下载的课时";
                    return;
                }
                ICourseApiService courseApiService = IocContainer.GetInstance().Resolve<ICourseApiService>();
                string msg = string.Empty;
                // When the server refuses, its message goes into Msg and the form closes with
                // Cancel before any XML is written.
                if (!courseApiService.Isdown(ClassDetail.MyClassId, Gload.UserInfo, ref msg))
                {
                    Msg = msg;
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }
                // Super gives 超清 and 3, high gives 高清 and 2, otherwise 标清 and 1, the same numbers
                // the load switch maps.
                string clear = rbSuper.Checked ? "超清" : rbHigh.Checked ? "高清" : "标清";
                int bitRate = rbSuper.Checked ? 3 : rbHigh.Checked ? 2 : 1;
                string videoPath = GetVideoPath();
                List<LessonNode> added = new List<LessonNode>();
                // The write flag stays lowered for the whole insert loop and is raised before any
                // lesson is handed to the download manager.
                Gload.DownLoadManage.CanWriteXml = false;
                XmlHelper xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                foreach (LessonNode lesson in lessons)
                {
                    // A lesson whose Downlog registration fails is logged and skipped, and the
                    // remaining lessons still proceed.
                    if (!courseApiService.Downlog(ClassDetail.MyClassId, lesson.Detail.dCourseId, Gload.UserInfo))
                    {
                        logger.Info("下载登记失败" + lesson.Detail.dCourseId);
                        continue;
                    }
                    // A fresh GUID serves both as the record's ID and as part of the condition
                    // passed to InsertNode.
                    string id = Guid.NewGuid().ToString();
                    Hashtable condition = new Hashtable();
                    condition.Add("ID", id);
                    condition.Add("dCourseId", lesson.Detail.dCourseId);
                    condition.Add("MyClassId", MyClassId);
                    Dictionary<string, string> item = new Dictionary<string, string>();
                    item.Add("ID", id);
                    item.Add("MyClassId", MyClassId);
                    item.Add("MyClassName", ClassDetail.MyClassName);
                    item.Add("ChapterID", lesson.Chapter.ID);
                    item.Add("ChapterName", lesson.Chapter.ChapterName);
                    item.Add("dCourseId", lesson.Detail.dCourseId);
                    item.Add("name", lesson.Detail.name);
                    item.Add("TeacherId", ClassDetail.TeacherId);
                    item.Add("TeacherName", ClassDetail.TeacherName);
                    // A non-empty Year property overrides the class's own YearTh.
                    item.Add("YearTh", string.IsNullOrEmpty(Year) ? ClassDetail.YearTh : Year);
                    item.Add("Clear", clear);
                    item.Add("JointIndex", lesson.JointIndex.ToString());
                    item.Add("ChapterIndex", lesson.ChapterIndex.ToString());
                    item.Add("videoTime", lesson.Detail.videoTime);
                    item.Add("outerVideoId", lesson.Detail.outerVideoId);
                    // A new record starts with empty size, received bytes and completion time, and
                    // IsState 0.
                    item.Add("videoSize", string.Empty);
                    item.Add("receiveBytes", string.Empty);
                    item.Add("IsState", "0");
                    item.Add("CompletionTime", string.Empty);
                    item.Add("EndTime", EndTime);
                    item.Add("VideoFilePath", videoPath);
                    item.Add("AddTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    // Only lessons whose insert returns true are collected, and only these are
                    // queued.
                    if (xmlHelper.InsertNode("Item", true, "VideoDownload", condition, item))
                    {
                        added.Add(lesson);
                    }
                }
                Gload.DownLoadManage.CanWriteXml = true;
                foreach (LessonNode lesson in added)
                {
                    // Each lesson is queued with the bit rate from the radio buttons and the same
                    // directory written into its record.
                    Gload.DownLoadManage.AddDownLoadVideo(lesson.Detail, bitRate, false, videoPath);
                }
                // If every lesson failed registration or insert, the form closes with Cancel and a
                // retry message; one success is enough for OK.
                if (added.Count == 0)
                {
                    Msg = "下载失败，请稍后再试";
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    this.DialogResult = DialogResult.OK;
                }
                this.Close();
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; if one is thrown before Close, the dialog stays
                // open.
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Msg is left unset here, which distinguishes a user cancel from a refusal or
                // failure.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
