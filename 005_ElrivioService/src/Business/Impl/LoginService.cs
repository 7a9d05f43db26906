/*
 * Authenticates a user. When the network is available it uses the login web API; offline it checks
 * the User rows saved locally. It also keeps the auto-login record in the LoginAuto table. Login
 * chooses the path, and LocalLogin finds the local candidate by user name, mobile or email.
 * PartCreationPolicy.Shared makes MEF give one shared instance to every importer.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.SQLite;
using log4net;
using System;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business.Impl
{
    [Export(typeof(ILoginService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class LoginService : BaseApi, IDependency, ILoginService
    {
        ILog logger = LogManager.GetLogger(typeof(LoginService));

        [Import]
        public ILoginApiService LoginApiService { get; set; }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <returns></returns>
        public User Login(string userName, string pwd, ref string logError, string code = "", int loginnum = 1, string cookie = "")
        {
            try
            {
                //如果没网络
                if (!CommFunction.IsNetworkAvailable(""))
                {
                    #region 处理本地用户登录
                    // The typed text is tried as UserName, Mobile or Email, and the first matching
                    // row is taken.
                    User localUser = LocalLogin(userName);
                    if (localUser != null)
                    {
                        // The match is checked again ignoring case through ToUpper. The || stops
                        // at the first true test, so a null Mobile or Email throws only when an
                        // earlier field failed to match. That exception lands in the catch below,
                        // which returns null without setting logError.
                        if (localUser.UserName.ToUpper() == userName.ToUpper() || localUser.Mobile.ToUpper() == userName.ToUpper() || localUser.Email.ToUpper() == userName.ToUpper())
                        {
                            // The hash input is the stored UserId followed by the typed password;
                            // for example, UserId "7" and password "abc" hash the text "7abc".
                            if (localUser.Pwd == Md5.Encrypt(localUser.UserId + pwd) || localUser.Pwd == pwd) //或旧版本保存的明文密码
                            {
                                return localUser;
                            }
                        }
                    }
                    #endregion
                    logError = "本地用户或密码错误"; //如果没有网络，真实的错误根本不重要
                    return null;
                }

                // Online, only the API decides; local rows are not consulted, and logError holds
                // whatever the API sets.
                var user = LoginApiService.Login(userName, pwd, ref logError, code, loginnum, cookie);
                if (user != null)
                {
                    return user;
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        private User LocalLogin(string userName)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                string sql = "select * from User where UserName='" + SqlValue.Escape(userName) + "' or Mobile='" + SqlValue.Escape(userName) + "' or Email='" + SqlValue.Escape(userName) + "' ";
                return ctx.GetFirst<User>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        /// <summary>   
        /// 更新最后登陆时间
        /// </summary>
        /// <param name="userid"></param>
        private void UpdateLoginTime(string userid)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // Stamps LoginTime with the current local time, to the second, on the user's
                // LoginAuto row.
                ctx.ExecuteNonQuery("update  LoginAuto set LoginTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where UserId='" + SqlValue.Escape(userid) + "' ");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 自动登陆
        /// </summary>
        /// <returns></returns>
        public LoginAuto LoginAuto()
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // SaveOrUpdateLoginAuto leaves a single row in this table, and that row is what
                // this returns.
                string sql = "select * from LoginAuto";
                return ctx.GetFirst<LoginAuto>(sql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 自动登录 记住密码 
        /// </summary>
        /// <param name="model"></param>
        public void SaveOrUpdateLoginAuto(LoginAuto model)
        {
            try
            {
                DapperContext ctx = DapperContext.GetInstance();
                // The table is emptied before the insert, so after this call it holds only the
                // newly saved record, whichever user it belongs to.
                var deleteSql = "delete from LoginAuto";
                ctx.ExecuteNonQuery(deleteSql);
                // Both dates are set to now on the caller's object, so the object is changed as a
                // side effect; they are stored to the second.
                model.UpdateDate = DateTime.Now;
                model.AddDate = DateTime.Now;
                ctx.ExecuteNonQuery(deleteSql);

                var querySql = "insert into LoginAuto(UserId,UserName,UserPwd,keepPassword,AutoLogin,AddDate,UpdateDate)values('" + SqlValue.Escape(model.UserId) + "','" + SqlValue.Escape(model.UserName) + "','" + SqlValue.Escape(model.UserPwd) + "','" + SqlValue.Escape(model.keepPassword) + "','" + SqlValue.Escape(model.AutoLogin) + "','" + model.AddDate.ToString("yyyy-MM-dd HH:mm:ss") + "','" + model.UpdateDate.ToString("yyyy-MM-dd HH:mm:ss") + "')";
                ctx.ExecuteNonQuery(querySql);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
