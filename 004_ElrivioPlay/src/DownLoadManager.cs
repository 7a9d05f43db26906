/*
 * Runs video downloads one at a time on a single worker thread. Callers add items to a shared
 * queue. Run hands each item in turn to ClassDownLoad, whose callbacks report progress, completion
 * or errors to listeners and record the state in the user's VideoDownload XML. The queue object is
 * also the lock for current and worker, and xmlLock guards XML reads and writes. Pausing removes a
 * video from the queue and, when it is current, asks ClassDownLoad to pause; deleting removes it
 * from the queue and passes the delete on to ClassDownLoad.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.VideoDownLoad;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Elrivio.Play
{
    /// <summary>
    /// 下载管理：一次只下载一个视频（Elrivio.VideoDownLoad.ClassDownLoad），其余的排队等待。
    /// pauseType 的含义（由调用处推得）：
    ///   AddDownLoadVideo：true 为单个课时的“开始”按钮，放到队列最前，当前视频下完后先下它；
    ///                     false 为“全部开始”或新加的下载，排到队列最后。
    ///   PauseDownload：  false 为单个课时的“暂停”，暂停的若是正在下载的视频，接着下载队列里的下一个；
    ///                     true 为“全部暂停”，停下正在下载的视频并清空队列，不再接着下载。
    /// </summary>
    public class DownLoadManager
    {
        private ILog logger = LogManager.GetLogger(typeof(DownLoadManager));

        /// <summary>
        /// 下载进度（视频ID，已接收字节，总字节）
        /// </summary>
        public event Action<string, long, long> OnDownloadProgress;

        /// <summary>
        /// 下载完成（视频ID，总字节，标记，是否成功）
        /// </summary>
        public event Action<string, long, string, bool> OnDownloadCompleted;

        /// <summary>
        /// 下载出错（视频ID，返回码，信息）
        /// </summary>
        public event Action<string, int, string> OnErrorInfo;

        /// <summary>
        /// 为 true 时把下载进度写入用户的 VideoDownload XML；界面修改 XML 期间设为 false
        /// </summary>
        public bool CanWriteXml { get; set; }

        private Elrivio.VideoDownLoad.ClassDownLoad classDownLoad;
        private List<DownLoadFile> queue = new List<DownLoadFile>();
        /// <summary>
        /// The item Run passed to StartDownLoad. It is cleared by EndCurrent when a completion or
        /// error callback arrives, or by Run once StartDownLoad returns.
        /// </summary>
        private DownLoadFile current;
        /// <summary>
        /// Set when a pause is requested for current; Run resets it for each new item.
        /// </summary>
        private bool pauseCurrent;
        /// <summary>
        /// The last total reported by the progress callback, written as the final size on
        /// completion. It stays 0 if no progress arrived.
        /// </summary>
        private long currentTotalBytes;
        private Thread worker;
        private object xmlLock = new object();

        public DownLoadManager()
        {
            CanWriteXml = true;
            // One downloader per manager, built from the global video account values. Only the
            // progress, completion and error events affect state; the others just log.
            classDownLoad = Elrivio.VideoDownLoad.ClassDownLoad.CreateInstance(Gload.VideoUserId, Gload.VideoSecretkey, Gload.VideoReadToken);
            classDownLoad.OnDownloadProgress += ClassDownLoad_OnDownloadProgress;
            classDownLoad.OnDownloadCompleted += ClassDownLoad_OnDownloadCompleted;
            classDownLoad.OnErrorInfo += ClassDownLoad_OnErrorInfo;
            classDownLoad.OnPauseDownloadEvent += (videoId) => logger.Info("暂停下载" + videoId);
            classDownLoad.OnDeleteEventInfo += (status, videoId, bitRate, msg) => logger.Info("删除视频" + videoId + "_" + bitRate + " " + msg);
            classDownLoad.OnCurrentBitRate += (videoId, inputBitRate, realBitRate) => { };
        }

        /// <summary>
        /// 添加下载视频
        /// </summary>
        public void AddDownLoadVideo(ClassDetail classDetail, int bitRate, bool pauseType, string videoFilePath)
        {
            try
            {
                lock (queue)
                {
                    // A video that is queued, or current and not paused, is not added twice. A
                    // paused current video can be queued again.
                    if (IsDownLoad(classDetail.outerVideoId))
                    {
                        return;
                    }
                    DownLoadFile file = new DownLoadFile()
                    {
                        VideoID = classDetail.outerVideoId,
                        BitRate = bitRate,
                        VideoFilePath = videoFilePath,
                        ClassDetailId = classDetail.dCourseId,
                        ClassDetailName = classDetail.name
                    };
                    if (pauseType)
                    {
                        queue.Insert(0, file);
                    }
                    else
                    {
                        queue.Add(file);
                    }
                    // Run sets worker back to null under this same lock when the queue empties. A
                    // video added at that point is either taken by the running loop or starts a
                    // new thread.
                    if (worker == null)
                    {
                        worker = new Thread(Run) { IsBackground = true, Name = "DownLoadManager" };
                        worker.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 逐个下载队列中的视频
        /// </summary>
        private void Run()
        {
            while (true)
            {
                DownLoadFile file;
                lock (queue)
                {
                    if (queue.Count == 0)
                    {
                        current = null;
                        worker = null;
                        return;
                    }
                    // Items are taken from the front, so Insert(0) puts a video next. Resetting
                    // pauseCurrent and currentTotalBytes stops a pause meant for the previous item
                    // from carrying over.
                    file = queue[0];
                    queue.RemoveAt(0);
                    current = file;
                    pauseCurrent = false;
                    currentTotalBytes = 0;
                }
                try
                {
                    // The loop moves on only when StartDownLoad returns. An exception is logged
                    // and the next item is started.
                    classDownLoad.StartDownLoad(file.VideoID, file.BitRate, file.VideoFilePath);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
                lock (queue)
                {
                    // Makes sure current is null even if no completion or error callback cleared
                    // it.
                    current = null;
                }
            }
        }

        /// <summary>
        /// 暂停下载（pauseType 见类的说明）
        /// </summary>
        public void PauseDownload(string outerVideoId, bool pauseType)
        {
            try
            {
                lock (queue)
                {
                    // With pauseType true the whole queue is emptied as well, so Run stops after
                    // the current item ends.
                    queue.RemoveAll(x => x.VideoID == outerVideoId);
                    if (pauseType)
                    {
                        queue.Clear();
                    }
                    // pauseCurrent is set before the pause call. IsDownLoad then reports the video
                    // as not downloading straight away, and the progress callback can repeat the
                    // pause.
                    if (current != null && (current.VideoID == outerVideoId || pauseType))
                    {
                        pauseCurrent = true;
                        classDownLoad.PauseDownload();
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 视频是否正在下载或在等待下载
        /// </summary>
        public bool IsDownLoad(string outerVideoId)
        {
            lock (queue)
            {
                // 已要求暂停的视频不再算作下载中（下载线程稍后才停下）
                return (current != null && current.VideoID == outerVideoId && !pauseCurrent) || queue.Any(x => x.VideoID == outerVideoId);
            }
        }

        /// <summary>
        /// 删除视频（正在下载的先停下）
        /// </summary>
        public bool DeleteVideo(string outerVideoId, int bitRate, string videoFilePath)
        {
            try
            {
                lock (queue)
                {
                    queue.RemoveAll(x => x.VideoID == outerVideoId);
                }
                // Returns true only when ClassDownLoad returns 1. The queue entry is already gone
                // even if the delete fails or throws.
                return classDownLoad.DeleteVideo(outerVideoId, bitRate, videoFilePath) == 1;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 视频是否已完整下载；找到时给出码率和视频目录
        /// </summary>
        public bool IsVideoExistence(string outerVideoId, string videoFilePath, ref int bitRate, ref string directoryName)
        {
            try
            {
                // A busy video is never reported as present, so a file still being written is not
                // taken as finished.
                if (string.IsNullOrEmpty(outerVideoId) || string.IsNullOrEmpty(videoFilePath) || IsDownLoad(outerVideoId))
                {
                    return false;
                }
                // The largest size recorded in the XML, or 0 when none is recorded. Example: a
                // record of 5,000,000 bytes rejects a 3,000,000-byte file as partial.
                long videoSize = GetXmlVideoSize(outerVideoId);
                // The requested rate is tried first, then 1, 2 and 3 without repeats; for example,
                // bitRate 2 checks 2, 1, 3. Each candidate path is <path>/<id>_<rate>/<id>.mp4.
                foreach (int rate in new int[] { bitRate, 1, 2, 3 }.Distinct())
                {
                    string directory = Path.Combine(videoFilePath.Replace('\\', '/'), outerVideoId + "_" + rate);
                    FileInfo file = new FileInfo(Path.Combine(directory, outerVideoId + ".mp4"));
                    // 记录过大小的，文件要够大小才算下载完成（暂停的只下了一部分）
                    if (file.Exists && file.Length > 0 && file.Length >= videoSize)
                    {
                        // The ref arguments change only on success; on false they keep the
                        // caller's values.
                        bitRate = rate;
                        directoryName = directory;
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 目录下所有文件的大小（字节）
        /// </summary>
        public long GetDirectoryLength(string directoryName)
        {
            try
            {
                if (string.IsNullOrEmpty(directoryName) || !Directory.Exists(directoryName))
                {
                    return 0;
                }
                // Sums the files in all subdirectories. Any IO error during the scan is logged and
                // gives 0.
                return new DirectoryInfo(directoryName).GetFiles("*", SearchOption.AllDirectories).Sum(x => x.Length);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// XML 中记录的该视频的大小，没有记录时为 0
        /// </summary>
        private long GetXmlVideoSize(string outerVideoId)
        {
            long size = 0;
            lock (xmlLock)
            {
                var xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                // Several Item nodes may match. The largest numeric videoSize wins, and missing or
                // non-numeric values are skipped.
                List<Dictionary<string, string>> nodes = xmlHelper.GetNodes("/VideoDownload/Item[outerVideoId='" + outerVideoId + "']");
                if (nodes != null)
                {
                    foreach (var node in nodes)
                    {
                        long itemSize;
                        if (node.ContainsKey("videoSize") && long.TryParse(node["videoSize"], out itemSize) && itemSize > size)
                        {
                            size = itemSize;
                        }
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// 把下载状态写入 XML
        /// </summary>
        private void UpdateXml(string videoId, Dictionary<string, string> values)
        {
            try
            {
                // With no logged-in user name there is no XML to write, so the state goes
                // unrecorded.
                if (string.IsNullOrEmpty(Gload.LoginUserName))
                {
                    return;
                }
                // 界面修改 XML 期间不写，等改完再写，下载状态不丢
                while (!CanWriteXml)
                {
                    // Blocks the calling callback for as long as CanWriteXml stays false, so
                    // progress events wait until it is set back.
                    Thread.Sleep(50);
                }
                lock (xmlLock)
                {
                    var xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                    // Only Item nodes with this outerVideoId are targeted.
                    xmlHelper.UpdateNode("/VideoDownload/Item[outerVideoId='" + videoId + "']", new Hashtable(), values);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void ClassDownLoad_OnDownloadProgress(string videoId, long receiveBytes, long totalBytes)
        {
            try
            {
                // current is read once without the lock. Callbacks for another video, or after
                // current is cleared, are dropped.
                DownLoadFile file = current;
                if (file == null || file.VideoID != videoId)
                {
                    return;
                }
                // 暂停请求可能在下载开始前到达（下载开始时会复位暂停标记），在这里再暂停一次
                if (pauseCurrent)
                {
                    classDownLoad.PauseDownload();
                    return;
                }
                // Each event writes IsState "0" with both byte counts. Example: 2,000,000 of
                // 8,000,000 bytes writes those two numbers, and listeners get the same pair.
                currentTotalBytes = totalBytes;
                UpdateXml(videoId, new Dictionary<string, string>() { { "videoSize", totalBytes.ToString() }, { "receiveBytes", receiveBytes.ToString() }, { "IsState", "0" } });
                if (OnDownloadProgress != null)
                {
                    OnDownloadProgress(videoId, receiveBytes, totalBytes);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 是正在下载的视频时结束它（不再是当前视频），返回 true
        /// </summary>
        private bool EndCurrent(string videoId)
        {
            // The test and the clear happen under one lock, so only the first completion or error
            // callback for the current video is handled and the other is ignored.
            lock (queue)
            {
                if (current == null || current.VideoID != videoId)
                {
                    return false;
                }
                current = null;
                return true;
            }
        }

        private void ClassDownLoad_OnDownloadCompleted(string videoId, string flags, bool status)
        {
            try
            {
                if (!EndCurrent(videoId))
                {
                    return;
                }
                // receiveBytes is set equal to the total, and IsVideoExistence later checks file
                // length against this videoSize. If no progress was seen, both are written as 0.
                UpdateXml(videoId, new Dictionary<string, string>() { { "videoSize", currentTotalBytes.ToString() }, { "receiveBytes", currentTotalBytes.ToString() }, { "IsState", "1" }, { "CompletionTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } });
                if (OnDownloadCompleted != null)
                {
                    OnDownloadCompleted(videoId, currentTotalBytes, flags, status);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void ClassDownLoad_OnErrorInfo(string videoId, int retcode, string msg)
        {
            try
            {
                // Errors are forwarded only while the video is current; after completion or once
                // Run has moved on, they are dropped.
                if (!EndCurrent(videoId))
                {
                    return;
                }
                if (OnErrorInfo != null)
                {
                    OnErrorInfo(videoId, retcode, msg);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
