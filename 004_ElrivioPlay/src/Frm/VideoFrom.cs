using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Play.ElrivioControl.MyClass.Menu;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Elrivio.Play.Frm
{
    /// <summary>
    /// 播放窗体：WPF播放控件和课程菜单
    /// </summary>
    public partial class VideoFrom : Elrivio.BaseFrm.BaseFrm
    {
        ILog logger = LogManager.GetLogger(typeof(VideoFrom));

        /// <summary>
        /// 当前课节开始播放的时间
        /// </summary>
        private DateTime startPlayTime;

        /// <summary>
        /// WPF播放控件及其宿主。WPF类型的字段放在这个类里，窗体类本身不含WPF类型的字段
        /// </summary>
        private class VideoHost
        {
            public System.Windows.Forms.Integration.ElementHost elementHost = new System.Windows.Forms.Integration.ElementHost();
            public ElrivioControl.MyClass.WpfVideoControl wpfVideoControl = new ElrivioControl.MyClass.WpfVideoControl();
        }

        private VideoHost videoHost;

        public VideoFrom()
        {
            InitializeComponent();
            videoHost = new VideoHost();
            videoHost.elementHost.Dock = DockStyle.Fill;
            videoHost.elementHost.Child = videoHost.wpfVideoControl;
            panelVideo.Controls.Add(videoHost.elementHost);
            Gload.videoFrom = this;
            Gload.VideoPlayEventHandle = VideoPlay;
            videoHost.wpfVideoControl.PlayEndEvent += WpfVideoControl_PlayEndEvent;
        }

        #region 属性
        /// <summary>
        /// 课程年份
        /// </summary>
        public string Year { get; set; }
        /// <summary>
        /// 课程结束时间
        /// </summary>
        public string EndTime { get; set; }
        /// <summary>
        /// 课节顺序
        /// </summary>
        public int JointIndex { get; set; }
        /// <summary>
        /// 章节顺序
        /// </summary>
        public int ChapterIndex { get; set; }
        /// <summary>
        /// 码率
        /// </summary>
        public int BitRate { get; set; }
        /// <summary>
        /// 播放类型 0 线上视频，1 线下视频
        /// </summary>
        public int PlayType { get; set; }
        /// <summary>
        /// 班级详细列表
        /// </summary>
        public ClassDetailList ClassDetailList { get; set; }
        /// <summary>
        /// 正在播放的课节
        /// </summary>
        public ClassDetail ClassDetail { get; set; }
        #endregion

        private void VideoFrom_Load(object sender, EventArgs e)
        {
            try
            {
                LoadMenu();
                PlayLesson(ClassDetail, ChapterIndex, JointIndex);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 课程菜单：每个章节一个MenuChapterControl，正在播放的章节打开
        /// </summary>
        private void LoadMenu()
        {
            List<Dictionary<string, string>> videoDownload = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload").GetNodes("/VideoDownload/Item[@MyClassId='" + ClassDetailList.MyClassId + "']");
            List<MenuChapterControl> chapters = new List<MenuChapterControl>();
            for (int i = 0; i < ClassDetailList.myClassChapter.Count; i++)
            {
                MenuChapterControl chapter = new MenuChapterControl();
                chapter.ClassChapter = ClassDetailList.myClassChapter[i];
                chapter.ChapterIndex = i + 1;
                chapter.DcourseId = ClassDetail.dCourseId;
                chapter.DcourseName = ClassDetail.name;
                chapter.VideoDownload = videoDownload;
                chapter.Dock = DockStyle.Top;
                chapter.TelescopicClickEvent += (c, height) => panelMenu.ScrollControlIntoView(c);
                chapter.MenuChapterControlLoad();
                chapters.Add(chapter);
            }
            // 上停靠时后加入的在上面，倒序加入使章节按顺序从上到下
            for (int i = chapters.Count - 1; i >= 0; i--)
            {
                panelMenu.Controls.Add(chapters[i]);
            }
            MenuChapterControl playChapter = chapters.FirstOrDefault(x => x.ChapterIndex == ChapterIndex);
            if (playChapter != null)
            {
                playChapter.LoadMenuJoint(ClassDetail.outerVideoId);
                playChapter.ShowTelescopic();
            }
        }

        /// <summary>
        /// 菜单中选择课节
        /// </summary>
        private void VideoPlay(ClassDetail classDetail, string chapterIndex, string jointIndex)
        {
            try
            {
                PlayLesson(classDetail, int.Parse(chapterIndex), int.Parse(jointIndex));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 播放课节：上一课节的播放记录保存，从该课节的播放记录位置开始播放
        /// </summary>
        private void PlayLesson(ClassDetail classDetail, int chapterIndex, int jointIndex)
        {
            if (this.ClassDetail != null && this.startPlayTime != DateTime.MinValue)
            {
                SavePlayRecord(GetPosition());
            }
            this.ClassDetail = classDetail;
            this.ChapterIndex = chapterIndex;
            this.JointIndex = jointIndex;
            this.Text = classDetail.name;
            foreach (MenuChapterControl chapter in panelMenu.Controls.OfType<MenuChapterControl>())
            {
                chapter.IsPlay(classDetail.dCourseId);
            }
            double position = 0;
            VideoPlayRecord record = GetPlayRecord();
            if (record != null && record.DCourseId == classDetail.dCourseId)
            {
                double.TryParse(record.Position, out position);
            }
            string videoFilePath = string.Empty;
            if (PlayType == 1)
            {
                Dictionary<string, string> item = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload").GetNodes("/VideoDownload/Item[@dCourseId='" + classDetail.dCourseId + "']").FirstOrDefault();
                if (item != null && item.ContainsKey("VideoFilePath"))
                {
                    videoFilePath = item["VideoFilePath"];
                }
            }
            this.startPlayTime = DateTime.Now;
            videoHost.wpfVideoControl.LoadVideo(classDetail.outerVideoId, BitRate, PlayType, position, videoFilePath, 1);
            SavePlayRecord(position);
        }

        /// <summary>
        /// 播放位置（秒）
        /// </summary>
        private double GetPosition()
        {
            try
            {
                return videoHost.wpfVideoControl.Media.Position.TotalSeconds;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return 0;
            }
        }

        private VideoPlayRecord GetPlayRecord()
        {
            return IocContainer.GetInstance().Resolve<IVideoPlayRecordService>().GetByMyClassIdAndTeacherId(ClassDetailList.MyClassId, ClassDetailList.TeacherId, Gload.UserInfo.UserId);
        }

        /// <summary>
        /// 保存播放记录（开始播放、停止播放时）
        /// </summary>
        private void SavePlayRecord(double position)
        {
            try
            {
                IVideoPlayRecordService service = IocContainer.GetInstance().Resolve<IVideoPlayRecordService>();
                VideoPlayRecord record = GetPlayRecord();
                DateTime endTime;
                DateTime.TryParse(EndTime, out endTime);
                VideoPlayRecord model = new VideoPlayRecord
                {
                    ParentClassid = ClassDetailList.MyClassId,
                    MyClassId = ClassDetailList.MyClassId,
                    MyClassName = ClassDetailList.MyClassName,
                    OuterVideoId = ClassDetail.outerVideoId,
                    DCourseId = ClassDetail.dCourseId,
                    DcourseName = ClassDetail.name,
                    TeacherId = ClassDetailList.TeacherId,
                    TeacherName = ClassDetailList.TeacherName,
                    YearTh = Year,
                    Position = ((int)position).ToString(),
                    VideoTime = ClassDetail.videoTime,
                    BitRate = BitRate.ToString(),
                    EndTime = endTime,
                    JointIndex = JointIndex.ToString(),
                    ChapterIndex = ChapterIndex.ToString(),
                    PlayDate = DateTime.Now,
                    UserId = Gload.UserInfo.UserId,
                    UpdateTime = DateTime.Now,
                    StartPlayTime = startPlayTime,
                    IsSynchro = false,
                    IsDelete = 0
                };
                if (record == null)
                {
                    service.Save(model);
                }
                else
                {
                    model.Id = record.Id;
                    service.Update(model);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 播放结束：播放下一课节
        /// </summary>
        private void WpfVideoControl_PlayEndEvent(TimeSpan duration)
        {
            try
            {
                SavePlayRecord(duration.TotalSeconds);
                this.startPlayTime = DateTime.MinValue;
                List<MenuChapterControl> chapters = panelMenu.Controls.OfType<MenuChapterControl>().ToList();
                MenuChapterControl chapter = chapters.FirstOrDefault(x => x.ChapterIndex == ChapterIndex);
                if (chapter == null)
                {
                    return;
                }
                int count = chapter.ClassChapter.myClassDetail.Count(x => !string.IsNullOrEmpty(x.outerVideoId));
                if (JointIndex < count)
                {
                    chapter.NextVideo(JointIndex);
                }
                else
                {
                    // 本章最后一节，播放下一章的第一节
                    MenuChapterControl nextChapter = chapters.FirstOrDefault(x => x.ChapterIndex == ChapterIndex + 1);
                    if (nextChapter != null)
                    {
                        nextChapter.NextVideo(0);
                        nextChapter.ShowTelescopic();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 关闭播放窗体
        /// </summary>
        public void CloseVideoFrom()
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void VideoFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.ClassDetail != null && this.startPlayTime != DateTime.MinValue)
                {
                    SavePlayRecord(GetPosition());
                }
                videoHost.wpfVideoControl.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void VideoFrom_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (Gload.videoFrom == this)
                {
                    Gload.videoFrom = null;
                    Gload.VideoPlayEventHandle = null;
                }
                Gload.main.SetMainVisible(true);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
