/*
 * Plays the lessons of one class in a WPF video control hosted inside this WinForms form, with a
 * chapter menu beside it and a play bar below. Load builds the menu, then waits for the WPF
 * control's Loaded event before starting the lesson given by ClassDetail, ChapterIndex and
 * JointIndex. Lessons start through PlayLesson, called once for the first lesson and then from
 * VideoPlay, which the form installs as Gload.VideoPlayEventHandle. PlayLesson first saves and
 * uploads the record of the lesson being left, then resumes the new one at its stored position.
 * startPlayTime, startPosition and mediaOpened are shared state: a startPlayTime of
 * DateTime.MinValue means there is nothing to save, and until StartPlayEvent sets mediaOpened the
 * reported position is the start position.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Play.ElrivioControl.MyClass.Menu;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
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
        /// 当前课节开始播放的位置（秒）
        /// </summary>
        private double startPosition;

        /// <summary>
        /// 当前课节的视频是否已打开
        /// </summary>
        private bool mediaOpened;

        /// <summary>
        /// 播放速度
        /// </summary>
        private double speedRatio = 1;

        /// <summary>
        /// WPF播放控件及其宿主。WPF类型的字段放在这个类里，窗体类本身不含WPF类型的字段
        /// </summary>
        private class VideoHost
        {
            public System.Windows.Forms.Integration.ElementHost elementHost = new System.Windows.Forms.Integration.ElementHost();
            /// <summary>
            /// Every playback call in the form goes through this one instance; the constructor
            /// makes it the ElementHost's child.
            /// </summary>
            public ElrivioControl.MyClass.WpfVideoControl wpfVideoControl = new ElrivioControl.MyClass.WpfVideoControl();

            /// <summary>
            /// 播放控件加载（Init 设置视频账号）之后执行，已加载时立即执行
            /// </summary>
            public void WhenLoaded(Action action)
            {
                // Loaded has already been raised, so waiting for it could leave the action unrun;
                // run it now instead.
                if (wpfVideoControl.IsLoaded)
                {
                    action();
                    return;
                }
                // The handler removes itself before running the action, so the action runs once
                // even if WPF raises Loaded again, as it does when the control re-enters the
                // visual tree.
                System.Windows.RoutedEventHandler handler = null;
                handler = (sender, e) =>
                {
                    wpfVideoControl.Loaded -= handler;
                    action();
                };
                wpfVideoControl.Loaded += handler;
            }
        }

        private VideoHost videoHost;

        public VideoFrom()
        {
            InitializeComponent();
            // The host fills panelVideo and shows the WPF control; it must be in place before
            // Load, when WhenLoaded waits for the control to load.
            videoHost = new VideoHost();
            videoHost.elementHost.Dock = DockStyle.Fill;
            videoHost.elementHost.Child = videoHost.wpfVideoControl;
            panelVideo.Controls.Add(videoHost.elementHost);
            // Registers this form globally so a lesson picked in the menu reaches VideoPlay;
            // FormClosed clears both only while they still point to this form.
            Gload.videoFrom = this;
            Gload.VideoPlayEventHandle = VideoPlay;
            // PlayEndEvent advances to the next lesson; StartPlayEvent switches GetPosition from
            // the start position to the live media position.
            videoHost.wpfVideoControl.PlayEndEvent += WpfVideoControl_PlayEndEvent;
            videoHost.wpfVideoControl.StartPlayEvent += WpfVideoControl_StartPlayEvent;
            cboSpeed.SelectedIndex = 0;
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
                // The menu is built first so PlayLesson can mark the playing lesson in panelMenu;
                // playback itself waits for the control to load.
                LoadMenu();
                videoHost.WhenLoaded(PlayFirstLesson);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 播放第一个课节
        /// </summary>
        private void PlayFirstLesson()
        {
            try
            {
                // GetVolume is on a 0–1 scale, so 0.5 puts the slider at 50, the inverse of
                // trackVolume_Scroll's division by 100.
                trackVolume.Value = (int)(videoHost.wpfVideoControl.GetVolume() * 100);
                // startPlayTime is still DateTime.MinValue here, so PlayLesson saves nothing for a
                // previous lesson.
                PlayLesson(ClassDetail, ChapterIndex, JointIndex);
                timerPosition.Start();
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
            // All download entries stored for this class in the user's VideoDownload XML; every
            // chapter control receives the same list.
            List<Dictionary<string, string>> videoDownload = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload").GetNodes("/VideoDownload/Item[@MyClassId='" + ClassDetailList.Id + "']");
            List<MenuChapterControl> chapters = new List<MenuChapterControl>();
            for (int i = 0; i < ClassDetailList.myClassChapter.Count; i++)
            {
                MenuChapterControl chapter = new MenuChapterControl();
                chapter.ClassChapter = ClassDetailList.myClassChapter[i];
                // Chapter numbers are 1-based, matching the form's ChapterIndex and NextLesson's
                // ChapterIndex + 1 lookup.
                chapter.ChapterIndex = i + 1;
                chapter.DcourseId = ClassDetail.dCourseId;
                chapter.DcourseName = ClassDetail.name;
                chapter.VideoDownload = videoDownload;
                chapter.Dock = DockStyle.Top;
                // When a chapter expands or collapses, the menu scrolls that chapter into view;
                // the height argument is not used.
                chapter.TelescopicClickEvent += (c, height) => panelMenu.ScrollControlIntoView(c);
                chapter.MenuChapterControlLoad();
                chapters.Add(chapter);
            }
            // 上停靠时后加入的在上面，倒序加入使章节按顺序从上到下
            for (int i = chapters.Count - 1; i >= 0; i--)
            {
                panelMenu.Controls.Add(chapters[i]);
            }
            // Only the chapter holding the starting lesson loads its lessons and is expanded; if
            // ChapterIndex matches no chapter, the whole menu stays collapsed.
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
                // Indexes arrive as strings; a non-number throws before PlayLesson runs, so the
                // error is logged and the current lesson keeps playing.
                PlayLesson(classDetail, int.Parse(chapterIndex), int.Parse(jointIndex));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 播放课节：上一课节的播放记录保存并上传，从该课节的播放记录位置开始播放
        /// </summary>
        private void PlayLesson(ClassDetail classDetail, int chapterIndex, int jointIndex)
        {
            // startPlayTime is DateTime.MinValue before the first lesson and right after a video
            // ended, when PlayEndEvent has already saved it, so each lesson left is saved once.
            if (this.ClassDetail != null && this.startPlayTime != DateTime.MinValue)
            {
                // This must run before the fields below are overwritten, because SavePlayRecord
                // reads ClassDetail, the indexes and BitRate of the lesson being left.
                SavePlayRecord(GetPosition());
                SynPlayRecord();
            }
            this.ClassDetail = classDetail;
            this.ChapterIndex = chapterIndex;
            this.JointIndex = jointIndex;
            this.Text = classDetail.name;
            // Each chapter control is told which lesson now plays.
            foreach (MenuChapterControl chapter in panelMenu.Controls.OfType<MenuChapterControl>())
            {
                chapter.IsPlay(classDetail.dCourseId);
            }
            // The stored record is looked up by class, teacher and user, not by lesson, so its
            // position is used only when it belongs to this lesson; otherwise, or when Position
            // doesn't parse, playback starts at 0.
            double position = 0;
            VideoPlayRecord record = GetPlayRecord();
            if (record != null && record.DCourseId == classDetail.dCourseId)
            {
                double.TryParse(record.Position, out position);
            }
            // 线下播放：每个课节用自己下载的码率和目录，没有下载完成的课节线上播放
            int playType = PlayType;
            string videoFilePath = string.Empty;
            // Only the local playType falls back to 0, so the form's PlayType stays 1 and the next
            // lesson is checked for a download again.
            if (PlayType == 1)
            {
                Dictionary<string, string> item = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload").GetNodes("/VideoDownload/Item[@MyClassId='" + ClassDetailList.Id + "' and @dCourseId='" + classDetail.dCourseId + "']").FirstOrDefault();
                // bitRate starts at 1 and is replaced by whatever IsVideoExistence writes back
                // through its ref parameter.
                int bitRate = 1;
                string directoryName = string.Empty;
                if (item != null && item.ContainsKey("VideoFilePath") && Gload.DownLoadManage.IsVideoExistence(classDetail.outerVideoId, item["VideoFilePath"], ref bitRate, ref directoryName))
                {
                    BitRate = bitRate;
                    videoFilePath = item["VideoFilePath"];
                }
                else
                {
                    // The online fallback uses the user's definition setting, 1 to 3.
                    playType = 0;
                    BitRate = Gload.GetVideoDefinition();
                }
            }
            // Reset before LoadVideo: until StartPlayEvent sets mediaOpened, GetPosition reports
            // startPosition, so leaving or closing before the video opens saves the resume point
            // rather than 0.
            this.startPlayTime = DateTime.Now;
            this.startPosition = position;
            this.mediaOpened = false;
            // speedRatio is passed so each new lesson keeps the speed chosen earlier.
            videoHost.wpfVideoControl.LoadVideo(classDetail.outerVideoId, BitRate, playType, position, videoFilePath, speedRatio);
        }

        /// <summary>
        /// 播放位置（秒）；视频打开之前是开始播放的位置
        /// </summary>
        private double GetPosition()
        {
            try
            {
                // Before the media opens its Position does not yet reflect the requested start, so
                // the start position is reported instead.
                if (!mediaOpened)
                {
                    return startPosition;
                }
                return videoHost.wpfVideoControl.Media.Position.TotalSeconds;
            }
            catch (Exception ex)
            {
                // On failure callers get 0, and a save made then records the start of the video.
                logger.Error(ex);
                return 0;
            }
        }

        private VideoPlayRecord GetPlayRecord()
        {
            // SavePlayRecord updates the record found here or saves a new one when this returns
            // null.
            return IocContainer.GetInstance().Resolve<IVideoPlayRecordService>().GetByMyClassIdAndTeacherId(ClassDetailList.MyClassId, ClassDetailList.TeacherId, Gload.UserInfo.UserId);
        }

        /// <summary>
        /// 保存播放记录（离开课节、播放结束、关闭窗体时）
        /// </summary>
        private void SavePlayRecord(double position)
        {
            try
            {
                IVideoPlayRecordService service = IocContainer.GetInstance().Resolve<IVideoPlayRecordService>();
                VideoPlayRecord record = GetPlayRecord();
                DateTime endTime;
                // An EndTime that isn't a date leaves endTime at DateTime.MinValue.
                DateTime.TryParse(EndTime, out endTime);
                // Position is truncated to whole seconds, e.g. 125.9 becomes "125"; the lesson
                // fields come from the current ClassDetail and indexes.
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
                // An existing record keeps its Id and is overwritten, so the stored position is
                // always that of the latest lesson saved.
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
        /// 后台上传最新听课记录
        /// </summary>
        private void SynPlayRecord()
        {
            // The upload runs on a thread-pool thread so the UI doesn't wait; nothing awaits the
            // task, so errors are logged inside it.
            Task.Run(() =>
            {
                try
                {
                    IocContainer.GetInstance().Resolve<IVideoPlayRecordApiService>().SynNewsSytudytime();
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
            });
        }

        /// <summary>
        /// 播放结束：播放下一课节
        /// </summary>
        private void WpfVideoControl_PlayEndEvent(TimeSpan duration)
        {
            try
            {
                // duration is the full length, so a finished lesson is saved at its end;
                // startPlayTime is then cleared so a following PlayLesson or FormClosing does not
                // save it again.
                SavePlayRecord(duration.TotalSeconds);
                SynPlayRecord();
                this.startPlayTime = DateTime.MinValue;
                NextLesson();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 下一课节：本章最后一节时播放下一章的第一节
        /// </summary>
        private void NextLesson()
        {
            List<MenuChapterControl> chapters = panelMenu.Controls.OfType<MenuChapterControl>().ToList();
            MenuChapterControl chapter = chapters.FirstOrDefault(x => x.ChapterIndex == ChapterIndex);
            if (chapter == null)
            {
                return;
            }
            // JointIndex is compared with the number of lessons in this chapter that have a video:
            // with 5 such lessons, JointIndex 3 asks this chapter for the lesson after 3, while 5
            // passes 0 to the next chapter's NextVideo.
            int count = chapter.ClassChapter.myClassDetail.Count(x => !string.IsNullOrEmpty(x.outerVideoId));
            if (JointIndex < count)
            {
                chapter.NextVideo(JointIndex);
            }
            else
            {
                // In the last chapter no next chapter exists, so nothing further plays.
                MenuChapterControl nextChapter = chapters.FirstOrDefault(x => x.ChapterIndex == ChapterIndex + 1);
                if (nextChapter != null)
                {
                    // The next chapter is expanded so its playing lesson is visible in the menu.
                    nextChapter.NextVideo(0);
                    nextChapter.ShowTelescopic();
                }
            }
        }

        /// <summary>
        /// 视频打开：进度条的长度是视频的总长度
        /// </summary>
        private void WpfVideoControl_StartPlayEvent(TimeSpan duration)
        {
            try
            {
                // From now on GetPosition reads the media; Maximum is whole seconds, so a 754.6 s
                // video gives 754.
                mediaOpened = true;
                trackPosition.Maximum = (int)duration.TotalSeconds;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        #region 播放条
        /// <summary>
        /// 上一节
        /// </summary>
        private void btnBefore_Click(object sender, EventArgs e)
        {
            try
            {
                // If the current chapter isn't in the menu, the button does nothing.
                MenuChapterControl chapter = panelMenu.Controls.OfType<MenuChapterControl>().FirstOrDefault(x => x.ChapterIndex == ChapterIndex);
                if (chapter != null)
                {
                    chapter.BeforeVideo(JointIndex);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 播放/暂停
        /// </summary>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                // The state is compared with the same literal ShowPlayState uses; any other state
                // resumes playback.
                if (videoHost.wpfVideoControl.GetPlayState() == "播放")
                {
                    videoHost.wpfVideoControl.Pause();
                }
                else
                {
                    videoHost.wpfVideoControl.Play();
                }
                ShowPlayState();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 按钮文字跟随播放状态：播放中显示暂停
        /// </summary>
        private void ShowPlayState()
        {
            btnPlay.Text = videoHost.wpfVideoControl.GetPlayState() == "播放" ? "暂停" : "播放";
        }

        /// <summary>
        /// 下一节
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                NextLesson();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 拖动进度条
        /// </summary>
        private void trackPosition_Scroll(object sender, EventArgs e)
        {
            try
            {
                // The slider works in whole seconds, matching the Maximum set when the video
                // opened.
                videoHost.wpfVideoControl.SetPosition(TimeSpan.FromSeconds(trackPosition.Value));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 音量 0～1
        /// </summary>
        private void trackVolume_Scroll(object sender, EventArgs e)
        {
            try
            {
                // Slider 0–100 maps to 0–1, e.g. 35 gives 0.35.
                videoHost.wpfVideoControl.SetVolume(trackVolume.Value / 100d);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 播放速度，之后的课节也按这个速度播放
        /// </summary>
        private void cboSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Parsing with the invariant culture reads an item like "1.5" as 1.5 whatever the
                // system's decimal separator; an item that doesn't parse throws before the
                // assignment, leaving speedRatio unchanged.
                speedRatio = double.Parse(cboSpeed.SelectedItem.ToString(), CultureInfo.InvariantCulture);
                videoHost.wpfVideoControl.SetSpeed(speedRatio);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 显示播放位置和播放状态
        /// </summary>
        private void timerPosition_Tick(object sender, EventArgs e)
        {
            try
            {
                // Before the video opens, Maximum may still belong to the previous video, so the
                // slider is left alone; Math.Min keeps Value within Maximum, since a TrackBar
                // throws when Value exceeds it.
                if (mediaOpened)
                {
                    trackPosition.Value = Math.Min((int)GetPosition(), trackPosition.Maximum);
                }
                // Runs every tick so state changes made by the player itself show on the button.
                ShowPlayState();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// 关闭播放窗体
        /// </summary>
        public void CloseVideoFrom()
        {
            try
            {
                // Close raises FormClosing and FormClosed, which save the record and clear the
                // globals.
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
                // The timer stops first so no tick reads the player while it is being shut down.
                timerPosition.Stop();
                // Same guard as in PlayLesson: a lesson already saved at its end is not saved
                // again.
                if (this.ClassDetail != null && this.startPlayTime != DateTime.MinValue)
                {
                    SavePlayRecord(GetPosition());
                    SynPlayRecord();
                }
                // The player closes only after saving, because GetPosition reads its position.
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
                // The globals are cleared only if they still refer to this form, so a newer player
                // form that registered itself stays hooked up.
                if (Gload.videoFrom == this)
                {
                    Gload.videoFrom = null;
                    Gload.VideoPlayEventHandle = null;
                }
                // Gload.main must be set here; the main window is shown again once the player is
                // gone.
                Gload.main.SetMainVisible(true);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
