/*
 * Drives one row of the offline-download list. A string dictionary record for one video lesson
 * feeds the row's labels, its progress bar and its suspend, play and delete buttons. On Load the
 * row unhooks and then rehooks its three handlers on the shared Gload.DownLoadManage. It then
 * reads the saved byte counts and the files on disk to choose its starting state. Progress,
 * completion and error callbacks run their UI work through this.Invode and act only when their
 * video id matches this row's outerVideoId. btnSuspend.Tag holds "暂停下载" or "开始下载" as the
 * pause/start state, and IsDownLoad and IsDownLoadfulfil mark running and finished.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Play.ElrivioControl.PlayRecord;
using Elrivio.Play.Frm;
using Elrivio.Service.API;
using Elrivio.Service.API.Impl;
using Elrivio.Service.Business;
using Elrivio.Service.Business.Impl;
using Elrivio.Base;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Elrivio.Play.Properties;

namespace Elrivio.Play.ElrivioControl.OfflineDownload
{
    public partial class JointControl : BaseUserControl
    {
        /// <summary>
        /// Quality level 1, 2 or 3. IsVideoExistence sets it from an existing file or from the
        /// record's "Clear" text. AddDownLoadVideo, DeleteVideo and the player all receive it. It
        /// starts at 0 and keeps its old value when neither source yields one of those three
        /// levels.
        /// </summary>
        public int BitRate { get; set; }

        /// <summary>
        /// Set to true only inside the progress handler for this row's video. Pause, error,
        /// completion and SetDownloadProgress all set it back to false. While it is true, the hover
        /// handlers leave the name color alone, so the orange download color stays.
        /// </summary>
        private bool _isDownLoad = false;
        /// <summary>
        /// 是否正在下载
        /// </summary>
        public bool IsDownLoad
        { 
            get { return _isDownLoad; }
            set {_isDownLoad = value; }
        }

        /// <summary>
        /// 是否已下载完成
        /// </summary>
        public bool IsDownLoadfulfil { get; set; }

        /// <summary>
        /// 课程的数据
        /// </summary>
        public Dictionary<string, string> DownLoadJoint { get; set; }

        /// <summary>
        /// Raised by btnDel_Click after this row's XML item was removed, with the row itself as the
        /// argument, so the owner can take the control out of its list.
        /// </summary>
        public event Action<JointControl> DeleteJoint;

        /// <summary>
        /// 控件宽度
        /// </summary>
        public int JoinWidth { get; set; }

        /// <summary>
        /// 年份
        /// </summary>
        public string YearTh { get; set; }

        /// <summary>
        /// SetDownloadProgress copies these from "JointIndex" and "ChapterIndex", and PlayVideo
        /// parses them. If the record was empty they stay null, and the "0" prefix in PlayVideo
        /// then turns them into 0.
        /// </summary>
        private string jointIndex;
        private string chapterIndex;
        /// <summary>
        /// 试听结束时间
        /// </summary>
        private string EndTime;
        /// <summary>
        /// Builds a new ClassDetail on every read from six keys of DownLoadJoint. A missing key
        /// throws KeyNotFoundException, so read this only after the record is filled.
        /// StartDownLoadVideo and PlayVideo pass the result on to the manager and the player.
        /// </summary>
        public ClassDetail JoinDetail
        {
            get 
            {
                ClassDetail model = new ClassDetail();
                model.dCourseId = DownLoadJoint["dCourseId"];
                model.myClassId = DownLoadJoint["MyClassId"];
                model.teacherId = DownLoadJoint["TeacherId"];
                model.name = DownLoadJoint["name"];
                model.videoTime = DownLoadJoint["videoTime"];
                model.outerVideoId = DownLoadJoint["outerVideoId"];
                return model;
            }
        }

        //是否删除了节
        bool IsDelete = false;

        log4net.ILog logger = LogManager.GetLogger(typeof(JointControl));
        public JointControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 开始下载进度显示
        /// </summary>
        public void StartDownload()
        {
            // Subscribes the three handlers to the shared download manager. Callers run ClerEvent
            // first, as Load and StartDownLoadVideo do, because a second += without a matching -=
            // would make every callback run twice for this row.
            try
            {
                // Clearing IsDelete lets progress callbacks update the row again after an earlier
                // delete attempt blocked them.
                IsDelete = false;
                DownloadProgress.SolidBrushColor = Color.FromArgb(237, 89, 52);
                Gload.DownLoadManage.OnDownloadProgress += DownLoadManage_OnDownloadProgress;
                Gload.DownLoadManage.OnDownloadCompleted += DownLoadManage_OnDownloadCompleted;
                Gload.DownLoadManage.OnErrorInfo += DownLoadManage_OnErrorInfo;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 加载进度
        /// </summary>
        private void SetDownloadProgress()
        {
            try
            {
                // An empty or null record skips straight to the waiting state in the else branch.
                // Every key read inside this branch must be present, and a missing one throws and
                // is logged by the catch.
                if (DownLoadJoint != null && DownLoadJoint.Count > 0)
                {
                    jointIndex = DownLoadJoint["JointIndex"];
                    chapterIndex = DownLoadJoint["ChapterIndex"];

                    // Prefixing "0" makes an empty value parse as 0 and leaves digits unchanged,
                    // so "" becomes 0 and "52428800" becomes 52428800. The bar is primed only
                    // while the transfer is unfinished. Otherwise Maximum stays 0, which the
                    // progress handler treats as a bar that has not been set up yet.
                    if (int.Parse("0" + DownLoadJoint["receiveBytes"]) < int.Parse("0" + DownLoadJoint["videoSize"]))
                    {
                        DownloadProgress.Maximum = int.Parse("0" + DownLoadJoint["videoSize"]);
                        DownloadProgress.Value = int.Parse("0" + DownLoadJoint["receiveBytes"]);
                    }
                    bool IsCompleteness = false;
                    string directoryName = string.Empty;
                    // IsVideoExistence also fills directoryName and sets BitRate and the quality
                    // label. It must therefore run before the size fallback below, which reads
                    // directoryName.
                    IsCompleteness = IsVideoExistence(ref directoryName);
                    if (IsCompleteness)
                    {
                        lblDownloadSpeed.Text = "已下载";
                        btnPlay.Visible = true;
                        DownloadProgress.Visible = false;
                        IsDownLoad = false;
                        IsDownLoadfulfil = true;
                        IsCompleteness = true;
                    }
                    else
                    {

                        lblDownloadSpeed.Text = "等待下载";
                        DownloadProgress.Visible = true;
                        IsDownLoad = false;
                        IsDownLoadfulfil = false;
                        btnSuspend.Visible = true;
                        btnPlay.Visible = false;
                    }
                    lblDownloadSpeed.Visible = true;
                    // The size text comes from the saved videoSize when it is known: 52428800 /
                    // 1024 / 1024 gives "50.00Mb". A finished video with no saved size falls back
                    // to the length of its folder on disk. In every other case the label is
                    // cleared.
                    if (int.Parse("0" + DownLoadJoint["videoSize"]) > 0 || IsCompleteness)
                    {
                        if (int.Parse("0" + DownLoadJoint["videoSize"]) > 0)
                        {
                            lblDownloadSize.Text = (double.Parse("0" + DownLoadJoint["videoSize"]) / 1024 / 1024).ToString("0.00") + "Mb";
                        }
                        else
                        {
                            lblDownloadSize.Text = (Gload.DownLoadManage.GetDirectoryLength(directoryName) / 1024d / 1024d).ToString("0.00") + "Mb";
                        }
                    }
                    else
                    {
                        lblDownloadSize.Text = string.Empty;
                    }
                }
                else
                {
                    lblDownloadSpeed.Text = "等待下载";
                    DownloadProgress.Visible = true;
                    IsDownLoadfulfil = false;
                    IsDownLoad = false;
                    btnSuspend.Visible = true;
                    btnPlay.Visible = false;
                }

                // EndTime is kept only so that PlayVideo can hand it to the player.
                if (DownLoadJoint != null)
                {
                    EndTime = DownLoadJoint["EndTime"];
                }

                // The Tag and the icon follow the manager's live state, not the saved record, so
                // the button shows pause only while the manager reports this video as downloading.
                // The hover handlers read this Tag to pick their icons.
                if (Gload.DownLoadManage.IsDownLoad(DownLoadJoint["outerVideoId"]))
                {
                    btnSuspend.Tag = "暂停下载";
                    btnSuspend.BackgroundImage = Resources.download_ico_pause_min;
                }
                else
                {
                    btnSuspend.Tag = "开始下载";
                    btnSuspend.BackgroundImage = Resources.download_ico_play_min;
                }
                // After each icon swap the button is resized to the image's own size, so the
                // clickable area matches the icon.
                btnSuspend.Size = btnSuspend.BackgroundImage.Size;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 时时下载的大小
        /// </summary>
        private long lastReceiveBytes = 0;
        /// <summary>
        /// 已接收长度
        /// </summary>
        private long receiveBytes = 0;

        /// <summary>
        /// 视频文件总大小
        /// </summary>
        private long videoSize = 0;

        /// <summary>
        /// 下载进度
        /// </summary>
        /// <param name="videoId"></param>
        /// <param name="receiveBytes"></param>
        /// <param name="totalBytes"></param>
        private void DownLoadManage_OnDownloadProgress(string videoId, long receiveBytes, long totalBytes)
        {
            try
            {
                // The IsDisposed check keeps a callback that arrives after the row was disposed
                // from touching its controls.
                if (!lblDownloadSpeed.IsDisposed)
                {
                    // The manager raises progress for every video, so each row filters on
                    // outerVideoId. Once a delete has started, IsDelete blocks any further
                    // updates.
                    if (DownLoadJoint != null && DownLoadJoint["outerVideoId"] == videoId && !IsDelete)
                    {
                        // All flag and control changes happen inside the single action passed to
                        // this.Invode, so they are applied together.
                        this.Invode(new Action(() =>
                        {
                            IsDownLoad = true;
                            DownloadProgress.Visible = true;
                            lblDownloadSpeed.Visible = true;
                            IsDownLoadfulfil = false;
                            btnSuspend.Visible = true;
                            btnPlay.Visible = false;

                            // The lambda parameter hides the field, which is why the this. prefix
                            // is needed to store the byte count.
                            this.receiveBytes = receiveBytes;
                            
                            // Speed is the number of bytes received since the previous progress
                            // callback for this video, in KB. For example, lastReceiveBytes = 1,048,576 and
                            // receiveBytes = 3,145,728 gives 2048 KB, which is over 1024, so the
                            // label shows "2.00Mb/s".
                            double speed = (receiveBytes - lastReceiveBytes) / 1024d;
                            //获取下载速度
                            if (speed > 1024)
                            {
                                lblDownloadSpeed.Text = (speed / 1024).ToString("0.00") + "Mb/s";
                            }
                            else
                            {
                                lblDownloadSpeed.Text = speed.ToString("0.00") + "kb/s";
                            }
                            //获取文件大小
                            videoSize = totalBytes;

                            // lastReceiveBytes must be updated only after the speed is computed, or the next
                            // difference would be measured from the wrong point.
                            lastReceiveBytes = receiveBytes;
                            // A Maximum of 0 marks a bar that SetDownloadProgress never primed.
                            // The first callback therefore sets Maximum from totalBytes and writes
                            // the size: 104857600 gives "100.00Mb". It also replaces the speed
                            // text just computed with "开始下载"; the next callback shows a speed
                            // again because Maximum is no longer 0.
                            if (DownloadProgress.Maximum == 0)
                            {
                                lblDownloadSpeed.Text = "开始下载";
                                DownloadProgress.Maximum = (int)totalBytes;
                                lblDownloadSize.Text = (double.Parse("0" + videoSize) / 1024 / 1024).ToString("0.00") + "Mb";
                            }
                            DownloadProgress.Value = (int)receiveBytes;

                            // Orange text marks the row that is actively downloading.
                            // PauseDownload and the completion handler set it back to gray
                            // (160,160,160).
                            lblDownloadSpeed.ForeColor = Color.FromArgb(237, 89, 52);
                            lblVideoName.ForeColor = Color.FromArgb(237, 89, 52);
                            lblDownloadSize.ForeColor = Color.FromArgb(237, 89, 52);
                            lblDefinition.ForeColor = Color.FromArgb(237, 89, 52);
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 判断是否下载完成
        /// </summary>
        /// <param name="videoId"></param>
        /// <param name="totalBytes"></param>
        /// <param name="flags"></param>
        /// <param name="status"></param>
        private void DownLoadManage_OnDownloadCompleted(string videoId, long totalBytes, string flags, bool status)
        {
            try
            {
                // Unlike the progress handler, the video id check runs inside the Invode action,
                // and it also requires status to be true. A false status leaves the row unchanged.
                this.Invode(new Action(() =>
                {
                    if (status && DownLoadJoint != null && DownLoadJoint.ContainsKey("outerVideoId") && DownLoadJoint["outerVideoId"] == videoId)
                    {
                        lblDownloadSpeed.Text = "已下载";
                        lblDownloadSpeed.ForeColor = Color.FromArgb(160, 160, 160);
                        lblVideoName.ForeColor = Color.FromArgb(160, 160, 160);
                        lblDownloadSize.ForeColor = Color.FromArgb(160, 160, 160);
                        lblDefinition.ForeColor = Color.FromArgb(160, 160, 160);
                        IsDownLoadfulfil = true;
                        DownloadProgress.Visible = false;
                        IsDownLoad = false;
                        btnPlay.Visible = true;
                        btnSuspend.Visible = false;
                        btnSuspend.BackgroundImage = Resources.download_ico_pause_min;

                        // Gload.OnDownloadCompletedHandle receives this row's height. All three
                        // handlers are then removed, so the row ignores further manager events
                        // until StartDownload runs again.
                        Gload.OnDownloadCompletedHandle(this.Height);
                        Gload.DownLoadManage.OnDownloadProgress -= DownLoadManage_OnDownloadProgress;
                        Gload.DownLoadManage.OnDownloadCompleted -= DownLoadManage_OnDownloadCompleted;
                        Gload.DownLoadManage.OnErrorInfo -= DownLoadManage_OnErrorInfo;
                    }
                }));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 报错提示
        /// </summary>
        /// <param name="videoId"></param>
        /// <param name="retcode"></param>
        /// <param name="msg"></param>
        private void DownLoadManage_OnErrorInfo(string videoId, int retcode, string msg)
        {
            try
            {
                this.Invode(new Action(() =>
                {
                    // Only negative retcode values count as failures; a non-negative code for this
                    // video is ignored.
                    if (DownLoadJoint != null && DownLoadJoint.ContainsKey("outerVideoId") && DownLoadJoint["outerVideoId"] == videoId && retcode < 0)
                    {
                            logger.Error("OnErrorInfo" + videoId + "**********" + retcode + "******" + msg);
                        lblDownloadSpeed.ForeColor = Color.Red;
                        // The "无法找到盘符" message is shown as it is. Any other failure text is
                        // replaced by a generic network failure message.
                        if (msg == "无法找到盘符")
                        {
                            lblDownloadSpeed.Text = msg;
                        }
                        else
                        {
                            lblDownloadSpeed.Text = "网络连接失败";
                        }
                        btnPlay.Visible = false;
                        IsDownLoad = false;
                        btnSuspend.Visible = true;
                        // The row is left in the start state, with the play icon and the "开始下载"
                        // Tag, so the button and its hover icons both show start.
                        btnSuspend.BackgroundImage = Resources.download_ico_play_min;
                        btnSuspend.Size = btnSuspend.BackgroundImage.Size;
                        btnSuspend.Tag = "开始下载";
                    }
                }));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 是否已经存在了视频
        /// </summary>
        /// <param name="directoryName"></param>
        /// <returns></returns>
        private bool IsVideoExistence(ref string directoryName)
        {
            // bitRate starts at 1 and is passed by ref together with directoryName, so the manager
            // can report the quality and the folder of an existing download.
            int bitRate = 1;
            bool exist = Gload.DownLoadManage.IsVideoExistence(DownLoadJoint["outerVideoId"], DownLoadJoint["VideoFilePath"], ref bitRate, ref directoryName);
            // An existing file wins: its reported quality sets BitRate and the label, so 2 gives
            // "高清". A level outside 1..3 sets BitRate but keeps the old label. With no file, the
            // requested "Clear" text is mapped back to 1, 2 or 3, and any other text leaves
            // BitRate unchanged.
            if (exist)
            {
                BitRate = bitRate;
                switch (bitRate)
                {
                    case 1:
                        lblDefinition.Text = "标清";
                        break;
                    case 2:
                        lblDefinition.Text = "高清";
                        break;
                    case 3:
                        lblDefinition.Text = "超清";
                        break;
                }
            }
            else
            {
                switch (DownLoadJoint["Clear"])
                {
                    case "标清":
                        BitRate = 1;
                        break;
                    case "高清":
                        BitRate = 2;
                        break;
                    case "超清":
                        BitRate = 3;
                        break;
                }
            }
            return exist;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        private bool DeleteXml()
        {
            try
            {
                // CanWriteXml is set to false for the duration of the XML edit and back to true
                // afterwards.
                Gload.DownLoadManage.CanWriteXml = false;
                XmlHelper helper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                // Removes the Item whose ID attribute equals this record's ID and returns the
                // helper's result. An exception returns false, and btnDel_Click then skips the
                // file delete and the DeleteJoint event.
                bool delete = helper.DeleteNodes("/VideoDownload/Item[@ID='" + DownLoadJoint["ID"] + "']");
                Gload.DownLoadManage.CanWriteXml = true;
                return delete;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 加载课程
        /// </summary>
        private void LoadJoint()
        {
            try
            {
                // Shows the requested quality text first. IsVideoExistence in SetDownloadProgress
                // overwrites it when a downloaded file reports its own quality. A missing "Clear"
                // key throws and is logged.
                lblDefinition.Text = DownLoadJoint["Clear"];

                DownloadProgress.SolidBrushColor = Color.FromArgb(237, 89, 52);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 根据控件大小设置控件上的文本
        /// </summary>
        /// <param name="downLoadJoint"></param>
        public void SetVideoName(Dictionary<string, string> downLoadJoint)
        {
            try
            {
                // The argument is used only when no record is set yet. Later calls, such as the
                // one from SizeChanged, keep the existing dictionary and only redo the layout.
                if (DownLoadJoint == null)
                {
                    DownLoadJoint = downLoadJoint;
                }
                if (DownLoadJoint != null)
                {
                    // JoinWidth takes a snapshot of the current control width for the truncation
                    // math at the end of this method.
                    JoinWidth = this.Width;

                    // A record that has class and teacher ids but no "name" is rebuilt. Details
                    // are fetched from IClassDetailService, the old XML items for this dCourseId
                    // are removed, and a new Item is written with a fresh GUID. Missing chapter
                    // name, name, teacher name and year are also added to DownLoadJoint itself.
                    // Because "name" is then present, later calls skip this block.
                    if (!DownLoadJoint.ContainsKey("name") && DownLoadJoint.ContainsKey("MyClassId") && DownLoadJoint.ContainsKey("TeacherId"))
                    {
                        // CanWriteXml is held false only around the delete and is set back to true
                        // before the insert.
                        Gload.DownLoadManage.CanWriteXml = false;
                        IClassDetailService serviceClass = IocContainer.GetInstance().Resolve<IClassDetailService>();
                        ClassDetailList MyClassDetailList = serviceClass.GetDetail(Gload.UserInfo, DownLoadJoint["MyClassId"], "0", DownLoadJoint["TeacherId"]);
                        ClassChapter myClassChapter = MyClassDetailList.myClassChapter.FirstOrDefault(x => x.ID == DownLoadJoint["ChapterID"]);
                        ClassDetail myClassDetail = MyClassDetailList.myClassChapter.FirstOrDefault(x => x.ID == DownLoadJoint["ChapterID"]).myClassDetail
                            .FirstOrDefault(x => x.dCourseId == DownLoadJoint["dCourseId"]);
                        XmlHelper helper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                        // The delete matches on dCourseId, so every item for the same lesson is
                        // removed, not only this record's ID.
                        helper.DeleteNodes("VideoDownload/Item[@dCourseId = '" + DownLoadJoint["dCourseId"] + "']");
                        Gload.DownLoadManage.CanWriteXml = true;
                        string id = Guid.NewGuid().ToString();
                        // condition holds the key attributes of the new Item and downLoadJointArr
                        // holds its data; both start with the new ID.
                        Hashtable condition = new Hashtable();
                        condition.Add("ID", id);
                        // The fresh GUID replaces an ID the record may already have.
                        DownLoadJoint["ID"] = id;
                        if (DownLoadJoint.ContainsKey("dCourseId"))
                        {
                            condition.Add("dCourseId", DownLoadJoint["dCourseId"]);
                        }
                        if (DownLoadJoint.ContainsKey("dCourseId"))
                        {
                            condition.Add("MyClassId", DownLoadJoint["MyClassId"]);
                        }
                        //数据
                        Dictionary<string, string> downLoadJointArr = new Dictionary<string, string>();
                        downLoadJointArr.Add("ID", id);
                        if (DownLoadJoint.ContainsKey("dCourseId"))
                        {
                            downLoadJointArr.Add("MyClassId", DownLoadJoint["MyClassId"]);
                        }
                        // Each field below takes the value already in the record first and falls
                        // back to the fetched class, chapter or detail. Line breaks are stripped
                        // from fetched names so they fit on one label line.
                        if (DownLoadJoint.ContainsKey("MyClassName"))
                        {
                            downLoadJointArr.Add("MyClassName", DownLoadJoint["MyClassName"]);
                        }
                        else
                        {
                            downLoadJointArr.Add("MyClassName", MyClassDetailList.MyClassName);
                        }

                        if (DownLoadJoint.ContainsKey("ChapterID"))
                        {
                            downLoadJointArr.Add("ChapterID", DownLoadJoint["ChapterID"]);
                        }
                        else
                        {
                            downLoadJointArr.Add("ChapterID", myClassChapter.ID);
                        }
                        if (DownLoadJoint.ContainsKey("ChapterName"))
                        {
                            downLoadJointArr.Add("ChapterName", DownLoadJoint["ChapterName"]);
                        }
                        else
                        {
                            DownLoadJoint.Add("ChapterName", myClassChapter.ChapterName.Replace("\r\n", "").Replace("\n", ""));
                            downLoadJointArr.Add("ChapterName", myClassChapter.ChapterName.Replace("\r\n", "").Replace("\n", ""));
                        }

                        if (DownLoadJoint.ContainsKey("dCourseId"))
                        {
                            downLoadJointArr.Add("dCourseId", DownLoadJoint["dCourseId"]);
                        }
                        else
                        {
                            downLoadJointArr.Add("dCourseId", myClassDetail.dCourseId);
                        }
                        if (DownLoadJoint.ContainsKey("name"))
                        {
                            downLoadJointArr.Add("name", DownLoadJoint["name"]);
                        }
                        else
                        {
                            DownLoadJoint.Add("name", myClassDetail.name.Replace("\r\n", "").Replace("\n", ""));
                            downLoadJointArr.Add("name", myClassDetail.name.Replace("\r\n", "").Replace("\n", ""));
                        }

                        if (DownLoadJoint.ContainsKey("TeacherId"))
                        {
                            downLoadJointArr.Add("TeacherId", DownLoadJoint["TeacherId"]);
                        }
                        else
                        {
                            downLoadJointArr.Add("TeacherId", myClassDetail.teacherId);
                        }
                        if (DownLoadJoint.ContainsKey("TeacherName"))
                        {
                            downLoadJointArr.Add("TeacherName", DownLoadJoint["TeacherName"]);
                        }
                        else
                        {
                            DownLoadJoint.Add("TeacherName", MyClassDetailList.TeacherName);
                            downLoadJointArr.Add("TeacherName", MyClassDetailList.TeacherName);
                        }

                        if (DownLoadJoint.ContainsKey("YearTh"))
                        {
                            downLoadJointArr.Add("YearTh", DownLoadJoint["YearTh"]);
                        }
                        else
                        {
                            DownLoadJoint.Add("YearTh", MyClassDetailList.YearTh);
                            downLoadJointArr.Add("YearTh", MyClassDetailList.YearTh);
                        }

                        // From here on, fields are copied only if the record has them; they have
                        // no fetched fallback.
                        if (DownLoadJoint.ContainsKey("Clear"))
                        {
                            downLoadJointArr.Add("Clear", DownLoadJoint["Clear"]);
                        }

                        if (DownLoadJoint.ContainsKey("JointIndex"))
                        {
                            downLoadJointArr.Add("JointIndex", DownLoadJoint["JointIndex"]);
                        }
                        if (DownLoadJoint.ContainsKey("ChapterIndex"))
                        {
                            downLoadJointArr.Add("ChapterIndex", DownLoadJoint["ChapterIndex"]);
                        }
                        if (DownLoadJoint.ContainsKey("videoTime"))
                        {
                            downLoadJointArr.Add("videoTime", DownLoadJoint["videoTime"]);
                        }
                        if (DownLoadJoint.ContainsKey("outerVideoId"))
                        {
                            downLoadJointArr.Add("outerVideoId", DownLoadJoint["outerVideoId"]);
                        }
                        if (DownLoadJoint.ContainsKey("videoSize"))
                        {
                            downLoadJointArr.Add("videoSize", DownLoadJoint["videoSize"]);
                        }
                        if (DownLoadJoint.ContainsKey("receiveBytes"))
                        {
                            downLoadJointArr.Add("receiveBytes", DownLoadJoint["receiveBytes"]);
                        }

                        if (DownLoadJoint.ContainsKey("IsState"))
                        {
                            downLoadJointArr.Add("IsState", DownLoadJoint["IsState"]);
                        }
                        if (DownLoadJoint.ContainsKey("CompletionTime"))
                        {
                            downLoadJointArr.Add("CompletionTime", DownLoadJoint["CompletionTime"]);
                        }
                        if (DownLoadJoint.ContainsKey("Seconds"))
                        {
                            downLoadJointArr.Add("Seconds", DownLoadJoint["Seconds"]);
                        }
                        if (DownLoadJoint.ContainsKey("EndTime"))
                        {
                            downLoadJointArr.Add("EndTime", DownLoadJoint["EndTime"]);
                        }
                        if (DownLoadJoint.ContainsKey("VideoFilePath"))
                        {
                            downLoadJointArr.Add("VideoFilePath", DownLoadJoint["VideoFilePath"]);
                        }
                        if (DownLoadJoint.ContainsKey("AddTime"))
                        {
                            downLoadJointArr.Add("AddTime", DownLoadJoint["AddTime"]);
                        }

                        // Writes the rebuilt Item under VideoDownload from the condition and data
                        // built above.
                        helper.InsertNode("Item", true, "VideoDownload", condition, downLoadJointArr);
                    }

                    //根据课程名字的长度设置每课的长度
                    string videoName = DownLoadJoint["JointIndex"] + "、" + DownLoadJoint["name"];
                    // AutoSize is turned on before reading Width, so Width gives the full text
                    // width before any truncation. For example, the text might read "3、" followed
                    // by the lesson name.
                    lblVideoName.Text = videoName;
                    lblVideoName.AutoSize = true;
                    int lblVideoNameWidth = lblVideoName.Width;
                    // When the name plus the fixed right panel overflow the row, the label gets a
                    // fixed width that fits, minus a 20 px gap, and ends in an ellipsis. Example:
                    // JoinWidth 835, panelRight 463 and a 420 px name give outWidth 48 and a label
                    // width of 352.
                    if (JoinWidth < panelRight.Width + lblVideoNameWidth)
                    {
                        lblVideoName.AutoSize = false;
                        lblVideoName.AutoEllipsis = true;
                        int outWidth = panelRight.Width + lblVideoNameWidth - JoinWidth;
                        lblVideoName.Width = lblVideoNameWidth - outWidth - 20;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // A rebuild that failed before its XML edit ended leaves the download XML free again.
                Gload.DownLoadManage.CanWriteXml = true;
            }
        }

        /// <summary>
        /// 暂停下载
        /// </summary>
        public void PauseDownload(bool pauseType)
        {
            try
            {
                // Finished rows, and calls made while there is no manager, are ignored. The
                // handlers are removed before the manager is told to pause, so later progress
                // events no longer reach this row.
                if (!IsDownLoadfulfil && Gload.DownLoadManage != null)
                {
                    IsDownLoad = false;
                    ClerEvent();
                    Gload.DownLoadManage.PauseDownload(DownLoadJoint["outerVideoId"], pauseType);

                    btnSuspend.BackgroundImage = Resources.download_ico_play_min;
                    lblDownloadSpeed.Text = "等待下载";
                    lblDownloadSpeed.ForeColor = Color.FromArgb(160, 160, 160);
                    lblVideoName.ForeColor = Color.FromArgb(160, 160, 160);
                    lblDownloadSize.ForeColor = Color.FromArgb(160, 160, 160);
                    lblDefinition.ForeColor = Color.FromArgb(160, 160, 160);
                    btnSuspend.Size = btnSuspend.BackgroundImage.Size;
                    btnSuspend.Tag = "开始下载";
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 开始下载
        /// </summary>
        public void StartDownLoadVideo(bool pauseType)
        {
            try
            {
                // Running ClerEvent before StartDownload stops a row that was already listening
                // from adding a second copy of each handler.
                ClerEvent();
                StartDownload();
                if (DownLoadJoint != null && DownLoadJoint.Count > 0)
                {
                    // The manager receives the lesson from JoinDetail, the quality from BitRate
                    // and the saved file path. An empty record skips the request but still gets
                    // the pause icon and the waiting text below.
                    Gload.DownLoadManage.AddDownLoadVideo(JoinDetail, BitRate, pauseType, DownLoadJoint["VideoFilePath"]);
                }
                btnSuspend.BackgroundImage = Resources.download_ico_pause_min;
                btnSuspend.Size = btnSuspend.BackgroundImage.Size;
                lblDownloadSpeed.Text = "等待下载";
                btnSuspend.Tag = "暂停下载";
                lblDownloadSpeed.ForeColor = Color.FromArgb(160, 160, 160);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 删除下载的视频
        /// </summary>
        public bool DeleteDownLoadVideo()
        {
            try
            {
                // IsDelete is raised and the handlers are removed before DeleteVideo, so progress
                // still arriving for this video is ignored. The method returns the manager's
                // result, or false for an empty record or an exception.
                if (DownLoadJoint != null && DownLoadJoint.Count > 0)
                {
                    IsDelete = true;
                    ClerEvent();
                    return Gload.DownLoadManage.DeleteVideo(DownLoadJoint["outerVideoId"], BitRate, DownLoadJoint["VideoFilePath"]);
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
        /// Removing a handler that was never added has no effect in C#. That is why this is called
        /// freely before subscribing and from Dispose.
        /// </summary>
        public void ClerEvent()
        {
            try
            {
                Gload.DownLoadManage.OnDownloadProgress -= DownLoadManage_OnDownloadProgress;
                Gload.DownLoadManage.OnDownloadCompleted -= DownLoadManage_OnDownloadCompleted;
                Gload.DownLoadManage.OnErrorInfo -= DownLoadManage_OnErrorInfo;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        #region 页面加载设置控件大小

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JointControl_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters here. ClerEvent then StartDownload leaves one subscription of each
                // handler. LoadJoint sets the quality text that SetDownloadProgress may overwrite.
                // The play and delete buttons are sized to their icons before SetDownloadProgress
                // decides which buttons to show.
                ClerEvent();
                LoadJoint();
                StartDownload();
                btnPlay.Size = btnPlay.BackgroundImage.Size;
                btnDel.Size = btnDel.BackgroundImage.Size;
                SetDownloadProgress();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        #endregion

        #region 节下载图片加焦点
        /// <summary>
        /// 节下载图片点击改变焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSuspend_Click(object sender, EventArgs e)
        {
            try
            {
                // Focus goes to the name label and, after the action, to btnFcous, whose size is
                // zero, so the clicked button does not keep the focus.
                lblVideoName.Focus();
                //暂停下载
                if (Gload.DownLoadManage.IsDownLoad(DownLoadJoint["outerVideoId"]))
                {
                    // The manager's live state picks the action: a running video is paused with
                    // false, and any other is started with true.
                    PauseDownload(false);
                }
                else
                {
                    StartDownLoadVideo(true);
                }
                btnFcous.Focus();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// 鼠标移入改变节名的颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JointControl_MouseEnter(object sender, EventArgs e)
        {

            // panelControl and btnSuspend share this handler. The name turns white on hover only
            // when the row is not downloading. For btnSuspend, the Tag picks the hover version of
            // either the pause icon or the play icon.
            if (!IsDownLoad)
            {
                lblVideoName.ForeColor = Color.FromArgb(254, 254, 254);
            }
            Button tempBtn = sender as Button;
            if (tempBtn != null)
            {
                if (tempBtn.Name == "btnSuspend")
                {
                    if (btnSuspend.Tag != null && btnSuspend.Tag.ToString() == "暂停下载")
                    {
                        btnSuspend.BackgroundImage = Resources.download_ico_pause_min_hover;
                    }
                    else if (btnSuspend.Tag != null && btnSuspend.Tag.ToString() == "开始下载")
                    {
                        btnSuspend.BackgroundImage = Resources.download_ico_play_min_hover;
                    }
                }
            }

        }
        /// <summary>
        /// 鼠标离开改变节名的颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JointControl_MouserLeave(object sender, EventArgs e)
        {
            // Mirrors the enter handler: the name goes back to gray unless the row is downloading,
            // and btnSuspend gets back the plain icon that matches its Tag.
            if (!IsDownLoad)
            {
                lblVideoName.ForeColor = Color.FromArgb(160, 160, 160);
            }
            Button tempBtn = sender as Button;
            if (tempBtn != null)
            {
                if (tempBtn.Name == "btnSuspend")
                {
                    if (btnSuspend.Tag != null && btnSuspend.Tag.ToString() == "暂停下载")
                    {
                        btnSuspend.BackgroundImage = Resources.download_ico_pause_min;
                    }
                    else if (btnSuspend.Tag != null && btnSuspend.Tag.ToString() == "开始下载")
                    {
                        btnSuspend.BackgroundImage = Resources.download_ico_play_min;
                    }
                }
            }
        }

        /// <summary>
        /// 控件大小变化的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JointControl_SizeChanged(object sender, EventArgs e)
        {
            // Re-runs SetVideoName with the current record, which recomputes the name truncation
            // for the new width. An incomplete record is rebuilt on the first call only.
            SetVideoName(DownLoadJoint);
        }

        /// <summary>
        /// 播放按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPlay_Click(object sender, EventArgs e)
        {
            try
            {
                lblVideoName.Focus();
                PlayVideo();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 播放离线课程
        /// </summary>
        private void PlayVideo()
        {
            try
            {
                //是否在其他地方登录
                string msg = string.Empty;
                ICourseApiService courseService = new CourseApiService();
                //判断是否用其它计算机登录帐号
                if (NetworkInterface.GetIsNetworkAvailable() && !courseService.Repeat(ref msg, Gload.UserInfo))
                {
                    MessageBoxFrom frm = new MessageBoxFrom();
                    frm.FatherFrom = Gload.main;
                    frm.Msg = msg;
                    if (frm.ShowDialog(Gload.main) == DialogResult.OK)
                    {
                        //退出帐号重新登录
                        Gload.RelistEventHandle();
                    }
                    return;
                }

                // Any open player is closed before a new one is created.
                if (Gload.videoFrom != null)
                {
                    Gload.videoFrom.CloseVideoFrom();
                }
                string classId = DownLoadJoint["MyClassId"];

                IClassDetailService serviceClass = IocContainer.GetInstance().Resolve<IClassDetailService>();
                // The class details are fetched, and then the main window is hidden. The new
                // VideoFrom gets PlayType 1, the row's BitRate, the chapter and lesson indexes
                // (which parse to 0 when missing), the lesson from JoinDetail, the year and the
                // EndTime.
                ClassDetailList MyClassDetailList = serviceClass.GetDetail(Gload.UserInfo, DownLoadJoint["MyClassId"], "0", DownLoadJoint["TeacherId"]);

                Gload.main.SetMainVisible(false);
                VideoFrom videoFrom = new VideoFrom() { };
                videoFrom.JointIndex = int.Parse("0" + jointIndex);
                videoFrom.PlayType = 1;
                videoFrom.BitRate = BitRate;
                videoFrom.ChapterIndex = int.Parse("0" + chapterIndex);
                videoFrom.ClassDetailList = MyClassDetailList;
                videoFrom.ClassDetail = JoinDetail;
                videoFrom.Year = YearTh;
                videoFrom.EndTime = EndTime;
                videoFrom.Show();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 删除按钮事件 弹出选择框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                lblVideoName.Focus();
                DeleteDownloadFrm frm = new DeleteDownloadFrm();
                // Nothing is deleted unless the user chooses OK in DeleteDownloadFrm. The XML item
                // goes first. The files are deleted only when no other Item still lists the same
                // dCourseId, so a lesson listed twice keeps its files until its last entry is
                // removed.
                if (frm.ShowDialog(Gload.main) == DialogResult.OK)
                {
                    //删除Xml
                    Gload.DownLoadManage.CanWriteXml = false;
                    //删除xml文件
                    bool delete = DeleteXml();
                    // DeleteJoint is raised only after the XML delete has succeeded.
                    if (delete)
                    {
                        XmlHelper helper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                        List<Dictionary<string, string>> dictList = helper.GetNodes("/VideoDownload/Item[@dCourseId='" + DownLoadJoint["dCourseId"] + "']");
                        if (dictList != null && dictList.Count == 0)
                        {
                            //删除文件
                            delete = DeleteDownLoadVideo();
                        }
                        //清除节
                        if (DeleteJoint != null)
                        {
                            DeleteJoint(this);
                        }
                    }
                    // The record is cleared and CanWriteXml is set back to true even when the XML
                    // delete failed.
                    DownLoadJoint.Clear();
                    Gload.DownLoadManage.CanWriteXml = true;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
