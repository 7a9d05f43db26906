/*
 * Shows one class's downloaded lessons as a stack of ChapterControl items under a header with
 * start-all, pause-all, delete-all, download-more and back buttons. On Load it subscribes to
 * Gload.OnDownloadCompletedEvent, shows the class name and calls PageLod, which passes LoadChapter
 * to Gload.ShowProcessing; LoadChapter groups the ListChapter rows by ChapterIndex into chapter
 * controls. The heights of panelSecondary and panelContainer are kept in step by hand: chapter
 * expand, collapse and removal change both by the same amount, and each such change is reported
 * through Gload.ContainerEventHandle as panelSecondary.Height + 30. The download XML is edited or
 * reread only while Gload.DownLoadManage.CanWriteXml is false. Leaving through btnGoBack_Click
 * clears chapter events, unsubscribes, and hands a new OfflineCourseControl to
 * Gload.UserControlJumpHandle.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Play.Frm;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Elrivio.Base;

namespace Elrivio.Play.ElrivioControl.OfflineDownload
{
    /// <summary>
    /// ListChapter must be set before Load, because LoadChapter reads its Count and rows.
    /// MyClassName fills the header label, and MyClassId selects the XML items that are reloaded
    /// after a new download.
    /// </summary>
    public class SecondaryControl : BaseUserControl
    {
        /// <summary>
        /// Stays null until btnDownloadMore_Click fetches it from IClassDetailService.
        /// ShowVideoDownload then passes it to the download dialog.
        /// </summary>
        private ClassDetailList ClassDetail = null;
        private System.Windows.Forms.Panel panel16;
        /// <summary>
        /// Holds panelHead above panelContainer. LoadChapter and the chapter callbacks grow and
        /// shrink its height, and that height is what gets reported to Gload.ContainerEventHandle.
        /// </summary>
        private System.Windows.Forms.Panel panelSecondary;
        /// <summary>
        /// Its children are treated as ChapterControl instances. Start, pause and ClerEvent skip
        /// any child that fails the cast.
        /// </summary>
        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.Panel panelHead;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Button btnSuspend;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Label lblMyClassName;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel PanelGoBack;
        private System.Windows.Forms.Panel PanelDownloadMore;
        private System.Windows.Forms.Button btnDownloadMore;
        private System.Windows.Forms.Button btnGoBack;

        //章节课时
        public List<Dictionary<string, string>> ListChapter { get; set; }
        //班级ID
        public string MyClassId { get; set; }
        //班级名称
        public string MyClassName { get; set; }
        public bool IsChecked { get; set; }
        //截止时间
        public string EndTime { get; set; }
        //老师ID
        public string TeacherId { get; set; }
        //年份
        public string YearTh { get; set; }
        /// <summary>
        /// Every handler in this control catches its exceptions and logs them here instead of
        /// letting them reach the form.
        /// </summary>
        private ILog logger = LogManager.GetLogger(typeof(SecondaryControl));
        // One tooltip serves every header button, so hovering creates no new window.
        private ToolTip tip = new ToolTip();
        private System.ComponentModel.IContainer components = null;

        public SecondaryControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 鼠标悬停在按钮上样式
        /// </summary>
        private void btnSecondary_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // A sender that is not a Button becomes null, and the resulting exception is
                // caught and logged. A Button with any other Name matches no case and keeps its
                // image.
                System.Windows.Forms.Button selectedItem = sender as System.Windows.Forms.Button;
                switch (selectedItem.Name)
                {
                    case "btnStart":
                        this.btnStart.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_play_min_hover;
                        break;
                    case "btnSuspend":
                        this.btnSuspend.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_pause_min_hover;
                        break;
                    case "btnDel":
                        this.btnDel.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_del_min_hover;
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 鼠标离开按钮上样式
        /// </summary>
        private void btnSecondary_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Undoes btnSecondary_MouseHover by restoring each button's normal image, which is
                // the same image the designer assigns.
                System.Windows.Forms.Button selectedItem = sender as System.Windows.Forms.Button;
                switch (selectedItem.Name)
                {
                    case "btnStart":
                        this.btnStart.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_play_min;
                        break;
                    case "btnSuspend":
                        this.btnSuspend.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_pause_min;
                        break;
                    case "btnDel":
                        this.btnDel.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_del_min;
                        break;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 下载完成事件
        /// </summary>
        private void Gload_OnDownloadCompletedEvent(Int32 height)
        {
            try
            {
                // Only panelContainer shrinks here. panelSecondary keeps its height and nothing is
                // reported to Gload.ContainerEventHandle.
                this.Invode(new Action(() =>
                          {
                              panelContainer.Height -= height;
                          }));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 开始下载
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            try
            {
                // Focus moves to the label, so the clicked button does not keep focus.
                this.lblMyClassName.Focus();
                // LoadChapter adds chapter 0 last, so walking backwards from Count-1 reaches
                // chapter 0 first. With three chapters, Controls holds the chapters indexed 2, 1
                // and 0, and the loop visits 0, 1 and then 2.
                for (int i = panelContainer.Controls.Count - 1; i >= 0; i--)
                {
                    ChapterControl item = panelContainer.Controls[i] as ChapterControl;
                    if (item != null)
                    {
                        List<JointControl> lstJoint = item.GetJoint();
                        for (int j = 0; j < lstJoint.Count; j++)
                        {
                            // Skips joints that are already downloading or already finished, so
                            // only idle joints are started.
                            if (!lstJoint[j].IsDownLoad && !lstJoint[j].IsDownLoadfulfil)
                                lstJoint[j].StartDownLoadVideo(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 全部暂停下载
        /// </summary>
        private void btnSuspend_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblMyClassName.Focus();
                var xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                for (Int32 i = panelContainer.Controls.Count - 1; i >= 0; i--)
                {
                    ChapterControl item = panelContainer.Controls[i] as ChapterControl;
                    if (item != null)
                    {
                        List<JointControl> lstJoint = item.GetJoint();
                        for (Int32 j = lstJoint.Count - 1; j >= 0; j--)
                        {                       
                            // Every joint is told to pause, whatever its current state. Joints are
                            // visited in reverse order, as are the chapters.
                            lstJoint[j].PauseDownload(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 鼠标进入，页面提示
        /// </summary>
        private void btn_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Button selectedItem = sender as System.Windows.Forms.Button;
                tip.ShowAlways = true;
                // The tooltip text is "全部" followed by the button's Tag. A button whose Tag is
                // null throws here, and the error is logged.
                tip.SetToolTip(selectedItem, "全部" + selectedItem.Tag.ToString());               
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 删除课程课时,并关闭下载任务
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblMyClassName.Focus();
                MessageBoxFrom frm = new MessageBoxFrom();
                frm.FatherFrom = Gload.main;
                frm.Msg = "你确定要全部删除";
                // Deletion goes ahead only when the confirmation dialog returns OK. Any other
                // result leaves the downloads untouched.
                if (frm.ShowDialog(Gload.main) == DialogResult.OK)
                {
                    Color loadingMaskBackColor = Color.FromArgb(34, 34, 34);
                    // The mask colour matches the control's own background of 34, 34, 34. The work
                    // itself runs DeleteDownloadXml through Invode.
                    Gload.ShowProcessing("正在处理中，请稍候...", new ParameterizedThreadStart((object obj) =>
                    {
                        this.Invode(new Action(() =>
                        {
                            DeleteDownloadXml();
                        }));
                    }), loadingMaskBackColor, null, Gload.main);

                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 加载要删除课时的配置文件
        /// </summary>
        private void DeleteDownloadXml()
        {
            try
            {
                // CanWriteXml is false while the download XML is being changed and set back to
                // true only after the loop.
                Gload.DownLoadManage.CanWriteXml = false;
                var xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                for (Int32 i = 0; i < panelContainer.Controls.Count; i++)
                {
                    ChapterControl item = panelContainer.Controls[i] as ChapterControl;
                    List<JointControl> lstJoint = item.GetJoint();
                    for (Int32 j = 0; j < lstJoint.Count; j++)
                    {
                        // The XML node is removed by the joint's ID before DownLoadJoint is
                        // cleared, because clearing the dictionary first would lose that ID. For
                        // example, an ID of 17 builds the path /VideoDownload/Item[@ID='17'].
                        xmlHelper.DeleteNodes("/VideoDownload/Item[@ID='" + lstJoint[j].DownLoadJoint["ID"] + "']");
                        lstJoint[j].DeleteDownLoadVideo();
                        lstJoint[j].DownLoadJoint.Clear();
                    }
                }
                // Once every joint is removed, the control leaves for the course list instead of
                // redrawing its empty chapters.
                btnGoBack_Click(null, null);
                Gload.DownLoadManage.CanWriteXml = true;
            }
            catch (Exception ex)
            {
                // CanWriteXml is restored on the error path as well, so a failed delete does not
                // leave it false.
                Gload.DownLoadManage.CanWriteXml = true;
                logger.Error(ex);
            }
        }


        /// <summary>
        /// 加载课程课时
        /// </summary>
        private void SecondaryControl_Load(object sender, EventArgs e)
        {
            try
            {
                // Subscribed once in Load; going back to the course list discards this page and
                // releases it.
                Gload.OnDownloadCompletedEvent += Gload_OnDownloadCompletedEvent;
                // btnGoBack is sized from btnDownloadMore's image, not its own, so the two header
                // buttons end up the same size.
                btnDownloadMore.Size = btnDownloadMore.BackgroundImage.Size;
                btnGoBack.Size = btnDownloadMore.BackgroundImage.Size;
                lblMyClassName.Text = MyClassName;
                // Runs after the handlers and label are set, so LoadChapter sees the ListChapter
                // value the caller assigned.
                PageLod();//页面

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 页面
        /// </summary>
        private void PageLod()
        {
            Color loadingMaskBackColor = Color.FromArgb(34, 34, 34);
            // The same ShowProcessing and Invode pattern as the delete path, here wrapping
            // LoadChapter. ShowVideoDownload also calls this to redraw after new lessons are
            // added.
            Gload.ShowProcessing("正在处理中，请稍候...", new ParameterizedThreadStart((object obj) =>
            {
                this.Invode(new Action(() =>
                {
                    LoadChapter();
                }));
            }), loadingMaskBackColor, null, Gload.main);
        }

        /// <summary>
        /// 加载章节
        /// </summary>
        private void LoadChapter()
        {
            try
            {
                // Rebuilds the chapter list from ListChapter. It runs on every load and again
                // after more lessons are downloaded, so every height change must be undone before
                // it is applied again. The old chapter controls are disposed, not only removed.
                panelContainer.Controls.Cast<Control>().ToList().ForEach(x => x.Dispose());
                panelContainer.Controls.Clear();
                // Subtracting the old container height returns panelSecondary to the header
                // height. With the designer sizes of 59 and 4, the first load gives 59 - 4 = 55,
                // which is panelHead's height.
                panelSecondary.Height -= panelContainer.Height;
                panelContainer.Height = 0;
                Int32 PHeight = 0;
                if (ListChapter.Count > 0)
                {
                    // EndTime is taken from the first row only, and ShowVideoDownload later passes
                    // it to the download dialog.
                    EndTime = ListChapter[0]["EndTime"];
                    // Distinct keeps the first-seen order of the ChapterIndex values, and each
                    // value becomes one ChapterControl.
                    List<string> ChapterIndexList = ListChapter.Select(x => x["ChapterIndex"]).Distinct().ToList();
                    // Chapters are built from the last index down to 0. With Dock Top, the
                    // last-added control is docked first, so chapter 0 ends up at the top of the
                    // list.
                    for (Int32 i = ChapterIndexList.Count - 1; i >= 0; i--)
                    {
                        List<Dictionary<string, string>> TempList = ListChapter.Where(x => x["ChapterIndex"].ToString() == ChapterIndexList[i]).ToList();
                        if (TempList != null && TempList.Count > 0)
                        {
                            ChapterControl userControl = new ChapterControl();
                            // These handlers are later detached through ChapterControl.ClerEvent,
                            // which this control's ClerEvent calls on each chapter.
                            userControl.ClearChapter += UserControl_ClearChapter;
                            userControl.TelescopicClassChapter += UserControl_TelescopicClassChapter;
                            userControl.ClassChapter = TempList;
                            userControl.ChapterWidth = panelContainer.Width;
                            userControl.Dock = DockStyle.Top;
                            userControl.Index = i;
                            userControl.YearTh = YearTh;
                            // Only chapter 0 loads its joints through LoadFristJoint and grows by
                            // the height that method returns. Other chapters call LoadJoint, and
                            // their Height is not changed here.
                            if (i == 0)
                            {
                                userControl.Height += userControl.LoadFristJoint();
                            }
                            else
                            {
                                userControl.LoadJoint();
                            }
                            // For example, two chapters of heights 40 and 40 + 120 give PHeight =
                            // 200, so panelSecondary becomes 255 and 285 is reported.
                            PHeight += userControl.Height;
                            panelContainer.Controls.Add(userControl);
                        }
                    }
                }
                // With an empty ListChapter, PHeight stays 0, panelSecondary stays at the header
                // height, and that height plus 30 is still reported.
                panelSecondary.Height += PHeight;
                //消息转发
                Gload.ContainerEventHandle(this, panelSecondary.Height + 30);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 接收子窗体返回的高度
        /// </summary>
        /// <param name="Height">高度</param>
        private void UserControl_ClearChapter(ChapterControl obj, Int32 Height, bool isDelChapterControl)
        {
            try
            {
                if (isDelChapterControl)
                {
                    // Only when the chapter asks for it is the control removed. Otherwise the
                    // chapter stays and only the heights shrink.
                    panelContainer.Controls.Remove(obj);
                }
                // Both panels drop by the same Height, which keeps panelSecondary equal to the
                // header plus its contents.
                panelContainer.Height -= Height;
                panelSecondary.Height -= Height;
                //消息转发
                Gload.ContainerEventHandle(this, panelSecondary.Height + 30);
                // Removing the last chapter leaves nothing to show, so the control returns to the
                // course list.
                if (panelContainer.Controls.Count == 0)
                {
                    btnGoBack_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 遍历当前课程下的所有章节子课程，并收缩
        /// </summary>
        private void UserControl_TelescopicClassChapter(string classId, Int32 courseJoinHeight)
        {
            try
            {
                // A positive height means a chapter is opening. Every other chapter is then
                // collapsed through Unload, and each height it frees is subtracted. A zero or
                // negative value skips this loop and is only added below.
                if (courseJoinHeight > 0)
                {
                    for (Int32 i = 0; i < panelContainer.Controls.Count; i++)
                    {
                        ChapterControl item = panelContainer.Controls[i] as ChapterControl;
                        if (item.ChapterID != classId)
                        {
                            Int32 height = item.Unload();
                            if (height > 0)
                            {
                                panelContainer.Height -= height;
                                panelSecondary.Height -= height;
                            }
                        }
                    }
                }
                // For example, chapter A opens by 120 while chapter B frees 80. The panels drop by
                // 80 and then rise by 120, a net gain of 40.
                panelSecondary.Height += courseJoinHeight;
                panelContainer.Height += courseJoinHeight;
                //消息转发
                Gload.ContainerEventHandle(this, panelSecondary.Height + 30);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 清除事件
        /// </summary>
        public void ClerEvent()
        {
            try
            {
                // Lets each ChapterControl drop its own event links. Children that are not a
                // ChapterControl are skipped.
                if (panelContainer.Controls.Count > 0)
                {
                    for (int i = 0; i < panelContainer.Controls.Count; i++)
                    {
                        ChapterControl ChapterC = panelContainer.Controls[i] as ChapterControl;
                        if (ChapterC != null)
                        {
                            ChapterC.ClerEvent();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        private void btnGoBack_Click(object sender, EventArgs e)
        {
            try
            {
                // Chapter events and the completed-download event are cleared before the course
                // list replaces this control.
                ClerEvent();//清除事件
                Gload.OnDownloadCompletedEvent -= Gload_OnDownloadCompletedEvent;
                OfflineCourseControl offlineCourse = new OfflineCourseControl();
                offlineCourse.Name = "OfflineCourseControl";
                Gload.UserControlJumpHandle(offlineCourse);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 下载更多课程
        /// </summary>
        private void btnDownloadMore_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens, and no message is shown, when the address in the ApiAddress app
                // setting cannot be reached.
                if (CommFunction.IsNetworkAvailable(ConfigurationManager.AppSettings["ApiAddress"]))
                {

                    IClassDetailService _classListServicer = Service.API.IocContainer.GetInstance().Resolve<IClassDetailService>();
                    // The TeacherId comes from the first ListChapter row, so an empty list throws
                    // here and the error is logged.
                    ClassDetail = _classListServicer.GetDetail(Gload.UserInfo, MyClassId, "0",this.ListChapter[0]["TeacherId"].ToString());

                    if (ClassDetail != null)
                    {
                        // Lessons can be downloaded only after the agreement has been accepted.
                        // IsDown is set and stored for the class, so the dialog is not shown
                        // again for it.
                        if (ClassDetail.IsDown == 0)//安安全协议
                        {
                            SafeguardAgreement From = new SafeguardAgreement();
                            From.FatherFrom = Gload.main;
                            From.MyclassId = ClassDetail.MyClassId;                            
                            DialogResult DialogResult = From.ShowDialog(Gload.main);
                            // Only OK stores IsDown = 1 through UpdateCourseDetail and opens the
                            // download dialog. Any other result leaves the class unchanged.
                            if (DialogResult == DialogResult.OK)
                            {
                                ClassDetail.IsDown = 1;
                                Service.API.IocContainer.GetInstance().Resolve<IClassDetailService>().UpdateCourseDetail(ClassDetail);
                                ShowVideoDownload();
                            }
                        }
                        else
                        {
                            ShowVideoDownload();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 打开课时视频下载页面
        /// </summary>
        private void ShowVideoDownload()
        {
            Elrivio.Play.Frm.VideoDownload from = new Elrivio.Play.Frm.VideoDownload();
            from.ClassDetail = ClassDetail;
            from.ShowInTaskbar = false;
            from.TopMost = true;
            from.Year = YearTh;
            from.FatherFrom = Gload.main;
            from.EndTime = EndTime;
            // On OK, ListChapter is rebuilt from every XML item whose MyClassId matches this
            // class, and the page is redrawn through PageLod.
            if (DialogResult.OK == from.ShowDialog(Gload.main))
            {
                // Chapter events are cleared first, because LoadChapter disposes the current
                // chapter controls and builds new ones.
                ClerEvent();//清除事件
                // CanWriteXml stays false while the XML is read, as in the delete path.
                Gload.DownLoadManage.CanWriteXml = false;
                var xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                List<Dictionary<string, string>> nodes = xmlHelper.GetNodes("/VideoDownload/Item[@MyClassId='" + MyClassId + "']");
                this.ListChapter = nodes;
                Gload.DownLoadManage.CanWriteXml = true;
                PageLod();//页面
            }
            else
            {
                // When the dialog is closed without OK, its Msg, if it has one, is shown in a
                // message box.
                if (!string.IsNullOrEmpty(from.Msg))
                {
                    MessageBoxFrom frm = new MessageBoxFrom();
                    frm.FatherFrom = Gload.main;
                    frm.Msg = from.Msg;
                    frm.ShowDialog(Gload.main);
                }
            }
        }

        /// <summary>
        /// 鼠标悬停播放按钮时提示
        /// </summary>
        private void btnSecondary_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // All three header buttons use this handler, so each tooltip reads "全部" followed
                // by that button's Tag, for example 全部删除 for btnDel.
                System.Windows.Forms.Button selectedItem = sender as System.Windows.Forms.Button;
                tip.ShowAlways = true;
                tip.SetToolTip(selectedItem, "全部" + selectedItem.Tag.ToString());
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        #region 释放资源
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // ClerEvent runs on both dispose paths, before base.Dispose, while the chapter
            // controls are still in panelContainer. The shared tooltip is disposed only when
            // disposing is true.
            ClerEvent();//清除事件
            if (disposing) tip.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码
        /// <summary>
        /// Sets up the header from three stacked strips of 13, 30 and 12 pixels, giving panelHead's
        /// 55. Start, pause and delete share the MouseEnter, MouseLeave and MouseHover handlers.
        /// PanelDownloadMore and PanelGoBack send their clicks to the same handlers as the buttons
        /// they hold.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel16 = new System.Windows.Forms.Panel();
            this.panelSecondary = new System.Windows.Forms.Panel();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.panelHead = new System.Windows.Forms.Panel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.btnStart = new System.Windows.Forms.Button();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.btnSuspend = new System.Windows.Forms.Button();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.btnDel = new System.Windows.Forms.Button();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.PanelDownloadMore = new System.Windows.Forms.Panel();
            this.btnDownloadMore = new System.Windows.Forms.Button();
            this.PanelGoBack = new System.Windows.Forms.Panel();
            this.btnGoBack = new System.Windows.Forms.Button();
            this.panel14 = new System.Windows.Forms.Panel();
            this.lblMyClassName = new System.Windows.Forms.Label();
            this.panel15 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel16.SuspendLayout();
            this.panelSecondary.SuspendLayout();
            this.panelHead.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel11.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel6.SuspendLayout();
            this.PanelDownloadMore.SuspendLayout();
            this.PanelGoBack.SuspendLayout();
            this.panel14.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel16
            // 
            this.panel16.Controls.Add(this.panelSecondary);
            this.panel16.Controls.Add(this.panel1);
            this.panel16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel16.Location = new System.Drawing.Point(0, 0);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(850, 233);
            this.panel16.TabIndex = 2;
            // 
            // panelSecondary
            // 
            this.panelSecondary.Controls.Add(this.panelContainer);
            this.panelSecondary.Controls.Add(this.panelHead);
            this.panelSecondary.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSecondary.Location = new System.Drawing.Point(0, 0);
            this.panelSecondary.Name = "panelSecondary";
            this.panelSecondary.Size = new System.Drawing.Size(830, 59);
            this.panelSecondary.TabIndex = 2;
            // 
            // panelContainer
            // 
            this.panelContainer.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(0, 55);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(830, 4);
            this.panelContainer.TabIndex = 9;
            // 
            // panelHead
            // 
            this.panelHead.Controls.Add(this.panel17);
            this.panelHead.Controls.Add(this.panel4);
            this.panelHead.Controls.Add(this.panel15);
            this.panelHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHead.Location = new System.Drawing.Point(0, 0);
            this.panelHead.Name = "panelHead";
            this.panelHead.Size = new System.Drawing.Size(830, 55);
            this.panelHead.TabIndex = 8;
            // 
            // panel17
            // 
            this.panel17.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel17.Location = new System.Drawing.Point(0, 43);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(830, 12);
            this.panel17.TabIndex = 9;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.panel14);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 13);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(830, 30);
            this.panel4.TabIndex = 8;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel7);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel5.Location = new System.Drawing.Point(511, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(319, 30);
            this.panel5.TabIndex = 1;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.panel13);
            this.panel7.Controls.Add(this.panel12);
            this.panel7.Controls.Add(this.panel11);
            this.panel7.Controls.Add(this.panel10);
            this.panel7.Controls.Add(this.panel9);
            this.panel7.Controls.Add(this.panel8);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel7.Location = new System.Drawing.Point(2, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(135, 30);
            this.panel7.TabIndex = 1;
            // 
            // panel13
            // 
            this.panel13.AutoSize = true;
            this.panel13.Controls.Add(this.btnStart);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel13.Location = new System.Drawing.Point(0, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(17, 30);
            this.panel13.TabIndex = 5;
            // 
            // btnStart
            // 
            this.btnStart.AutoSize = true;
            this.btnStart.BackColor = System.Drawing.Color.Transparent;
            this.btnStart.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_play_min;
            this.btnStart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStart.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnStart.FlatAppearance.BorderSize = 0;
            this.btnStart.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnStart.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnStart.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStart.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnStart.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStart.Location = new System.Drawing.Point(2, 8);
            this.btnStart.Margin = new System.Windows.Forms.Padding(0);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(15, 15);
            this.btnStart.TabIndex = 6;
            this.btnStart.Tag = "开始";
            this.btnStart.UseVisualStyleBackColor = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnStart.MouseEnter += new System.EventHandler(this.btnSecondary_MouseEnter);
            this.btnStart.MouseLeave += new System.EventHandler(this.btnSecondary_MouseLeave);
            this.btnStart.MouseHover += new System.EventHandler(this.btnSecondary_MouseHover);
            // 
            // panel12
            // 
            this.panel12.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel12.Location = new System.Drawing.Point(17, 0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(30, 30);
            this.panel12.TabIndex = 4;
            // 
            // panel11
            // 
            this.panel11.AutoSize = true;
            this.panel11.Controls.Add(this.btnSuspend);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel11.Location = new System.Drawing.Point(47, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(14, 30);
            this.panel11.TabIndex = 3;
            // 
            // btnSuspend
            // 
            this.btnSuspend.AutoSize = true;
            this.btnSuspend.BackColor = System.Drawing.Color.Transparent;
            this.btnSuspend.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_pause_min;
            this.btnSuspend.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSuspend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSuspend.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnSuspend.FlatAppearance.BorderSize = 0;
            this.btnSuspend.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnSuspend.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnSuspend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSuspend.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSuspend.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnSuspend.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSuspend.Location = new System.Drawing.Point(2, 8);
            this.btnSuspend.Margin = new System.Windows.Forms.Padding(0);
            this.btnSuspend.Name = "btnSuspend";
            this.btnSuspend.Size = new System.Drawing.Size(12, 13);
            this.btnSuspend.TabIndex = 6;
            this.btnSuspend.Tag = "暂停";
            this.btnSuspend.UseVisualStyleBackColor = false;
            this.btnSuspend.Click += new System.EventHandler(this.btnSuspend_Click);
            this.btnSuspend.MouseEnter += new System.EventHandler(this.btnSecondary_MouseEnter);
            this.btnSuspend.MouseLeave += new System.EventHandler(this.btnSecondary_MouseLeave);
            this.btnSuspend.MouseHover += new System.EventHandler(this.btnSecondary_MouseHover);
            // 
            // panel10
            // 
            this.panel10.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel10.Location = new System.Drawing.Point(61, 0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(30, 30);
            this.panel10.TabIndex = 2;
            // 
            // panel9
            // 
            this.panel9.AutoSize = true;
            this.panel9.Controls.Add(this.btnDel);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel9.Location = new System.Drawing.Point(91, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(14, 30);
            this.panel9.TabIndex = 1;
            // 
            // btnDel
            // 
            this.btnDel.AutoSize = true;
            this.btnDel.BackColor = System.Drawing.Color.Transparent;
            this.btnDel.BackgroundImage = global::Elrivio.Play.Properties.Resources.download_ico_del_min;
            this.btnDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnDel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(35, 34, 38);
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnDel.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnDel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDel.Location = new System.Drawing.Point(0, 8);
            this.btnDel.Margin = new System.Windows.Forms.Padding(0);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(14, 14);
            this.btnDel.TabIndex = 6;
            this.btnDel.Tag = "删除";
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            this.btnDel.MouseEnter += new System.EventHandler(this.btnSecondary_MouseEnter);
            this.btnDel.MouseLeave += new System.EventHandler(this.btnSecondary_MouseLeave);
            this.btnDel.MouseHover += new System.EventHandler(this.btnSecondary_MouseHover);
            // 
            // panel8
            // 
            this.panel8.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel8.Location = new System.Drawing.Point(105, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(30, 30);
            this.panel8.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel6.Controls.Add(this.PanelDownloadMore);
            this.panel6.Controls.Add(this.PanelGoBack);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(137, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(182, 30);
            this.panel6.TabIndex = 0;
            // 
            // PanelDownloadMore
            // 
            this.PanelDownloadMore.Controls.Add(this.btnDownloadMore);
            this.PanelDownloadMore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PanelDownloadMore.Dock = System.Windows.Forms.DockStyle.Right;
            this.PanelDownloadMore.Location = new System.Drawing.Point(0, 0);
            this.PanelDownloadMore.Name = "PanelDownloadMore";
            this.PanelDownloadMore.Size = new System.Drawing.Size(105, 30);
            this.PanelDownloadMore.TabIndex = 1;
            this.PanelDownloadMore.Click += new System.EventHandler(this.btnDownloadMore_Click);
            // 
            // btnDownloadMore
            // 
            this.btnDownloadMore.AutoSize = true;
            this.btnDownloadMore.BackColor = System.Drawing.Color.Transparent;
            this.btnDownloadMore.BackgroundImage = global::Elrivio.Play.Properties.Resources.opera_middle_btn1;
            this.btnDownloadMore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnDownloadMore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownloadMore.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnDownloadMore.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.btnDownloadMore.FlatAppearance.BorderSize = 0;
            this.btnDownloadMore.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.btnDownloadMore.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.btnDownloadMore.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDownloadMore.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnDownloadMore.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnDownloadMore.Location = new System.Drawing.Point(0, 0);
            this.btnDownloadMore.Name = "btnDownloadMore";
            this.btnDownloadMore.Size = new System.Drawing.Size(105, 30);
            this.btnDownloadMore.TabIndex = 4;
            this.btnDownloadMore.UseVisualStyleBackColor = false;
            this.btnDownloadMore.Click += new System.EventHandler(this.btnDownloadMore_Click);
            // 
            // PanelGoBack
            // 
            this.PanelGoBack.Controls.Add(this.btnGoBack);
            this.PanelGoBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PanelGoBack.Dock = System.Windows.Forms.DockStyle.Right;
            this.PanelGoBack.Location = new System.Drawing.Point(105, 0);
            this.PanelGoBack.Name = "PanelGoBack";
            this.PanelGoBack.Size = new System.Drawing.Size(77, 30);
            this.PanelGoBack.TabIndex = 0;
            this.PanelGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
            // 
            // btnGoBack
            // 
            this.btnGoBack.AutoSize = true;
            this.btnGoBack.BackColor = System.Drawing.Color.Transparent;
            this.btnGoBack.BackgroundImage = global::Elrivio.Play.Properties.Resources.opera_middle_btn_right;
            this.btnGoBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnGoBack.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGoBack.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnGoBack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.btnGoBack.FlatAppearance.BorderSize = 0;
            this.btnGoBack.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.btnGoBack.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.btnGoBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGoBack.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.btnGoBack.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.btnGoBack.Location = new System.Drawing.Point(0, 0);
            this.btnGoBack.Name = "btnGoBack";
            this.btnGoBack.Size = new System.Drawing.Size(77, 30);
            this.btnGoBack.TabIndex = 5;
            this.btnGoBack.UseVisualStyleBackColor = false;
            this.btnGoBack.Click += new System.EventHandler(this.btnGoBack_Click);
            // 
            // panel14
            // 
            this.panel14.AutoSize = true;
            this.panel14.Controls.Add(this.lblMyClassName);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel14.Location = new System.Drawing.Point(0, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(196, 30);
            this.panel14.TabIndex = 0;
            // 
            // lblMyClassName
            // 
            this.lblMyClassName.AutoSize = true;
            this.lblMyClassName.BackColor = System.Drawing.Color.Transparent;
            this.lblMyClassName.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.lblMyClassName.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.lblMyClassName.Location = new System.Drawing.Point(2, 4);
            this.lblMyClassName.Name = "lblMyClassName";
            this.lblMyClassName.Size = new System.Drawing.Size(191, 21);
            this.lblMyClassName.TabIndex = 0;
            this.lblMyClassName.Text = "《建设工程经济》 冲刺班";
            // 
            // panel15
            // 
            this.panel15.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel15.Location = new System.Drawing.Point(0, 0);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(830, 13);
            this.panel15.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(830, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(20, 233);
            this.panel1.TabIndex = 1;
            // 
            // SecondaryControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.Controls.Add(this.panel16);
            this.Name = "SecondaryControl";
            this.Size = new System.Drawing.Size(850, 233);
            this.Load += new System.EventHandler(this.SecondaryControl_Load);
            this.panel16.ResumeLayout(false);
            this.panelSecondary.ResumeLayout(false);
            this.panelHead.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.PanelDownloadMore.ResumeLayout(false);
            this.PanelDownloadMore.PerformLayout();
            this.PanelGoBack.ResumeLayout(false);
            this.PanelGoBack.PerformLayout();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
