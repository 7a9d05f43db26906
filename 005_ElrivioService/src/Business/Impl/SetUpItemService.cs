/*
 * Reads and replaces a user's row in the SetUpItem table, which holds definition, video path and
 * auto-download settings. MEF shares one instance of this service among all importers.
 */
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.SQLite;
using log4net;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace Elrivio.Service.Business.Impl
{
    [Export(typeof(ISetUpItemService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class SetUpItemService : IDependency, ISetUpItemService
    {
        ILog logger = LogManager.GetLogger(typeof(SetUpItemService));

        /// <summary>
        /// 根据用户Id查询设置
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public SetUpItem GetByUserId(string userId)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Returns the first settings row stored for the user.
                string sql = "select * from SetUpItem where UserID='" + SqlValue.Escape(userId) + "'";
                return ctx.GetFirst<SetUpItem>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }
        /// <summary>
        /// 添加或修改
        /// </summary>
        /// <param name="model"></param>
        public void AddOrUpdate(SetUpItem model)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                string sql = "delete from SetUpItem where UserID='" + SqlValue.Escape(model.UserID) + "'";
                ctx.GetFirst<SetUpItem>(sql);
                // IsAutoDownLoad is stored through Convert.ToInt32, and CacheDay is always written
                // as '0', whatever the model holds.
                sql = "insert into SetUpItem(UserID,Definition,VideoPath,IsAutoDownLoad,CacheDay)values('" + SqlValue.Escape(model.UserID) + "','" + SqlValue.Escape(model.Definition) + "','" + SqlValue.Escape(model.VideoPath) + "','" + Convert.ToInt32(model.IsAutoDownLoad) + "','0')";
                ctx.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                // Failures are only logged and the call returns normally, so callers get no sign
                // that a save failed.
                logger.Error(ex);
            }
        }
    }
}
