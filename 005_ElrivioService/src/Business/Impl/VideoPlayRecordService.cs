/*
 * Keeps each user's video play records in a local database through DapperContext, building SQL
 * text by concatenation with single quotes doubled by Escape. Reads skip soft-deleted rows
 * (IsDelete=0), and both Delete overloads only flag rows. Save physically deletes older live rows
 * to keep a per-user cap before it inserts. Save and Update(model) write IsSynchro as 0, so
 * GetByIsSynchroList(userId, false) yields rows changed since they were last marked synced. Every
 * method catches and logs exceptions; most reads then return null, but GetByIsSynchroList returns
 * an empty list.
 */
using Elrivio.SQLite;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Elrivio.Service.API;
using Elrivio.Comm;
using Elrivio.Entity;

namespace Elrivio.Service.Business.Impl
{
    [Export(typeof(IVideoPlayRecordService))]
    public class VideoPlayRecordService : IDependency, IVideoPlayRecordService
    {
        /// <summary>
        /// Filled by MEF when the instance comes from the composition container; an instance
        /// created with new leaves it null.
        /// </summary>
        [Import]
        public IVideoPlayRecordApiService VideoPlayRecordApiService { get; set; }
        private ILog logger = LogManager.GetLogger(typeof(VideoPlayRecordService));

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string Escape(object value)
        {
            // Doubling quotes keeps a value inside its quoted literal, so O'Neil is written as
            // O''Neil. A null value yields null, which string concatenation turns into nothing, so
            // null fields are stored as an empty string ''.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 获取所有播放记录
        /// </summary>
        /// <returns></returns>
        public List<VideoPlayRecord> GetALL(string userId)
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();
                // Newest records come first by PlayDate. Save relies on this same ordering to
                // decide which rows to keep.
                string sql = "select * from VideoPlayRecord where IsDelete=0 and userid='" + Escape(userId) + "' order by PlayDate desc";
                return dapper.GetList<VideoPlayRecord>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Callers get null, not an empty list, when the query fails, and must check for
                // it.
                return null;
            }
        }

