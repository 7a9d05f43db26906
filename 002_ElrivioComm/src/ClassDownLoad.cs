/*
 * Wraps one PolyvLocal DownLoadVideo helper behind a lazily created shared instance. It relays the
 * helper's delete, progress and bit-rate callbacks to this class's own events for the user
 * interface. The constructor sets up the helper with account credentials once. After that,
 * StartDownLoad, PauseDownload and DeleteVideo drive the helper, and each re-attaches the matching
 * handlers before calling it. StartDownLoad waits for the helper's download call to return, then
 * turns its status and its abort and delete flags into a completion or error event.
 */
using System;
using PolyvLocal;

namespace Elrivio.Comm
{
    public class ClassDownLoad
    {
        private static object _lockObj = new object();
        private static ClassDownLoad _instance = null;

        /// <summary>
        /// 单一实例
        /// </summary>
        /// <returns></returns>
        public static ClassDownLoad CreateInstance(string videoUserId, string secretkey, string readToken)
        {
            if (_instance == null)
            {
                lock (_lockObj)
                {
                    // Checked again under the lock because two threads can both pass the outer
                    // check; only the first to enter builds the instance.
                    if (_instance == null)
                    {
                        // Once the instance exists, later calls' arguments are ignored and the
                        // first caller's credentials stay in effect. The constructor is public, so
                        // constructing directly makes a separate helper outside this shared one.
                        _instance = new ClassDownLoad(videoUserId, secretkey, readToken);
                    }
                }
            }
            return _instance;
        }
        private log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ClassDownLoad));

        // 事件用于将下载进度返回到界面
        public event Action<string, long, long> OnDownloadProgress;
        /// <summary>
        /// OnDownloadCompleted, OnErrorInfo and OnDeleteEventInfo are raised without a null check,
        /// so a handler must be attached before StartDownLoad or DeleteVideo can trigger them.
        /// </summary>
        public event Action<string, string, bool> OnDownloadCompleted;
        public event Action<string, int, string> OnErrorInfo;
        public event Action<bool, string, int, string> OnDeleteEventInfo;
        public event Action<string, int, int> OnCurrentBitRate;
        /// <summary>
        /// The one helper that every method drives; its events are re-wired on each call rather
        /// than once in the constructor.
        /// </summary>
        private DownLoadVideo DownLoadVideo;

        /// <summary>
        /// 构造
        /// </summary>
        public ClassDownLoad(string videoUserId, string secretkey, string readToken)
        {
            //初始化下载辅助类
            DownLoadVideo = new DownLoadVideo();
            DownLoadVideo.initAccountInfo(videoUserId, secretkey, readToken);
        }


        public int DeleteVideo(string videoId, int bitRate, string videoFilePath)
        {
            try
            {
                // Removing first and then adding keeps exactly one subscription however often this
                // runs, because removing a handler that is not attached does nothing.
                DownLoadVideo.OnDeleteInfo -= new DownLoadVideo.OnDeleteInfoHandler(DownLoadVideo_OnDeleteInfo);
                DownLoadVideo.OnDeleteInfo += new DownLoadVideo.OnDeleteInfoHandler(DownLoadVideo_OnDeleteInfo);

                return DownLoadVideo.deleteVideo(videoId, bitRate, videoFilePath);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // -1 here marks an exception; otherwise the helper's own return code passes
                // through unchanged.
                return -1;
            }
        }

        public void PauseDownload()
        {
            // Detached before pausing so no further progress reaches the UI; the bit-rate handler
            // stays attached.
            DownLoadVideo.OnDownloadProgress -= new DownLoadVideo.OnDownloadProgressHandler(DownLoadVideo_OnDownloadProgress);
            DownLoadVideo.pauseDownload();

        }

        public void StartDownLoad(string videoId, int bitRate, string videFilePath)
        {
            // Same remove-then-add pattern as in DeleteVideo, so repeated starts do not stack
            // duplicate progress or bit-rate handlers.
            DownLoadVideo.OnDownloadProgress -= new DownLoadVideo.OnDownloadProgressHandler(DownLoadVideo_OnDownloadProgress);
            DownLoadVideo.OnCurrentBitRate -= new DownLoadVideo.OnCurrentBitRateHandler(DownLoadVideo_OnCurrentBitRate);

            DownLoadVideo.OnDownloadProgress += new DownLoadVideo.OnDownloadProgressHandler(DownLoadVideo_OnDownloadProgress);
            DownLoadVideo.OnCurrentBitRate += new DownLoadVideo.OnCurrentBitRateHandler(DownLoadVideo_OnCurrentBitRate);

            try
            {
                // Example: D:\video\cache becomes D:/video/cache/, so the helper always receives
                // forward slashes and a trailing slash.
                string videoFolderPath = videFilePath.Replace(@"\", "/") + "/";
                var downLoadStatus = DownLoadVideo.downloadVideo(videoId, bitRate, videoFolderPath);

                // When the helper's delete flag is set, no completion or error event is raised at
                // all.
                if (!DownLoadVideo.isDelete)
                {
                    if (downLoadStatus == 0) //m3u8+ts,可以单独删除一个视频文件，也可以使用deleteVideo方法删除整个视频文件，m3u8中的视频地址会根据参数updateM3U8自动更新
                    {
                        OnDownloadCompleted(videoId, "TS", true);
                    }
                    else
                    {
                        // A nonzero status with the abort flag set reports code 1, and any other
                        // failure reports -1; both carry the same message text.
                        if (DownLoadVideo.abort)
                        {
                            OnErrorInfo(videoId, 1, "等待下载");
                        }
                        else
                        {
                            OnErrorInfo(videoId, -1, "等待下载");
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // An exception from the helper or from a completion handler lands here and is
                // reported as code -1.
                OnErrorInfo(videoId, -1, "等待下载");
            }
        }

        void DownLoadVideo_OnCurrentBitRate(string videoId, int inputBitRate, int realBitRate)
        {
            OnCurrentBitRate(videoId, inputBitRate, realBitRate);
        }

        void DownLoadVideo_OnDeleteInfo(bool status, string videoId, int bitRate, string msg)
        {
            OnDeleteEventInfo(status, videoId, bitRate, msg);
        }

        void DownLoadVideo_OnDownloadProgress(string videoId, long receiveBytes, long totalBytes)
        {
            if (OnDownloadProgress != null)
            {
                OnDownloadProgress(videoId, receiveBytes, totalBytes);
            }
        }

    }
}
