/*
 * Tests the business services resolved from the IoC container against the shared local SQLite
 * context. Rows are seeded either through the services or straight through the context's bulk
 * copy, then read back through the service queries. Every id comes from NewId, so one test's rows
 * never match another test's user or class filters, even on a store reused across runs. Item and
 * Record build fully populated entities so each test only varies the fields it checks. Direct
 * queries on Db look at raw table contents the services hide, such as soft-deleted rows or
 * duplicate counts.
 */
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using Elrivio.Service.Business.Impl;
using Elrivio.SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Elrivio.Tests
{
    /// <summary>
    /// Services over the local SQLite store (DapperContext), resolved through IocContainer.
    /// Every test uses ids of its own (a fresh suffix per run), so rows of other tests and of
    /// earlier runs do not meet.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Goes through the container's singleton on every call; the casts in the first test rely
        /// on it handing back the concrete Impl classes.
        /// </summary>
        static T Resolve<T>() { return IocContainer.GetInstance().Resolve<T>(); }
        static DapperContext Db { get { return DapperContext.GetInstance(); } }
        /// <summary>
        /// A GUID in "N" format is 32 hex digits without hyphens, so the id is the prefix, a hyphen
        /// and 12 hex digits (48 random bits), e.g. "setup-" followed by 12 digits.
        /// </summary>
        static string NewId(string prefix) { return prefix + "-" + Guid.NewGuid().ToString("N").Substring(0, 12); }

        [Fact]
        public void ResolvedServicesHaveTheirImportsSet()
        {
            // The casts reach properties that are not on the interfaces; a non-null value shows
            // the container filled in the API service each business service depends on, and a
            // different implementation would make the cast throw.
            Assert.NotNull(((ClassDetailService)Resolve<IClassDetailService>()).CourseApiService);
            Assert.NotNull(((ClassListService)Resolve<IClassListService>()).CourseApiService);
            Assert.NotNull(((LoginService)Resolve<ILoginService>()).LoginApiService);
            Assert.NotNull(((ViolationService)Resolve<IViolationService>()).ViolationApiService);
            Assert.NotNull(((VideoPlayRecordService)Resolve<IVideoPlayRecordService>()).VideoPlayRecordApiService);
        }

        [Fact]
        public void SetUpItem_AddOrUpdateReplacesTheUsersRow()
        {
            var service = Resolve<ISetUpItemService>();
            string user = NewId("setup");
            // A fresh user has no row yet, so the first AddOrUpdate has to insert and the second
            // has to update.
            Assert.Null(service.GetByUserId(user));
            service.AddOrUpdate(new SetUpItem { UserID = user, Definition = "1", VideoPath = "D:\\v", IsAutoDownLoad = false });
            // Every field changes, and the path holds non-ASCII characters, so the assertions
            // below show both that the whole row was replaced and that text round-trips through
            // SQLite unchanged.
            service.AddOrUpdate(new SetUpItem { UserID = user, Definition = "2", VideoPath = "E:\\视频", IsAutoDownLoad = true });
            var got = service.GetByUserId(user);
            Assert.Equal("2", got.Definition);
            Assert.Equal("E:\\视频", got.VideoPath);
            Assert.True(got.IsAutoDownLoad);
            // Counting raw rows proves the second call replaced the row; GetByUserId alone could
            // still pass with two rows present.
            Assert.Equal(1, Db.GetList<SetUpItem>("select * from SetUpItem where UserID=@user", new { user }).Count);
        }

        /// <summary>
        /// ChapterID, ClassDetailId and the names are composed from class, chapter and order, e.g.
        /// class "c-x", chapter 1, order 2 gives ClassDetailId "c-x1-2", which GetByDcourseId looks
        /// up later.
        /// </summary>
        static DownloadItem Item(string user, string myClass, string parent, long chapter, int order, DateTime end)
        {
            return new DownloadItem
            {
                UserId = user, MyClassId = myClass, ParentClassid = parent, TeacherId = "t1", TeacherName = "王老师",
                ChapterIndex = chapter, Orders = order, ChapterID = myClass + chapter, ChapterName = "第" + chapter + "章",
                ClassDetailId = myClass + chapter + "-" + order, name = "第" + order + "讲", EndTime = end, AddTime = DateTime.Now
            };
        }

        [Fact]
        public void DownloadItem_SaveQueryUpdateDelete()
        {
            var service = Resolve<IDownloadItemService>();
            string user = NewId("dl"), myClass = NewId("c"), parent = NewId("p"), other = NewId("p");
            var end = new DateTime(2030, 1, 1);
            // This item has its own class, a different parent and an end date one year earlier, so
            // the class queries skip it and the end-time filter excludes it.
            var nameless = Item(user, NewId("c"), other, 1, 1, end.AddYears(-1));
            nameless.ChapterName = null; nameless.name = null;
            // Chapter 2 is passed first, so the ordered query below must sort on its own.
            service.Save(new List<DownloadItem>
            {
                Item(user, myClass, parent, 2, 1, end), Item(user, myClass, parent, 1, 2, end),
                Item(user, myClass, parent, 1, 1, end), nameless
            });
            var all = service.GetALL(user);
            Assert.Equal(4, all.Count);
            // Non-zero ids show the store assigned keys on save.
            Assert.All(all, x => Assert.True(x.Id > 0));

            var ordered = service.GetByMyClassIdAndTeacherID(myClass, "t1", user);
            // Expected order is ChapterIndex, then Orders: (1,1), (1,2), (2,1), though saved as
            // (2,1), (1,2), (1,1).
            Assert.Equal(new[] { "1-1", "1-2", "2-1" }, ordered.Select(x => x.ChapterIndex + "-" + x.Orders));
            Assert.Equal(end, ordered[0].EndTime);

            // a class whose end date on the server (ClassInfo) differs from the download's
            Db.SqlBulkCopyByDatatable("ClassInfo", new List<ClassInfo>
            {
                new ClassInfo { UserId = user, MyClassId = parent, EndDateTime = "2030-01-01" },
                new ClassInfo { UserId = user, MyClassId = other, EndDateTime = "2030-01-01" }
            });
            // After this, the three items under parent carry the same end date as parent's
            // ClassInfo row, while the nameless item under other ends a year earlier, so it alone
            // is expected back.
            service.Update(parent, end); // stores the end date without its time, as the validity check does
            var changed = service.GetByMyClassId(new List<string> { parent, other }, user);
            Assert.Equal(other, Assert.Single(changed).ParentClassid);

            // The composed id myClass + "1-2" selects the chapter 1, order 2 item.
            var one = service.GetByDcourseId(myClass + "1-2", user);
            one.ReceiveBytes = 1024; one.VideoSize = 2048; one.IsDownloadState = 1;
            service.Update(one);
            var updated = service.GetByDcourseId(myClass + "1-2", user);
            Assert.Equal(1024, updated.ReceiveBytes);
            Assert.Equal(1, updated.IsDownloadState);
            // The cutoff falls between the nameless item's end date and the others', so only the
            // three later-ending items count.
            Assert.Equal(3, service.GetByEndTime(new DateTime(2029, 6, 1), user).Count);

            service.DeleteById(one.Id);
            Assert.Null(service.GetByDcourseId(myClass + "1-2", user));
            // Removes the two myClass items still stored after the delete by id, leaving only the
            // nameless one.
            service.DeleteByMyclassId(myClass, "t1", user);
            var left = Assert.Single(service.GetALL(user));
            // Concatenating two nulls gives "", so this checks both name fields came back null or
            // empty.
            Assert.Equal("", left.ChapterName + left.name);
        }

        /// <summary>
        /// Records differ only in class id and times; StartPlayTime is five minutes before
        /// PlayDate, and UpdateTime equals it.
        /// </summary>
        static VideoPlayRecord Record(string user, string myClass, DateTime playDate)
        {
            return new VideoPlayRecord
            {
                UserId = user, MyClassId = myClass, ParentClassid = "p", TeacherId = "t1", DCourseId = "d1", Position = "30",
                EndTime = new DateTime(2030, 1, 1), PlayDate = playDate, UpdateTime = playDate, StartPlayTime = playDate.AddMinutes(-5)
            };
        }

        [Fact]
        public void VideoPlayRecord_SaveKeepsTheTenNewest()
        {
            var service = Resolve<IVideoPlayRecordService>();
            string user = NewId("vpr");
            var start = new DateTime(2024, 3, 1, 8, 0, 0);
            // Twelve saves, PlayDate one hour apart, two more than the number kept.
            for (int i = 0; i < 12; i++)
            {
                service.Save(Record(user, "c" + i, start.AddHours(i)));
            }
            var all = service.GetALL(user);
            Assert.Equal(10, all.Count);
            // Range(2, 10) reversed is 11 down to 2: newest first, with c0 and c1, the two oldest,
            // dropped.
            Assert.Equal(Enumerable.Range(2, 10).Reverse().Select(i => "c" + i), all.Select(x => x.MyClassId));
            Assert.Equal(start.AddHours(11), all[0].PlayDate);
        }

        [Fact]
        public void VideoPlayRecord_SoftDeleteAndSynchroLists()
        {
            var service = Resolve<IVideoPlayRecordService>();
            string user = NewId("vpr");
            service.Save(Record(user, "a", DateTime.Now.AddHours(-2)));
            service.Save(Record(user, "b", DateTime.Now.AddHours(-1)));
            // as GetNewestCourseStudyRecord stores the server's records: already synchronised
            var server = Record(user, "s", DateTime.Now);
            server.IsSynchro = true;
            // Inserted with bulk copy rather than Save so the IsSynchro flag is stored exactly as
            // set.
            Db.SqlBulkCopyByDatatable("VideoPlayRecord", new List<VideoPlayRecord> { server });
            var synced = Assert.Single(service.GetByIsSynchroList(user, true));
            Assert.Equal("s", synced.MyClassId);
            Assert.True(synced.IsSynchro);
            Assert.Equal(new[] { "a", "b" }, service.GetByIsSynchroList(user, false).Select(x => x.MyClassId).OrderBy(x => x));

            // an update makes the record unsynchronised again
            synced.Position = "95";
            // Afterwards no synchronised record is left, so updating clears the flag.
            service.Update(synced);
            Assert.Empty(service.GetByIsSynchroList(user, true));
            Assert.Equal("95", service.GetByMyClassIdAndTeacherId("s", "t1", user).Position);

            var a = service.GetByMyClassIdAndTeacherId("a", "t1", user);
            // Delete takes an int id, hence the cast.
            service.Delete(user, (int)a.Id);
            Assert.Null(service.GetByMyClassIdAndTeacherId("a", "t1", user));
            // GetALL leaves out the soft-deleted "a", so "b" and "s" remain.
            Assert.Equal(2, service.GetALL(user).Count);
            Assert.DoesNotContain(service.GetByIsSynchroList(user, false), x => x.MyClassId == "a");
            // soft delete: the row stays, marked, for Delstudylog to report
            Assert.Single(Db.GetList<VideoPlayRecord>("select * from VideoPlayRecord where UserId=@user and IsDelete=1", new { user }));

            // Deleting by user alone hides every record, yet the raw count of 3 shows none was
            // physically removed.
            service.Delete(user);
            Assert.Empty(service.GetALL(user));
            Assert.Equal(3, Db.GetList<VideoPlayRecord>("select * from VideoPlayRecord where UserId=@user", new { user }).Count);
        }

        [Fact]
        public void Violation_StateFilter()
        {
            var service = Resolve<IViolationService>();
            string user = NewId("vio");
            service.SaveViolationUser(new List<ViolationUser>
            {
                new ViolationUser { BlackId = 1459, ProcessName = "transmission-qt", UserId = user, IsUpload = 0 },
                new ViolationUser { BlackId = 7, ProcessName = "obs", UserId = user, IsUpload = 1 }
            });
            // The violation table is shared, so results are narrowed to this test's user; as
            // asserted, state 1 returns the IsUpload 0 row, state 2 the IsUpload 1 row, and 0
            // both.
            Func<int, IEnumerable<string>> mine = state => service.GetViolationUser(state).Where(x => x.UserId == user).Select(x => x.ProcessName);
            Assert.Equal(new[] { "transmission-qt" }, mine(1));
            Assert.Equal(new[] { "obs" }, mine(2));
            Assert.Equal(new[] { "obs", "transmission-qt" }, mine(0).OrderBy(x => x));
            // The BlackId stored on save comes back unchanged.
            Assert.Equal(1459, service.GetViolationUser(1).First(x => x.UserId == user).BlackId);
        }

        [Fact]
        public void ClassDetail_ReadsStoredRows()
        {
            var service = Resolve<IClassDetailService>();
            string user = NewId("cd"), id = NewId("mc");
            var userInfo = new User { UserId = user };
            // Two editions under one class id: the default one by t1 and a second by t2.
            Db.SqlBulkCopyByDatatable("ClassDetailList", new List<ClassDetailList>
            {
                new ClassDetailList { Id = id, UserId = user, TeacherId = "t1", TeacherName = "王老师", IsDefault = 1, MyClassName = "默认版" },
                new ClassDetailList { Id = id, UserId = user, TeacherId = "t2", TeacherName = "李老师", IsDefault = 0, MyClassName = "李版" }
            });
            Db.SqlBulkCopyByDatatable("ClassChapter", new List<ClassChapter>
            {
                new ClassChapter { ChapterID = id + "c1", ID = "1", MyClassId = id, TeacherId = "t1", ChapterName = "第一章", Order = 1, UserId = user },
                new ClassChapter { ChapterID = id + "c2", ID = "2", MyClassId = id, TeacherId = "t2", ChapterName = "李一章", Order = 1, UserId = user }
            });
            // orders are stored as strings in the order "2", "10", "1", and the "10" row has a
            // null name.
            Db.SqlBulkCopyByDatatable("ClassDetail", new[] { "2", "10", "1" }.Select(o => new ClassDetail
            {
                ClassDetailId = id + "c1-" + o, ChapterID = id + "c1", myClassId = id, teacherId = "t1", orders = o, name = o == "10" ? null : "第" + o + "讲", UserId = user
            }).ToList());

            // With "0" as the last two arguments, the default edition is returned.
            var model = service.GetDetail(userInfo, id, "0", "0");
            Assert.Equal("王老师", model.TeacherName);
            var chapter = Assert.Single(model.myClassChapter);
            Assert.Equal("第一章", chapter.ChapterName);
            // Numeric order; a string sort would give "1", "10", "2".
            Assert.Equal(new[] { "1", "2", "10" }, chapter.myClassDetail.Select(x => x.orders));
            // The null name is read back as an empty string.
            Assert.Equal("", chapter.myClassDetail[2].name);

            // The first id is unknown here; the class id and teacher t2 in the last two arguments
            // pick the non-default edition.
            var other = service.GetDetail(userInfo, "x", id, "t2");
            Assert.Equal("李版", other.MyClassName);
            Assert.Equal("李一章", Assert.Single(other.myClassChapter).ChapterName);
        }

        [Fact]
        public void TeacherEdition_ReadsStoredRows()
        {
            var service = Resolve<ITeacherEditionService>();
            string a = NewId("te"), b = NewId("te"), t1 = NewId("t"), t2 = NewId("t");
            // Class a lists itself and b as its related class ids.
            Db.SqlBulkCopyByDatatable("TeacherVersionMyClassInfo", new List<TeacherVersionMyClassInfo>
            {
                new TeacherVersionMyClassInfo { MyClassId = a, MyClassIds = a + "," + b, AddDate = DateTime.Now }
            });
            Db.SqlBulkCopyByDatatable("Years", new List<Years> { new Years { MyClassId = a, Yearth = "2023" }, new Years { MyClassId = b, Yearth = "2024" } });
            Db.SqlBulkCopyByDatatable("TeacherVersion", new List<TeacherVersion>
            {
                new TeacherVersion { MyClassId = a, TeacherId = t1, VersionTitle = "张版" },
                new TeacherVersion { MyClassId = b, TeacherId = t1, VersionTitle = "张版" },
                new TeacherVersion { MyClassId = b, TeacherId = t2, VersionTitle = "李版" }
            });
            Db.SqlBulkCopyByDatatable("TeacherInfo", new List<TeacherInfo> { new TeacherInfo { TeacherId = t1, TeacherName = "张" }, new TeacherInfo { TeacherId = t2, TeacherName = "李" } });

            var edition = service.GetTeacherEdition(new User { UserId = NewId("u") }, a);
            // Years come back newest first, so b's year precedes a's.
            Assert.Equal(new[] { "2024", "2023" }, edition.Years.Select(x => x.Yearth));
            // Both teachers appear under b's year, since b has one version by each.
            Assert.Equal(new[] { t1, t2 }.OrderBy(x => x), edition.Years[0].Teacher.Select(x => x.TeacherId).OrderBy(x => x));
            // t1 has versions in both classes yet appears once; sorting on TeacherId == t2 only
            // puts t2 last.
            Assert.Equal(new[] { "张", "李" }, edition.Teacher.OrderBy(x => x.TeacherId == t2).Select(x => x.TeacherName));
        }

        [Fact]
        public void ClassList_LocalListWithItsClasses()
        {
            var service = Resolve<IClassListService>();
            string user = NewId("cl"), classId = NewId("k");
            Db.SqlBulkCopyByDatatable("ClassList", new List<ClassList> { new ClassList { ClassId = classId, ClassName = "会计", UserId = user, AddDate = DateTime.Now } });
            // The third class belongs to another class id and must not show under this list.
            Db.SqlBulkCopyByDatatable("ClassInfo", new List<ClassInfo>
            {
                new ClassInfo { ClassId = classId, MyClassId = "m1", MyClassName = "初级", UserId = user, AddDate = DateTime.Now },
                new ClassInfo { ClassId = classId, MyClassId = "m2", MyClassName = "中级", UserId = user, AddDate = DateTime.Now },
                new ClassInfo { ClassId = NewId("k"), MyClassId = "m3", UserId = user, AddDate = DateTime.Now }
            });
            string error = null;
            // The error message is passed by ref; this test only checks the returned list.
            var list = service.GetUsercourse(new User { UserId = user }, ref error);
            var item = Assert.Single(list);
            Assert.Equal("会计", item.ClassName);
            Assert.Equal(new[] { "m1", "m2" }, item.MyClassList.Select(x => x.MyClassId).OrderBy(x => x));
            // The lookup is by class id within this user's rows.
            Assert.Equal("中级", service.GetByMyClassId("m2", user).MyClassName);
        }
    }
}
