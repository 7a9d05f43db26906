/*
 * Stores user violation records in a local database and reads the blacklist of violation names.
 * SaveViolationUser bulk-inserts the given list, then, if the network check succeeds, hands every
 * row still marked IsUpload=0 to the violation API service. GetViolationUser selects rows by
 * upload state. Exceptions are logged; the reads then return null.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.SQLite;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Elrivio.Service.API;

namespace Elrivio.Service.Business.Impl
{
    [Export(typeof(IViolationService))]
    public class ViolationService : IDependency, IViolationService
    {
        [Import]
        public IViolationApiService ViolationApiService { get; set; }
        private ILog logger = LogManager.GetLogger(typeof(ViolationService));

        /// <summary>
        /// 获取违规名称
        /// </summary>
        /// <returns></returns>
        public List<BlackList> GetBlackList()
        {
            try
            {
                DapperContext dapper = DapperContext.GetInstance();
                string sql = "select * from BlackList ";
                return dapper.GetList<BlackList>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 保存违规记录
        /// </summary>
        /// <param name="list"></param>
        public void SaveViolationUser(List<ViolationUser> list)
        {
            try
            {
                // The table name must match the one GetViolationUser reads, so the rows just
                // inserted are part of the upload below.
                DapperContext.GetInstance().SqlBulkCopyByDatatable<ViolationUser>("ViolationUser", list);
                // When this check fails, nothing is sent, and the unsent rows stay at IsUpload=0.
                // The next successful save uploads them along with its own rows.
                if (CommFunction.IsNetworkAvailable(""))
                {
                    //如果联网就上传
                    ViolationApiService.UploadViolationUser(GetViolationUser(1));
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 根据状态获取违规记录数据
        /// </summary>
        /// <returns></returns>
        public List<ViolationUser> GetViolationUser(int isDataState = 0)
        {
            try
            {
                // Any isDataState other than 1 or 2, including the default 0, returns all rows. A
                // value of 1 selects rows not yet uploaded and 2 selects rows already uploaded.
                string where = "1=1";
                if (isDataState == 1)
                {
                    where = " IsUpload=0";
                }
                else if (isDataState==2)
                {
                    where = " IsUpload=1";
                }
                DapperContext dapper = DapperContext.GetInstance();
                string sql = "select * from ViolationUser  where " + where + "";
                return dapper.GetList<ViolationUser>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }
    }
}
