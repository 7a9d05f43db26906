/*
 * Drives the player's WinForms controls directly, with Field and Call reading private fields and
 * invoking private click handlers, helpers that DownloadTests uses too. PlayTests builds chapters
 * in memory and checks chapter heights, which menu row is playing, next/previous navigation and
 * the video definition chosen from the user's setting. PlayApiTests shares the "api" collection
 * and signs in through LoginFrm, so the Gload.UserInfo and LoginUserName it sets carry into Main,
 * the class pages and the services.
 */
using Elrivio.Entity;
using Elrivio.Hook;
using Elrivio.Play;
using Elrivio.Play.ElrivioControl.MyClass;
using Elrivio.Play.ElrivioControl.MyClass.Menu;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using Elrivio.SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Elrivio.Tests
{
    /// <summary>The player program's WinForms parts, as the program joins them.</summary>
    public class PlayTests
    {
        /// <summary>
        /// Finds only instance non-public fields declared on the object's runtime type.
        /// </summary>
        internal static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
        /// <summary>
        /// Exceptions thrown by the invoked method arrive wrapped in a TargetInvocationException.
        /// </summary>
        internal static void Call(object o, string name, params object[] args) { o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args); }

        /// <summary>
        /// For example, Chapter(2, 2) gives courses d2-1 and d2-2 with video IDs v21 and v22.
        /// </summary>
        static ClassChapter Chapter(int chapterIndex, int lessons)
        {
            var chapter = new ClassChapter { ID = "ch" + chapterIndex, ChapterName = "第" + chapterIndex + "章", myClassDetail = new List<ClassDetail>() };
            for (int j = 1; j <= lessons; j++)
                chapter.myClassDetail.Add(new ClassDetail { dCourseId = "d" + chapterIndex + "-" + j, name = "第" + j + "讲", outerVideoId = "v" + chapterIndex + j });
            return chapter;
        }

        // Lets the rows built on a task reach the UI thread (Invode), as between two clicks.
        static void Pump()
        {
            // About 250 ms of message pumping in all.
            for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
        }

        [Fact]
        public void CourseChapter_OpensAndClosesByItsLessonsHeight()
        {
            var detail = new ClassDetailList { myClassChapter = new List<ClassChapter> { Chapter(1, 1), Chapter(2, 2) } };
            using (var form = new Form())
            {
                var chapter = new CourseChapterControl { ClassChapter = detail.myClassChapter[1], ChapterIndex = 2, ClassDetailList = detail, Dock = DockStyle.Top };
                var reported = new List<int>();
                chapter.TelescopicClassChapter += (id, h) => reported.Add(h);
                form.Controls.Add(chapter);
                form.Show();
                Call(chapter, "ControlTelescopic_Click", chapter, EventArgs.Empty);
                // Two lessons need 2 × 30 + 5 + 5 = 70 pixels, so the opened chapter is its
                // 41-pixel header plus 70.
                Assert.Equal(2 * 30 + 5 + 5, chapter.CourseJointHeight);
                Assert.Equal(41 + 70, chapter.Height);
                Pump();
                Call(chapter, "ControlTelescopic_Click", chapter, EventArgs.Empty);
                Assert.Equal(41, chapter.Height);
                // Each open or close reports the height change to the parent: +70, then −70.
                Assert.Equal(new[] { 70, -70 }, reported);

                // The first chapter, clicked before its rows were built, opens too; clicked again
                // before the rows arrive, it closes, and its rows are built once.
                var first = new CourseChapterControl { ClassChapter = detail.myClassChapter[0], ChapterIndex = 1, ClassDetailList = detail, Dock = DockStyle.Top };
                first.TelescopicClassChapter += (id, h) => reported.Add(h);
                form.Controls.Add(first);
                Call(first, "ControlTelescopic_Click", first, EventArgs.Empty);
                // One lesson gives 30 + 5 + 5 = 40, so 81 in all, even though its rows are not
                // built yet.
                Assert.Equal(41 + 40, first.Height);
                Call(first, "ControlTelescopic_Click", first, EventArgs.Empty);
                Pump();
                Assert.Equal(41, first.Height);
                // The second click closes it before Pump delivers the rows; only one row is ever
                // added to panelCourseJoin.
                Assert.Equal(new[] { 70, -70, 40, -40 }, reported);
                Assert.Single(Field<Panel>(first, "panelCourseJoin").Controls);
            }
        }

        [Fact]
        public void Menu_NextPreviousAndIsPlay()
        {
            var played = new List<string>();
            // Records chapter/joint/course for each play the menu requests.
            Gload.VideoPlayEventHandle = (d, c, j) => played.Add(c + "/" + j + "/" + d.dCourseId);
            try
            {
                var menu = new MenuChapterControl { ClassChapter = Chapter(2, 3), ChapterIndex = 2, Width = 280 };
                // The row whose video is v22 is marked as playing.
                menu.LoadMenuJoint("v22");
                var rows = Field<Panel>(menu, "panelCourseJoin").Controls.Cast<MenuJointControl>().ToList();
                Assert.Equal(new[] { false, true, false }, rows.Select(r => r.IsPlay));
                menu.IsPlay("d2-3");
                Assert.Equal(new[] { false, false, true }, rows.Select(r => r.IsPlay));
                // NextVideo(1) plays joint 2 and BeforeVideo(2) plays joint 1; NextVideo(3) at the
                // end and BeforeVideo(1) at the start play nothing.
                menu.NextVideo(1);
                menu.BeforeVideo(2);
                menu.NextVideo(3);
                menu.BeforeVideo(1);
                Assert.Equal(new[] { "2/2/d2-2", "2/1/d2-1" }, played);
            }
            finally
            {
                // Cleared so the static handler does not reach other tests.
                Gload.VideoPlayEventHandle = null;
            }
        }

        [Fact]
        public void VideoDefinition_FromTheUsersSetting()
        {
            // A new user ID has no stored setting, so the definition starts at the default 1.
            Gload.UserInfo = new User { UserId = "def-" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            var setUp = IocContainer.GetInstance().Resolve<ISetUpItemService>();
            Assert.Equal(1, Gload.GetVideoDefinition());
            // Storing 高清 gives 2, and storing 超清 gives 3.
            setUp.AddOrUpdate(new SetUpItem { UserID = Gload.UserInfo.UserId, Definition = "高清" });
            Assert.Equal(2, Gload.GetVideoDefinition());
            setUp.AddOrUpdate(new SetUpItem { UserID = Gload.UserInfo.UserId, Definition = "超清" });
            Assert.Equal(3, Gload.GetVideoDefinition());
        }
    }

    [Collection("api")]
    public class PlayApiTests
    {
        static string SignIn(string name, string pwd, out DialogResult result)
        {
            // Returns the error label's text and hands back the form's DialogResult through
            // result.
            using (var login = new LoginFrm())
            {
                PlayTests.Field<PubTextBox>(login, "txtUserName").Text = name;
                PlayTests.Field<PubTextBox>(login, "txtPassword").Text = pwd;
                PlayTests.Call(login, "btnLogin_Click", login, EventArgs.Empty);
                result = login.DialogResult;
                return PlayTests.Field<Label>(login, "lblError").Text;
            }
        }

        [Fact]
        public void SignIn_ChecksThenServerThenUser()
        {
            DialogResult result;
            Gload.UserInfo = null;
            // A name of only spaces is rejected before the password is looked at; then an empty
            // password is rejected.
            Assert.Equal("请输入用户名", SignIn(" ", "123456", out result));
            Assert.Equal("请输入密码", SignIn("student1", "", out result));
            // A wrong password is rejected by the server, and no user is stored.
            Assert.Equal("用户名或密码错误", SignIn("student1", "wrong", out result));
            Assert.Null(Gload.UserInfo);
            Assert.Equal("", SignIn("student1", "123456", out result));
            Assert.Equal(DialogResult.OK, result);
            // A successful sign-in stores the user and the typed login name globally.
            Assert.Equal("1001", Gload.UserInfo.UserId);
            Assert.Equal("student1", Gload.LoginUserName);
        }

        [Fact]
        public void MyClasses_AndChapters_FetchedThenStored()
        {
            DialogResult result;
            SignIn("student1", "123456", out result);
            var main = new Main();
            main.ShowMyClass();
            var page = (MyClassControl)main.CurrentPage;
            Assert.Equal(new[] { "初级会计职称", "中级会计职称" }, page.ClassList.Select(x => x.ClassName));
            Assert.Equal("5001", page.ClassList[0].MyClassList.Single().MyClassId);

            var content = IocContainer.GetInstance().Resolve<IScomtentClassService>().GetClasScomtent(Gload.UserInfo, "5001").First();
            // Clearing the stored class details makes the first pass fetch them and the second
            // pass use what was stored; both must give the same result.
            IocContainer.GetInstance().Resolve<IClassDetailService>().DeleteALL(Gload.UserInfo.UserId);
            for (int i = 0; i < 2; i++)
            {
                var chapters = new CourseDetailControl { ClassInfo = page.ClassList[0].MyClassList[0], ScomtentClassInfo = content };
                chapters.LoadChapter();
                Assert.Equal(new[] { "第一章 会计概述", "第二章 资产" }, chapters.ClassDetailList.myClassChapter.Select(x => x.ChapterName));
                Assert.Equal(2, chapters.ClassDetailList.myClassChapter[0].myClassDetail.Count);
                // First chapter open (two lessons), second closed
                Assert.Equal(50 + 41 + 70 + 41, chapters.Height);
            }
            main.Dispose();
        }

        [Fact]
        public void BlackList_RunningProcessIsRecordedOnce()
        {
            string name = Process.GetCurrentProcess().ProcessName;
            var db = DapperContext.GetInstance();
            // The table is emptied before and after, so only these two entries are checked.
            db.ExecuteNonQuery("delete from BlackList");
            db.SqlBulkCopyByDatatable("BlackList", new List<BlackList> { new BlackList { ID = 4242, ProcessName = name, Describe = "test" }, new BlackList { ID = 4243, ProcessName = "no-such-process-x", Describe = "test" } });
            var hook = new BlackListHook();
            // Only the entry named after this running process matches; the second Check returns
            // nothing, so a hit is reported once.
            var hits = hook.Check();
            Assert.Equal(4242, hits.Single().BlackId);
            Assert.Empty(hook.Check());
            db.ExecuteNonQuery("delete from BlackList");
        }
    }
}
