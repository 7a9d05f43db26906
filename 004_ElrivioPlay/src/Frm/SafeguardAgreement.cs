using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.API;
using log4net;
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Elrivio.Play.Frm
{
    /// <summary>
    /// 下载前的视频授课确认书：阅读协议，填写真实姓名、电话、身份证号后同意
    /// </summary>
    public partial class SafeguardAgreement : Elrivio.BaseFrm.BaseFrm
    {
        private ILog logger = LogManager.GetLogger(typeof(SafeguardAgreement));

        /// <summary>
        /// 父窗体
        /// </summary>
        public Form FatherFrom { get; set; }

        /// <summary>
        /// 班级ID
        /// </summary>
        public string MyclassId { get; set; }

        public SafeguardAgreement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载协议内容和已知的用户信息
        /// </summary>
        private void SafeguardAgreement_Load(object sender, EventArgs e)
        {
            try
            {
                ICourseApiService courseApiService = IocContainer.GetInstance().Resolve<ICourseApiService>();
                string url = courseApiService.PlayProtocoContent(MyclassId);
                if (!string.IsNullOrEmpty(url))
                {
                    HttpResponse response = HttpWebHelper.HttpGet(url);
                    if (response != null)
                    {
                        // 协议是网页，去掉标签显示文字
                        string text = Regex.Replace(response.responseJosn, @"<(br|/p|/h\d|/div|/title)\s*/?>", "\r\n", RegexOptions.IgnoreCase);
                        text = Regex.Replace(text, @"<[^>]+>", string.Empty);
                        txtContent.Text = WebUtility.HtmlDecode(text).Replace("\r\n", "\n").Replace("\n", "\r\n").Trim();
                    }
                }
                UserProtoco protoco = courseApiService.GetUserProtoco(Gload.UserInfo, MyclassId);
                if (protoco != null)
                {
                    txtTrueName.Text = protoco.trueName;
                    txtTel.Text = protoco.tel;
                    if (CommFunction.IsIdCard(protoco.codeId))
                    {
                        txtIdCard.Text = protoco.codeId;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 同意
        /// </summary>
        private void btnAgree_Click(object sender, EventArgs e)
        {
            try
            {
                lblError.Text = string.Empty;
                string idCard = txtIdCard.Text.Trim();
                if (!CommFunction.IsIdCard(idCard))
                {
                    lblError.Text = "请输入正确的身份证号码";
                    txtIdCard.Focus();
                    return;
                }
                ICourseApiService courseApiService = IocContainer.GetInstance().Resolve<ICourseApiService>();
                if (courseApiService.Addprotoco(Gload.UserInfo, idCard, MyclassId, txtTel.Text.Trim(), txtTrueName.Text.Trim()))
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    lblError.Text = "提交失败，请检查填写的信息";
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// 不同意
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
