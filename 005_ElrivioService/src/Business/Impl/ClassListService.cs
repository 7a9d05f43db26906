/*
 * Serves a user's course list, made of ClassList rows that each carry their matching ClassInfo
 * rows, with a local-first rule. Local rows are used when offline, or when online and the first
 * row was added today; otherwise the course API is asked. The remaining methods read or patch
 * single ClassInfo rows and clear the user's two local tables.
 */
using Elrivio.Comm;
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
    [Export(typeof(IClassListService))]
    public class ClassListService : IDependency, IClassListService
    {
        ILog logger = LogManager.GetLogger(typeof(ClassListService));

        [Import]
        public ICourseApiService CourseApiService { get; set; }

        /// <summary>
        /// The error text is passed by reference to the API call only; when local rows are returned
        /// it is left untouched.
        /// </summary>
        public List<ClassList> GetUsercourse(User userInfo, ref string error)
        {
            try
            {
                List<ClassList> dataList = LoadHostClassList(userInfo);
                bool isNetwork = CommFunction.IsNetworkAvailable("");
                if (dataList.Count > 0)
                {
                    if (isNetwork)
                    {
                        // Only the first row's AddDate is checked, and it is compared as
                        // yyyy-MM-dd text, so the time of day is ignored. Rows added earlier today
                        // are returned; rows added on an earlier day trigger an API fetch while
                        // online.
                        if (dataList.FirstOrDefault().AddDate.ToString("yyyy-MM-dd") == DateTime.Now.ToString("yyyy-MM-dd"))
                        {
                            return dataList;
                        }
                    }
                    else
                    {
                        return dataList;
                    }
                }
                if (isNetwork)
                {
                    dataList = CourseApiService.GetUsercourse(userInfo, ref error);
                    return dataList;
                }
                else
                {
                    // Offline with no local rows, the empty list is returned rather than null;
                    // null comes only from an exception caught below.
                    return dataList;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        private List<ClassList> LoadHostClassList(User userInfo)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                string sql = "select * from ClassList where UserId='" + SqlValue.Escape(userInfo.UserId) + "' ";
                List<ClassList> classList = ctx.GetList<ClassList>(sql);
                // The ClassInfo query runs only when courses exist. Each course gets the ClassInfo
                // rows sharing both its ClassId and UserId, or an empty list when none match.
                if (classList.Count > 0)
                {
                    sql = "select * from ClassInfo where UserId='" + SqlValue.Escape(userInfo.UserId) + "' ";
                    List<ClassInfo> classInfoList = ctx.GetList<ClassInfo>(sql);
                    classList.ForEach(x =>
                    {
                        x.MyClassList = classInfoList.Where(k => k.ClassId == x.ClassId && k.UserId == x.UserId).ToList();
                    });
                }
                return classList;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Returning an empty list on failure keeps the Count check in GetUsercourse
                // working, so a read error behaves like an empty local store.
                return new List<ClassList>();
            }
        }

        public ClassInfo GetByMyClassId(string myclassId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Matches on MyClassId across all users and returns the first row found.
                string sql = "select * from ClassInfo where MyClassId='" + SqlValue.Escape(myclassId) + "' ";
                return ctx.GetFirst<ClassInfo>(sql);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 根据MyClassId查询
        /// </summary>
        /// <param name="myclassId"></param>
        /// <returns></returns>
        public ClassInfo GetByMyClassId(string myclassId, string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Same lookup as the overload above, but limited to one user's rows.
                string sql = "select * from ClassInfo where MyClassId='" + SqlValue.Escape(myclassId) + "' and UserId='" + SqlValue.Escape(userId) + "'";
                return ctx.GetFirst<ClassInfo>(sql);
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// 更新同意协议状态
        /// </summary>
        /// <param name="model"></param>
        public void UpdateXieYiState(ClassInfo model)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Changes only XieyiId, on the row matching both MyClassId and UserId; the model's
                // other fields are not written.
                string sql = "update  ClassInfo set XieyiId='" + SqlValue.Escape(model.XieyiId) + "' where  MyClassId='" + SqlValue.Escape(model.MyClassId) + "' and UserId='" + SqlValue.Escape(model.UserId) + "' ";
                ctx.ExecuteNonQuery(sql);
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
                // Clears both tables that LoadHostClassList reads, for this user only.
                var sql = "delete from ClassList where userid='" + SqlValue.Escape(userId) + "'";
                ctx.ExecuteNonQuery(sql);
                sql = "delete from ClassInfo where userid='" + SqlValue.Escape(userId) + "'";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
