/*
 * Builds the user's course list as absolutely placed labels in panelList, in three levels:
 * subject, class, and subject content within the class. A running y offset positions each label
 * and ends up as the panel height reported to the host. Each clickable content label carries its
 * ClassInfo and ScomtentClassInfo in Tag. Clicking one creates a CourseDetailControl, hands it to
 * the host with Gload.UserControlJumpHandle, and then loads its chapters. The content list is
 * fetched with one service call per class while the labels are being built.
 */
using Elrivio.Base;
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Elrivio.Play.ElrivioControl.MyClass
{
    /// <summary>
    /// 我的课程：按科目分组列出用户的班级，选择班级打开其章节
    /// </summary>
    public partial class MyClassControl : BaseUserControl
    {
        ILog logger = LogManager.GetLogger(typeof(MyClassControl));

        public MyClassControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 用户的课程（科目及其班级）
        /// </summary>
        public List<ClassList> ClassList { get; private set; }

        /// <summary>
        /// 加载用户的课程
        /// </summary>
        public List<ClassList> LoadClassList()
        {
            try
            {
                string error = string.Empty;
                // The service fills error by reference. It is shown only when no courses come
                // back.
                ClassList = IocContainer.GetInstance().Resolve<IClassListService>().GetUsercourse(Gload.UserInfo, ref error);
                panelList.Controls.Clear();
                // y is the top of the next label inside panelList, starting 10 px down.
                int y = 10;
                if (ClassList == null || ClassList.Count == 0)
                {
                    // An empty error falls back to the default text. The extra 40 px keeps the
                    // panel from collapsing, so an empty list gives a 50 px panel.
                    lblEmpty.Text = string.IsNullOrEmpty(error) ? "暂无课程" : error;
                    lblEmpty.Visible = true;
                    y += 40;
                }
                else
                {
                    lblEmpty.Visible = false;
                    foreach (ClassList subject in ClassList)
                    {
                        Label lblSubject = new Label();
                        lblSubject.AutoSize = true;
                        lblSubject.Font = new Font("微软雅黑", 12F, FontStyle.Bold);
                        lblSubject.ForeColor = Color.FromArgb(237, 89, 52);
                        lblSubject.Location = new Point(20, y);
                        lblSubject.Text = subject.ClassName;
                        panelList.Controls.Add(lblSubject);
                        // Spacing is 36 px per subject, 30 per class, 28 per content line and 10
                        // after each subject. One subject with one class and two contents gives
                        // 10+36+30+28+28+10 = 142.
                        y += 36;
                        if (subject.MyClassList == null)
                        {
                            continue;
                        }
                        foreach (ClassInfo classInfo in subject.MyClassList)
                        {
                            Label lblClass = new Label();
                            lblClass.AutoSize = true;
                            lblClass.Font = new Font("微软雅黑", 10F, FontStyle.Bold);
                            lblClass.ForeColor = Color.FromArgb(254, 254, 254);
                            lblClass.Location = new Point(40, y);
                            lblClass.Text = classInfo.MyClassName + "    有效期至：" + classInfo.EndDateTime;
                            panelList.Controls.Add(lblClass);
                            y += 30;
                            // 班级下的科目，选择科目打开其章节
                            List<ScomtentClassInfo> contents = IocContainer.GetInstance().Resolve<IScomtentClassService>().GetClasScomtent(Gload.UserInfo, classInfo.MyClassId);
                            if (contents == null)
                            {
                                // A null content list skips only this class; the remaining classes
                                // and subjects are still listed.
                                continue;
                            }
                            foreach (ScomtentClassInfo content in contents)
                            {
                                Label lblContent = new Label();
                                lblContent.AutoSize = true;
                                lblContent.Cursor = Cursors.Hand;
                                lblContent.Font = new Font("微软雅黑", 10F);
                                lblContent.ForeColor = Color.FromArgb(160, 160, 160);
                                lblContent.Location = new Point(60, y);
                                lblContent.Text = content.MyClassName + "    " + content.TeacherName + "    共" + content.CourseNum + "讲";
                                // Index 0 holds the class and index 1 the content;
                                // lblContent_Click casts them in that order.
                                lblContent.Tag = new object[] { classInfo, content };
                                lblContent.Click += lblContent_Click;
                                // Hover switches to white, and leaving restores the same gray the
                                // label was created with.
                                lblContent.MouseEnter += (s, e) => ((Label)s).ForeColor = Color.FromArgb(254, 254, 254);
                                lblContent.MouseLeave += (s, e) => ((Label)s).ForeColor = Color.FromArgb(160, 160, 160);
                                panelList.Controls.Add(lblContent);
                                y += 28;
                            }
                        }
                        y += 10;
                    }
                }
                // The panel height is the final y, and the host is told the absolute bottom edge.
                panelList.Height = y;
                Gload.ContainerEventHandle(this, panelList.Top + y);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            // After an exception the property holds what the service returned. If the service call
            // itself threw, it keeps the previous value.
            return ClassList;
        }

        /// <summary>
        /// 选择科目：打开其章节
        /// </summary>
        private void lblContent_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag layout is the two-element array set when the labels were built.
                object[] tag = (object[])((Control)sender).Tag;
                CourseDetailControl courseDetail = new CourseDetailControl();
                courseDetail.Name = "CourseDetailControl";
                courseDetail.ClassInfo = (ClassInfo)tag[0];
                courseDetail.ScomtentClassInfo = (ScomtentClassInfo)tag[1];
                // The control is handed to the host first. LoadChapter then fills it and reports
                // its own height through Gload.ContainerEventHandle.
                Gload.UserControlJumpHandle(courseDetail);
                courseDetail.LoadChapter();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
