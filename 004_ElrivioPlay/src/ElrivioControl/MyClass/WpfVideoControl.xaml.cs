/*
 * Wraps the player SDK's MediaElement in a WPF user control that plays an online video by id or an
 * offline one from a folder, and shows loading and error panels over it. On Loaded, Init registers
 * account and player info with the element and attaches its playback events and the system
 * network-availability event. LoadVideo stores the request in fields, then on the UI thread calls
 * PlayVideo and turns its return code into an error label; MediaOpened later applies the stored
 * start position and speed. Network, buffering, seeking and end events switch the loading and
 * network panels and may seek back to currentPosition. Most methods catch and log exceptions
 * instead of throwing them to the caller.
 */
using log4net;
using PolyvPlayerSDK;
using MediaElement = PolyvPlayerSDK.MediaElement;
using System;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Elrivio.Play.ElrivioControl.MyClass
{
    /// <summary>
    /// wpf播放视频控件
    /// </summary>
    public partial class WpfVideoControl : UserControl
    {
        /// <summary>
        /// These five fields hold the latest LoadVideo arguments; Media_MediaOpened applies
        /// startPosition (in seconds) and speedRatio only when they are greater than 0, and videoId
        /// prefixes the failure log lines.
        /// </summary>
        private string videoId;
        private int bitRate;
        private double startPosition;
        private string videoFilePath;
        private double speedRatio;
        /// <summary>
        /// 日志
        /// </summary>
        private ILog logger = LogManager.GetLogger(typeof(WpfVideoControl));

        /// <summary>
        /// 是否迷你控件 True最小
        /// </summary>
        public bool IsMin
        {
            get { return isMin; }
            set
            {
                isMin = value;
                // Only hiding happens here; the mini panel is shown by Media_MouseEnter, which
                // checks IsMin, so setting true shows nothing until the mouse enters the video.
                if (!isMin)
                {
                    dockPanelMin.Visibility = Visibility.Hidden;
                }
            }
        }
        private bool isMin = false;

        /// <summary>
        /// Starts true and is updated by networkchanged; Media_MediaEnded reads it to decide
        /// whether an ended event counts as a real end.
        /// </summary>
        private bool networkAvaiable = true;
        /// <summary>
        /// 播放类型 0 线上视频，1 线下视频
        /// </summary>
        private int PlayType { get; set; }

        /// <param name="position">视频总长度</param>
        public event Action<TimeSpan> PlayEndEvent;
        /// <param name="position">视频总长度</param>
        public event Action<TimeSpan> StartPlayEvent;
        /// <param name="code">返回码 0成功 其它不成功</param>
        public event Action<int> PlayRetEvent;

        public WpfVideoControl()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(WpfVideoControl_Loaded);
            // The static network event holds the control only while it is loaded; Init attaches it
            // again when the control is loaded again.
            this.Unloaded += (sender, e) => NetworkChange.NetworkAvailabilityChanged -= networkchanged;
        }

        /// <summary>
        /// Init errors are logged here, so a failed Init leaves the control without its playback
        /// handlers but does not throw into WPF's Loaded dispatch.
        /// </summary>
        private void WpfVideoControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // Constructing an Application sets Application.Current, which Close and Shutdown check
            // before they act.
            Application app = Application.Current;
            if (app == null)
            {
                app = new Application();
            }

            // The FFmpeg folder is set only if nothing set it earlier; the relative path resolves
            // against the process's current directory.
            if (string.IsNullOrEmpty(MediaElement.FFmpegDirectory))
                MediaElement.FFmpegDirectory = "./ffmpeg";
            string uid = Gload.VideoUserId;
            string skey = Gload.VideoSecretkey;
            string readtoken = Gload.VideoReadToken;
            // The element must have account info before PlayVideo is called, so LoadVideo depends
            // on Init having run through the Loaded event.
            Media.initAccountInfo(uid, skey, readtoken);
            string ip = "203.0.113.15";
            string pid = "";
            string server = "";
            // Player info is passed fixed literal values, with empty pid and server strings.
            Media.initPlayerInfo(ip, pid, server);
            // Init runs on each Loaded event, so each handler is detached before it is attached and
            // stays attached once however often the control is loaded.
            Media.MediaOpened -= Media_MediaOpened;
            Media.MediaOpened += Media_MediaOpened;
            Media.BufferingEnded -= Media_BufferingEnded;
            Media.BufferingEnded += Media_BufferingEnded;
            Media.MediaEnded -= Media_MediaEnded;
            Media.MediaEnded += Media_MediaEnded;
            Media.MediaFailed -= Media_MediaFailed;
            Media.MediaFailed += Media_MediaFailed;
            Media.SeekingEnded -= Media_SeekingEnded;
            Media.SeekingEnded += Media_SeekingEnded;
            // This is a static event; the Unloaded handler detaches it.
            NetworkChange.NetworkAvailabilityChanged -= networkchanged;
            NetworkChange.NetworkAvailabilityChanged += networkchanged;
        }
        /// <summary>
        /// SeekingEnded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Media_SeekingEnded(object sender, RoutedEventArgs e)
        {
            // Hides the loading overlay that SetPosition shows, so a seek ends with the overlay
            // hidden once the element reports it done.
            VideLoadin.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// MediaFailed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ex"></param>
        void Media_MediaFailed(object sender, ExceptionRoutedEventArgs ex)
        {
            try
            {

                // The failure is written through the element's own logger with the video id and
                // the overlay is hidden; no error label is shown and no event is raised for the
                // host.
                Media.mylog.Debug(videoId + "  PlayVideo  Return Code:" + ex.ErrorException.Message);
                Media.mylog.Error(videoId + "  PlayVideo  play fail1 ex:" + ex.ToString());
                VideLoadin.Visibility = Visibility.Collapsed;
            }
            catch (Exception exp)
            {
                logger.Error(exp);
            }
        }
        /// <summary>
        /// Media_MediaEnded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Media_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The element's end position is kept in currentPosition, which networkchanged uses
                // later to seek back. If it falls short of the full duration while the network is
                // down, the end is treated as a stall: the position is put back there and
                // PlayEndEvent is not raised. Example: duration 10:00, end 3:20, network lost, so
                // Position becomes 3:20 and nothing is raised.
                currentPosition = Media.endPosition;
                if (currentPosition!=Media.NaturalDuration.TimeSpan)
                {
                    if (!networkAvaiable)
                    {
                        Media.Position = currentPosition;
                    }
                }
                
                // PlayEndEvent is raised only while the network is available, and it carries the
                // full duration rather than the end position.
                if (PlayEndEvent != null&&networkAvaiable)
                {
                    VideLoadin.Visibility = Visibility.Collapsed;
                    PlayEndEvent(Media.NaturalDuration.TimeSpan);
                }
            }
            catch (Exception exp)
            {
                logger.Error(exp);
            }
        }
        /// <summary>
        /// TimeSpan
        /// </summary>
        public TimeSpan currentPosition;
        /// <summary>
        /// Media_BufferingEnded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Media_BufferingEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                VideLoadin.Visibility = Visibility.Collapsed;
                // Playback resumes from any state other than Play, so a video paused during
                // buffering also starts playing once buffering ends.
                if (Media.MediaState != MediaState.Play)
                {
                    Media.Play();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void networkchanged(object sender, NetworkAvailabilityEventArgs e)
        {
            try
            {
                // The flag is written on whichever thread raises the system event, before any
                // dispatcher call.
                networkAvaiable = e.IsAvailable;
                // Only online playback (PlayType 0) changes the UI; for offline playback the flag
                // is recorded and nothing else happens.
                if (PlayType == 0 && !networkAvaiable)
                {
                    if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                    {
                        // Dispatcher.Invoke blocks the calling thread until the UI thread has
                        // updated the label and panel.
                        dockPanelNetworkChange.Dispatcher.Invoke(new Action(() =>
                        {
                            lblError.Content = "网络异常";
                            dockPanelNetworkChange.Visibility = Visibility.Visible;
                        }));
                    }
                }
                else if (PlayType == 0 && networkAvaiable)
                {
                    if (this.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                    {
                        dockPanelNetworkChange.Dispatcher.Invoke(new Action(() =>
                        {
                            // The seek back runs only when DownloadProgress is exactly 0.0 and the
                            // element is paused; in every other case the panel is simply hidden.
                            if (Media.DownloadProgress == 0.0)
                            {
                                if (Media.MediaState == MediaState.Pause)
                                {
                                    // Whole seconds from the last end position of this video (its
                                    // start position until one is set), ignoring milliseconds.
                                    // Example: 0:01:05.700 gives 65, and the seek below goes to
                                    // 64 s, one second before that point, but never before 0 s.
                                    int secnum = currentPosition.Hours * 60 * 60 + currentPosition.Minutes * 60 + currentPosition.Seconds;

                                    TimeSpan ts = new TimeSpan(0, 0, Math.Max(secnum - 1, 0));
                                    // SetPosition also shows the loading overlay, which
                                    // Media_SeekingEnded hides when the seek completes.
                                    SetPosition(ts);
                                }
                            }
                            lblError.Content = "网络恢复";
                            dockPanelNetworkChange.Visibility = Visibility.Collapsed;
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Media_MediaOpened
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Media_MediaOpened(object sender, RoutedEventArgs e)
        {
            try
            {
                // The start position in seconds becomes ticks at 10,000,000 per second: 12.5 gives
                // 125,000,000 ticks, or 0:00:12.5. A value of 0 or less leaves the element's own
                // starting point.
                if (startPosition > 0)
                {
                    Media.Position = TimeSpan.FromTicks((long)(TimeSpan.TicksPerSecond * startPosition));
                }
                // A stored speed of 0 or less keeps the element's current speed ratio.
                if (speedRatio > 0)
                {
                    Media.SpeedRatio = speedRatio;
                }
                // Offline playback hides the overlay as soon as the file opens; online playback
                // keeps it until buffering or seeking ends.
                if (PlayType == 1)
                {
                    VideLoadin.Visibility = Visibility.Collapsed;
                }
                if (StartPlayEvent != null)
                {
                    // StartPlayEvent is raised only when the element knows the duration, so a
                    // stream with no duration gets no start event.
                    if (Media.NaturalDuration.HasTimeSpan)
                    {
                        StartPlayEvent(Media.NaturalDuration.TimeSpan);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 播放视频
        /// </summary>
        /// <param name="videoId">视频ID</param>
        /// <param name="bitRate">码率
        ///  1 SD - Standard Definition (流畅) - (小于200K)
        ///  2 HD - High Definition (标清) （小于500K）   
        ///  3 FHD - Full High Definition (高清) （大于500K）
        /// </param>
        /// <param name="playType">播放状态
        /// 0 线上播放
        /// 1 线下播放  在videoFilePath路径播放
        /// </param>
        /// <param name="startPosition">开始位置</param>
        /// <param name="videoFilePath">线下时视频存储路径</param>
        /// <param name="speedRatio">播放速度</param>
        public void LoadVideo(string videoId, int bitRate, int playType,double startPosition, string videoFilePath,double speedRatio)
        {
            try
            {
                // The work runs on a task but immediately marshals everything back to the UI
                // thread, so the SDK call and UI updates happen on the dispatcher thread.
                // LoadVideo returns before the video is requested, so errors inside the task are
                // not caught by the try below; the continuation after the task logs them.
                Task task = new Task(() =>
                {
                    this.Dispatcher.Invoke(() =>
                   {
                       dockPanelNetworkChange.Visibility = Visibility.Collapsed;
                       btnStartPlay.Tag = "播放";

                       // The arguments are stored before PlayVideo so Media_MediaOpened, which
                       // fires afterwards, reads this request's start position and speed.
                       this.videoId = videoId;
                       PlayType = playType;
                       this.bitRate = bitRate;
                       this.startPosition = startPosition;
                       this.videoFilePath = videoFilePath;
                       this.speedRatio = speedRatio;
                       // A negative start position is clamped to 0 seconds here.
                       currentPosition = TimeSpan.FromSeconds(Math.Max(startPosition, 0));
                       VideLoadin.Visibility = Visibility.Visible;

                       // The folder path is switched to forward slashes and ends with one, e.g.
                       // C:\videos becomes C:/videos/. Only the local copy changes; the field
                       // keeps the form it was given.
                       if (!String.IsNullOrEmpty(videoFilePath))
                       {
                           videoFilePath = videoFilePath.Replace(@"\", @"/");
                           if (videoFilePath.Substring(videoFilePath.Length - 1, 1).IndexOf("/") < 0)
                           {
                               videoFilePath += @"/";
                           }
                       }
                       // PlayRetEvent receives the raw code whatever it is; only the codes -1 to
                       // -6 show the error panel, and any other code shows nothing.
                       int ret = Media.PlayVideo(videoId, bitRate, playType, videoFilePath);
                       if (PlayRetEvent != null)
                       {
                           PlayRetEvent(ret);
                       }
                       switch (ret)
                       {
                           case -1:
                               lblError.Content = "参数错误";
                               dockPanelNetworkChange.Visibility = Visibility.Visible;
                               break;
                           case -2:
                               lblError.Content = "流量超标";
                               dockPanelNetworkChange.Visibility = Visibility.Visible;
                               break;
                           case -3:
                               lblError.Content = "账号过期";
                               dockPanelNetworkChange.Visibility = Visibility.Visible;
                               break;
                           case -4:
                               lblError.Content = "视频信息获取失败";
                               dockPanelNetworkChange.Visibility = Visibility.Visible;
                               break;
                           case -5:
                               lblError.Content = "无对应码率";
                               dockPanelNetworkChange.Visibility = Visibility.Visible;
                               break;
                           case -6:
                               lblError.Content = "网络异常";
                               dockPanelNetworkChange.Visibility = Visibility.Visible;
                               break;
                       }
                   });
                });
                // The continuation runs only if the task faults, so errors thrown inside the
                // dispatcher call are logged.
                task.ContinueWith(t => logger.Error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
                task.Start();               
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// 设置视频播放位置
        /// </summary>
        /// <param name="position">位置</param>
        public void SetPosition(TimeSpan position)
        {
            try
            {
                // The overlay is shown after the position is set and stays until
                // Media_SeekingEnded hides it.
                Media.Position = position;
                VideLoadin.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// 暂停播放视频
        /// </summary>
        public void Pause()
        {
            try
            {
                // The tag changes only when the element was playing.
                if (Media.MediaState == MediaState.Play)
                {
                    btnStartPlay.Tag = "暂停";
                    Media.Pause();
                }
                // This check runs after Pause, so the play-button style is applied whenever the
                // element ends up paused, including when it was already paused.
                if (Media.MediaState == MediaState.Pause)
                {
                    btnStartPlay.Style = (Style)this.dockPanelMin.Resources["btnPlayStyle"];
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }
        /// <summary>
        /// 开始播放视频
        /// </summary>
        public void Play()
        {
            try
            {
                // The tag changes only when the element was paused.
                if (Media.MediaState == MediaState.Pause)
                {
                    btnStartPlay.Tag = "播放";
                    Media.Play();
                }
                // This check runs after Play, so the pause-button style is applied whenever the
                // element ends up playing, including when it was already playing.
                if (Media.MediaState == MediaState.Play)
                {
                    btnStartPlay.Style = (Style)this.dockPanelMin.Resources["btnSuspendStyle"];
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// 关闭播放视频
        /// </summary>
        public void Close()
        {
            try
            {
                // The element is closed only while Application.Current exists; otherwise the call
                // does nothing.
                if (Application.Current != null)
                {
                    Media.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// 设置视频播放音量
        /// </summary>
        /// <param name="volume">音量值 范围 0～1</param>
        public void SetVolume(double volume)
        {
            try
            {
                // The documented range is 0 to 1; the value is passed to the element without any
                // check.
                Media.Volume = volume;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// 获取视频播放音量
        /// </summary>
        /// <returns>音量值</returns>
        public double GetVolume()
        {
            try
            {
                return Media.Volume;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return 10;
            }
        }
        /// <summary>
        /// 设置播放速度
        /// </summary>
        /// <param name="speed">播放速度--1；加速--大于1；减速--小于1</param>
        public void SetSpeed(double speed)
        {
            try
            {
                // The value goes straight to the element; 1 is normal speed, above 1 is faster and
                // below 1 is slower.
                Media.SpeedRatio = speed;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// 获取播放状态
        /// </summary>
        /// <returns> “播放”，“暂停”，“关闭” </returns>
        public string GetPlayState()
        {
            try
            {
                if (Media.MediaState == MediaState.Pause)
                {
                    return "暂停";
                }
                else if (Media.MediaState == MediaState.Play)
                {
                    return "播放";
                }
                else if (Media.MediaState == MediaState.Close)
                {
                    return "关闭";
                }
                else
                {
                    // Any other state gives an empty string, the same result as a failure in the
                    // catch block below.
                    return "";
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return "";
            }
        }

        /// <summary>
        /// 终止播放器。
        /// 如未启动播放器，执行该方法无效。
        /// </summary>
        public void Shutdown()
        {
            try
            {
                if (Application.Current != null)
                {
                    // This ends the whole WPF application, not just the player.
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 鼠标进入视频
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Media_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // The panel appears only in mini mode and only while the element is playing or
                // paused; its button style follows the state so that a click toggles it.
                if (IsMin &&
                    (Media.MediaState == MediaState.Pause ||
                    Media.MediaState == MediaState.Play))
                {
                    if (Media.MediaState == MediaState.Pause)
                    {
                        btnStartPlay.Style = (Style)this.dockPanelMin.Resources["btnPlayStyle"];
                    }
                    else if (Media.MediaState == MediaState.Play)
                    {
                        btnStartPlay.Style = (Style)this.dockPanelMin.Resources["btnSuspendStyle"];
                    }
                    dockPanelMin.Visibility = Visibility.Visible;
                    dockPanelMin.Background = Brushes.Black;
                    // Spanning three columns and three rows makes the black panel cover the video
                    // area of the grid.
                    Grid.SetColumnSpan(dockPanelMin, 3);
                    Grid.SetRowSpan(dockPanelMin, 3);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 移开视频
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DockPanelPlay_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (IsMin &&
                    (Media.MediaState == MediaState.Pause ||
                    Media.MediaState == MediaState.Play))
                {
                    // Under the same mini-mode and state check as Media_MouseEnter, the panel is
                    // hidden again.
                    dockPanelMin.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void btnStartPlay_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button toggles between Play and Pause; in any other state the click does
                // nothing.
                if (Media.MediaState == MediaState.Pause)
                {
                    Play();
                }
                else if (Media.MediaState == MediaState.Play)
                {
                    Pause();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