        /// <summary>
        /// 获取指定班级播放记录
        /// </summary>
        /// <param name="parentClassIds"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public List<VideoPlayRecord> GetByParentClassId(List<string> parentClassIds, string userId)
        {
            try
            {
                // The inner join keeps only records whose EndTime equals the class's EndDateTime,
                // so a record whose stored EndTime differs from ClassInfo is left out. An empty
                // parentClassIds list produces in(''), which matches only rows with an empty
                // parentClassid.
                DapperContext dapper = DapperContext.GetInstance();

                //--使用和我的班级里面联合查询，能得到该账户下的正在播放班级，主要用时是老师换大班续报
                string strSql = "select a.*" +
                                    "from VideoPlayRecord " +
                                    "a inner join ClassInfo " +
                                    "b on (a.parentClassid = b.myclassid and a.EndTime = b.EndDateTime)" +
                                    " where  a.IsDelete=0 " +
                                    "and parentClassid in('" + string.Join("','", parentClassIds.Select(x => Escape(x))) + "') and " +
                                    " a.userid='" + Escape(userId) + "' ";
                return dapper.GetList<VideoPlayRecord>(strSql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取指定班级下指定老师播放记录
        /// </summary>
        /// <param name="myClassId"></param>
        /// <param name="teacherId"></param>
        /// <returns></returns>
        public VideoPlayRecord GetByMyClassIdAndTeacherId(string myClassId, string teacherId, string userId)
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();

                string sql = "select * from VideoPlayRecord where IsDelete=0 and userid='" + Escape(userId) + "' and TeacherId='" + Escape(teacherId) + "' and MyClassId='" + Escape(myClassId) + "'";
                // The query has no order by, so when several rows match, which one comes first
                // depends on the database.
                return dapper.GetFirst<VideoPlayRecord>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 保存一条播放记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public void Save(VideoPlayRecord model)
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();

                //查询
                string sql = "select * from VideoPlayRecord where IsDelete=0 and userid='" + Escape(model.UserId) + "' order by PlayDate desc";
                List<VideoPlayRecord> list = dapper.GetList<VideoPlayRecord>(sql);
                // Only live rows count toward the limit; soft-deleted rows stay for Delstudylog.
                if (list.Count >= 10)
                {
                    // Keeps the 9 newest live rows by PlayDate and deletes the other live rows, so
                    // after the insert below the user has at most 10 live records. For example,
                    // with 12 live rows, 3 are removed and the new one makes 10.
                    List<long> ids = list.Take(9).Select(x => x.Id).ToList();
                    // Each of the nine ids kept here belongs to this user's live rows, and the
                    // list holds at least ten rows at this point. The IsDelete=0 condition leaves
                    // soft-deleted rows untouched.
                    string delSql = "delete from VideoPlayRecord where IsDelete=0 and userid='" + Escape(model.UserId) + "' and Id not in(" + string.Join(",", ids) + ")";
                    dapper.ExecuteNonQuery(delSql);
                }
                // The twenty column names must stay in the same order as the twenty values
                // appended below, one per line. Adding a column means adding its value at the
                // matching position.
                string strBuilder = "insert into  VideoPlayRecord(ParentClassid,MyClassId,MyClassName,OuterVideoId,DCourseId,DcourseName,TeacherId,"
                    + "TeacherName,YearTh,Position,VideoTime,BitRate,EndTime,JointIndex,ChapterIndex,PlayDate,UserId,UpdateTime,IsSynchro,StartPlayTime)";

                strBuilder += "values(";
                strBuilder += "'" + Escape(model.ParentClassid) + "',";
                strBuilder += "'" + Escape(model.MyClassId) + "',";
                strBuilder += "'" + Escape(model.MyClassName) + "',";
                strBuilder += "'" + Escape(model.OuterVideoId) + "',";
                strBuilder += "'" + Escape(model.DCourseId) + "',";
                strBuilder += "'" + Escape(model.DcourseName) + "',";
                strBuilder += "'" + Escape(model.TeacherId) + "',";
                strBuilder += "'" + Escape(model.TeacherName) + "',";
                strBuilder += "'" + Escape(model.YearTh) + "',";
                strBuilder += "'" + Escape(model.Position) + "',";
                strBuilder += "'" + Escape(model.VideoTime) + "',";
                strBuilder += "'" + Escape(model.BitRate) + "',";
                // Dates are stored as fixed-width yyyy-MM-dd HH:mm:ss text, with hours on a
                // 24-hour clock. Text comparison therefore follows time order, which the order by
                // PlayDate queries depend on.
                strBuilder += "'" + model.EndTime.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                strBuilder += "'" + Escape(model.JointIndex) + "',";
                strBuilder += "'" + Escape(model.ChapterIndex) + "',";
                strBuilder += "'" + model.PlayDate.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                strBuilder += "'" + Escape(model.UserId) + "',";
                strBuilder += "'" + model.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "',";
                // A new row always starts as not synced, so the unsynced query picks it up.
                strBuilder += "0, ";
                strBuilder += "'" + model.StartPlayTime.ToString("yyyy-MM-dd HH:mm:ss") + "'";
                strBuilder += ")";
                dapper.ExecuteNonQuery(strBuilder);
            }
            catch (Exception ex)
            {
                // A failure is only logged. Save does not roll back, so the older rows deleted
                // above stay deleted even if the insert then fails.
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 更新一条播放记录
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public void Update(VideoPlayRecord model)
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();
                // Overwrites every listed column of the row with this Id, UserId included, and
                // resets IsSynchro to '0'. An Id that matches no row changes nothing and raises no
                // error.
                string strBuilder = "update  VideoPlayRecord set "
                                         + "ParentClassid='" + Escape(model.ParentClassid)
                                         + "',MyClassId='" + Escape(model.MyClassId)
                                         + "' ,MyClassName='" + Escape(model.MyClassName)
                                         + "',OuterVideoId='" + Escape(model.OuterVideoId)
                                         + "',DCourseId='" + Escape(model.DCourseId)
                                         + "',DcourseName='" + Escape(model.DcourseName)
                                         + "',TeacherId='" + Escape(model.TeacherId)
                                         + "',TeacherName='" + Escape(model.TeacherName)
                                         + "',YearTh='" + Escape(model.YearTh)
                                         + "',Position='" + Escape(model.Position)
                                         + "',VideoTime='" + Escape(model.VideoTime)
                                         + "',BitRate='" + Escape(model.BitRate)
                                         + "',EndTime='" + model.EndTime.ToString("yyyy-MM-dd HH:mm:ss")
                                         + "',JointIndex='" + Escape(model.JointIndex)
                                        + "',ChapterIndex='" + Escape(model.ChapterIndex)
                                         + "',PlayDate='" + model.PlayDate.ToString("yyyy-MM-dd HH:mm:ss")
                                         + "',UserId='" + Escape(model.UserId) + "',UpdateTime='" + model.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "',StartPlayTime='" + model.StartPlayTime.ToString("yyyy-MM-dd HH:mm:ss") + "' "
                                         + " ,IsSynchro='0'   where  id=" + model.Id;
                dapper.ExecuteNonQuery(strBuilder);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 删除一条播放记录
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="videoPlayRecordId"></param>
        public void Delete(string userId, int videoPlayRecordId)
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();
                //更新状态为删除
                string sql = "update VideoPlayRecord set IsDelete=1  where userId='" + Escape(userId) + "' and id='" + videoPlayRecordId + "'";
                dapper.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 删除用户所有播放记录
        /// </summary>
        /// <param name="userId"></param>
        public void Delete(string userId)
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();
                //更新状态为删除
                string sql = "update  VideoPlayRecord set IsDelete=1 where userId='" + Escape(userId) + "'";
                dapper.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 大班换老师续报更新最后播放记录播放时间
        /// </summary>
        /// <param name="parentClassid"></param>
        /// <param name="endDate"></param>
        public void Update(string parentClassid, DateTime endDate)
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();
                // EndTime and UpdateTime are written as date only (yyyy-MM-dd), so an endDate with
                // a time of 14:30 keeps only its day. The where clause matches the parent class
                // for all users and includes soft-deleted rows. IsSynchro is left unchanged.
                // GetByParentClassId joins on this value being equal to ClassInfo.EndDateTime.
                string sql = "update VideoPlayRecord set EndTime='" + endDate.ToString("yyyy-MM-dd") + "',UpdateTime='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where ParentClassid='" + Escape(parentClassid) + "'";
                dapper.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 根据是否是同步获取数据
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="isSynchro">true：同步数据；false：未同步数据</param>
        /// <returns></returns>
        public List<VideoPlayRecord> GetByIsSynchroList(string userId, bool isSynchro = true)
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();
                // Convert.ToInt64 turns true into 1 and false into 0, and the result is compared
                // as quoted text. The default of true returns the synced rows.
                string sql = "select * from VideoPlayRecord where IsDelete=0 and UserId='" + Escape(userId) + "' and IsSynchro='" + Convert.ToInt64(isSynchro) + "'";
                return dapper.GetList<VideoPlayRecord>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Unlike the other reads, this one returns an empty list on failure, so callers
                // can iterate over the result without a null check.
                return new List<VideoPlayRecord>();
            }
        }
    }
}
