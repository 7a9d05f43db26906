/*
 * End-to-end tests of the program's services against the ElrivioApi process that ApiFixture
 * starts. Each test checks both what the online call returns and what it leaves in the local
 * SQLite database, read through DapperContext. Services are resolved from the program's
 * IocContainer, so the tests use the application's own wiring. Most tests begin with SignIn, which
 * logs a student in and waits for the saved User row. WaitFor polls for writes that land after a
 * call returns, Offline runs a block on a thread without network, and Call changes server state
 * directly with a user's Auth cookie.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using Elrivio.SQLite;
using Xunit;

namespace Elrivio.Tests
{
    /// <summary>The online jobs of the services, run against the web API stand-in (stubs/ElrivioApi).</summary>
    [Collection("api")]
    public class ApiTests
    {
        private readonly ApiFixture api;
        public ApiTests(ApiFixture api) { this.api = api; }

        static T Get<T>() { return IocContainer.GetInstance().Resolve<T>(); }
        static DapperContext Db { get { return DapperContext.GetInstance(); } }
        static ICourseApiService Course { get { return Get<ICourseApiService>(); } }

        /// <summary>
        /// Checks up to 100 times at 50 ms, about 5 seconds, then asserts once more. A condition
        /// that turns true at the end passes; one that never does fails the test.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(50);
            Assert.True(done());
        }

        /// <summary>Signs student1 in online and waits until the sign-in is saved locally.</summary>
        static User SignIn(string name = "student1", string pwd = "123456")
        {
            // Login reports failures through the ref string; here only a non-null user is
            // required.
            string error = "";
            var user = Get<ILoginService>().Login(name, pwd, ref error);
            Assert.NotNull(user);
            // The wait is needed because later steps, such as the offline login and the row
            // checks, read the User row with this Auth from SQLite.
            WaitFor(() => Db.GetFirst<User>("select * from User where Auth=@Auth", new { user.Auth }) != null);
            return user;
        }

        /// <summary>
        /// Imports unshare from the C library. SetLastError lets Marshal.GetLastWin32Error return
        /// errno when the call fails.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        static extern int unshare(int flags);

        /// <summary>Runs the action on a thread moved into a new, empty network namespace (CLONE_NEWNET), so the network check of that thread reports offline.</summary>
        static void Offline(Action action)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    // unshare moves only the calling thread into the new namespace, which is why
                    // the action runs on its own thread while the test thread keeps its network. A
                    // nonzero result, for example without the needed privilege, fails the test
                    // with errno.
                    if (unshare(0x40000000) != 0) throw new InvalidOperationException("unshare(CLONE_NEWNET) failed: " + Marshal.GetLastWin32Error());
                    // Any exception, including a failed assertion, is caught on the worker thread
                    // and rethrown as an inner exception after Join. An unhandled exception on a
                    // raw thread would end the process instead of failing the test.
                    action();
                }
                catch (Exception ex) { error = ex; }
            });
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception("offline run failed", error);
        }

        /// <summary>
        /// Sends the user's Auth as a cookie so the server acts for that session, and decodes the
        /// body as UTF-8. A non-success status surfaces as a WebException.
        /// </summary>
        string Call(User user, string path)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers.Add("Cookie", "Auth=" + user.Auth + ";");
                return client.DownloadString(api.BaseUrl + path);
            }
        }

        [Fact]
        public void SignIn_OnlineSavesUser_OfflineSignsInFromIt()
        {
            var login = Get<ILoginService>();
            string error = "";
            // A wrong password online gives null and the server's error text in the ref string.
            Assert.Null(login.Login("student1", "wrong", ref error));
            Assert.Equal("用户名或密码错误", error);
            var user = SignIn();
            Assert.Equal("1001", user.UserId);
            Assert.False(string.IsNullOrEmpty(user.AuthGuid));
            // The saved Pwd must not equal the typed password, so the local copy is stored in some
            // other form.
            Assert.NotEqual("123456", Db.GetFirst<User>("select * from User where Auth=@Auth", new { user.Auth }).Pwd);

            bool offline = false;
            User local = null, refused = null;
            string localError = "";
            Offline(() =>
            {
                offline = !CommFunction.IsNetworkAvailable("");
                // Offline, the same account is reached by its other login name and must match the
                // saved row's Auth. A wrong password then gets the local error text, which differs
                // from the online one.
                local = login.Login("13800000001", "123456", ref localError);
                refused = login.Login("student1", "wrong", ref localError);
            });
            Assert.True(offline);
            Assert.Equal(user.Auth, local.Auth);
            Assert.Null(refused);
            Assert.Equal("本地用户或密码错误", localError);
        }

        [Fact]
        public void LoginAuto_RemembersTheSignIn()
        {
            var login = Get<ILoginService>();
            // Both flags are set to "1". Signing in with the values read back shows the stored
            // password comes back in a form Login accepts.
            login.SaveOrUpdateLoginAuto(new LoginAuto { UserId = "1002", UserName = "student2", UserPwd = "abc123", keepPassword = "1", AutoLogin = "1" });
            var auto = login.LoginAuto();
            Assert.Equal("1", auto.AutoLogin);
            Assert.Equal("1002", SignIn(auto.UserName, auto.UserPwd).UserId);
        }

        [Fact]
        public void MyClasses_FetchedSavedThenServedFromSqlite()
        {
            var user = SignIn();
            var classes = Get<IClassListService>();
            // Deleting the user's classes first forces GetUsercourse to fetch from the server. The
            // second call, after both rows are saved, is served from SQLite, where the rows carry
            // database Ids above 0.
            classes.DeleteALL(user.UserId);
            string error = "";
            var fetched = classes.GetUsercourse(user, ref error);
            Assert.Equal(new[] { "11", "12" }, fetched.Select(c => c.ClassId));
            // In the server's data, the second class has a single entry marked expired (IsExpire
            // 1).
            Assert.Equal(1, fetched[1].MyClassList.Single().IsExpire);
            WaitFor(() => Db.GetList<ClassInfo>("select * from ClassInfo where UserId='1001'").Count == 2);

            var local = classes.GetUsercourse(user, ref error);
            Assert.All(local, c => Assert.True(c.Id > 0));
            Assert.Equal("2030-12-31 23:59:59", local.Single(c => c.ClassId == "11").MyClassList.Single().EndDateTime);
        }

        [Fact]
        public void ClassContent_FetchedAndSaved()
        {
            var user = SignIn();
            var content = Get<IScomtentClassService>();
            content.DeleteALL(user.UserId);
            var fetched = content.GetClasScomtent(user, "5001");
            Assert.Equal(new[] { "6001", "6002" }, fetched.Select(c => c.MyClassId));
            Assert.Equal("6", fetched[0].CourseNum);
            WaitFor(() => content.GetClasScomtent(user.UserId, "6002") != null);
            // Fetching a second parent class must add its child 6003 without removing the rows
            // saved for 5001, as the check on 6002 then confirms.
            content.GetClasScomtent(user, "5002");
            WaitFor(() => content.GetClasScomtent(user.UserId, "6003") != null);
            Assert.NotNull(content.GetClasScomtent(user.UserId, "6002"));
            // Each row returned for parent 5001 carries 5001 as ParentClassId.
            Assert.All(content.GetClasScomtent(user, "5001"), c => Assert.Equal("5001", c.ParentClassId));
        }

        [Fact]
        public void ClassDetail_ChaptersAndLessonsInOrder_ReadBackFromSqlite()
        {
            var user = SignIn();
            var detail = Get<IClassDetailService>();
            detail.DeleteALL(user.UserId);
            // The first fetch saves a ClassDetailList row with IsDefault 1. The loop then checks
            // that the server copy and the SQLite copy agree on teacher, chapter order and lesson
            // order.
            var fetched = detail.GetDetail(user, "5001", "6001", "0");
            Assert.NotNull(Db.GetFirst<ClassDetailList>("select * from ClassDetailList where UserId='1001' and Id='6001' and IsDefault=1"));
            var local = detail.GetDetail(user, "5001", "6001", "0");
            foreach (var d in new[] { fetched, local })
            {
                Assert.Equal("301", d.TeacherId);
                Assert.Equal(new[] { "第一章 会计概述", "第二章 资产" }, d.myClassChapter.Select(c => c.ChapterName));
                Assert.Equal(new[] { "70003", "70004" }, d.myClassChapter[1].myClassDetail.Select(l => l.dCourseId));
            }
            // An unknown class id gives null instead of an empty detail.
            Assert.Null(detail.GetDetail(user, "5001", "6099", "0"));
            detail.GetDetail(user, "5001", "6002", "0");
            // Fetching another class's detail leaves the first class's saved row in place.
            Assert.NotNull(Db.GetFirst<ClassDetailList>("select * from ClassDetailList where UserId=@UserId and Id=@Id", new { UserId = "1001", Id = "6001" }));
        }

        [Fact]
        public void TeacherEditions_FetchedThenServedFromSqlite()
        {
            var user = SignIn();
            var editions = Get<ITeacherEditionService>();
            // DeleteALL takes no user, so it clears every saved edition. The first call fetches
            // the two years 6001 and 6004; the second call, for 6004, is answered from saved rows,
            // with the years newest first.
            editions.DeleteALL();
            var fetched = editions.GetTeacherEdition(user, "6001");
            Assert.Equal(new[] { "6001", "6004" }, fetched.Years.Select(y => y.MyClassId));
            Assert.Equal(new[] { "王老师版", "李老师版" }, fetched.Years[0].Teacher.Select(t => t.VersionTitle));
            WaitFor(() => Db.GetList<TeacherInfo>("select * from TeacherInfo").Count == 2);

            var local = editions.GetTeacherEdition(user, "6004");
            Assert.Equal(new[] { "2024", "2023" }, local.Years.Select(y => y.Yearth));
            Assert.Equal(new[] { "301" }, local.Years[1].Teacher.Select(t => t.TeacherId));
        }

        [Fact]
        public void Repeat_FailsForAnEarlierSignIn()
        {
            var first = SignIn();
            var second = SignIn();
            string msg = "";
            // After two sign-ins, only the later Auth counts as current. Repeat fails with the
            // signed-in-elsewhere text for the first user object and succeeds for the second.
            Assert.False(Course.Repeat(ref msg, first));
            Assert.Equal("您的账号已在其他地方登录，请重新登录", msg);
            Assert.True(Course.Repeat(ref msg, second));
        }

        [Fact]
        public void Downloads_MachineCodesAreKeptPerClass()
        {
            var user = SignIn();
            string msg = "";
            // A first download of class 6002 is logged, checked and cancelled. Two downloads under
            // other machine codes are then logged straight on the server. After that, the class
            // reports the machine limit (the text mentions 2) and a further download is refused.
            Assert.True(Course.Downlog("6002", "70031", user));
            Assert.True(Course.Isdown("6002", user, ref msg));
            Assert.True(Course.Canceldown(user, "6002"));
            Call(user, "api/Downlog?myclassid=6002&dcourseid=70031&code=PC-A&machine=pc");
            Call(user, "api/Downlog?myclassid=6002&dcourseid=70032&code=PC-B&machine=pc");
            Assert.False(Course.Isdown("6002", user, ref msg));
            Assert.Contains("2台", msg);
            Assert.False(Course.Downlog("6002", "70031", user));
            // Class 5002 fails Isdown with the expired-class text.
            Assert.False(Course.Isdown("5002", user, ref msg));
            Assert.Equal("课程已过期，不能下载", msg);
        }

        [Fact]
        public void Agreement_AddedAndReadBack()
        {
            var user = SignIn();
            // Before agreeing, stateTf is "0". After Addprotoco it is "1", and the name and phone
            // come back unchanged, including spaces and the plus sign. An unknown class id is
            // refused.
            Assert.Equal("0", Course.GetUserProtoco(user, "5001").stateTf);
            Assert.True(Course.Addprotoco(user, "21", "5001", "+86 139-0000-0000", "张小明"));
            var agreement = Course.GetUserProtoco(user, "5001");
            Assert.Equal("1", agreement.stateTf);
            Assert.Equal("张小明", agreement.trueName);
            Assert.Equal("+86 139-0000-0000", agreement.tel);
            Assert.False(Course.Addprotoco(user, "21", "9999", "13900000000", "张小明"));
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                Assert.Contains("初级会计职称 全程班", client.DownloadString(Course.PlayProtocoContent("5001")));
        }

        [Fact]
        public void ClassValidity_UpdatesDownloadItemsAndPlayRecords()
        {
            var user = SignIn();
            Db.ExecuteNonQuery("delete from DownloadItem where UserId='1001'");
            Db.ExecuteNonQuery("delete from VideoPlayRecord where UserId='1001'");
            var items = Get<IDownloadItemService>();
            items.Save(new List<DownloadItem> { new DownloadItem { ParentClassid = "5001", MyClassId = "6001", dCourseId = "70001", name = "1.1", ChapterName = "第一章", UserId = "1001", EndTime = new DateTime(2029, 1, 1) } });
            // The saved item ends on 2029-01-01. GetMyClassValidity asks the server about class
            // 5001 and rewrites the item's EndTime to the server's 2030-12-31.
            Assert.True(Course.GetMyClassValidity(user, "5001", new DateTime(2029, 1, 1)));
            Assert.Equal(new DateTime(2030, 12, 31), items.GetALL("1001").Single().EndTime);
            // a class the server refuses (not bought) leaves the next class's items updated
            items.Update("5001", new DateTime(2029, 1, 1));
            // The list form is called with an unbought class 9999 placed first. The following
            // assert shows that one refused class does not stop the remaining items being updated.
            Course.GetMyClassValidity(user, new[] { new DownloadItem { ParentClassid = "9999" } }.Concat(items.GetALL("1001")).ToList());
            Assert.Equal(new DateTime(2030, 12, 31), items.GetALL("1001").Single().EndTime);
            // For class 5002 with a 2020 date, the check returns false.
            Assert.False(Course.GetMyClassValidity(user, "5002", new DateTime(2020, 6, 30)));

            var records = Get<IVideoPlayRecordService>();
            records.Save(new VideoPlayRecord { ParentClassid = "5002", MyClassId = "6003", TeacherId = "302", DCourseId = "70041", UserId = "1001", Position = "10", EndTime = DateTime.Now.AddYears(1), PlayDate = DateTime.Now, UpdateTime = DateTime.Now, StartPlayTime = DateTime.Now });
            Course.GetMyClassValidity(user, new[] { new VideoPlayRecord { ParentClassid = "9999" } }.Concat(records.GetALL("1001")).ToList());
            // The play record was saved to end a year from now; after the check, its EndTime lies
            // in the past.
            Assert.True(records.GetALL("1001").Single().EndTime < DateTime.Now);
        }

        [Fact]
        public void StudyRecords_SyncedFetchedAndDeleted()
        {
            var user = SignIn();
            Db.ExecuteNonQuery("delete from VideoPlayRecord where UserId='1001'");
            var records = Get<IVideoPlayRecordService>();
            var sync = Get<IVideoPlayRecordApiService>();
            foreach (var lesson in new[] { "70001", "70002" })
            {
                // 70001 starts three minutes ago at position 30, and 70002 one minute ago at
                // position 120. Each record's PlayDate is 50 seconds after its start.
                var start = DateTime.Now.AddMinutes(lesson == "70002" ? -1 : -3);
                records.Save(new VideoPlayRecord { ParentClassid = "5001", MyClassId = "6001", TeacherId = "301", DCourseId = lesson, UserId = "1001", Position = lesson == "70002" ? "120" : "30", EndTime = new DateTime(2030, 12, 31), PlayDate = start.AddSeconds(50), UpdateTime = start, StartPlayTime = start });
            }
            Assert.True(sync.SynNewsSytudytime());
            // SynNewsSytudytime syncs only the newest record, so the synchronized list holds just
            // 70002. SynSytudytime then syncs the rest, which brings the count to 2.
            Assert.Equal(new[] { "70002" }, records.GetByIsSynchroList("1001").Select(r => r.DCourseId));
            Assert.True(sync.SynSytudytime());
            Assert.Equal(2, records.GetByIsSynchroList("1001").Count);

            Db.ExecuteNonQuery("delete from VideoPlayRecord where UserId='1001'");
            // With the local table empty, GetNewestCourseStudyRecord restores only the server's
            // newest record, 70002 at position 120.
            sync.GetNewestCourseStudyRecord();
            var newest = records.GetALL("1001").Single();
            Assert.Equal("70002", newest.DCourseId);
            Assert.Equal("120", newest.Position);

            Db.ExecuteNonQuery("update VideoPlayRecord set IsDelete=1 where UserId='1001'");
            // Rows flagged IsDelete are removed on the server and then locally. After that, the
            // server's newest record is 70001.
            Assert.True(sync.Delstudylog());
            Assert.Empty(Db.GetList<VideoPlayRecord>("select * from VideoPlayRecord where UserId='1001'"));
            sync.GetNewestCourseStudyRecord();
            Assert.Single(records.GetALL("1001"));
            Assert.Equal("70001", records.GetALL("1001").Single().DCourseId);
        }

        [Fact]
        public void Blacklist_SyncedAndViolationsUploaded()
        {
            SignIn();
            var violations = Get<IViolationService>();
            Db.ExecuteNonQuery("delete from BlackList");
            Get<IViolationApiService>().GetBlackList();
            // The three blacklist rows may be saved after GetBlackList returns, so the test polls
            // for them.
            WaitFor(() => violations.GetBlackList().Count == 3);
            Db.ExecuteNonQuery("delete from ViolationUser");
            violations.SaveViolationUser(new List<ViolationUser> { new ViolationUser { BlackId = 2, ProcessName = "obs64", UserId = "1001" } });
            // Saving a violation while online leaves ViolationUser empty, so the entry is sent
            // rather than kept locally.
            Assert.Empty(violations.GetViolationUser());
        }

        [Fact]
        public void VideoDownload_ProgressCompletionPauseDelete()
        {
            // Files go under Data/apitest-video in the test folder. The progress handler pauses
            // the second video on its first progress event, so that download ends paused rather
            // than completed.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "apitest-video");
            var download = new Elrivio.VideoDownLoad.ClassDownLoad("elrivio", "elrivio-secret", "elrivio-token");
            var progress = new List<long>();
            string completed = null, paused = null, error = null;
            bool? deleted = null;
            download.OnCurrentBitRate += (v, a, b) => { };
            download.OnDownloadProgress += (v, received, total) => { progress.Add(received); if (v == "b8f2d1e3a470011_e") download.PauseDownload(); };
            download.OnDownloadCompleted += (v, kind, ok) => completed = v;
            download.OnPauseDownloadEvent += v => paused = v;
            download.OnErrorInfo += (v, code, msg) => error = msg;
            download.OnDeleteEventInfo += (ok, v, bitRate, msg) => deleted = ok;

            download.StartDownLoad("a7e1c0d2f370001_e", 2, folder);
            Assert.Null(error);
            Assert.Equal("a7e1c0d2f370001_e", completed);
            // The asserts follow StartDownLoad directly, so the download has finished by the time
            // it returns; the last received count must be 410624.
            Assert.Equal(410624, progress.Last());

            download.StartDownLoad("b8f2d1e3a470011_e", 3, folder);
            Assert.Equal("b8f2d1e3a470011_e", paused);
            // DeleteVideo returns 1 and raises the delete event with success, both for the paused
            // video and for the completed one.
            Assert.Equal(1, download.DeleteVideo("b8f2d1e3a470011_e", 3, folder));
            Assert.True(deleted);
            Assert.Equal(1, download.DeleteVideo("a7e1c0d2f370001_e", 2, folder));

            download.StartDownLoad("no-such-video", 2, folder);
            // An unknown video id is reported through OnErrorInfo with the video-info-failed text.
            Assert.Equal("视频信息获取失败", error);
        }
    }
}
