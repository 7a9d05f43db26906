// Stand-in for the video vendor's offline download SDK (PolyvLocal.DownLoadVideo), which cannot be had
// here. Only the members the two ClassDownLoad classes call. It downloads for real over HTTP from
// <VideoDownloadUrl of the program's config file><videoId>/<bitRate> into
// <folder>/<videoId>_<bitRate>/<videoId>.mp4, resuming a paused download with a Range request.
// As on Windows, '\' in the folder is a separator.
using System;
using System.Configuration;
using System.IO;
using System.Net;

namespace PolyvLocal
{
    public class DownLoadVideo
    {
        public delegate void OnDownloadProgressHandler(string videoId, long receivedBytes, long totalBytes);
        public delegate void OnCurrentBitRateHandler(string videoId, int inputBitRate, int realBitRate);
        public delegate void OnDeleteInfoHandler(bool status, string videoId, int bitRate, string msg);

        public event OnDownloadProgressHandler OnDownloadProgress;
        public event OnCurrentBitRateHandler OnCurrentBitRate;
        public event OnDeleteInfoHandler OnDeleteInfo;

        /// <summary>set by pauseDownload; the running downloadVideo stops and returns 1</summary>
        public volatile bool abort;
        /// <summary>set when deleteVideo removes the video being downloaded</summary>
        public volatile bool isDelete;

        private string userId, secretkey, readToken;
        private volatile string downloading;

        public void initAccountInfo(string userId, string secretkey, string readToken)
        {
            this.userId = userId;
            this.secretkey = secretkey;
            this.readToken = readToken;
        }

        public void pauseDownload()
        {
            abort = true;
        }

        /// <summary>
        /// Blocks until done: 0 done, 1 paused (or deleted), -1 bad arguments, -4 video not found (404),
        /// -7 network failure, -10 other server error, -11 stream ended before the announced length.
        /// </summary>
        public int downloadVideo(string videoId, int bitRate, string folder)
        {
            abort = false;
            isDelete = false;
            if (!IsValid(videoId, bitRate, folder)) return -1;
            string dir = VideoFolder(videoId, bitRate, folder);
            string file = Path.Combine(dir, videoId + ".mp4");
            downloading = videoId + "_" + bitRate;
            try
            {
                Directory.CreateDirectory(dir);
                long received = File.Exists(file) ? new FileInfo(file).Length : 0;
                var request = (HttpWebRequest)WebRequest.Create(VideoDownloadUrl() + Uri.EscapeDataString(videoId) + "/" + bitRate);
                if (received > 0) request.AddRange(received);
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException ex)
                {
                    var error = ex.Response as HttpWebResponse;
                    if (error == null) return -7;
                    using (error)
                    {
                        if (error.StatusCode == HttpStatusCode.NotFound) return -4;
                        if (error.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable && received > 0) // already complete on disk
                        {
                            OnCurrentBitRate?.Invoke(videoId, bitRate, bitRate);
                            OnDownloadProgress?.Invoke(videoId, received, received);
                            return 0;
                        }
                        return -10;
                    }
                }
                using (response)
                {
                    if (response.StatusCode != HttpStatusCode.PartialContent) received = 0;
                    long total = response.ContentLength < 0 ? -1 : received + response.ContentLength;
                    OnCurrentBitRate?.Invoke(videoId, bitRate, bitRate);
                    using (Stream input = response.GetResponseStream())
                    using (var output = new FileStream(file, received > 0 ? FileMode.Append : FileMode.Create, FileAccess.Write))
                    {
                        byte[] buffer = new byte[65536];
                        long lastPercent = -1;
                        int read;
                        while (!abort && !isDelete && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            received += read;
                            long percent = total > 0 ? received * 100 / total : received;
                            if (percent != lastPercent)
                            {
                                lastPercent = percent;
                                OnDownloadProgress?.Invoke(videoId, received, total);
                            }
                        }
                    }
                    if (abort || isDelete) return 1;
                    return total >= 0 && received < total ? -11 : 0;
                }
            }
            catch (IOException)
            {
                return abort || isDelete ? 1 : -7;
            }
            catch (WebException)
            {
                return abort || isDelete ? 1 : -7;
            }
            finally
            {
                downloading = null;
            }
        }

        /// <summary>1 deleted, -1 bad video id, -2 video not found</summary>
        public int deleteVideo(string videoId, int bitRate, string folder)
        {
            if (!IsValid(videoId, bitRate, folder))
            {
                OnDeleteInfo?.Invoke(false, videoId, bitRate, "视频ID错误");
                return -1;
            }
            if (downloading == videoId + "_" + bitRate) isDelete = true;
            string dir = VideoFolder(videoId, bitRate, folder);
            if (!Directory.Exists(dir))
            {
                OnDeleteInfo?.Invoke(false, videoId, bitRate, "视频不存在");
                return -2;
            }
            Directory.Delete(dir, true);
            OnDeleteInfo?.Invoke(true, videoId, bitRate, "删除成功");
            return 1;
        }

        /// <summary>
        /// VideoDownloadUrl from the program's config file, read on each call (under Mono
        /// ConfigurationManager.AppSettings keeps the values of its first read; RefreshSection does nothing)
        /// </summary>
        private static string VideoDownloadUrl()
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings["VideoDownloadUrl"].Value;
        }

        private static bool IsValid(string videoId, int bitRate, string folder)
        {
            return !string.IsNullOrEmpty(videoId) && videoId.IndexOfAny(new[] { '/', '\\' }) < 0 && bitRate >= 0 && !string.IsNullOrEmpty(folder);
        }

        private static string VideoFolder(string videoId, int bitRate, string folder)
        {
            return Path.Combine(folder.Replace('\\', '/'), videoId + "_" + bitRate);
        }
    }
}
