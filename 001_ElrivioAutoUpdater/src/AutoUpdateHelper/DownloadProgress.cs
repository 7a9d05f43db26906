/*
 * A dialog that downloads the files chosen by AutoUpdater.Update on a background thread and shows
 * progress for each file. When every download succeeds, it records the new version in the config.
 * It then launches Elrivio.Play.exe and closes itself. The worker thread reaches the controls only
 * through BeginInvoke, which needs the window handle that exists once Load has fired.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Elrivio.Comm;
using log4net;

namespace Elrivio.AutoUpdater.AutoUpdateHelper
{
    /// <summary>
    /// 下载更新文件的窗口
    /// </summary>
    public partial class DownloadProgress : Elrivio.BaseFrm.BaseFrm
    {
        private static ILog logger = LogManager.GetLogger(typeof(DownloadProgress));
        private List<UpdateDownloadFileInfo> fileInfos;
        private string baseUrl;

        public DownloadProgress(List<UpdateDownloadFileInfo> fileInfos, string baseUrl)
        {
            InitializeComponent();
            this.fileInfos = fileInfos;
            this.baseUrl = baseUrl;
        }

        private void DownloadProgress_Load(object sender, EventArgs e)
        {
            Thread thread = new Thread(ProcDownload);
            thread.IsBackground = true;
            thread.Start();
        }

        private void ProcDownload()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            bool failed = false;
            // baseUrl为空表示没有更新的版本
            if (!string.IsNullOrEmpty(baseUrl))
            {
                // Progress is counted in announced bytes. Math.Max(1, …) prevents division by zero
                // when the list is empty or every size is 0. Example: files of 300 and 700 bytes
                // show 0% before the first and 30% before the second.
                long total = Math.Max(1, fileInfos.Sum(x => x.FileNameSize));
                long done = 0;
                using (WebClient client = new WebClient())
                {
                    foreach (var file in fileInfos)
                    {
                        ShowProgress("正在下载：" + file.FileName, (int)(done * 100 / total));
                        try
                        {
                            client.DownloadFile(baseUrl + Uri.EscapeDataString(file.FileName), Path.Combine(baseDir, file.FileName));
                        }
                        catch (Exception ex)
                        {
                            // 下载失败的文件大小不符，下次更新时重新下载
                            failed = true;
                            logger.Error(ex);
                        }
                        // done grows by the announced size even after a failure, so the bar keeps
                        // moving.
                        done += file.FileNameSize;
                    }
                }
                // Lastver is written only on full success. A partial update therefore still looks
                // older to the version check and is retried on the next start.
                if (!failed)
                {
                    try
                    {
                        // The edition is fetched again rather than passed in, so the stored
                        // version is whatever the server reports at this moment.
                        RemoteFile remote = new AutoUpdater().GetLatestEdition();
                        if (remote != null)
                        {
                            string configPath = Path.Combine(baseDir, Config.FileName);
                            Config config = Config.LoadConfig(configPath);
                            config.Lastver = remote.LastVer;
                            config.SaveConfig(configPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                }
            }
            ShowProgress(failed ? "部分文件更新失败，下次启动时重新更新" : "更新完成，正在启动程序……", 100);
            try
            {
                // The program is launched in every case, whether there was no update, a partial
                // failure or full success.
                ProcessStartInfo info = new ProcessStartInfo(Path.Combine(baseDir, "Elrivio.Play.exe"));
                info.WorkingDirectory = baseDir;
                info.UseShellExecute = false;
                Process.Start(info);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            // The one-second pause keeps the final message visible before the form closes on the
            // UI thread.
            Thread.Sleep(1000);
            this.BeginInvoke(new Action(() => this.Close()));
        }

        private void ShowProgress(string text, int value)
        {
            this.BeginInvoke(new Action(() =>
            {
                lblFileName.Text = text;
                progressBar.Value = value;
            }));
        }
    }
}
