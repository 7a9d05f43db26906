/*
 * Logs a user in against the remote Login endpoint and keeps a local copy of the result. Login
 * calls LoginPost to send the form and cookie, then parses the reply. On status "10006" it turns
 * the reply's list field into a User, replaces the password with a hash, copies the Auth cookies
 * and stamps the login time. The local write then runs on a background task, so Login returns
 * before SaveOrUpdate finishes. Failures are logged and end in a null result.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;

namespace Elrivio.Service.API.Impl
{
    [Export(typeof(ILoginApiService))]
   public class LoginApiService:BaseApi,IDependency,ILoginApiService
   {
        log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Elrivio.Service.API.Impl.LoginApiService));
        /// <summary>
        /// Null comes back in three cases. With no reply or an empty body, loginError gets a fixed
        /// offline-login message. With a status other than "10006", loginError gets the server's
        /// msg. If an exception is thrown, loginError is left as the caller passed it.
        /// </summary>
        public User Login(string userName, string pwd, ref string loginError, string code = "", int loginnum = 1, string cookie = "")
        {
            try
            {
                HttpResponse response = LoginPost(userName, pwd, code, loginnum, cookie);
                if (response != null && !string.IsNullOrEmpty(response.responseJosn))
                {
                    try
                    {
                        // The reply is first read with an object payload so that the status can be
                        // checked before list is parsed again as a User.
                        ApiResponse<object> resp = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(response.responseJosn);
                        if (resp.s == "10006")
                        {
                            User user = JsonSerializer<User>.DeserializeJsonToObject(resp.list.ToString());
                            // Pwd is stored as Md5.Encrypt of the UserId followed by the typed
                            // password; for UserId "42" and pwd "abc" the input is "42abc".
                            user.Pwd = Md5.Encrypt(user.UserId + pwd);
                            // Auth and AuthGuid are both copied only when the reply set an Auth
                            // cookie; otherwise the User keeps whatever the JSON gave them.
                            if (response.Cookie != null && response.Cookie.Count > 0 && response.Cookie.ContainsKey("Auth"))
                            {
                                user.Auth = response.Cookie["Auth"];
                                user.AuthGuid = response.Cookie["AuthGuid"];
                            }
                            // The sortable yyyy-MM-dd HH:mm:ss form matters because
                            // VideoPlayRecordApiService picks the current user with "order by
                            // LoginTime desc".
                            user.LoginTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            if (user != null)
                            {
                                // Not awaited. Errors inside SaveOrUpdate are logged there and
                                // never reach the caller of Login.
                                Task.Run(() =>
                                {
                                    SaveOrUpdate(user);
                                });
                            }

                            return user;

                        }
                        else
                            loginError = resp.msg;
                    }
                    catch (Exception ex) { logger.Error(ex); return null; }
                }
                else
                    loginError = "登录超时,网络无法连接,转为离线登录";
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds the form with pwd, username and v=1, and adds Code only for a non-empty code.
        /// loginnum is sent as a cookie, and cookieRequest is passed through unchanged. Returns
        /// null if anything throws.
        /// </summary>
        HttpResponse LoginPost(string userName, string pwd, string code = "", int loginnum = 1, string cookieRequest = "")
        {
            try
            {
                string apiAddress = GetApiAddress("Login");
                Dictionary<string, string> keyPairs = new Dictionary<string, string>();
                keyPairs.Add("pwd", pwd);
                keyPairs.Add("username", userName);
                keyPairs.Add("v","1");
                if (!string.IsNullOrEmpty(code))
                {
                    keyPairs.Add("Code", code);
                }
                Dictionary<string, string> cookie = new Dictionary<string, string>();
                cookie.Add("loginnum", loginnum.ToString());
                return HttpWebHelper.HttpPost(apiAddress, keyPairs, cookie, cookieRequest);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }

        }

        /// <summary>
        /// 更新最后登录用户信息
        /// </summary>
        /// <param name="user"></param>
        void SaveOrUpdate(User user)
        {
            try
            {
                if (user != null)
                {
                    Elrivio.SQLite.DapperContext _dapperContext = SQLite.DapperContext.GetInstance();
                    string sql = "delete from User where UserId='" + SqlText(user.UserId) + "' ";
                    var users = _dapperContext.GetFirst<User>(sql);
                    if (users == null)
                    {
                        // Every text value goes through SqlText before being quoted. AddDate is
                        // written in the same yyyy-MM-dd HH:mm:ss form as LoginTime.
                        string sql1 = "insert into User(UserId,UserName,AppFirstLogin,AppFirstLoginRewardIntegral,NickName,Avatar,Mobile,Isbindmobile,Isbindemail,Email,IsBindQQ,Pwd,LoginTime,Auth,AddDate,AuthGuid)"
                                                                             + "values('" + SqlText(user.UserId) + "','" + SqlText(user.UserName) + "','" + SqlText(user.AppFirstLogin) + "','" + SqlText(user.AppFirstLoginRewardIntegral) + "','" + SqlText(user.NickName) + "','" + SqlText(user.Avatar) + "','" + SqlText(user.Mobile) + "','" + SqlText(user.Isbindmobile) + "','" + SqlText(user.Isbindemail) + "','" + SqlText(user.Email) + "','" + SqlText(user.IsBindQQ) + "','" + SqlText(user.Pwd) + "','" + SqlText(user.LoginTime) + "','" + SqlText(user.Auth) + "','" + user.AddDate.ToString("yyyy-MM-dd HH:mm:ss") + "','" + SqlText(user.AuthGuid) + "')";
                        _dapperContext.ExecuteNonQuery(sql1);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }

        /// <summary>
        /// Prepares a value for embedding between single quotes by doubling each quote: a'b becomes
        /// a''b, and null becomes an empty string.
        /// </summary>
        static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

   }
}
