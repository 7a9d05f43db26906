using Elrivio.Base;
using Elrivio.Comm;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Elrivio.Play.ElrivioControl.OfflineDownload
{
    /// <summary>
    /// 离线下载页：用户下载过的班级（VideoDownload XML 按 MyClassId 分组），选中后显示该班级的下载课时
    /// </summary>
    public partial class OfflineCourseControl : BaseUserControl
    {
        private ILog logger = LogManager.GetLogger(typeof(OfflineCourseControl));

        public OfflineCourseControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        private void OfflineCourseControl_Load(object sender, EventArgs e)
        {
            try
            {
                LoadCourse();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 读取下载的班级
        /// </summary>
        public void LoadCourse()
        {
            try
            {
                panelCourse.Controls.Clear();
                Gload.DownLoadManage.CanWriteXml = false;
                var xmlHelper = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
                List<Dictionary<string, string>> nodes = xmlHelper.GetNodes("/VideoDownload/Item") ?? new List<Dictionary<string, string>>();
                Gload.DownLoadManage.CanWriteXml = true;
                List<IGrouping<string, Dictionary<string, string>>> classList = nodes.Where(x => x.ContainsKey("MyClassId")).GroupBy(x => x["MyClassId"]).ToList();
                lblEmpty.Visible = classList.Count == 0;
                Int32 height = 0;
                // 后加的停靠在最上面，倒序加入
                for (Int32 i = classList.Count - 1; i >= 0; i--)
                {
                    Panel row = CreateCourseRow(classList[i].ToList());
                    height += row.Height;
                    panelCourse.Controls.Add(row);
                }
                panelCourse.Height = height;
                Gload.ContainerEventHandle(this, panelHead.Height + (lblEmpty.Visible ? lblEmpty.Height : 0) + height + 30);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 一个班级一行
        /// </summary>
        private Panel CreateCourseRow(List<Dictionary<string, string>> items)
        {
            Dictionary<string, string> first = items[0];
            Panel row = new Panel();
            row.Name = "course_" + first["MyClassId"];
            row.Tag = items;
            row.Dock = DockStyle.Top;
            row.Size = new Size(panelCourse.Width, 50);
            row.Cursor = Cursors.Hand;
            row.BackColor = Color.FromArgb(44, 45, 48);

            Label lblName = new Label();
            lblName.AutoSize = true;
            lblName.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            lblName.ForeColor = Color.FromArgb(160, 160, 160);
            lblName.Location = new Point(20, 10);
            lblName.Text = (first.ContainsKey("MyClassName") ? first["MyClassName"] : string.Empty) + "    " + (first.ContainsKey("TeacherName") ? first["TeacherName"] : string.Empty);

            Label lblCount = new Label();
            lblCount.AutoSize = true;
            lblCount.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            lblCount.ForeColor = Color.FromArgb(160, 160, 160);
            lblCount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblCount.Location = new Point(row.Width - 150, 10);
            lblCount.Text = "已下载" + items.Count + "课时";

            EventHandler click = (sender, e) => ShowSecondary(items);
            row.Click += click;
            lblName.Click += click;
            lblCount.Click += click;
            row.MouseEnter += (sender, e) => lblName.ForeColor = Color.FromArgb(237, 89, 52);
            row.MouseLeave += (sender, e) => lblName.ForeColor = Color.FromArgb(160, 160, 160);
            row.Controls.Add(lblName);
            row.Controls.Add(lblCount);
            return row;
        }

        /// <summary>
        /// 显示班级的下载课时
        /// </summary>
        private void ShowSecondary(List<Dictionary<string, string>> items)
        {
            try
            {
                Dictionary<string, string> first = items[0];
                SecondaryControl secondary = new SecondaryControl();
                secondary.Name = "SecondaryControl";
                secondary.ListChapter = items;
                secondary.MyClassId = first["MyClassId"];
                secondary.MyClassName = first.ContainsKey("MyClassName") ? first["MyClassName"] : string.Empty;
                secondary.TeacherId = first.ContainsKey("TeacherId") ? first["TeacherId"] : string.Empty;
                secondary.YearTh = first.ContainsKey("YearTh") ? first["YearTh"] : string.Empty;
                Gload.UserControlJumpHandle(secondary);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
