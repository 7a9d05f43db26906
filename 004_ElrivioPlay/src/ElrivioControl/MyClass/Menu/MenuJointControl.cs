/*
 * Draws one lesson row under a chapter: a play-icon slot, the lesson name cut with an ellipsis to
 * fit, and hover highlighting. PageLoad fills in the name and reports the width the row needs.
 * When offline and the video is not found locally, it leaves the name unset and returns 0. Playing
 * state lives in isPlay: Play sets it, restyles the row and raises Gload.VideoPlayEventHandle,
 * while SetPlay only restyles, so the owning chapter uses SetPlay to move the highlight between
 * rows.
 */
using Elrivio.Comm;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Elrivio.Base;
using log4net;

namespace Elrivio.Play.ElrivioControl.MyClass.Menu
{
    /// <summary>
    /// 章节课程
    /// </summary>
    public partial class MenuJointControl : BaseUserControl
    {
        ILog logger = LogManager.GetLogger(typeof(MenuJointControl));
        #region public
        /// <summary>
        /// 课程详情
        /// </summary>
        public Entity.ClassDetail ClassDetail { get; set; }

        /// <summary>
        /// 章节顺序
        /// </summary>
        public int ChapterIndex { get; set; }

        /// <summary>
        /// 课程顺序
        /// </summary>
        public int JointIndex { get; set; }

        /// <summary>
        /// Setting IsPlay changes no visuals; Play and SetPlay restyle the row, and the Load
        /// handler applies a value set before loading.
        /// </summary>
        bool isPlay = false;
        /// <summary>
        /// 是否正在播放
        /// </summary>
        public bool IsPlay
        {
            get
            {
                return isPlay;
            }
            set
            {
                isPlay = value;
            }
        }

        /// <summary>
        /// 已下载视频列表
        /// </summary>
        public Dictionary<string, string> VideoDownload { get; set; }
        #endregion

        public MenuJointControl()
        {
            InitializeComponent();
        }

        public int PageLoad()
        {
            try
            {
                //没有连接网络
                if (!CommFunction.IsNetworkAvailable(ConfigurationManager.AppSettings["ApiAddress"]))
                {
                    // Offline, the row is filled only if the file is found through VideoDownload's
                    // outerVideoId and VideoFilePath; a null VideoDownload throws, and the catch
                    // returns -1.
                    string directoryName = string.Empty;
                    int bitRate = 1;
                    if (Gload.DownLoadManage.IsVideoExistence(VideoDownload["outerVideoId"], VideoDownload["VideoFilePath"], ref bitRate, ref directoryName))
                    {
                        SetDetailName(ClassDetail.name);
                        // The width is the left panels plus the label; at default size a 100 px
                        // name gives 30 + 0 + 10 + 100 = 140.
                        return panelleftTitle.Width + panelChapterIndex.Width + panelQuarantine.Width + lblCourseName.Width;
                    }

                    return 0;
                }

                SetDetailName(ClassDetail.name);

                return panelleftTitle.Width + panelChapterIndex.Width + panelQuarantine.Width + lblCourseName.Width;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return -1;
            }
        }

        private void MenuJointControl_Load(object sender, EventArgs e)
        {
            // Applies a playing state set through the property before the control was first shown.
            if (isPlay)
            {
                pboxPlay.Visible = IsPlay;
                lblCourseName.ForeColor = Color.FromArgb(237, 89, 52);
            }
            else
            {
                lblCourseName.ForeColor = Color.FromArgb(160, 160, 160);
            }
        }

        private void JoinControl_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // A playing row keeps its highlight color; only idle rows brighten on hover.
                if (!IsPlay)
                {
                    lblCourseName.ForeColor = Color.FromArgb(254, 254, 254);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void JoinControl_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                if (!IsPlay)
                {
                    lblCourseName.ForeColor = Color.FromArgb(160, 160, 160);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void JointControl_Click(object sender, EventArgs e)
        {
            try
            {
                Play();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 设置正在播放
        /// </summary>
        public void Play()
        {
            try
            {
                // A row that is already playing ignores repeat clicks, so the play event fires
                // once per start; other rows are not unmarked here.
                if (!isPlay)
                {
                    IsPlay = true;
                    pboxPlay.Visible = true;
                    lblCourseName.ForeColor = Color.FromArgb(237, 89, 52);

                    Gload.VideoPlayEventHandle(ClassDetail, ChapterIndex.ToString(), JointIndex.ToString());
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        public void SetPlay(bool isPlay)
        {
            // Restyles without raising a play event.
            IsPlay = isPlay;

            if (isPlay)
            {
                pboxPlay.Visible = isPlay;
                lblCourseName.ForeColor = Color.FromArgb(237, 89, 52);
            }
            else
            {
                pboxPlay.Visible = isPlay;
                lblCourseName.ForeColor = Color.FromArgb(160, 160, 160);
            }
        }

        private void SetDetailName(string detailName)
        {
            lblCourseName.Text = detailName;
            // AutoSize is turned back on before measuring, so a name cut earlier is measured at
            // full width again.
            lblCourseName.AutoSize = true;

            int nameWidth = lblCourseName.Width;
            // Room left for the name beside the title, chapter-index and spacer panels: 280 - 30 -
            // 0 - 10 = 240 px at default size. Longer names are cut to that width with an ellipsis.
            int backWidth = this.Width - panelleftTitle.Width - panelChapterIndex.Width - panelQuarantine.Width;
            if (backWidth < nameWidth)
            {
                lblCourseName.AutoSize = false;
                lblCourseName.AutoEllipsis = true;
                lblCourseName.Width = backWidth;
            }
        }

        private void MenuJointControl_SizeChanged(object sender, EventArgs e)
        {
            // Recomputes the truncation whenever the row resizes, e.g. when the chapter sets
            // Width; skipped until ClassDetail is assigned.
            if (this.ClassDetail != null)
                this.SetDetailName(ClassDetail.name);
        }
    }
}
