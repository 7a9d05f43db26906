/*
 * Starts the desktop client. It configures log4net from a file next to the executable and routes
 * unhandled exceptions from the UI thread and the AppDomain to one logger. It then compares the
 * local version with the remote one: if the remote version is newer, it launches the updater
 * executable and exits. Otherwise it starts the download service, shows the login dialog and runs
 * the main window only after a successful login. Any exception during startup is logged instead of
 * being shown.
 */
using System;
using log4net;
using log4net.Config;
using System.Windows.Forms;
using System.Threading;
using Elrivio.Base;
using System.IO;
using Elrivio.Entity;
using Elrivio.Hook;

namespace Elrivio.Play
{
    static class Program
    {
        /// <summary>
        /// A single logger shared by Main and both exception handlers, so every failure path writes
        /// to the same log4net sink.
        /// </summary>
        static ILog logger = LogManager.GetLogger(typeof(Program));
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                //读取日志配置文件
                FileInfo f = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "log4net.config");
                // ConfigureAndWatch also monitors the file, so edits to the logging settings apply
                // while the program runs.
                XmlConfigurator.ConfigureAndWatch(f);

                // CatchException sends UI-thread exceptions to Application.ThreadException instead
                // of the default error dialog; this must be set before any form is created.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                // Covers exceptions raised off the UI thread, which the ThreadException handler
                // never receives; here they are only logged.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // 有新版本时启动更新程序，本程序退出
                if (AutoUpdater())
                {
                    // The updater gets this process's name as its only argument.
                    System.Diagnostics.Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Elrivio.AutoUpdater.exe"), System.Diagnostics.Process.GetCurrentProcess().ProcessName);
                    return;
                }
                #region 启动下载服务
                Gload.Start();
                #endregion
                LoginFrm lf = new LoginFrm();
                // The main window runs only when the login dialog returns OK; any other result
                // lets Main return and the application end.
                if (lf.ShowDialog() == DialogResult.OK)
                {
                    Application.Run(new Main());
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            logger.Error(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            logger.Error(e.ExceptionObject);
        }

        /// <summary>
        /// 自动更新
        /// </summary>
        /// <returns></returns>
        private static bool AutoUpdater()
        {
            // Returns true only when a remote edition is found and its version is strictly greater
            // than the config's Lastver, e.g. local 1.2.0 and remote 1.10.0 gives true, since
            // Version compares numerically per part; a null remote returns false so startup
            // continues.
            Elrivio.AutoUpdater.AutoUpdateHelper.Config config = Elrivio.AutoUpdater.AutoUpdateHelper.Config.LoadConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Elrivio.AutoUpdater.AutoUpdateHelper.Config.FileName));
            Elrivio.AutoUpdater.AutoUpdateHelper.IAutoUpdater autoUpdate = new Elrivio.AutoUpdater.AutoUpdateHelper.AutoUpdater();
            Elrivio.AutoUpdater.AutoUpdateHelper.RemoteFile remote = autoUpdate.GetLatestEdition();
            if (remote != null)
            {
                Version local = new Version(config.Lastver);
                Version latest = new Version(remote.LastVer);
                if (latest > local)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
    }
}
