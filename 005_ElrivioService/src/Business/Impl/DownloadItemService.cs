/*
 * Keeps the local DownloadItem table, whose rows hold a user's class, chapter, lesson, teacher,
 * video file, size, progress and expiry fields. All SQL is built as text, with values passed
 * through SqlValue.Escape. Queries filter by user plus class, teacher, chapter, lesson or expiry
 * date. Save bulk-inserts new rows; the two Update overloads rewrite a whole row or only the
 * expiry of items under a parent class; the Delete methods remove rows by class, by id, or all of
 * them. On an exception, reads return null and writes only log it.
 */
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.SQLite;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Elrivio.Service.Business.Impl
{
    [Export(typeof(IDownloadItemService))]
    public class DownloadItemService : IDependency, IDownloadItemService
    {
        ILog logger = LogManager.GetLogger(typeof(DownloadItemService));

        /// <summary>
        /// 获取下载列表
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<DownloadItem> GetALL(string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Returns all of the user's download rows, in no stated order.
                string sql = "select * from DownloadItem where UserId='" + SqlValue.Escape(userId) + "' ";
                return ctx.GetList<DownloadItem>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        public List<DownloadItem> GetByMyClassIdAndTeacherID(string myClassID, string teacherID, string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Sorted by ChapterIndex and then by Orders within a chapter.
                string sql = "select * from DownloadItem where MyClassId='" + SqlValue.Escape(myClassID) + "' and TeacherId='" + SqlValue.Escape(teacherID) + "'  and UserId='" + SqlValue.Escape(userId) + "' order by ChapterIndex,Orders";
                return ctx.GetList<DownloadItem>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// 根据ClassDetailId
        /// </summary>
        /// <param name="classDetailId"></param>
        /// <returns></returns>
        public DownloadItem GetByDcourseId(string classDetailId, string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Matches on ClassDetailId, not dCourseId, and returns a single row.
                string sql = "select * from DownloadItem where ClassDetailId='" + SqlValue.Escape(classDetailId) + "' and UserId='" + SqlValue.Escape(userId) + "'";
                return ctx.GetFirst<DownloadItem>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 根据  ChapterId 
        /// </summary>
        /// <param name="chapterId"></param>
        /// <returns></returns>
        public List<DownloadItem> GetByChapterId(string chapterId, string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Returns every download row of one chapter for the user.
                string sql = "select * from DownloadItem where ChapterID='" + SqlValue.Escape(chapterId) + "' and UserId='" + SqlValue.Escape(userId) + "'";
                return ctx.GetList<DownloadItem>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 根据MyClassId
        /// </summary>
        /// <param name="myClassID"></param>
        /// <returns></returns>
        public List<DownloadItem> GetByMyClassIdAndTeacherName(string myClassID, string teacherName, string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Filters by the TeacherName text rather than by TeacherId.
                string sql = "select * from DownloadItem where MyClassId='" + SqlValue.Escape(myClassID) + "' and TeacherName='" + SqlValue.Escape(teacherName) + "' and UserId='" + SqlValue.Escape(userId) + "'";
                return ctx.GetList<DownloadItem>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        public List<DownloadItem> GetByEndTime(DateTime endTime, string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // endTime is cut to yyyy-MM-dd and compared as text. Update stores EndTime in the
                // same zero-padded form, so text order follows date order, and items expiring on
                // that day itself are included.
                string sql = "select * from DownloadItem where  UserId='" + SqlValue.Escape(userId) + "' and EndTime>='" + endTime.ToString("yyyy-MM-dd") + "' ";
                return ctx.GetList<DownloadItem>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        public List<DownloadItem> GetByMyClassId(List<string> parentClassids, string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Joins each item to the same user's ClassInfo row whose myclassid equals the
                // item's parentClassid. It keeps only items whose EndTime date differs from that
                // class's EndDateTime, that is, items whose stored expiry no longer matches the
                // class. Update(string, DateTime) below rewrites EndTime by ParentClassid. A null
                // list throws inside Select and, like any failure here, gives null.
                string sql = "select    a.* from DownloadItem a inner join ClassInfo b on (a.parentClassid=b.myclassid and a.UserId=b.UserId and date(a.EndTime)!=date(b.EndDateTime)) where  a.UserId='" + SqlValue.Escape(userId) + "' and parentClassid in('" + string.Join("','", parentClassids.Select(x => SqlValue.Escape(x))) + "')";
                return ctx.GetList<DownloadItem>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }



        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="model"></param>
        public void Save(List<DownloadItem> model)
        {
            try
            {
                // An empty list skips the bulk copy; a null list throws on Count, and that is only
                // logged.
                if (model.Count > 0)
                {
                    DapperContext ctx = DapperContext.GetInstance();
                    ctx.SqlBulkCopyByDatatable("DownloadItem", model);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model"></param>
        public void Update(DownloadItem model)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Overwrites every listed column of the row with this Id with the model's values.
                // Null text fields are written as empty strings, because concatenating null adds
                // nothing. EndTime keeps only the date, while AddTime keeps date and time to the
                // second.
                string sql = "update DownloadItem set " +
                    "MyClassId='" + SqlValue.Escape(model.MyClassId) + "'," +
                    "MyClassName='" + SqlValue.Escape(model.MyClassName) + "'," +
                    "ChapterIndex='" + SqlValue.Escape(model.ChapterIndex) + "'," +
                    "ChapterID='" + SqlValue.Escape(model.ChapterID) + "'," +
                    "ChapterName='" + SqlValue.Escape(model.ChapterName) + "'," +
                    "JointIndex='" + SqlValue.Escape(model.JointIndex) + "'," +
                    "ClassDetailId='" + SqlValue.Escape(model.ClassDetailId) + "'," +
                    "dCourseId='" + SqlValue.Escape(model.dCourseId) + "'," +
                    "name='" + SqlValue.Escape(model.name) + "'," +
                    "TeacherId='" + SqlValue.Escape(model.TeacherId) + "'," +
                    "TeacherName='" + SqlValue.Escape(model.TeacherName) + "'," +
                    "YearTh='" + SqlValue.Escape(model.YearTh) + "'," +
                    "Clear='" + SqlValue.Escape(model.Clear) + "'," +
                    "outerVideoId='" + SqlValue.Escape(model.outerVideoId) + "'," +
                    "EndTime='" + model.EndTime.ToString("yyyy-MM-dd") + "'," +
                    "VideoFilePath='" + SqlValue.Escape(model.VideoFilePath) + "'," +
                    "VideoSize='" + SqlValue.Escape(model.VideoSize) + "'," +
                    "ReceiveBytes='" + SqlValue.Escape(model.ReceiveBytes) + "'," +
                    "IsDownloadState='" + SqlValue.Escape(model.IsDownloadState) + "'," +
                    "AddTime='" + model.AddTime.ToString("yyyy-MM-dd HH:mm:ss") + "'," +
                    "UserId='" + SqlValue.Escape(model.UserId) + "'" + ",Orders='" + SqlValue.Escape(model.Orders) + "'" +
                    " where id='" + SqlValue.Escape(model.Id) + "'";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        public void Update(string parentClassid, DateTime endDate)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Sets EndTime for every item under the parent class for all users, since no
                // UserId is filtered. It also stamps UpdateTime with today's date and no time.
                string sql = "update DownloadItem set EndTime='" + endDate.ToString("yyyy-MM-dd") + "',UpdateTime='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where ParentClassid='" + SqlValue.Escape(parentClassid) + "'";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <param name="myclassId">课程Id</param>
        /// <param name="teacherID">讲师版本</param>
        /// <param name="userId">用户Id</param>
        public void DeleteByMyclassId(string myclassId, string teacherID, string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Removes one user's downloads of one class for one teacher.
                string sql = "delete from DownloadItem where MyClassId='" + SqlValue.Escape(myclassId) + "' and TeacherId='" + SqlValue.Escape(teacherID) + "' and UserId='" + SqlValue.Escape(userId) + "'";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        public void DeleteById(long id)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // id is a long, so it is concatenated as digits without escaping.
                string sql = "delete from DownloadItem where Id='" + id + "'";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        public void DeleteALL()
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Unlike the DeleteALL methods of the other services, this takes no user and
                // empties the whole table.
                string sql = "delete from DownloadItem";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
