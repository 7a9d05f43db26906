/*
 * Shows one chapter as a clickable header that expands into a list of MenuJointControl lesson rows
 * and collapses back. The rows are built lazily by LoadMenuJoint, and their total height is cached
 * in panelCourseJoinHeight; expanding and collapsing then only resize this control by that cached
 * amount. Each resize raises TelescopicClickEvent with the signed height change so the parent can
 * react. Unload is the exception: it raises no event and returns the freed height instead.
 * ClassChapter must be set before MenuChapterControlLoad or LoadMenuJoint, and DcourseId,
 * VideoDownload and ChapterIndex are copied into each row when the list is built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elrivio.Base;
using Elrivio.Entity;
using log4net;

namespace Elrivio.Play.ElrivioControl.MyClass.Menu
{
    /// <summary>
    /// 章节
    /// </summary>
    public partial class MenuChapterControl : BaseUserControl
    {
        ILog logger = LogManager.GetLogger(typeof(MenuChapterControl));

        //课程加入高度
        int panelCourseJoinHeight = 0;

        #region public
        /// <summary>
        /// 章节
        /// </summary>
        public Entity.ClassChapter ClassChapter
        {
            get;
            set;
        }
        /// <summary>
        /// 正在播放的视频ID
        /// </summary>
        public string DcourseId
        {
            // Compared with each lesson's dCourseId when the rows are built, to pick the row that
            // starts as playing; IsPlay clears it.
            get;
            set;
        }
        /// <summary>
        /// 课程名称
        /// </summary>
        public string DcourseName
        {
            get;
            set;
        }

        /// <summary>
        /// 章节索引
        /// </summary>
        public int ChapterIndex { get; set; }

        /// <summary>
        /// 已下载完成视频列表
        /// </summary>
        public List<Dictionary<string, string>> VideoDownload { get; set; }
        #endregion

        #region 伸缩事件
        /// <summary>
        /// 伸缩事件
        /// </summary>
        public event Action<MenuChapterControl, int> TelescopicClickEvent;

        #endregion
        public MenuChapterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载
        /// </summary>
        public void MenuChapterControlLoad()
        {
            try
            {
                // Line breaks are stripped so the name fits the one-line header label; a null
                // chapter or name throws, is logged, and leaves the placeholder text.
                lblChapter.Text = ClassChapter.ChapterName.Replace("\r", "").Replace("\n", "");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 伸缩事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Telescopic_Click(object sender, EventArgs e)
        {
            try
            {

                // The list panel's height doubles as the state flag: above zero means expanded,
                // zero means collapsed.
                if (panelCourseJoin.Height > 0)//隐藏课程
                {
                    //改变father的属性
                    this.Size = new Size(this.Width, this.Height - panelCourseJoinHeight);

                    panelCourseJoin.Height = 0;

                    //父层调整
                    if (TelescopicClickEvent != null)
                    {
                        // The negative delta lets the parent move later content up by the same
                        // amount; e.g. a 52 px list shrinks this control from 89 to 37 and sends
                        // -52.
                        TelescopicClickEvent(this, -panelCourseJoinHeight);
                    }


                    pBoxTelescopic.BackgroundImage = Properties.Resources.video_list_ico_down;


                }
                else if (panelCourseJoin.Height == 0)//显示课程
                {
                    // A zero cached height means no row has been counted yet, so the rows are
                    // built now before growing; otherwise the existing rows are reused.
                    if (panelCourseJoinHeight == 0)//课程列表高度
                    {
                        LoadMenuJoint();
                    }

                    //改变father的属性
                    this.Size = new Size(this.Width, this.Height + panelCourseJoinHeight);


                    // The up arrow marks the expanded state; collapsing restores the down arrow.
                    pBoxTelescopic.BackgroundImage = Properties.Resources.video_list_ico_up;
                    panelCourseJoin.Height = panelCourseJoinHeight;
                    //父层调整
                    TelescopicClickEvent(this, panelCourseJoinHeight);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public int Unload()
        {
            try
            {
                // Collapses like a header click but raises no TelescopicClickEvent, so the caller
                // must adjust the layout from the returned height; returns 0 if already collapsed
                // or on error.
                if (panelCourseJoin.Height > 0)//隐藏课程
                {
                    //改变father的属性
                    this.Size = new Size(this.Width, this.Height - panelCourseJoinHeight);


                    pBoxTelescopic.BackgroundImage = Properties.Resources.video_list_ico_down;

                    panelCourseJoin.Height = 0;

                    return panelCourseJoinHeight;
                }
                return 0;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return 0;
            }
        }


        /// <summary>
        /// 加载课程列表
        /// </summary>
        public int LoadMenuJoint(string playId = "")
        {
            try
            {
                //之前没有加载过课程列表
                if (panelCourseJoinHeight == 0)
                {
                    //宽度
                    int width = 0;
                    //第一个课程离具边框的宽度
                    int x = 10, y = 0;
                    // index is the 1-based lesson number passed as JointIndex, and it also picks
                    // the array slot, so Controls[i] ends up holding JointIndex i+1.
                    int index = 1;
                    // The array is sized to every detail, including details skipped below.
                    var controls = new Control[ClassChapter.myClassDetail.Count];
                    ClassChapter.myClassDetail.ForEach(item =>
                    {
                        // A detail without an outerVideoId gets no row and does not advance index.
                        if (string.IsNullOrEmpty(item.outerVideoId))
                        {
                            return;
                        }

                        MenuJointControl schedule = new MenuJointControl();
                        schedule.Width = this.Width;

                        //正在播放
                        if (item.dCourseId == DcourseId
                            || item.outerVideoId == playId)
                        {
                            // A match on either the chapter's DcourseId or the outerVideoId passed
                            // as playId makes the row take the playing style when it loads.
                            schedule.IsPlay = true;
                        }

                        if (VideoDownload != null)
                        {
                            // The downloaded entry must match both dCourseId and outerVideoId;
                            // with no match the row gets null.
                            schedule.VideoDownload = VideoDownload.FirstOrDefault(n => n["dCourseId"].ToString() == item.dCourseId && n["outerVideoId"].ToString() == item.outerVideoId);
                        }

                        schedule.ClassDetail = item;
                        schedule.JointIndex = index;
                        schedule.ChapterIndex = ChapterIndex;
                        schedule.Dock = DockStyle.Bottom;
                        // PageLoad returns the width the row needs, 0 when offline without a local
                        // file, or -1 on error; only positive results count toward width and
                        // height.
                        var revisedWidth = schedule.PageLoad();

                        if (revisedWidth > 0)
                        {
                            // 标题距离边框长度 + 章节索引宽度 + 文字长度
                            var width2 = revisedWidth + x;
                            // width keeps the widest row plus the 10 px offset x; e.g. rows
                            // needing 120 and 150 give 160.
                            if (width <= width2)
                            {
                                width = width2;
                            }

                            // y sums the heights of counted rows only; e.g. two 26 px rows give
                            // 52, which becomes the cached list height.
                            y += schedule.Height;
                        }
                        controls[index - 1] = schedule;
                        index++;
                    });


                    // Rows are added directly only when no handle exists and no invoke is
                    // required; otherwise the add goes through Invode.
                    if (!this.IsHandleCreated && !this.InvokeRequired)
                    {
                        panelCourseJoin.Controls.Clear();
                        panelCourseJoin.Controls.AddRange(controls);
                    }
                    else
                    {
                        this.Invode(new Action(() =>
                        {
                            panelCourseJoin.Controls.Clear();
                            panelCourseJoin.Controls.AddRange(controls);
                        }));
                    }

                    // Once y is cached, later calls return 0 without rebuilding; the first build
                    // returns the widest row width.
                    panelCourseJoinHeight = y;
                    return width;
                }
                return 0;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return 0;
            }
        }

        #region 课程事件
        /// <summary>
        /// 离开课程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LblMenuJoint_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                Label lbl = sender as Label;
                if (lbl != null)
                    lbl.ForeColor = Color.FromArgb(160, 160, 160);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// 经过课程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LblMenuJoint_MouseHover(object sender, EventArgs e)
        {
            try
            {
                Label lbl = sender as Label;
                if (lbl != null)
                    lbl.ForeColor = Color.FromArgb(254, 254, 254);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// 判断是否正在播放[获取应该正在播放的课程]
        /// </summary>
        /// <param name="dcourseId"></param>
        public void IsPlay(string dcourseId)
        {
            try
            {
                // Clearing DcourseId keeps a later LoadMenuJoint from re-marking the old lesson.
                // Only rows that are already built change: the row matching dcourseId is
                // highlighted and the rest are reset through SetPlay, which starts no playback.
                DcourseId = String.Empty;
                for (int i = 0; i < this.panelCourseJoin.Controls.Count; i++)
                {
                    var joint = this.panelCourseJoin.Controls[i] as MenuJointControl;
                    if (joint != null && joint.ClassDetail.dCourseId == dcourseId)
                    {
                        joint.SetPlay(true);
                    }
                    else
                    {
                        joint.SetPlay(false);
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 显示课程
        /// </summary>
        public void ShowTelescopic()
        {
            // Expands without building rows, so it relies on an earlier LoadMenuJoint; with a zero
            // cached height it only swaps the arrow and raises a zero delta.
            if (panelCourseJoin.Height == 0)
            {
                this.pBoxTelescopic.BackgroundImage = global::Elrivio.Play.Properties.Resources.video_list_ico_up;
                //课程列表高度
                panelCourseJoin.Height = panelCourseJoinHeight;

                //改变father的属性
                this.Size = new Size(this.Width, this.Height + panelCourseJoinHeight);

                //父层调整
                TelescopicClickEvent(this, panelCourseJoinHeight);

            }
        }

        #region 上一集
        /// <summary>
        /// 开始播放
        /// </summary>
        public void BeforeVideo(int playVideo)
        {
            try
            {
                // Rows are built on demand so navigation works on a chapter that was never
                // expanded; building does not expand it.
                if (panelCourseJoin.Controls.Count == 0)
                {
                    LoadMenuJoint();
                }
                // playVideo is the 1-based JointIndex of the current lesson, and Controls[i]
                // holds JointIndex i+1, so the previous lesson is at playVideo-2. Playing lesson
                // 3 selects Controls[1]; lesson 1 has no previous, so nothing plays.
                if (panelCourseJoin.Controls.Count > playVideo - 2 && playVideo - 2 >= 0)
                {
                    var menuJoinOntrol = panelCourseJoin.Controls[playVideo - 2] as MenuJointControl;
                    menuJoinOntrol.Play();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        #endregion

        #region 下一集
        /// <summary>
        /// 开始
        /// </summary>
        public void NextVideo(int playVideo)
        {
            try
            {
                // Same on-demand build as in BeforeVideo.
                if (panelCourseJoin.Controls.Count == 0)
                {
                    LoadMenuJoint();
                }
                // Since Controls[i] holds JointIndex i+1, the index playVideo is the next lesson:
                // while lesson 2 plays, Controls[2] (lesson 3) starts; on the last lesson the
                // bounds check skips playing.
                if (panelCourseJoin.Controls.Count > playVideo && playVideo >= 0)
                {
                    var menuJoinOntrol = panelCourseJoin.Controls[playVideo] as MenuJointControl;
                    menuJoinOntrol.Play();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        #endregion
    }
}
