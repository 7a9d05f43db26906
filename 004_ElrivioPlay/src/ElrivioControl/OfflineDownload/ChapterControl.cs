/*
 * Displays one chapter of offline-downloaded lessons as a clickable header over a collapsible
 * panel of JointControl rows, built from dictionaries read from XML items. The control tracks
 * whether it is expanded in opened and its full expanded height in JointHeight. It reports every
 * height change to its parent through events: TelescopicClassChapter for expand and collapse,
 * ClearChapter for lesson deletion. LoadJoint must run first, because it builds the rows and
 * computes JointHeight. LoadFristJoint does that and opens the panel, but leaves the control's own
 * Height to the caller. Dispose calls ClerEvent so each row detaches its events.
 */
using Elrivio.Base;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Elrivio.Play.ElrivioControl.OfflineDownload
{
    /// <summary>
    /// 离线下载的一个章节：章节名，点击展开/收起，下面每个下载的课时一行 JointControl
    /// </summary>
    public partial class ChapterControl : BaseUserControl
    {
        private ILog logger = LogManager.GetLogger(typeof(ChapterControl));

        /// <summary>
        /// 本章节下载的课时（VideoDownload XML 的 Item）
        /// </summary>
        public List<Dictionary<string, string>> ClassChapter { get; set; }

        /// <summary>
        /// 控件宽度
        /// </summary>
        public int ChapterWidth { get; set; }

        /// <summary>
        /// 章节序号
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 年份
        /// </summary>
        public string YearTh { get; set; }

        /// <summary>
        /// 章节ID
        /// </summary>
        public string ChapterID
        {
            get
            {
                // The ID comes from the first lesson item. It is empty when the list is null or
                // empty or lacks the key.
                if (ClassChapter != null && ClassChapter.Count > 0 && ClassChapter[0].ContainsKey("ChapterID"))
                {
                    return ClassChapter[0]["ChapterID"];
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 删除课时后通知收回的高度（控件，高度，是否整个章节都删了）
        /// </summary>
        public event Action<ChapterControl, Int32, bool> ClearChapter;

        /// <summary>
        /// 章节展开（正的高度）或收起（负的高度）
        /// </summary>
        public event Action<string, Int32> TelescopicClassChapter;

        /// <summary>
        /// 课时列表展开时的高度
        /// </summary>
        private Int32 JointHeight = 0;

        /// <summary>
        /// 是否展开（不用 panelControl.Height 判断：Mono 下收起的面板高度可能不为0）
        /// </summary>
        private bool opened = false;

        public ChapterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载课时并展开，返回增加的高度
        /// </summary>
        public Int32 LoadFristJoint()
        {
            try
            {
                LoadJoint();
                pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_down;
                // Only the inner panel grows here. The caller must add the returned height to this
                // control itself.
                panelControl.Height = JointHeight;
                opened = true;
                return JointHeight;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Returning 0 on failure leaves a caller's height sum unchanged.
                return 0;
            }
        }

        /// <summary>
        /// 加载课时（收起）
        /// </summary>
        public void LoadJoint()
        {
            try
            {
                // A null ClassChapter throws on this line and is only logged, leaving the control
                // empty.
                lblChapter.Text = ClassChapter.Count > 0 && ClassChapter[0].ContainsKey("ChapterName") ? ClassChapter[0]["ChapterName"] : string.Empty;
                panelJoint.Controls.Clear();
                // 后加的控件停靠在最上面，所以倒序加入
                List<Dictionary<string, string>> joints = ClassChapter.OrderBy(x => int.Parse("0" + (x.ContainsKey("JointIndex") ? x["JointIndex"] : ""))).ToList();
                Int32 height = 0;
                for (Int32 i = joints.Count - 1; i >= 0; i--)
                {
                    JointControl joint = new JointControl();
                    joint.Width = ChapterWidth;
                    joint.YearTh = YearTh;
                    joint.Dock = DockStyle.Top;
                    // Each row gets its own copy of the dictionary, so changes inside a row do not
                    // reach ClassChapter.
                    joint.SetVideoName(new Dictionary<string, string>(joints[i]));
                    joint.DeleteJoint += Joint_DeleteJoint;
                    height += joint.Height;
                    panelJoint.Controls.Add(joint);
                }
                panelJoint.Height = height;
                // The expanded height includes the 5 px spacer panels above and below the rows.
                // For example, three 30 px rows give 90+5+5 = 100.
                JointHeight = height + panelupper.Height + panellower.Height;
                // LoadJoint always leaves the chapter collapsed but does not change this control's
                // own Height.
                panelControl.Height = 0;
                opened = false;
                pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_up;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 本章节的所有课时
        /// </summary>
        public List<JointControl> GetJoint()
        {
            // Only JointControl children are returned, in the panel's control order.
            return panelJoint.Controls.OfType<JointControl>().ToList();
        }

        /// <summary>
        /// 收起，返回减少的高度（已收起的返回0）
        /// </summary>
        public Int32 Unload()
        {
            try
            {
                pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_up;
                // The opened check makes a second collapse return 0 instead of shrinking the
                // control twice.
                if (opened)
                {
                    opened = false;
                    panelControl.Height = 0;
                    // Unlike expanding through LoadFristJoint, collapsing shrinks the control's
                    // own height here.
                    this.Height -= JointHeight;
                    return JointHeight;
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
        /// 清除课时的下载事件
        /// </summary>
        public void ClerEvent()
        {
            try
            {
                foreach (JointControl joint in GetJoint())
                {
                    joint.ClerEvent();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 删除了一个课时
        /// </summary>
        private void Joint_DeleteJoint(JointControl joint)
        {
            try
            {
                // The handler is detached so the removed row no longer calls back into this
                // chapter.
                joint.DeleteJoint -= Joint_DeleteJoint;
                panelJoint.Controls.Remove(joint);
                panelJoint.Height -= joint.Height;
                JointHeight -= joint.Height;
                Int32 height = 0;
                // When the last row goes, the whole current Height is reported so the parent can
                // reclaim the entire chapter. If the chapter is collapsed and rows remain, 0 is
                // reported, but JointHeight has already shrunk so the next expansion is correct.
                bool isDelChapterControl = panelJoint.Controls.Count == 0;
                if (isDelChapterControl)
                {
                    // 最后一个课时删了，整个章节都收回
                    height = this.Height;
                }
                else if (opened)
                {
                    // While expanded, the inner panel and the control both shrink by the deleted
                    // row's height, and that amount is reported.
                    panelControl.Height -= joint.Height;
                    this.Height -= joint.Height;
                    height = joint.Height;
                }
                if (ClearChapter != null)
                {
                    ClearChapter(this, height, isDelChapterControl);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 点击展开或收起
        /// </summary>
        private void ControlTelescopic_Click(object sender, EventArgs e)
        {
            try
            {
                // Expanding emits the positive JointHeight. Collapsing emits the negative of what
                // Unload returned, which is 0 if the chapter was already closed.
                if (!opened)
                {
                    opened = true;
                    pboxArrow.BackgroundImage = Play.Properties.Resources.video_list_ico_down;
                    panelControl.Height = JointHeight;
                    this.Height += JointHeight;
                    if (TelescopicClassChapter != null)
                    {
                        TelescopicClassChapter(ChapterID, JointHeight);
                    }
                }
                else
                {
                    Int32 height = Unload();
                    if (TelescopicClassChapter != null)
                    {
                        TelescopicClassChapter(ChapterID, -height);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
