/*
 * Gives the chapters and lessons of one course for a user. It reads them first from the local
 * SQLite tables and goes to the course web API only when no local copy exists and the network is
 * up. GetDetail picks the lookup key and the source, and LoadHostClassDetailList builds a
 * ClassDetailList with its ClassChapter rows and each chapter's ClassDetail rows.
 * UpdateCourseDetail and DeleteALL change or clear those same three tables. Every method catches
 * and logs its own exceptions, so callers get null or no effect instead of an error.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.SQLite;
using log4net;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Elrivio.Service.Business.Impl
{
    [Export(typeof(IClassDetailService))]
    public class ClassDetailService : IDependency, IClassDetailService
    {
        ILog logger = LogManager.GetLogger(typeof(ClassDetailService));

        /// <summary>
        /// Filled in by MEF when the part is composed, so an instance created with new has no API
        /// service here.
        /// </summary>
        [Import]
        public ICourseApiService CourseApiService { get; set; }

        /// <summary>
        /// 视频课程详细信息
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="id"></param>
        /// <param name="myclassid"></param>
        /// <returns></returns>
        public ClassDetailList GetDetail(User userInfo, string id, string myclassid, string teacherid)
        {
            try
            {
                // When myclassid is "0", the local lookup uses id instead. For example, id "12"
                // with myclassid "0" searches local rows with Id "12", while the API call below
                // still receives both original values.
                string classId = myclassid != "0" ? myclassid : id;
                ClassDetailList model = LoadHostClassDetailList(userInfo.UserId, classId, teacherid);
                // Null here covers both a local miss and a local read error, because
                // LoadHostClassDetailList logs exceptions and returns null; in either case the API
                // is tried.
                if (model == null)
                {
                    if (!CommFunction.IsNetworkAvailable(""))
                    {
                        // Offline with no local copy gives null, the same result a caught
                        // exception gives.
                        return null;
                    }
                    model = CourseApiService.GetDetail(userInfo, id, myclassid, teacherid);
                }
                return model;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// 视频课程详细信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="myClassId"></param>
        /// <param name="teacherId"></param>
        /// <returns></returns>
        private ClassDetailList LoadHostClassDetailList(string userId, string myClassId, string teacherId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                string sql = "select * from ClassDetailList where userId='" + SqlValue.Escape(userId) + "' and Id='" + SqlValue.Escape(myClassId) + "' ";
                // A teacherId of "0" selects the row flagged IsDefault='1' for this class rather
                // than a specific teacher's row.
                if (teacherId != "0")
                {
                    sql += " and TeacherId = '" + SqlValue.Escape(teacherId) + "'";
                }
                else
                {
                    sql += " and IsDefault = '1'";
                }
                var model = ctx.GetFirst<ClassDetailList>(sql);
                if (model != null)
                {
                    // Chapters and lessons are filtered by the found row's TeacherId, not by the
                    // teacherId argument, so the IsDefault case still loads the chapters of the
                    // teacher stored on that row.
                    sql = "select * from ClassChapter where myClassId='" + SqlValue.Escape(myClassId) + "' and teacherId='" + SqlValue.Escape(model.TeacherId) + "' and UserId='" + SqlValue.Escape(userId) + "'";
                    model.myClassChapter = ctx.GetList<ClassChapter>(sql);
                    sql = "select * from ClassDetail where myClassId='" + SqlValue.Escape(myClassId) + "' and teacherId='" + SqlValue.Escape(model.TeacherId) + "' and UserId='" + SqlValue.Escape(userId) + "'";
                    var myClassDetailList = ctx.GetList<ClassDetail>(sql);
                    model.myClassChapter.ForEach(x =>
                    {
                        // Lessons are grouped under their chapter by ChapterID and sorted
                        // numerically, so orders 2 comes before 10 even where text order would
                        // reverse them. If orders holds text that Convert.ToInt32 cannot parse,
                        // the exception is caught below and the whole result becomes null, which
                        // sends GetDetail to the API.
                        x.myClassDetail = myClassDetailList.Where(k => k.ChapterID == x.ChapterID).OrderBy(k => Convert.ToInt32(k.orders)).ToList();
                    });
                }
                return model;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        public void UpdateCourseDetail(ClassDetailList model)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                string updateSql = string.Empty;
                if (model != null)
                {
                    // The {0} slot receives the comma-separated SET pairs built below, and the row
                    // is chosen by the model's Id.
                    string sql = @"update ClassDetailList set {0} where id='" + SqlValue.Escape(model.Id) + "'";
                    // Only non-empty text fields are written, so a null or empty value leaves the
                    // stored column as it is. For example, MyClassName "A" with the other text
                    // fields empty gives "MyClassName='A',IsDown=...".
                    if (!string.IsNullOrEmpty(model.MyClassName))
                    {
                        updateSql += "MyClassName='" + SqlValue.Escape(model.MyClassName) + "',";
                    }
                    if (!string.IsNullOrEmpty(model.TeacherId))
                    {
                        updateSql += "TeacherId='" + SqlValue.Escape(model.TeacherId) + "',";
                    }
                    if (!string.IsNullOrEmpty(model.TeacherName))
                    {
                        updateSql += "TeacherName='" + SqlValue.Escape(model.TeacherName) + "',";
                    }
                    if (!string.IsNullOrEmpty(model.CourseNum))
                    {
                        updateSql += "CourseNum='" + SqlValue.Escape(model.CourseNum) + "',";
                    }
                    // IsDown is written on every call, whatever its value.
                    updateSql += "IsDown='" + SqlValue.Escape(model.IsDown) + "',";
                    if (!string.IsNullOrEmpty(updateSql))
                    {
                        // Removes the trailing comma left by the last appended pair before the
                        // pairs are placed into the statement.
                        updateSql = updateSql.Substring(0, updateSql.Length - 1);
                        sql = string.Format(sql, updateSql);
                        ctx.ExecuteNonQuery(sql);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 删除所有本地数据
        /// </summary>
        public void DeleteALL(string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Deletes the user's rows from the three tables that LoadHostClassDetailList
                // reads. An exception on one statement skips the deletes after it.
                var sql = "delete from ClassDetailList where userid='" + SqlValue.Escape(userId) + "'";
                ctx.ExecuteNonQuery(sql);
                sql = "delete from ClassDetail where userid='" + SqlValue.Escape(userId) + "'";
                ctx.ExecuteNonQuery(sql);
                sql = "delete from ClassChapter where userid='" + SqlValue.Escape(userId) + "'";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
