/*
 * Gives the ScomtentClassInfo entries under a parent course for a user. It uses the same rule as
 * the course list: local rows when offline or when the first row was added today, the course API
 * otherwise. A second GetClasScomtent overload reads one entry by myClassid from local rows only,
 * and DeleteALL clears the user's entries.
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
    [Export(typeof(IScomtentClassService))]
    public class ScomtentClassService : IDependency, IScomtentClassService
    {
        ILog logger = LogManager.GetLogger(typeof(ClassListService));

        [Import]
        public ICourseApiService CourseApiService { get; set; }

        /// <summary>
        /// 获取父课程下配置信息
        /// </summary>
        /// <param name="userInfo"></param>
        /// <param name="classid"></param>
        /// <returns></returns>
        public List<ScomtentClassInfo> GetClasScomtent(User userInfo, string classid)
        {
            try
            {
                // LoadHostClasScomtent returns an empty list on errors, so a local read failure
                // counts here as no local data.
                List<ScomtentClassInfo> dataList = LoadHostClasScomtent(userInfo.UserId, classid);
                bool isNetwork = CommFunction.IsNetworkAvailable("");
                if (dataList.Count > 0)
                {
                    if (isNetwork)
                    {
                        // Only the first row's AddDate is compared, as yyyy-MM-dd text. While
                        // online, rows saved on an earlier day are replaced by an API fetch;
                        // offline they are still returned.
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
                    // Online with stale or no local rows, the API result is returned in place of
                    // the local list.
                    dataList = CourseApiService.GetClasScomtent(userInfo, classid);
                    return dataList;
                }
                else
                {
                    // Offline with no local rows, the empty list comes back rather than null.
                    return dataList;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// 获取父课程下配置信息  (本地)
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="classid"></param>
        /// <returns></returns>
        private List<ScomtentClassInfo> LoadHostClasScomtent(string userId, string classid)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Selects the user's entries whose ParentClassId is the given parent course.
                string sql = "select * from ScomtentClassInfo where UserId='" + SqlValue.Escape(userId) + "' and ParentClassId='" + SqlValue.Escape(classid) + "'  ";
                return ctx.GetList<ScomtentClassInfo>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return new List<ScomtentClassInfo>();
            }
        }
        /// <summary>
        /// 根据ID获取配置信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="myClassid"></param>
        /// <returns></returns>
        public ScomtentClassInfo GetClasScomtent(string userId, string myClassid)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Looks up one entry by myClassid within the user's rows; the network is not
                // consulted here.
                string sql = "select * from ScomtentClassInfo where UserId='" + SqlValue.Escape(userId) + "' and myClassid='" + SqlValue.Escape(myClassid) + "'  ";
                return ctx.GetFirst<ScomtentClassInfo>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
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
                // Removes every entry of the user, across all parent courses.
                var sql = "delete  from ScomtentClassInfo where userid='" + SqlValue.Escape(userId) + "'";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
