// Stand-in for the video vendor's WPF player element PolyvPlayerSDK.MediaElement, so the player
// window builds. It is a plain WPF MediaElement with the members WpfVideoControl uses: PlayVideo
// opens the lesson from the download base URL in the program's settings (online) or from the
// downloaded file in <folder>/<videoId>_<bitRate>/ (offline). No renderer of the vendor's is
// rebuilt, and it is never run here (WPF does not run under Mono).
using log4net;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace PolyvPlayerSDK
{
    public class MediaElement : System.Windows.Controls.MediaElement
    {
        public static readonly RoutedEvent SeekingEndedEvent = EventManager.RegisterRoutedEvent(
            "SeekingEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MediaElement));

        private string uid, skey, readtoken;

        /// <summary>FFmpeg folder (set by the host before playing).</summary>
        public static string FFmpegDirectory { get; set; }

        public ILog mylog = LogManager.GetLogger(typeof(MediaElement));

        /// <summary>Position at which the media last ended.</summary>
        public TimeSpan endPosition { get; private set; }

        /// <summary>Current state, kept by Play, Pause and Close.</summary>
        public MediaState MediaState { get; private set; }

        public event RoutedEventHandler SeekingEnded
        {
            add { AddHandler(SeekingEndedEvent, value); }
            remove { RemoveHandler(SeekingEndedEvent, value); }
        }

        public MediaElement()
        {
            LoadedBehavior = MediaState.Manual;
            MediaState = MediaState.Close;
            MediaEnded += (s, e) => { endPosition = Position; };
        }

        public void initAccountInfo(string uid, string skey, string readtoken)
        {
            this.uid = uid;
            this.skey = skey;
            this.readtoken = readtoken;
        }

        public void initPlayerInfo(string ip, string pid, string server)
        {
        }

        /// <summary>
        /// Opens and plays a video. playType 0: online, 1: the downloaded file under videoFilePath.
        /// Returns 0, or -1 bad arguments, -3 no account, -4 video not found.
        /// </summary>
        public int PlayVideo(string videoId, int bitRate, int playType, string videoFilePath)
        {
            if (string.IsNullOrEmpty(videoId) || bitRate < 1)
                return -1;
            if (string.IsNullOrEmpty(uid))
                return -3;
            Uri source;
            if (playType == 1)
            {
                string folder = Path.Combine(videoFilePath ?? "", videoId + "_" + bitRate);
                string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault() : null;
                if (file == null)
                    return -4;
                source = new Uri(Path.GetFullPath(file));
            }
            else
            {
                source = new Uri(ConfigurationManager.AppSettings["VideoDownloadUrl"] + videoId + "/" + bitRate);
            }
            Source = source;
            Play();
            return 0;
        }

        public new void Play()
        {
            base.Play();
            MediaState = MediaState.Play;
        }

        public new void Pause()
        {
            base.Pause();
            MediaState = MediaState.Pause;
        }

        public new void Close()
        {
            base.Close();
            MediaState = MediaState.Close;
        }

        public new TimeSpan Position
        {
            get { return base.Position; }
            set
            {
                base.Position = value;
                RaiseEvent(new RoutedEventArgs(SeekingEndedEvent, this));
            }
        }
    }
}
