/*
 * Ends the process named by the first argument, gets the update file list and base URL, then runs
 * the download window with them.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Elrivio.AutoUpdater.AutoUpdateHelper;

namespace Elrivio.AutoUpdater
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] proName)
        {
            var configFile = new System.IO.FileInfo(AppDomain.CurrentDomain.BaseDirectory + "log4net.config");
            // ConfigureAndWatch reloads the logging settings whenever log4net.config beside the
            // executable changes.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(configFile);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (proName.Length > 0)
            {
                Process[] processes = Process.GetProcessesByName(proName[0]);
                // Only the first matching process is killed, and nothing is stopped when there is
                // no argument or no match.
                if (processes.Length > 0)
                    processes[0].Kill();
            }
            IAutoUpdater updater = new AutoUpdateHelper.AutoUpdater();
            string baseUrl = string.Empty;
            // baseUrl is passed by ref so Update can set it before the window receives it.
            var fileInfos = updater.Update(ref baseUrl);
            
            
            Application.Run(new DownloadProgress(fileInfos, baseUrl));
        }
    }
}
