/*
 * Signs the user in and records their sign-in preferences. On load it asks the login service for
 * the stored auto-login record and prefills the fields and both check boxes. Once the form is
 * shown, a checked auto-login box fires the login click by itself unless IsRelist is set. The
 * click handler checks the input and calls ILoginService.Login. On success it saves the
 * preferences, puts the user into Gload and closes with DialogResult.OK, which Main.Relist checks.
 */
using Elrivio.Entity;
using Elrivio.Service.API;
using Elrivio.Service.Business;
using log4net;
using System;
using System.Windows.Forms;

namespace Elrivio.Play
{
    /// <summary>
    /// 登录窗体
    /// </summary>
    public partial class LoginFrm : Elrivio.BaseFrm.BaseFrm
    {
        ILog logger = LogManager.GetLogger(typeof(LoginFrm));

        public LoginFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 重新登录（在其他地方登录后退出），不再自动登录
        /// </summary>
        public bool IsRelist { get; set; }

        private void LoginFrm_Load(object sender, EventArgs e)
        {
            try
            {
                // 记住密码、自动登录
                LoginAuto loginAuto = IocContainer.GetInstance().Resolve<ILoginService>().LoginAuto();
                // Fields are filled only when keepPassword is "1", and auto-login is restored only
                // inside this branch. A null record or a "0" leaves the form empty and auto-login
                // off.
                if (loginAuto != null && loginAuto.keepPassword == "1")
                {
                    txtUserName.Text = loginAuto.UserName;
                    txtPassword.Text = loginAuto.UserPwd;
                    chkKeepPassword.Checked = true;
                    chkAutoLogin.Checked = loginAuto.AutoLogin == "1";
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void LoginFrm_Shown(object sender, EventArgs e)
        {
            // Load runs before Shown, so the box already reflects the stored record here. IsRelist
            // blocks the automatic attempt even when auto-login was saved.
            if (chkAutoLogin.Checked && !IsRelist)
            {
                btnLogin_Click(btnLogin, EventArgs.Empty);
            }
        }

        private void chkAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            // 自动登录需要记住密码
            if (chkAutoLogin.Checked)
            {
                // Only checking forces keepPassword on. Unchecking auto-login leaves keepPassword
                // as it is.
                chkKeepPassword.Checked = true;
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                lblError.Text = string.Empty;
                // The name is trimmed but the password is not, so spaces in a password are kept.
                string userName = txtUserName.Text.Trim();
                string pwd = txtPassword.Text;
                if (string.IsNullOrEmpty(userName))
                {
                    lblError.Text = "请输入用户名";
                    return;
                }
                if (string.IsNullOrEmpty(pwd))
                {
                    lblError.Text = "请输入密码";
                    return;
                }
                btnLogin.Enabled = false;
                btnLogin.Text = "登录中...";
                // DoEvents lets the disabled button and its new text paint before the synchronous
                // Login call blocks the UI thread.
                Application.DoEvents();
                string error = string.Empty;
                ILoginService loginService = IocContainer.GetInstance().Resolve<ILoginService>();
                User user = loginService.Login(userName, pwd, ref error);
                btnLogin.Enabled = true;
                btnLogin.Text = "登录";
                if (user == null)
                {
                    // The service fills error through ref. A null user with an empty error falls
                    // back to the generic message.
                    lblError.Text = string.IsNullOrEmpty(error) ? "登录失败" : error;
                    return;
                }
                // This is written on every successful sign-in. With keepPassword off, the password
                // is stored empty, so the next load has nothing to prefill.
                loginService.SaveOrUpdateLoginAuto(new LoginAuto
                {
                    UserId = user.UserId,
                    UserName = userName,
                    UserPwd = chkKeepPassword.Checked ? pwd : string.Empty,
                    keepPassword = chkKeepPassword.Checked ? "1" : "0",
                    AutoLogin = chkAutoLogin.Checked ? "1" : "0",
                    LoginTime = DateTime.Now
                });
                Gload.UserInfo = user;
                Gload.LoginUserName = user.UserName;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // An exception skips the re-enable after Login, so the button is restored here.
                // lblError stays empty.
                logger.Error(ex);
                btnLogin.Enabled = true;
                btnLogin.Text = "登录";
            }
        }
    }
}
