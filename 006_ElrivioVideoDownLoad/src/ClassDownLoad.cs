/*
 * Wraps a PolyvLocal DownLoadVideo object behind a shared instance handed out by CreateInstance.
 * The constructor gives that object the account credentials and subscribes to its progress,
 * bit-rate and delete callbacks, which are re-raised unchanged as this class's own events.
 * StartDownLoad, PauseDownload and DeleteVideo forward to the wrapped object. StartDownLoad also
 * turns the integer status it gets back into a completed, paused or error event. Exceptions from
 * these forwarded calls are logged instead of being thrown to the caller.
 */
using log4net;
using PolyvLocal;
using System;

namespace Elrivio.VideoDownLoad
{
    public class ClassDownLoad
    {
        /// <summary>
        /// Shared instance returned by CreateInstance, assigned once under _lockObj.
        /// </summary>
        private static ClassDownLoad _instance;
        private DownLoadVideo DownLoadVideo;

        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists, and
        /// the inner test stops two threads that both saw null from each building one. Arguments
        /// passed after the first successful call are ignored, so every caller of this method gets
        /// the account given first.
        /// </summary>
        public static ClassDownLoad CreateInstance(string videoUserId, string secretkey, string readToken)
        {
            if (_instance == null)
            {
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new ClassDownLoad(videoUserId, secretkey, readToken);
                    }
                }
            }

            return _instance;
        }

        private ILog logger = LogManager.GetLogger(typeof(ClassDownLoad));

        public ClassDownLoad(string videoUserId, string secretkey, string readToken)
        {
            DownLoadVideo = new DownLoadVideo();
            // Credentials are set before any download or delete can be forwarded. The handlers
            // attached below let callbacks from every later call reach this class's subscribers.
            DownLoadVideo.initAccountInfo(videoUserId, secretkey, readToken);
            DownLoadVideo.OnDownloadProgress += DownLoadVideo_OnDownloadProgress;
            DownLoadVideo.OnCurrentBitRate += DownLoadVideo_OnCurrentBitRate;
            DownLoadVideo.OnDeleteInfo += DownLoadVideo_OnDeleteInfo;
        }

        /// <summary>
        /// Video Download progress event.
        /// </summary>
        public event Action<string, long, long> OnDownloadProgress;

        /// <summary>
        /// 下载完成事件
        /// </summary>
        public event Action<string, string, bool> OnDownloadCompleted;

        /// <summary>
        /// 视频下载错误事件
        /// </summary>
        public event Action<string, int, string> OnErrorInfo;

        /// <summary>
        ///  删除视频事件
        /// </summary>
        public event Action<bool, string, int, string> OnDeleteEventInfo;

        /// <summary>
        /// 边下边播大于一秒事件
        /// </summary>
        public event Action<string, int, int> OnCurrentBitRate;

        /// <summary>
        /// 暂停下载事件
        /// </summary>
        public event Action<string> OnPauseDownloadEvent;


        /// <summary>
        /// 删除本地视频
        /// </summary>
        /// <param name="videoId">视频ID</param>
        /// <param name="bitRate">视频码率</param>
        /// <param name="videoFilePath">视频保存路径</param>
        /// <returns>1删除成功,-1视频id错误,-2视频不存在</returns>
        public int DeleteVideo(string videoId, int bitRate, string videoFilePath)
        {
            try
            {
                return DownLoadVideo.deleteVideo(videoId, bitRate, videoFilePath);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // An exception is logged and reported as -1, the same code the summary gives for a
                // wrong video id.
                return -1;
            }
        }

        /// <summary>
        /// 暂停下载
        /// </summary>
        /// <returns>是否暂停成功 true 成功，false 失败</returns>
        public bool PauseDownload()
        {
            try
            {
                DownLoadVideo.pauseDownload();
                // The result is the wrapped object's abort flag, read after pauseDownload returns,
                // not a value returned by the pause call itself.
                return DownLoadVideo.abort;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 视频开始下载
        /// </summary>
        /// <param name="videoId">视频ID</param>
        /// <param name="bitRate">码率</param>
        /// <param name="videFilePath">文件保存路径</param>
        public void StartDownLoad(string videoId, int bitRate, string videFilePath)
        {
            try
            {
                // Normalises separators and adds a trailing slash, so "D:\Video\Lesson" becomes
                // "D:/Video/Lesson/". A null path throws here and ends in the catch below, so no
                // event is raised.
                string selectedPath = videFilePath.Replace(@"\", "/") + "/";

                // The method waits on this call, and the status it returns picks which event is
                // raised below.
                int downLoadStatus = DownLoadVideo.downloadVideo(videoId, bitRate, selectedPath);
                // When the wrapped object reports a delete, the status is dropped and none of the
                // completed, pause or error events fire.
                if (DownLoadVideo.isDelete)
                {
                    return;
                }
                if (downLoadStatus == 0)
                {
                    // Completion always reports the format "TS" and true, whatever bit rate was
                    // requested.
                    OnDownloadCompleted(videoId, "TS", true);
                }
                else if (downLoadStatus == 1)
                {
                    OnPauseDownloadEvent(videoId);
                }
                else if (downLoadStatus != 0)
                {
                    String msg = string.Empty;
                    // Maps the negative status codes to messages. A code outside -1 to -11, such
                    // as 2, leaves msg empty but still raises OnErrorInfo with the raw code.
                    switch (downLoadStatus)
                    {
                        case -1:
                            msg = "参数错误";
                            break;
                        case -2:
                            msg = "流量超标";
                            break;
                        case -3:
                            msg = "账号过期";
                            break;
                        case -4:
                            msg = "视频信息获取失败";
                            break;
                        case -5:
                            msg = "没有对应码率";
                            break;
                        case -6:
                            msg = "key 下载失败";
                            break;
                        case -7:
                            msg = "MP4 下载失败";
                            break;
                        case -8:
                            msg = "m3u8 下载失败";
                            break;
                        case -9:
                            msg = "ts 下载失败";
                            break;
                        case -10:
                            msg = "远程服务器返回错误";
                            break;
                        case -11:
                            msg = "下载完成 但是文件不完整";
                            break;
                    }

                    OnErrorInfo(videoId, downLoadStatus, msg);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private static object _lockObj = new object();

        /// <summary>
        /// Passes the requested and actual bit rate through unchanged.
        /// </summary>
        private void DownLoadVideo_OnCurrentBitRate(string videoId, int inputBitRate, int realBitRate)
        {
            OnCurrentBitRate(videoId, inputBitRate, realBitRate);
        }

        private void DownLoadVideo_OnDeleteInfo(bool status, string videoId, int bitRate, string msg)
        {
            OnDeleteEventInfo(status, videoId, bitRate, msg);
        }

        /// <summary>
        /// Progress is passed on only when a subscriber is attached; otherwise the callback is
        /// dropped.
        /// </summary>
        private void DownLoadVideo_OnDownloadProgress(string videoId, long receivedBytes, long totalBytes)
        {
            if (OnDownloadProgress != null)
            {
                OnDownloadProgress(videoId, receivedBytes, totalBytes);
            }
        }
    }
}
