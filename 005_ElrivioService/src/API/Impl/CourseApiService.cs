/*
 * Fetches the signed-in user's courses, course content, chapter details, teacher editions,
 * protocol data and validity dates from a remote HTTP API, and copies several of these responses
 * into local tables through DapperContext. Each request method resolves an endpoint with
 * GetApiAddress, sends the user's Auth token as a header, deserializes the body into
 * ApiResponse<T> and branches on its s field. The save helpers follow a delete-then-bulk-insert
 * pattern scoped by user or class id, so each call replaces the previous local copy instead of
 * merging with it. Most saves run on a background Task that is not awaited, while GetDetail blocks
 * until its save finishes. Failures are logged and turned into null, true or false rather than
 * thrown, and the validity checks push new end dates into download-item and play-record services
 * resolved from IocContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elrivio.Entity;
using Elrivio.Comm;
using Elrivio.SQLite;
using System.ComponentModel.Composition;
using Elrivio.Service.Business;

namespace Elrivio.Service.API.Impl
{
    #region 课程相关API服务
    /// <summary>
    /// Exported to MEF composition under the ICourseApiService contract. Apart from the logger the
    /// class keeps no state, so each call stands alone and only the local tables link one call to
    /// the next.
    /// </summary>
    [Export(typeof(ICourseApiService))]
    public class CourseApiService : BaseApi, IDependency, ICourseApiService
    {
        /// <summary>
        /// Shared by every catch block in the class, which is where all swallowed exceptions end
        /// up.
        /// </summary>
        private log4net.ILog logger = log4net.LogManager.GetLogger(typeof(CourseApiService));

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal in the SQL
        /// strings built below, for example O'Neil becomes O''Neil. Null gives an empty string, and
        /// non-string values go through ToString first, so an integer IsDefault of 1 becomes "1".
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value == null ? string.Empty : value.ToString().Replace("'", "''");
        }

        #region 获取用户课程
        /// <summary>
        /// 获取用户课程
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public List<ClassList> GetUsercourse(User userInfo, ref string error)
        {
            // Returns the server's class list and, when the call succeeds with at least one class,
            // refreshes the local ClassList and ClassInfo tables in the background.
            try
            {
                // The endpoint key is resolved to a full URL, and no query string is added because
                // the Auth header identifies the user.
                string address = GetApiAddress("getUsercourse");
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                // A null response is the only case treated as a network problem; a parsed response
                // with any status goes down the other branch.
                var resultObj = HttpWebHelper.HttpGet(address, headerDic);

                List<ClassList> classList = null;
                if (resultObj != null)
                {
                    ApiResponse<List<ClassList>> get_Class_State = JsonSerializer<ApiResponse<List<ClassList>>>.DeserializeJsonToObject(resultObj.responseJosn);
                    // The local save only happens when s is "10006" and the list is non-empty, so
                    // an empty result leaves the previously stored classes untouched.
                    if (get_Class_State.s == "10006")
                    {
                        if (get_Class_State.list.Count > 0)
                        {
                            classList = get_Class_State.list;
                            // Fire-and-forget, so the method returns before the rows are written,
                            // and any failure inside SaveClass is logged there and never reaches
                            // the caller.
                            Task.Run(() =>
                            {
                                SaveClass(classList, userInfo);
                            });
                        }
                    }
                    // The deserialized list is returned whatever the status code is; only the
                    // background save depends on the status.
                    return get_Class_State.list;
                }
                else
                {
                    // The ref error is set only on this path. On success or on an exception it
                    // keeps whatever the caller passed in.
                    error = "请检查网络";
                    return null;
                }

            }
            catch (Exception ue)
            {
                // Exceptions, including JSON parse failures, are logged and turn into a null
                // result with error left unchanged.
                logger.Error(ue);
                return null;
            }
        }

        /// <summary>
        /// 保存服务器获取的科目列表到数据库
        /// </summary>
        /// <param name="classList"></param>
        private void SaveClass(List<ClassList> classList, User userInfo)
        {
            // Replaces the user's whole class hierarchy locally: all ClassList and ClassInfo rows
            // for the user are deleted and rebuilt from the server list.
            try
            {
                // An empty list skips both the deletes and the inserts, so the old rows survive.
                if (classList.Count > 0)
                {
                    DapperContext context = DapperContext.GetInstance();
                    //将课程插入科目表中
                    context.ExecuteNonQuery(string.Format("delete from ClassList where UserId='{0}'", EscapeSql(userInfo.UserId)));

                    // Each entry is rebuilt and stamped with the caller's UserId and the current
                    // time. That stamp is what the user-scoped deletes match on the next refresh.
                    classList = classList.Select(item => new ClassList
                    {
                        ClassId = item.ClassId,
                        ClassName = item.ClassName,
                        UserId = userInfo.UserId,
                        MyClassList = item.MyClassList,
                        AddDate = DateTime.Now
                    }).ToList();
                    // Bulk insert by table name; the object's properties must line up with the
                    // ClassList columns.
                    context.SqlBulkCopyByDatatable("ClassList", classList);

                    //修改课程类型后删除课程
                    context.ExecuteNonQuery($"delete from ClassInfo where UserId='{EscapeSql(userInfo.UserId)}'");

                    // Flattens each class's MyClassList into ClassInfo rows that keep the parent
                    // ClassId as a link. For example, two classes holding three and one
                    // sub-classes give four ClassInfo rows.
                    var classInfoList = classList.SelectMany(item => item.MyClassList, (item, myItem) => new ClassInfo
                    {
                        MyClassId = myItem.MyClassId,
                        MyClassName = myItem.MyClassName,
                        ClassId = item.ClassId,
                        ZhuHeTf = myItem.ZhuHeTf,
                        Coverpic = myItem.Coverpic,
                        EndDateTime = myItem.EndDateTime,
                        BzcName = myItem.BzcName,
                        XieyiId = myItem.XieyiId,
                        XieyiName = myItem.XieyiName,
                        NewMyClassId = myItem.NewMyClassId,
                        Relearn = myItem.Relearn,
                        IsExpire = myItem.IsExpire,
                        UserId = userInfo.UserId,
                        courseNum = myItem.courseNum,
                        tecaherName = myItem.tecaherName,
                        AddDate = DateTime.Now
                    }).ToList();

                    // The two tables are written in separate steps with no shared rollback here,
                    // so if this insert fails the new ClassList rows stay without their ClassInfo
                    // rows.
                    context.SqlBulkCopyByDatatable("ClassInfo", classInfoList);
                }
            }
            catch (Exception ue)
            {
                // Errors are only logged, because this runs on a background task with no caller to
                // report to.
                logger.Error(ue);
            }
        }
        #endregion

        #region 获取课件信息
        /// <summary>
        /// 获取课件信息
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="classid"></param>
        /// <returns></returns>
        public List<ScomtentClassInfo> GetClasScomtent(User userInfo, string classid)
        {
            // Fetches the sub-classes of one class and stores them locally in the background under
            // that class id.
            HttpResponse resultObj = null;
            try
            {
                // The class id is appended to the query string as given, with no encoding.
                string address = GetApiAddress("Getmyclasscomtent") + "?myclassid=" + classid;
                 
                if (address == null) address = "";
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                resultObj = HttpWebHelper.HttpGet(address, headerDic);
                if (resultObj != null)
                {
                    // The body is first read as ApiResponse<object> so the status can be checked
                    // before it is bound to the Classcomtent shape.
                    var jresult = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                    if (jresult.s == "10006")
                    {
                        // The same JSON is parsed a second time into the typed model, and only
                        // after the status check has passed.
                        var result = JsonSerializer<ApiResponse<Classcomtent>>.DeserializeJsonToObject(resultObj.responseJosn);
                        // The save runs in the background without being awaited. It receives the
                        // same list that is returned, but it projects into a new list and does not
                        // replace the caller's reference.
                        Task.Run(() =>
                        {
                            SaveScomtentClass(classid, userInfo.UserId, result.list.myClass);
                        });
                        // Any status other than "10006", a null response or an exception gives
                        // null.
                        return result.list.myClass;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return null;
            }
        }

        /// <summary>
        /// 保存科目
        /// </summary>
        /// <param name="scomtentClassList"></param>
        private void SaveScomtentClass(string parentClassId, string userId, List<ScomtentClassInfo> scomtentClassList)
        {
            // Replaces the stored sub-classes for one user and parent class; rows under other
            // parent classes are left alone.
            try
            {
                // The projection below fills ParentClassId and UserId, which the server items do
                // not carry. A null CourseNum is stored as an empty string.
                DapperContext context = DapperContext.GetInstance();
                //新增字段 ParentClassId,UserId,TeacherName, StudyCount, CourseNum
                scomtentClassList = scomtentClassList.Select(item => new ScomtentClassInfo
                {
                    MyClassId = item.MyClassId,
                    MyClassName = item.MyClassName,
                    ParentClassId = parentClassId,
                    UserId = userId,
                    TeacherName = item.TeacherName,
                    NewMyClassId = item.NewMyClassId,
                    StudyCount = item.StudyCount,
                    CourseNum = item.CourseNum == null ? "" : item.CourseNum,
                    AddDate = DateTime.Now
                }).ToList();
                // The delete matches both user and parent id, so refreshing one class does not
                // erase the cached content of another.
                context.ExecuteNonQuery($"delete from ScomtentClassInfo where UserId='{EscapeSql(userId)}' and ParentClassId='{EscapeSql(parentClassId)}'");
                // Inserted after the delete, so for this user and parent only the newest server
                // list remains.
                context.SqlBulkCopyByDatatable("ScomtentClassInfo", scomtentClassList);
            }
            catch (Exception ue)
            {
                // Logged only, because the method is always started through Task.Run.
                logger.Error(ue);
            }
        }
        #endregion

        #region 获取手机端章节详情版本暂停使用
        /// <summary>
        /// 手机端章节详情
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public ClassDetailList GetDetail(User userInfo, string id, string myclassid, string teacherid)
        {
            // Loads one class's chapter tree, rebuilds it with composite keys and user stamps,
            // saves it synchronously and then returns it.
            try
            {
                HttpResponse resultObj = null;
                string address = GetApiAddress("GetDetail");
                // The three ids go into the query string unencoded and in this fixed order.
                address = address + "?&id=" + id + "&myclassid=" + myclassid + "&teacherid=" + teacherid ?? "";
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                resultObj = HttpWebHelper.HttpGet(address, headerDic);
                if (resultObj != null)
                {
                    // The status check decides between the rebuild-and-save path and a logged
                    // null.
                    var classResult = JsonSerializer<ApiResponse<ClassDetailList>>.DeserializeJsonToObject(resultObj.responseJosn);
                    if (classResult.s == "10006")
                    {
                        ClassDetailList detailList = classResult.list;
                        // The stored id is myclassid unless that is "0", in which case id is used
                        // instead. For example, myclassid "0" and id "57" give "57".
                        var classId = myclassid != "0" ? myclassid : id;
                        detailList.Id = classId;
                        // Without chapters the rebuild is skipped, but the header row is still
                        // saved and returned.
                        if (detailList != null && detailList.myClassChapter != null && detailList.myClassChapter.Count > 0)
                        {
                            detailList.myClassChapter = detailList.myClassChapter.Select(item =>
                             {
                                 var chapter = new ClassChapter();
                                 // The chapter key concatenates class id, YearTh, chapter ID and
                                 // Order with no separator. For example, "57", "3", "12" and 1
                                 // give "573121".
                                 chapter.ChapterID = detailList.Id + detailList.YearTh + item.ID + item.Order;
                                 chapter.ID = item.ID;
                                 chapter.TeacherId = detailList.TeacherId;
                                 chapter.MyClassId = detailList.Id;
                                 chapter.ChapterName = item.ChapterName;
                                 // Each lesson is copied into a fresh ClassDetail that carries the
                                 // user and chapter links used by the ClassDetail table.
                                 chapter.myClassDetail = item.myClassDetail.Select(classDetail =>
                                 {
                                     var detail = new ClassDetail();
                                     // The lesson key extends the chapter key with dCourseId, so
                                     // "573121" plus lesson "8" gives "5731218".
                                     detail.ClassDetailId = detailList.Id + detailList.YearTh + item.ID + item.Order + classDetail.dCourseId;
                                     detail.dCourseId = classDetail.dCourseId;
                                     detail.name = classDetail.name;
                                     // Built with the same formula as the chapter's own ChapterID,
                                     // which is what ties each lesson row to its chapter row.
                                     detail.ChapterID = detailList.Id + detailList.YearTh + item.ID + item.Order;
                                     detail.myClassId = detailList.Id;
                                     detail.teacherId = classDetail.teacherId;
                                     detail.orders = classDetail.orders;
                                     detail.freelistenTf = classDetail.freelistenTf;
                                     detail.isLast = classDetail.isLast;
                                     detail.playTime = classDetail.playTime;
                                     detail.freelistenUrl = classDetail.freelistenUrl;
                                     detail.liuchangUrl = classDetail.liuchangUrl;
                                     detail.chaoqingUrl = classDetail.chaoqingUrl;
                                     detail.schedule = classDetail.schedule;
                                     detail.videoTime = classDetail.videoTime;
                                     detail.outerVideoId = classDetail.outerVideoId;
                                     detail.UserId = userInfo.UserId;
                                     detail.AddDate = DateTime.Now;
                                     return detail;
                                 }).ToList();

                                 chapter.Order = item.Order;
                                 chapter.UserId = userInfo.UserId;
                                 chapter.AddDate = DateTime.Now;
                                 return chapter;
                             }).ToList();
                        }

                        // Unlike the other saves this one is awaited with Wait, so the local
                        // tables are written before detailList is returned. Failures inside the
                        // save are caught there and do not stop the return.
                        Task.Run(() =>
                        {
                            //保存数据
                            SaveClassDetail(classId, teacherid, userInfo.UserId, detailList);
                        }).Wait();
                        // The returned object also carries the UserId, AddDate and IsDefault that
                        // SaveClassDetail set on it.
                        return detailList;
                    }
                    else
                    {
                        // A non-"10006" status is logged at info level rather than as an error.
                        logger.Info("无法查到课程详情页章节列表");
                        return null;
                    }
                }
                else
                {
                    logger.Info("无法查到课程详情页章节列表");
                    return null;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return null;
            }
        }

        /// <summary>
        /// Writes a chapter tree to three tables: the header row, the chapters and the lessons.
        /// Each step sits in its own try, so one failing step does not stop the next.
        /// </summary>
        private void SaveClassDetail(string id, string teacherid, string userId, ClassDetailList detailList)
        {
            try
            {
                DapperContext context = DapperContext.GetInstance();
                // These fields are set on the caller's object, not on a copy, and the Wait in
                // GetDetail makes the change visible to the caller.
                detailList.UserId = userId;
                detailList.AddDate = DateTime.Now;
                // A teacher id of "0" marks this entry as the default edition; otherwise IsDefault
                // keeps whatever the server sent.
                if (teacherid == "0")
                {
                    detailList.IsDefault = 1;
                }
                //删除课程数据
                try
                {
                    // The old header row for this user and Id is removed first, so the insert
                    // below leaves exactly one row.
                    context.ExecuteNonQuery($"delete from ClassDetailList where UserId='{EscapeSql(detailList.UserId)}' and Id='{EscapeSql(detailList.Id)}'");
                    // A hand-built single-row insert in which every text value passes through
                    // EscapeSql and AddDate is written as yyyy-MM-dd HH:mm:ss text.
                    var sql = $"insert into ClassDetailList(Id,MyClassId,ClassId,MyClassName,CourseId,MultiVersion,Explain,StudyUrl,Coverpic,IsBuy,YearTh,TeacherId,TeacherName,IsDown,CourseNum,UserId,IsDefault,AddDate)values('{EscapeSql(detailList.Id)}','{EscapeSql(detailList.MyClassId)}', '{EscapeSql(detailList.ClassId)}','{EscapeSql(detailList.MyClassName)}', '{EscapeSql(detailList.CourseId)}', '{EscapeSql(detailList.MultiVersion)}','{EscapeSql(detailList.Explain)}','{EscapeSql(detailList.StudyUrl)}', '{EscapeSql(detailList.Coverpic)}', '{EscapeSql(detailList.IsBuy)}', '{EscapeSql(detailList.YearTh)}','{EscapeSql(detailList.TeacherId)}','{EscapeSql(detailList.TeacherName)}','{EscapeSql(detailList.IsDown)}', '{EscapeSql(detailList.CourseNum)}', '{EscapeSql(detailList.UserId)}', '{EscapeSql(detailList.IsDefault)}', '{detailList.AddDate.ToString("yyyy-MM-dd HH:mm:ss")}')";
                    context.ExecuteNonQuery(sql);
                }
                catch (Exception le)
                {
                    // A header failure is logged and the chapter and lesson saves still run.
                    logger.Error(le);
                }
                //这里检查是否有值
                if (detailList != null && detailList.myClassChapter != null && detailList.myClassChapter.Count > 0)
                {
                    try
                    {
                        // Chapters are replaced per user and MyClassId before being bulk inserted.
                        context.ExecuteNonQuery($"delete from ClassChapter where UserId='{EscapeSql(detailList.UserId)}' and myclassid='{EscapeSql(detailList.MyClassId)}'");
                        context.SqlBulkCopyByDatatable("ClassChapter", detailList.myClassChapter);
                    }
                    catch (Exception re)
                    {
                        // The class id is appended to the log entry so the failing course can be
                        // identified.
                        logger.Error(re + $"\r\n*****************保存章节出错课程" + detailList.MyClassId);
                    }

                    try
                    {
                        // Gathers every lesson from every chapter into one list so it can be
                        // replaced in a single delete and bulk insert.
                        var chapterDetaillist = detailList.myClassChapter.SelectMany(item => item.myClassDetail, (item, itemDetail) => itemDetail).ToList();
                        context.ExecuteNonQuery($"delete from ClassDetail where UserId='{EscapeSql(detailList.UserId)}' and myclassid='{EscapeSql(detailList.MyClassId)}'");
                        context.SqlBulkCopyByDatatable("ClassDetail", chapterDetaillist);
                    }
                    catch (Exception ex)
                    {
                        // Lesson failures are logged separately from chapter failures, so one can
                        // succeed while the other fails.
                        logger.Error(ex + $"\r\n*****************保存子章节出错课程" + detailList.MyClassId);
                    }
                }
                else
                {
                    // An empty chapter list leaves any existing ClassChapter and ClassDetail rows
                    // in place.
                    logger.Info("无法查到章节列表");
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
            }
        }
        #endregion

        #region 获取版本
        /// <summary>
        /// 获取版本
        /// </summary>
        /// <param name="userInfo"></param>
        public TeacherEdition GetTeacherEdition(User userInfo, string classid)
        {
            // Fetches the edition and teacher data for one class and caches it in the background.
            HttpResponse resultObj = null;
            try
            {
                string address = GetApiAddress("GetEdition") + "?myclassid=" + classid;

                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                resultObj = HttpWebHelper.HttpGet(address, headerDic);
                if (resultObj != null)
                {
                    // The inner try keeps a parse failure separate from a request failure, but
                    // both end as a logged null.
                    try
                    {
                        var result = JsonSerializer<ApiResponse<TeacherEdition>>.DeserializeJsonToObject(resultObj.responseJosn);
                        if (result.s == "10006")
                        {
                            // The background save is not awaited, so a caller reading the local
                            // tables right away may still see the old rows.
                            Task.Run(() =>
                            {
                                SaveTeacherEdition(userInfo.UserId, result.list);
                            });
                            return result.list;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return null;
            }
        }

        /// <summary>
        /// Replaces the cached Years, TeacherVersionMyClassInfo, TeacherVersion and TeacherInfo
        /// rows for the classes in this edition response.
        /// </summary>
        private void SaveTeacherEdition(string userId, TeacherEdition teacherEdition)
        {
            // The context is obtained outside the try, and the single try below means the first
            // failing table stops all the later ones.
            var context = DapperContext.GetInstance();
            try
            {
                // The MyClassIds of all Years entries scope the deletes. Ids 5 and 9 produce
                // in('5','9'), each one escaped.
                var myClassInfoId = teacherEdition.Years.Select(x => x.MyClassId).ToList();
                //删除教师版本
                context.ExecuteNonQuery("delete from Years where MyClassId in('" + string.Join("','", myClassInfoId.Select(EscapeSql).ToArray()) + "')");
                //保存YearsSQL
                context.SqlBulkCopyByDatatable("Years", teacherEdition.Years);
                //保存科目下版本
                var teacherVersionMyClassInfo = teacherEdition.Years.Select(item => new TeacherVersionMyClassInfo
                {
                    MyClassId = item.MyClassId,
                    MyClassIds = string.Join(",", teacherEdition.Years.Select(k => k.MyClassId).ToList()),
                    AddDate = DateTime.Now
                }).ToList();
                // Each Years entry gets a row whose MyClassIds holds every sibling id joined by
                // commas. With ids 5 and 9 this gives two rows, each carrying "5,9".
                context.ExecuteNonQuery("delete from TeacherVersionMyClassInfo where MyClassId in('" + string.Join("','", myClassInfoId.Select(EscapeSql).ToArray()) + "')");
                context.SqlBulkCopyByDatatable("TeacherVersionMyClassInfo", teacherVersionMyClassInfo);
                //将教师分装成列表
                var userTeacher = teacherEdition.Years.SelectMany(item => item.Teacher, (item, teacher) => teacher).ToList();
                // The teachers from all Years entries were flattened into one list, and their old
                // version rows are removed by class id before being inserted again.
                context.ExecuteNonQuery("delete from TeacherVersion where MyClassId in('" + string.Join("','", myClassInfoId.Select(EscapeSql).ToArray()) + "')");
                context.SqlBulkCopyByDatatable("TeacherVersion", userTeacher);
                // Names are taken from VersionTitle with the character "版" removed and duplicates
                // dropped. They pick the TeacherInfo rows to delete, while the rows inserted come
                // from teacherEdition.Teacher.
                var teacherName = userTeacher.Select(x => x.VersionTitle.Replace("版", "")).Distinct().ToList();
                context.ExecuteNonQuery("delete from TeacherInfo where TeacherName in ('" + string.Join("','", teacherName.Select(EscapeSql).ToArray()) + "')");
                context.SqlBulkCopyByDatatable("TeacherInfo", teacherEdition.Teacher);
            }
            catch (Exception ex)
            {
                // A failure here is only logged, which leaves whatever tables were already
                // rewritten in their new state.
                logger.Error(ex);
            }
        }
        #endregion

        #region 上报课程下载
        /// <summary>
        /// 上报课程下载
        /// </summary>
        /// <param name="userInfo"></param>
        public bool Downlog(string myclassid, string dcourseid, User userInfo)
        {
            // Reports a lesson download for this machine, returning false only when the server
            // answers with a status other than "10006".
            HttpResponse resultObj = null;
            try
            {
                string address = GetApiAddress("Downlog");
                // The query carries the class id, the lesson id, the value from
                // HardDiskVal.HDVal() and machine=pc.
                address = address + "?myclassid=" + myclassid + "&dcourseid=" + dcourseid + "&code=" + HardDiskVal.HDVal() + "&machine=pc";

                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                resultObj = HttpWebHelper.HttpGet(address, headerDic);
                if (resultObj != null)
                {
                    var jresult = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                    var msg = jresult.msg;
                    if (jresult.s == "10006")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A missing response counts as true, like an exception, so network trouble
                    // does not block the caller.
                    return true;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                // Exceptions are logged and also give true.
                return true;
            }
        }
        #endregion

        #region 查询课程是否下载
        /// <summary>
        /// 查询课程是否下载
        /// </summary>
        /// <param name="userInfo"></param>
        public bool Isdown(string myclassid, User userInfo, ref string msg)
        {
            // Asks whether this machine may download the class. The server's msg is copied to the
            // caller whenever a response is parsed.
            HttpResponse resultObj = null;
            try
            {
                string address = GetApiAddress("Isdown");
                // Same code and machine parameters as Downlog, but with no lesson id.
                address = address + "?myclassid=" + myclassid + "&code=" + HardDiskVal.HDVal() + "&machine=pc";
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                resultObj = HttpWebHelper.HttpGet(address, headerDic);
                if (resultObj != null)
                {
                    var jresult = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                    // msg is written before the status check, so the caller gets the server text
                    // on both true and false.
                    msg = jresult.msg;
                    if (jresult.s == "10006")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A missing response or an exception gives true and leaves msg as the caller
                    // passed it.
                    return true;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return true;
            }
        }
        #endregion

        #region 查询购买时间判断是否缴过费
        /// <summary>
        /// 查询购买时间判断是否缴过费
        /// </summary>
        /// <param name="userInfo"></param>
        public bool Repeat(ref string msg, User userInfo)
        {
            // Checks the user's payment status with the server. It returns false only for a parsed
            // status other than "10006", and copies the server message into msg.
            HttpResponse resultObj = null;
            try
            {
                string address = GetApiAddress("Repeat");
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                // The request is sent with no query parameters; the Auth header alone identifies
                // the user.
                resultObj = HttpWebHelper.HttpGet(address, headerDic);
                if (resultObj != null)
                {
                    var jresult = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                    msg = jresult.msg;
                    if (jresult.s == "10006")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // As in the other report methods, network failure and exceptions give true.
                    return true;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return true;
            }
        }
        #endregion

        #region 添加用户条款
        /// <summary>
        /// 添加用户条款
        /// </summary>
        /// <param name="userInfo"></param>
        public bool Addprotoco(User userInfo, string codeId, string myClassId, string tel, string trueName)
        {
            // Posts the user's agreement details as form parameters, keyed CodeId, MyClassId, Tel
            // and TrueName.
            HttpResponse resultObj = null;
            try
            {
                string address = GetApiAddress("addprotoco");
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("CodeId", codeId);
                param.Add("MyClassId", myClassId);
                param.Add("Tel", tel);
                param.Add("TrueName", trueName);
                // The parameter dictionary is the request body, and the Auth header is sent
                // alongside it.
                resultObj = HttpWebHelper.HttpPost(address, param, headerDic, "");
                if (resultObj != null)
                {
                    var jresult = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                    if (jresult.s == "10006")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A missing response or an exception counts as success.
                    return true;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return true;
            }
        }
        #endregion

        #region 获取视频授课协议信息
        /// <summary>
        /// 获取视频授课协议信息
        /// </summary>
        /// <param name="userInfo"></param>
        public UserProtoco GetUserProtoco(User userInfo, string myclassid)
        {
            // Returns the agreement record for a class when the status is "10006", and null in
            // every other case.
            HttpResponse resultObj = null;
            try
            {
                // The class id goes into the myclassid query parameter unencoded.
                string address = GetApiAddress("getprotoco") + "?myclassid=" + myclassid;
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                resultObj = HttpWebHelper.HttpGet(address, headerDic);
                if (resultObj != null)
                {
                    var json = JsonSerializer<ApiResponse<UserProtoco>>.DeserializeJsonToObject(resultObj.responseJosn);
                    if (json.s == "10006")
                    {
                        return json.list;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return null;
            }
        }
        #endregion

        #region 授课确认书预览地址
        /// <summary>
        /// 授课确认书预览地址
        /// </summary>
        /// <param name="myClassId"></param>
        /// <returns></returns>
        public string PlayProtocoContent(string myClassId)
        {
            try
            {
                // The id is appended straight after the configured address with no separator or
                // parameter name, and the result is only a URL; no request is made.
                return this.GetApiAddress("PlayProtocoContent") + myClassId;
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                // An empty string signals failure to the caller.
                return string.Empty;
            }
        }
        #endregion

        #region 授课确认书下载
        /// <summary>
        /// 授课确认书
        /// </summary>
        /// <returns></returns>
        public string DownloadProtocoContent()
        {
            try
            {
                // Returns the configured address itself, or an empty string if resolving it
                // throws.
                return this.GetApiAddress("DownloadProtocoContent");
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return string.Empty;
            }
        }
        #endregion

        #region 取消下载
        /// <summary>
        /// 取消下载
        /// </summary>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool Canceldown(User userInfo, string myClassId)
        {
            // Asks the server to cancel a class download. Unlike the report methods above, every
            // failure here returns false.
            HttpResponse resultObj = null;
            try
            {
                // As in PlayProtocoContent, the class id is appended directly to the address.
                string address = GetApiAddress("Canceldown") + myClassId;
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                // A POST with no form body; the class id travels in the URL and the user in the
                // Auth header.
                resultObj = HttpWebHelper.HttpPost(address, null, headerDic, "");
                if (resultObj != null)
                {
                    var json = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                    if (json.s == "10006")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // A missing response gives false here, whereas Downlog and Isdown return true
                    // in the same case.
                    return false;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return false;
            }
        }
        #endregion

        #region 获取课程有效期
        /// <summary>
        /// 获取课程有效期
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="myClassid"></param>
        /// <returns></returns>
        public bool GetMyClassValidity(User userInfo, string myClassid,DateTime endDate)
        {
            // Checks one class's end date with the server and writes a changed date into the
            // download item store.
            try
            {  
                HttpResponse resultObj = null;
                // Uses the endpoint key "MyClassId", and the same key drives both list overloads
                // below.
                string address = GetApiAddress("MyClassId") + "?myclassid=" + myClassid;
                if (address == null) address = "";
                Dictionary<string, string> headerDic = new Dictionary<string, string>();
                headerDic.Add("Auth", userInfo.Auth);
                resultObj = HttpWebHelper.HttpGet(address, headerDic);
                if (resultObj != null)
                {
                    var result = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                    if (result.s == "10006")
                    {
                        // On "10006" the list field holds the end date, which Convert.ToDateTime
                        // parses from whatever the JSON produced.
                        DateTime newEndTime= Convert.ToDateTime(result.list);
                        // The store is only written when the server date differs from the date the
                        // caller holds, so an unchanged date costs no update.
                        if (endDate != newEndTime)
                        {
                            IocContainer.GetInstance().Resolve<IDownloadItemService>().Update(myClassid, newEndTime);
                        }
                        return true;
                    }
                    else
                    {
                        if (result.s == "10007")
                        {
                            return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // A missing response or an exception gives true, so the class is treated as
                    // still valid.
                    return true;
                }
            }
            catch (Exception ue)
            {
                logger.Error(ue);
                return true;
            }
        }
        #endregion

        #region 获取课程有效期
        /// <summary>
        ///  获取课程有效期
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="videoPlayRecordList"></param>
        /// <returns></returns>
        public void GetMyClassValidity(User userInfo, List<VideoPlayRecord> videoPlayRecordList)
        {
            // Refreshes end dates for the classes behind a set of play records, sending one
            // request per distinct parent class.
            try
            {
                // Duplicates are removed so a class with many records is queried only once.
                var myclassidList = videoPlayRecordList.Select(x => x.ParentClassid).Distinct().ToList();
                // Requests run one after another. An exception in any iteration leaves the lambda,
                // skips the remaining classes and is logged by the outer catch.
                myclassidList.ForEach(x => {

                    HttpResponse resultObj = null;
                    string address = GetApiAddress("MyClassId") + "?myclassid=" + x;
                    if (address == null) address = "";
                    Dictionary<string, string> headerDic = new Dictionary<string, string>();
                    headerDic.Add("Auth", userInfo.Auth);
                    resultObj = HttpWebHelper.HttpGet(address, headerDic);
                    if (resultObj != null)
                    {
                        var result = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                        DateTime? newEndTime=null;
                        // The first record for the class supplies the locally known end time used
                        // in the "10007" case.
                        var myClass = videoPlayRecordList.FirstOrDefault(k => k.ParentClassid == x);

                        if (result.s == "10006")
                        {
                            //成功说明有效
                            newEndTime = Convert.ToDateTime(result.list);
                        }
                        else
                        {
                            // On "10007" an end time already in the past is kept, while one still
                            // in the future is moved to one day before now. For example, a date
                            // next month becomes yesterday, so the class reads as expired.
                            if (result.s == "10007")
                            {
                                //无效 说明过期了

                                //如果已经过期了那么从新获得显示
                                if (myClass.EndTime <= DateTime.Now)
                                {
                                    newEndTime = myClass.EndTime;
                                }
                                else
                                {
                                    //让程序出题不移除课程
                                    newEndTime = DateTime.Now.AddDays(-1);
                                }
                            }
                        }
                        // Any other status leaves newEndTime null, so nothing is written for that
                        // class.
                        if (newEndTime.HasValue) IocContainer.GetInstance().Resolve<IVideoPlayRecordService>().Update(x, newEndTime.Value);
                    }
                    else
                    {
                        //网络异常不处理
                    }
                });
               
            }
            catch (Exception ue)
            {
                // Only logged, so a failure partway through leaves the earlier classes updated and
                // the later ones untouched.
                logger.Error(ue);
            }
        }
        /// <summary>
        /// Follows the same validity logic as the play-record overload, but reads and updates
        /// download items through IDownloadItemService.
        /// </summary>
        public void GetMyClassValidity(User userInfo, List<DownloadItem> downloadItemList)
        {
            try
            {
                // Each distinct parent class is queried once, and items sharing a class get the
                // same new date.
                var myclassidList = downloadItemList.Select(x => x.ParentClassid).Distinct().ToList();
                myclassidList.ForEach(x => {

                    HttpResponse resultObj = null;
                    string address = GetApiAddress("MyClassId") + "?myclassid=" + x;
                    if (address == null) address = "";
                    Dictionary<string, string> headerDic = new Dictionary<string, string>();
                    headerDic.Add("Auth", userInfo.Auth);
                    resultObj = HttpWebHelper.HttpGet(address, headerDic);
                    if (resultObj != null)
                    {
                        var result = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(resultObj.responseJosn);
                        DateTime? newEndTime = null;
                        // The first item for the class supplies the stored EndTime compared in the
                        // "10007" branch.
                        var myclass = downloadItemList.FirstOrDefault(k => k.ParentClassid == x);
                        if (result.s == "10006")
                        {
                            //成功说明有效
                            newEndTime = Convert.ToDateTime(result.list);
                        }
                        else
                        {
                            // An already-past end time is kept, and a future one is pulled back to
                            // yesterday so the item counts as expired.
                            if (result.s == "10007")
                            {
                                //无效 说明过期了 
                                //如果已经过期了那么从新获得显示
                                if (myclass.EndTime<=DateTime.Now)
                                {
                                    newEndTime = myclass.EndTime;
                                }
                                else
                                {
                                    //让程序出题不移除课程
                                    newEndTime = DateTime.Now.AddDays(-1);
                                }
                            }
                        }
                        // The update is keyed by the parent class id and skipped when the status
                        // was neither "10006" nor "10007".
                        if (newEndTime.HasValue) IocContainer.GetInstance().Resolve<IDownloadItemService>().Update(x, newEndTime.Value);
                    }
                    else
                    {
                        //网络异常不处理
                    }
                });

            }
            catch (Exception ue)
            {
                // One failing class stops the remaining ones, and the exception is logged here
                // instead of being thrown.
                logger.Error(ue);
            }
        }
        #endregion
    }
    #endregion
}
