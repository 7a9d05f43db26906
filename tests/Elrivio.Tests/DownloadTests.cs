/*
 * Tests the offline download path from end to end. It drives DownLoadManager against the shared
 * ApiFixture, the VideoDownload and SafeguardAgreement dialogs, and the ChapterControl and
 * SecondaryControl rows built from the per-user VideoDownload XML. Each test instance gets a fresh
 * login name, so the XmlHelper files under Data/<name> start empty. Each instance also gets a
 * fresh manager, placed in Gload.DownLoadManage, whose progress, completion and error events are
 * recorded as space-separated strings. Tests then poll those strings, or poll until IsDownLoad
 * turns false, and Dispose removes the temporary download folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Play;
using Elrivio.Play.ElrivioControl.OfflineDownload;
using Elrivio.Play.Frm;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using Xunit;

namespace Elrivio.Tests
{
    /// <summary>Offline downloads: the download manager against the API stand-in, the download dialogs, the chapter rows.</summary>
    [Collection("api")]
    public class DownloadTests : IDisposable
    {
        /// <summary>
        /// Three video IDs the fixture serves; the completion totals reported for them (205824,
        /// 206848, 207872 bytes) are compared exactly below.
        /// </summary>
        const string A = "a7e1c0d2f370001_e", B = "a7e1c0d2f370002_e", C = "a7e1c0d2f370003_e";
        /// <summary>
        /// Unique per test instance, so downloads from different tests never share files; Dispose
        /// deletes it with everything under it.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "dltest_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled from the manager's callbacks under a lock; readers take a copy through Events()
        /// rather than iterating the live list.
        /// </summary>
        readonly List<string> events = new List<string>();
        readonly DownLoadManager manager;

        public DownloadTests(ApiFixture api)
        {
            Gload.LoginUserName = "dl_" + Guid.NewGuid().ToString("N");
            // Stored in Gload too, so the dialogs and row controls that reach the manager through
            // Gload drive this same instance and its recorded events.
            manager = Gload.DownLoadManage = new DownLoadManager();
            manager.OnDownloadProgress += (id, received, total) => { lock (events) events.Add("progress " + id); };
            // All three formats put the video ID second, so Split(' ')[1] yields the ID whatever
            // the event kind.
            manager.OnDownloadCompleted += (id, total, flags, status) => { lock (events) events.Add("done " + id + " " + total + " " + status); };
            manager.OnErrorInfo += (id, code, msg) => { lock (events) events.Add("error " + id + " " + code + " " + msg); };
        }

        public void Dispose()
        {
            // Recursive delete of the per-<id>_<bitRate> subfolders; skipped when no test wrote
            // anything there.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        /// <summary>
        /// One value fills the ID, course ID and name, so events and folders are all named by the
        /// video ID.
        /// </summary>
        static ClassDetail Lesson(string videoId) { return new ClassDetail { outerVideoId = videoId, dCourseId = videoId, name = videoId }; }

        /// <summary>
        /// Snapshot under the same lock the callbacks take, so LINQ and asserts never see the list
        /// change mid-iteration.
        /// </summary>
        List<string> Events() { lock (events) return events.ToList(); }

        void WaitIdle(params string[] videoIds)
        {
            // Polls up to 600 × 50 ms = 30 s; Application.DoEvents runs queued UI-thread work
            // between checks.
            for (int i = 0; i < 600 && videoIds.Any(manager.IsDownLoad); i++) { Application.DoEvents(); Thread.Sleep(50); }
            // Fails the test if any listed video is still downloading or queued once the time is
            // up.
            Assert.DoesNotContain(videoIds, manager.IsDownLoad);
        }

        void WaitProgress(string videoId)
        {
            // Polls up to 200 × 25 ms = 5 s for the first progress event of the given video.
            for (int i = 0; i < 200 && !Events().Contains("progress " + videoId); i++) Thread.Sleep(25);
            Assert.Contains("progress " + videoId, Events());
        }

        static User SignIn(string name = "student1", string pwd = "123456")
        {
            string error = "";
            // Goes through the same IoC login service the program uses; the error text is not
            // checked, only that a user came back.
            var user = IocContainer.GetInstance().Resolve<ILoginService>().Login(name, pwd, ref error);
            Assert.NotNull(user);
            // Dialogs such as VideoDownload and SafeguardAgreement read Gload.UserInfo, so sign-in
            // must precede them.
            return Gload.UserInfo = user;
        }

        [Fact]
        public void Manager_DownloadsOneAtATime_InOrder_AndContinuesAfterAnError()
        {
            // Waiting for A's first progress event makes sure A is the active download before
            // anything else is queued behind it.
            manager.AddDownLoadVideo(Lesson(A), 1, false, folder);
            WaitProgress(A);
            // An ID the fixture does not know; the manager reports error code -4 with the server's
            // message instead of a completion.
            manager.AddDownLoadVideo(Lesson("nosuchvideo"), 1, false, folder);
            manager.AddDownLoadVideo(Lesson(B), 1, false, folder);
            // a single row's start goes before the others still waiting
            manager.AddDownLoadVideo(Lesson(C), 1, true, folder);
            // A queued item counts as downloading too: B has not started yet but IsDownLoad is
            // already true.
            Assert.True(manager.IsDownLoad(B));
            WaitIdle(A, B, C, "nosuchvideo");

            var seen = Events();
            // Expected order A, C, nosuchvideo, B: C jumps the queue, and the failed video does
            // not stop B from starting afterwards.
            Assert.Equal(new[] { "done " + A + " 205824 True", "done " + C + " 207872 True", "error nosuchvideo -4 视频信息获取失败", "done " + B + " 206848 True" },
                seen.Where(e => !e.StartsWith("progress")));
            // each video's events come together: none starts before the one before it has ended
            Assert.Equal(new[] { A, C, "nosuchvideo", B }, seen.Select(e => e.Split(' ')[1]).Distinct());
            // Whenever the ID changes between consecutive events, the earlier event must be a done
            // or error, never a progress, proving no interleaving.
            for (int i = 1; i < seen.Count; i++)
                Assert.True(seen[i].Split(' ')[1] == seen[i - 1].Split(' ')[1] || !seen[i - 1].StartsWith("progress"));
        }

        [Fact]
        public void Manager_PauseOne_PauseAll_ResumeCompletesThePausedFile()
        {
            manager.AddDownLoadVideo(Lesson(A), 1, false, folder);
            manager.AddDownLoadVideo(Lesson(B), 1, false, folder);
            manager.AddDownLoadVideo(Lesson(C), 1, false, folder);
            // pausing the one downloading goes on with the next; a waiting one leaves the queue
            WaitProgress(A);
            // The false flag pauses only this video; the active download A stops and the queue
            // moves on to B.
            manager.PauseDownload(A, false);
            // C is still waiting, so pausing it just takes it out of the queue; it never starts.
            manager.PauseDownload(C, false);
            Assert.False(manager.IsDownLoad(A));
            Assert.False(manager.IsDownLoad(C));
            WaitIdle(B);
            Assert.Contains("done " + B + " 206848 True", Events());
            Assert.DoesNotContain(Events(), e => e.StartsWith("done " + A) || e.Contains(C));
            // Receive the bit rate and folder that IsVideoExistence finds; they are reused in
            // later checks.
            int bitRate = 1; string directory = "";
            // Downloads land in <folder>/<id>_<bitRate>/<id>.mp4; with bit rate 1, A's partial
            // file is under A_1.
            var partial = new FileInfo(Path.Combine(folder, A + "_1", A + ".mp4"));
            // The partial file holds at least one byte and fewer than A's full 205824 bytes.
            Assert.InRange(partial.Length, 1, 205823);

            // pause all: the one downloading stops and nothing waiting starts
            manager.AddDownLoadVideo(Lesson(C), 1, false, folder);
            manager.AddDownLoadVideo(Lesson(A), 1, false, folder);
            WaitProgress(C);
            // The true flag pauses everything: C stops and A, queued behind it, is never started.
            manager.PauseDownload(C, true);
            Assert.False(manager.IsDownLoad(A));
            WaitIdle(C);
            Thread.Sleep(300);
            Assert.Equal(partial.Length, new FileInfo(partial.FullName).Length);
            Assert.DoesNotContain(Events(), e => e.StartsWith("done " + C));

            // the paused file, with its size recorded in the XML item, is not taken as downloaded until resumed
            var xml = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
            // Records A as known with a full size of 205824 but only 1 byte received and IsState
            // 0, as an unfinished download.
            xml.InsertNode("Item", true, "VideoDownload", new Hashtable { { "ID", "1" } }, new Dictionary<string, string> { { "outerVideoId", A }, { "videoSize", "205824" }, { "receiveBytes", "1" }, { "IsState", "0" }, { "CompletionTime", "" } });
            // The file on disk is not enough: with the record unfinished, IsVideoExistence reports
            // A as not downloaded.
            Assert.False(manager.IsVideoExistence(A, folder, ref bitRate, ref directory));
            // Re-adding A with priority resumes it, and the file grows from its partial length to
            // the full 205824 bytes.
            manager.AddDownLoadVideo(Lesson(A), 1, true, folder);
            WaitIdle(A);
            Assert.True(manager.IsVideoExistence(A, folder, ref bitRate, ref directory));
            Assert.Equal(205824, new FileInfo(partial.FullName).Length);
            var item = xml.GetNodes("/VideoDownload/Item[@ID='1']")[0];
            // After completion the record shows received equal to size and IsState 1, with a
            // completion time filled in.
            Assert.Equal(new[] { "205824", "205824", "1" }, new[] { item["videoSize"], item["receiveBytes"], item["IsState"] });
            Assert.NotEqual("", item["CompletionTime"]);
        }

        [Fact]
        public void Manager_ACompletionWhileTheXmlIsBeingEdited_IsWrittenOnceTheEditEnds()
        {
            var xml = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
            xml.InsertNode("Item", true, "VideoDownload", new Hashtable { { "ID", "1" } }, new Dictionary<string, string> { { "outerVideoId", A }, { "videoSize", "" }, { "receiveBytes", "" }, { "IsState", "0" }, { "CompletionTime", "" } });
            // the page starts editing the XML as the last bytes arrive
            manager.OnDownloadProgress += (id, received, total) => { if (received == total) manager.CanWriteXml = false; };
            manager.AddDownLoadVideo(Lesson(A), 1, false, folder);
            // Up to 400 × 25 ms = 10 s for the handler above to fire.
            for (int i = 0; i < 400 && manager.CanWriteXml; i++) Thread.Sleep(25);
            Assert.False(manager.CanWriteXml);
            // Even after 300 ms the record must still read IsState 0: the completion is held back
            // while CanWriteXml is false.
            Thread.Sleep(300);
            Assert.Equal("0", xml.GetNodes("/VideoDownload/Item[@ID='1']")[0]["IsState"]);
            // Releasing the flag lets the held completion go through; the loop waits up to 5 s for
            // its done event.
            manager.CanWriteXml = true;
            for (int i = 0; i < 200 && !Events().Any(e => e.StartsWith("done " + A)); i++) Thread.Sleep(25);
            var item = xml.GetNodes("/VideoDownload/Item[@ID='1']")[0];
            // Empty receiveBytes and IsState 0 from the insert are now 205824 and 1.
            Assert.Equal(new[] { "205824", "1" }, new[] { item["receiveBytes"], item["IsState"] });
            Assert.NotEqual("", item["CompletionTime"]);
        }

        [Fact]
        public void Manager_IsVideoExistence_FindsTheBitRate_DeleteRemovesTheFiles()
        {
            // Bit rate 2 puts the files under A_2 in the folder.
            manager.AddDownLoadVideo(Lesson(A), 2, false, folder);
            WaitIdle(A);
            // bitRate starts at 1 so the assert below shows IsVideoExistence overwrote it with the
            // folder it actually found.
            int bitRate = 1; string directory = "";
            Assert.True(manager.IsVideoExistence(A, folder, ref bitRate, ref directory));
            Assert.Equal(2, bitRate);
            // GetDirectoryLength sums the bytes under the found A_2 directory.
            Assert.Equal(410624, manager.GetDirectoryLength(directory));
            // C was never downloaded here, so no folder or record exists for it.
            Assert.False(manager.IsVideoExistence(C, folder, ref bitRate, ref directory));

            Assert.True(manager.DeleteVideo(A, 2, folder));
            Assert.False(Directory.Exists(Path.Combine(folder, A + "_2")));
            Assert.False(manager.IsVideoExistence(A, folder, ref bitRate, ref directory));
            Assert.False(manager.DeleteVideo(A, 2, folder));
        }

        /// <summary>
        /// Controls.Find searches nested containers; the first match is clicked as a user would.
        /// </summary>
        static void Click(Form form, string button) { ((Button)form.Controls.Find(button, true)[0]).PerformClick(); }

        [Fact]
        public void VideoDownload_WritesTheItemsAndStartsThem_ARefusedClassAnswersTheServersMessage()
        {
            var user = SignIn();
            var details = IocContainer.GetInstance().Resolve<IClassDetailService>();
            // Class 6003 is refused by the server; its message is what the dialog keeps.
            using (var refused = new VideoDownload { ClassDetail = details.GetDetail(user, "6003", "0", "0"), EndTime = "2020-06-30 23:59:59" })
            {
                refused.Show();
                ((TreeView)refused.Controls.Find("tvLesson", true)[0]).Nodes[0].Nodes[0].Checked = true;
                // With a lesson ticked, OK asks the server and gets the refusal back.
                Click(refused, "btnOk");
                // The dialog stays open with no OK result, and Msg carries the server's text
                // unchanged.
                Assert.NotEqual(DialogResult.OK, refused.DialogResult);
                Assert.Equal("课程已过期，不能下载", refused.Msg);
            }

            var detail = details.GetDetail(user, "6001", "0", "0");
            // Year and EndTime set here become the YearTh and EndTime fields of each stored item.
            using (var dialog = new VideoDownload { ClassDetail = detail, Year = "2024", EndTime = "2030-12-31 23:59:59" })
            {
                dialog.Show();
                var tree = (TreeView)dialog.Controls.Find("tvLesson", true)[0];
                Assert.Equal(new[] { "第一章 会计概述", "第二章 资产" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Ticked out of order, second chapter's second lesson first, yet items[0] in the
                // XML is chapter 91's first lesson, as asserted below.
                tree.Nodes[1].Nodes[1].Checked = true;
                tree.Nodes[0].Nodes[0].Checked = true;
                Click(dialog, "btnOk");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // Both chosen lessons are queued on the shared manager; the test waits until each is
            // downloaded.
            WaitIdle(A, "a7e1c0d2f370004_e");

            var doc = new XmlDocument();
            doc.Load(Path.Combine("Data", Gload.LoginUserName, "VideoDownload.xml"));
            var items = doc.SelectNodes("/VideoDownload/Item").Cast<XmlElement>().ToList();
            Assert.Equal(2, items.Count);
            var first = items[0];
            // ID, dCourseId and MyClassId are written as attributes, and the ID attribute matches
            // the ID child element.
            Assert.Equal(new[] { first["ID"].InnerText, "70001", "6001" }, new[] { "ID", "dCourseId", "MyClassId" }.Select(first.GetAttribute));
            // The child elements are compared in exact order, so adding or reordering fields
            // breaks this assert.
            Assert.Equal(new[] { "ID", "MyClassId", "MyClassName", "ChapterID", "ChapterName", "dCourseId", "name", "TeacherId", "TeacherName", "YearTh", "Clear", "JointIndex", "ChapterIndex", "videoTime", "outerVideoId", "videoSize", "receiveBytes", "IsState", "CompletionTime", "EndTime", "VideoFilePath", "AddTime" },
                first.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
            // After the download, videoSize and receiveBytes are both 205824 and IsState is 1.
            Assert.Equal(new[] { "91", "第一章 会计概述", "1.1 会计的概念与目标", "301", "王老师", "2024", "标清", "1", "1", A, "205824", "205824", "1" },
                new[] { "ChapterID", "ChapterName", "name", "TeacherId", "TeacherName", "YearTh", "Clear", "JointIndex", "ChapterIndex", "outerVideoId", "videoSize", "receiveBytes", "IsState" }.Select(k => first[k].InnerText));
            Assert.Equal(new[] { "92", "2", "2", "a7e1c0d2f370004_e" }, new[] { "ChapterID", "JointIndex", "ChapterIndex", "outerVideoId" }.Select(k => items[1][k].InnerText));
            int bitRate = 1; string directory = "";
            // The stored VideoFilePath is the folder IsVideoExistence needs to find A again.
            Assert.True(manager.IsVideoExistence(A, first["VideoFilePath"].InnerText, ref bitRate, ref directory));

            // the lessons already taken are shown as such and cannot be ticked again
            using (var again = new VideoDownload { ClassDetail = detail, Year = "2024", EndTime = "2030-12-31 23:59:59" })
            {
                again.Show();
                var tree = (TreeView)again.Controls.Find("tvLesson", true)[0];
                // A lesson already stored is labelled with the downloaded suffix; the untaken one
                // beside it is not.
                Assert.EndsWith("（已下载）", tree.Nodes[0].Nodes[0].Text);
                Assert.DoesNotContain("已下载", tree.Nodes[0].Nodes[1].Text);
                // Nothing is ticked, since the downloaded row cannot be ticked, so OK shows the
                // "choose a lesson" message instead of closing.
                Click(again, "btnOk");
                Assert.Equal("请选择要下载的课时", again.Controls.Find("lblMsg", true)[0].Text);
            }
        }

        [Fact]
        public void SafeguardAgreement_RefusesAnEmptyOrWrongIdCard_AcceptsAValidOne()
        {
            // student2's agreement for class 6001 starts unsigned, with stateTf "0".
            var user = SignIn("student2", "abc123");
            var api = IocContainer.GetInstance().Resolve<ICourseApiService>();
            using (var form = new SafeguardAgreement { MyclassId = "6001" })
            {
                form.Show();
                Assert.Contains("视频授课确认书", form.Controls.Find("txtContent", true)[0].Text);
                // The phone number is filled in from the signed-in user.
                Assert.Equal("13800000002", form.Controls.Find("txtTel", true)[0].Text);
                form.Controls.Find("txtTrueName", true)[0].Text = "李小红";
                // Both an empty ID card and a ten-digit one fail the local check, and the server
                // record stays unsigned each time.
                foreach (var wrong in new[] { "", "1234567890" })
                {
                    form.Controls.Find("txtIdCard", true)[0].Text = wrong;
                    Click(form, "btnAgree");
                    Assert.Equal("请输入正确的身份证号码", form.Controls.Find("lblError", true)[0].Text);
                    Assert.NotEqual(DialogResult.OK, form.DialogResult);
                    Assert.Equal("0", api.GetUserProtoco(user, "6001").stateTf);
                }
                // An 18-character ID card ending in X passes; the server then holds stateTf "1"
                // and this number as codeId.
                form.Controls.Find("txtIdCard", true)[0].Text = "11010519491231002X";
                Click(form, "btnAgree");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            var signed = api.GetUserProtoco(user, "6001");
            Assert.Equal(new[] { "1", "11010519491231002X" }, new[] { signed.stateTf, signed.codeId });
        }

        static Dictionary<string, string> Item(string chapter, int joint)
        {
            // Builds one stored download record; ID and dCourseId are chapter plus joint, for
            // example ("1", 2) gives "12". VideoFilePath points nowhere, so no file is ever found
            // for it.
            return new Dictionary<string, string> { { "ID", chapter + joint }, { "MyClassId", "6001" }, { "ChapterID", chapter }, { "ChapterName", "第" + chapter + "章" }, { "ChapterIndex", chapter }, { "dCourseId", chapter + joint }, { "name", "课时" + joint }, { "TeacherId", "301" }, { "JointIndex", joint.ToString() }, { "outerVideoId", "v" + chapter + joint }, { "VideoFilePath", "/nonexistent" }, { "Clear", "标清" }, { "EndTime", "" }, { "videoSize", "" }, { "receiveBytes", "" } };
        }

        /// <summary>What a row's delete button raises once the record is gone.</summary>
        static void RaiseDelete(JointControl joint)
        {
            ((Action<JointControl>)typeof(JointControl).GetField("DeleteJoint", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(joint))(joint);
        }

        [Fact]
        public void ChapterControl_OpensClosesAndGivesBackTheHeightOfDeletedRows()
        {
            // Rows are given in the order 2, 1, 3 so the layout check below shows they are placed
            // by JointIndex.
            var chapter = new ChapterControl { ClassChapter = new List<Dictionary<string, string>> { Item("1", 2), Item("1", 1), Item("1", 3) }, ChapterWidth = 830 };
            var cleared = new List<string>();
            chapter.ClearChapter += (control, height, isDel) => cleared.Add(height + " " + isDel);
            // The closed height, before any rows are opened.
            int header = chapter.Height;
            // Opening returns the height the rows need: 3 rows × 30 + 10 = 100. The chapter does
            // not grow by itself, so the test adds it.
            int opened = chapter.LoadFristJoint();
            Assert.Equal(3 * 30 + 10, opened);
            chapter.Height += opened;
            var joints = chapter.GetJoint();
            Assert.Equal(new[] { "1", "2", "3" }, joints.OrderBy(j => j.Top).Select(j => j.DownLoadJoint["JointIndex"]));

            // Deleting an open row raises ClearChapter with 30 and false (the chapter still has
            // rows), and the chapter gives back those 30 pixels.
            RaiseDelete(joints[0]);
            Assert.Equal("30 False", cleared.Last());
            Assert.Equal(header + opened - 30, chapter.Height);
            // Unload closes the chapter and returns what is still open, 100 − 30 = 70; a second
            // Unload returns 0.
            Assert.Equal(opened - 30, chapter.Unload());
            Assert.Equal(0, chapter.Unload());
            Assert.Equal(header, chapter.Height);

            // closed, a row gives back nothing; the last row gives back the whole chapter
            RaiseDelete(chapter.GetJoint()[0]);
            Assert.Equal("0 False", cleared.Last());
            RaiseDelete(chapter.GetJoint()[0]);
            Assert.Equal(header + " True", cleared.Last());

            var closed = new ChapterControl { ClassChapter = new List<Dictionary<string, string>> { Item("2", 1) } };
            // LoadJoint builds the rows without opening them, so Unload has nothing to give back.
            closed.LoadJoint();
            Assert.Single(closed.GetJoint());
            Assert.Equal(0, closed.Unload());

            // A stored record without a name is named from the class's details and kept under a new
            // ID; one whose chapter the class lacks stays unnamed, and the XML is left free.
            SignIn();
            var xml = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
            // Chapter 91 with course 70001 exists in class 6001; chapter 99 does not.
            var unnamed = Item("91", 1); unnamed.Remove("name"); unnamed["dCourseId"] = "70001";
            var lost = Item("99", 1); lost.Remove("name");
            // Written with the same ID, dCourseId and MyClassId attributes the download dialog
            // uses.
            foreach (var item in new[] { unnamed, lost }) xml.InsertNode("Item", true, "VideoDownload", new Hashtable { { "ID", item["ID"] }, { "dCourseId", item["dCourseId"] }, { "MyClassId", "6001" } }, item);
            new ChapterControl { ClassChapter = new List<Dictionary<string, string>> { lost, unnamed } }.LoadJoint();
            var named = xml.GetNodes("/VideoDownload/Item[@dCourseId='70001']").Single();
            Assert.Equal("1.1 会计的概念与目标", named["name"]);
            // The named record was stored again under a new ID, not its original "911".
            Assert.NotEqual("911", named["ID"]);
            // Loading releases the XML lock it takes, so downloads can still write completions.
            Assert.True(manager.CanWriteXml);
        }

        [Fact]
        public void SecondaryControl_ARowsDeleteLeavesThePagesListWhole()
        {
            var xml = new XmlHelper("VideoDownload", Gload.LoginUserName, "VideoDownload");
            var list = new List<Dictionary<string, string>> { Item("1", 1), Item("1", 2) };
            foreach (var item in list) xml.InsertNode("Item", true, "VideoDownload", new Hashtable { { "ID", item["ID"] } }, item);
            using (var main = new Main())
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                var page = new SecondaryControl { ListChapter = list, MyClassId = "6001" };
                // LoadChapter builds one ChapterControl from ListChapter in the private
                // panelContainer.
                PlayTests.Call(page, "LoadChapter");
                var chapter = PlayTests.Field<Panel>(page, "panelContainer").Controls.OfType<ChapterControl>().Single();
                // 确定 in the delete dialog once it is open
                timer.Tick += (s, e) => { foreach (var form in Application.OpenForms.OfType<DeleteDownloadFrm>().ToList()) Click(form, "btnOK"); };
                timer.Start();
                var row = chapter.GetJoint().Single(j => j.DownLoadJoint["ID"] == "11");
                // The private click handler runs as if the row's delete button were pressed.
                PlayTests.Call(row, "btnDel_Click", row, EventArgs.Empty);
                // Only row 12 remains, and the XML item with ID 11 is gone.
                Assert.Equal(new[] { "12" }, chapter.GetJoint().Select(j => j.DownLoadJoint["ID"]));
                Assert.Empty(xml.GetNodes("/VideoDownload/Item[@ID='11']"));
                // 下载更多 reads the teacher from the page's first row
                Assert.Equal(new[] { "301", "301" }, page.ListChapter.Select(x => x["TeacherId"]));

                // Shown, a page follows completed downloads; left by 返回, it no longer does.
                using (var form = new Form())
                {
                    var shown = new SecondaryControl { ListChapter = list.Skip(1).ToList(), MyClassId = "6001" };
                    // The private static delegate behind Gload's completion event; follows()
                    // checks whether one of its handlers belongs to this page.
                    var completed = typeof(Gload).GetField("OnDownloadCompletedEvent", BindingFlags.Static | BindingFlags.NonPublic);
                    Func<bool> follows = () => ((Delegate)completed.GetValue(null))?.GetInvocationList().Any(d => d.Target == shown) == true;
                    form.Controls.Add(shown);
                    // Showing the page subscribes it; 返回 with null arguments unsubscribes it.
                    form.Show();
                    Assert.True(follows());
                    PlayTests.Call(shown, "btnGoBack_Click", null, null);
                    Assert.False(follows());
                }
            }
        }
    }
}
