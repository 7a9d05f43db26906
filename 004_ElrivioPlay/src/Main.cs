/*
 * Hosts one page at a time in panelContainer under two tab buttons. After load it shows the
 * signed-in user's name and opens the my-class page. It also starts the BlackListHook with the
 * user and syncs study records on a thread-pool task. ShowPage swaps the page, sizes the container
 * to it and recolours the tabs. Relist stops the hook, closes any player, clears the user and
 * shows LoginFrm modally again, then either reloads or closes this window.
 */
using Elrivio.Hook;
using Elrivio.Play.ElrivioControl.MyClass;
using Elrivio.Play.ElrivioControl.OfflineDownload;
using Elrivio.Service.API;
using log4net;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Elrivio.Play
{
    /// <summary>
    /// 主窗体：用户名、页面区域（我的课程、离线下载）
    /// </summary>
    public partial class Main : Elrivio.BaseFrm.BaseFrm
    {
        ILog logger = LogManager.GetLogger(typeof(Main));

        /// <summary>
        /// 黑名单检测
        /// </summary>
        private BlackListHook hook = new BlackListHook();

        public Main()
        {
            InitializeComponent();
            Gload.main = this;
        }

        /// <summary>
        /// 当前显示的页面
        /// </summary>
        public Control CurrentPage
        {
            // Only the first child counts, because ShowPage clears the container before adding, so
            // it holds at most one page. The result is null when the container is empty, as right
            // after Relist clears it.
            get { return panelContainer.Controls.Count > 0 ? panelContainer.Controls[0] : null; }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            LoadUser();
        }

        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Relist also stops the hook, and LoadUser starts it again after a new sign-in.
            hook.Stop();
        }

        /// <summary>
        /// 登录后：用户名、我的课程、黑名单检测、同步学习记录
        /// </summary>
        private void LoadUser()
        {
            try
            {
                // This needs Gload.UserInfo set; LoginFrm sets it before returning OK. A null user
                // throws here, is logged, and leaves the page area empty.
                lblUserName.Text = string.IsNullOrEmpty(Gload.UserInfo.NickName) ? Gload.UserInfo.UserName : Gload.UserInfo.NickName;
                ShowMyClass();
                hook.Start(Gload.UserInfo);
                // Runs off the UI thread, so SynStudyRecord must not touch controls. Nothing
                // awaits the task, so its errors are only logged inside it.
                Task.Run(() => SynStudyRecord());
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 同步学习记录
        /// </summary>
        private void SynStudyRecord()
        {
            try
            {
                IVideoPlayRecordApiService recordApiService = IocContainer.GetInstance().Resolve<IVideoPlayRecordApiService>();
                // These run in this order. An exception in one skips the rest, and the next
                // attempt is the next LoadUser.
                recordApiService.SynSytudytime();
                recordApiService.Delstudylog();
                recordApiService.GetNewestCourseStudyRecord();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 显示我的课程
        /// </summary>
        public void ShowMyClass()
        {
            try
            {
                MyClassControl myClass = new MyClassControl();
                myClass.Name = "MyClassControl";
                // The container height is taken from the control inside ShowPage. If loading the
                // list changes the page height, SetContainerHeight keeps the container in step.
                ShowPage(myClass);
                myClass.LoadClassList();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 在页面区域显示该页面
        /// </summary>
        public void ShowPage(UserControl control)
        {
            // Controls.Clear removes the old page without disposing it.
            panelContainer.Controls.Clear();
            control.Dock = DockStyle.Top;
            // The container is docked top inside the scrolling panelPage, so this height sets the
            // scroll range. For example, a 1500 px page in the 590 px panelPage gets a scroll bar.
            panelContainer.Height = control.Height;
            panelContainer.Controls.Add(control);
            // Resets to the top so a new page doesn't open at the previous page's scroll offset.
            panelPage.AutoScrollPosition = new System.Drawing.Point(0, 0);
            // 打开的页面所在的标签高亮
            bool offline = control is OfflineCourseControl || control is SecondaryControl;
            btnMyClass.ForeColor = offline ? Color.FromArgb(160, 160, 160) : Color.FromArgb(237, 89, 52);
            btnOfflineDownload.ForeColor = offline ? Color.FromArgb(237, 89, 52) : Color.FromArgb(160, 160, 160);
        }

        /// <summary>
        /// 页面区域的高度随页面变化
        /// </summary>
        public void SetContainerHeight(Control control, int height)
        {
            // The container height is fixed, so a page that grows must come through here, or its
            // lower part falls outside the scroll range.
            control.Height = height;
            panelContainer.Height = height;
        }

        /// <summary>
        /// 显示或隐藏主窗体（播放时隐藏）
        /// </summary>
        public void SetMainVisible(bool visible)
        {
            this.Visible = visible;
        }

        /// <summary>
        /// 退出帐号重新登录
        /// </summary>
        public void Relist()
        {
            try
            {
                hook.Stop();
                if (Gload.videoFrom != null)
                {
                    // Closes the open video window, if any, through the shared Gload reference.
                    Gload.videoFrom.CloseVideoFrom();
                }
                this.Hide();
                Gload.UserInfo = null;
                panelContainer.Controls.Clear();
                LoginFrm lf = new LoginFrm();
                lf.IsRelist = true;
                // IsRelist keeps LoginFrm from signing straight back in. On OK, LoginFrm has
                // already set Gload.UserInfo, which LoadUser reads. Any other result closes the
                // main window.
                if (lf.ShowDialog() == DialogResult.OK)
                {
                    LoadUser();
                    this.Show();
                }
                else
                {
                    // Closing fires Main_FormClosed, which calls hook.Stop once more.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void btnMyClass_Click(object sender, EventArgs e)
        {
            ShowMyClass();
        }

        private void btnOfflineDownload_Click(object sender, EventArgs e)
        {
            try
            {
                ElrivioControl.OfflineDownload.OfflineCourseControl offlineCourse = new ElrivioControl.OfflineDownload.OfflineCourseControl();
                offlineCourse.Name = "OfflineCourseControl";
                Gload.UserControlJumpHandle(offlineCourse);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
