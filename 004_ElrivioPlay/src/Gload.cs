/*
 * Keeps global state shared by the application's forms: the main form, the current player form,
 * the logged-in user and the download manager. Its methods forward page, height and re-login
 * requests to the main form and read the user's definition setting. Video account values are read
 * from appSettings on each access. DownLoadManage is null until Start runs, and the forwarding
 * methods dereference main, so it must be set before they are called.
 */
using Elrivio.Entity;
using Elrivio.Play.Frm;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Configuration;
using System.Windows.Forms;

namespace Elrivio.Play
{
    /// <summary>
    /// 全局：主窗体、播放窗体、登录用户、视频账号，以及各控件之间的消息转发
    /// </summary>
    public static partial class Gload
    {
        static ILog logger = LogManager.GetLogger(typeof(Gload));

        /// <summary>
        /// 主窗体
        /// </summary>
        public static Main main;

        /// <summary>
        /// 正在打开的播放窗体，没有时为null
        /// </summary>
        public static VideoFrom videoFrom;

        /// <summary>
        /// 登录用户
        /// </summary>
        public static User UserInfo;

        /// <summary>
        /// 登录用户名（用户数据目录名）
        /// </summary>
        public static string LoginUserName;

        /// <summary>
        /// 下载管理
        /// </summary>
        public static DownLoadManager DownLoadManage;

        /// <summary>
        /// 视频账号
        /// </summary>
        public static string VideoUserId { get { return ConfigurationManager.AppSettings["VideoUserId"]; } }
        /// <summary>
        /// Like VideoUserId, read from appSettings on every access; a missing key yields null.
        /// </summary>
        public static string VideoSecretkey { get { return ConfigurationManager.AppSettings["VideoSecretkey"]; } }
        public static string VideoReadToken { get { return ConfigurationManager.AppSettings["VideoReadToken"]; } }

        /// <summary>
        /// 播放菜单中选择课节（课节，章节顺序，课节顺序），由播放窗体处理
        /// </summary>
        public static Action<ClassDetail, string, string> VideoPlayEventHandle;

        /// <summary>
        /// 启动
        /// </summary>
        public static void Start()
        {
            // Creates the download manager used through DownLoadManage; code reading it earlier
            // sees null.
            DownLoadManage = new DownLoadManager();
        }

        /// <summary>
        /// 主窗体显示该页面
        /// </summary>
        public static void UserControlJumpHandle(UserControl control)
        {
            // Forwards to the main form, which must already be set.
            main.ShowPage(control);
        }

        /// <summary>
        /// 页面高度变化，主窗体的页面区域随之变化
        /// </summary>
        public static void ContainerEventHandle(Control control, int height)
        {
            main.SetContainerHeight(control, height);
        }

        /// <summary>
        /// 退出帐号重新登录
        /// </summary>
        public static void RelistEventHandle()
        {
            main.Relist();
        }

        /// <summary>
        /// 用户设置的清晰度：标清 1，高清 2，超清 3，没有设置时为1
        /// </summary>
        public static int GetVideoDefinition()
        {
            try
            {
                // UserInfo must be set; if it is null the access throws, the error is logged and
                // the default 1 is returned.
                SetUpItem setUp = IocContainer.GetInstance().Resolve<ISetUpItemService>().GetByUserId(UserInfo.UserId);
                if (setUp != null)
                {
                    // Only the two listed literals map to 2 and 3; any other Definition, or a
                    // missing setting row, falls through to 1.
                    switch (setUp.Definition)
                    {
                        case "高清":
                            return 2;
                        case "超清":
                            return 3;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return 1;
        }
    }
}
