/*
 * Periodically checks running processes against a locally stored blacklist and saves a violation
 * record for each blacklisted process found, at most once per process between Start calls. Start
 * resets state and starts a System.Threading.Timer that calls Run at once and then every Interval
 * ms on thread-pool threads. The first Run after Start asks the violation API service to fetch the
 * blacklist and, when the network is available, uploads the stored violations that
 * GetViolationUser returns; every Run then calls Check. Stop disposes the timer.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Elrivio.Hook
{
    /// <summary>
    /// 黑名单软件检测：登录期间同步黑名单，检查正在运行的进程，记录（联网时上传）违规
    /// </summary>
    public class BlackListHook
    {
        static ILog logger = LogManager.GetLogger(typeof(BlackListHook));

        /// <summary>
        /// 检测间隔（毫秒）
        /// </summary>
        public const int Interval = 30000;

        /// <summary>
        /// Null while stopped.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Supplies the UserId written into each violation; an empty id is used when it is null.
        /// </summary>
        private User user;
        /// <summary>
        /// 本次登录已记录过的进程，同一进程只记录一次
        /// </summary>
        private readonly HashSet<string> recorded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 开始检测（登录后）
        /// </summary>
        public void Start(User userInfo)
        {
            // Stopping first keeps a second Start from leaving an earlier timer running.
            Stop();
            user = userInfo;
            // Reset so the blacklist sync runs again and processes found in an earlier session are
            // recorded anew.
            recorded.Clear();
            first = true;
            // dueTime 0 and period Interval: the first check runs now, then every 30 s.
            timer = new Timer(state => Run(), null, 0, Interval);
        }

        /// <summary>
        /// 停止检测（退出登录）
        /// </summary>
        public void Stop()
        {
            if (timer != null)
            {
                // Dispose stops further callbacks; a callback already running may still finish.
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// True until the first Run after Start has begun its one-time sync.
        /// </summary>
        private bool first = true;

        private void Run()
        {
            try
            {
                if (first)
                {
                    // Cleared before the sync, so a failed sync is not retried on later ticks; the
                    // exception also skips Check for that tick.
                    first = false;
                    // 同步黑名单，上传之前离线时记下的违规
                    IocContainer.GetInstance().Resolve<IViolationApiService>().GetBlackList();
                    if (CommFunction.IsNetworkAvailable(""))
                    {
                        List<ViolationUser> notUpload = IocContainer.GetInstance().Resolve<IViolationService>().GetViolationUser(1);
                        if (notUpload != null && notUpload.Count > 0)
                        {
                            IocContainer.GetInstance().Resolve<IViolationApiService>().UploadViolationUser(notUpload);
                        }
                    }
                }
                Check();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 检查正在运行的进程，记录黑名单中的进程
        /// </summary>
        /// <returns>本次记录的违规</returns>
        public List<ViolationUser> Check()
        {
            // The list is returned even when an error stops the check part-way.
            List<ViolationUser> list = new List<ViolationUser>();
            try
            {
                IViolationService violationService = IocContainer.GetInstance().Resolve<IViolationService>();
                List<BlackList> blackList = violationService.GetBlackList();
                // With no blacklist entries nothing is checked or saved.
                if (blackList == null || blackList.Count == 0)
                {
                    return list;
                }
                // A process whose name cannot be read is replaced by an empty string instead of
                // aborting the whole check.
                List<string> processNames = Process.GetProcesses().Select(p =>
                {
                    try { return p.ProcessName; }
                    catch (Exception) { return string.Empty; }
                }).ToList();
                foreach (BlackList black in blackList)
                {
                    // recorded holds blacklist names as written, compared without case.
                    if (string.IsNullOrEmpty(black.ProcessName) || recorded.Contains(black.ProcessName))
                    {
                        continue;
                    }
                    // Process names carry no extension, so a trailing ".exe" is removed before
                    // comparing, e.g. "Foo.EXE" becomes "Foo".
                    string name = black.ProcessName.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? black.ProcessName.Substring(0, black.ProcessName.Length - 4) : black.ProcessName;
                    if (processNames.Any(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase)))
                    {
                        // Added before saving, so a process stays recorded for this session even
                        // if the save below fails.
                        recorded.Add(black.ProcessName);
                        list.Add(new ViolationUser { BlackId = black.ID, ProcessName = black.ProcessName, UserId = user == null ? "" : user.UserId, IsUpload = 0 });
                    }
                }
                if (list.Count > 0)
                {
                    // All violations found in this pass are saved in a single call.
                    violationService.SaveViolationUser(list);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return list;
        }
    }
}
