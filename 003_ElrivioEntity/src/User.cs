using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// 登录用户（本地保存最后登录的用户，供离线登录）
    /// </summary>
    [Table("User")]
    public class User
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        [Key]
        public string UserId { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 是否首次登录App
        /// </summary>
        public string AppFirstLogin { get; set; }
        /// <summary>
        /// 首次登录App奖励积分
        /// </summary>
        public string AppFirstLoginRewardIntegral { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string Avatar { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 是否绑定手机
        /// </summary>
        public string Isbindmobile { get; set; }
        /// <summary>
        /// 是否绑定邮箱
        /// </summary>
        public string Isbindemail { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 是否绑定QQ
        /// </summary>
        public string IsBindQQ { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Pwd { get; set; }
        /// <summary>
        /// 最后登录时间（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public string LoginTime { get; set; }
        /// <summary>
        /// 登录凭证（Cookie Auth）
        /// </summary>
        public string Auth { get; set; }
        /// <summary>
        /// 登录凭证（Cookie AuthGuid）
        /// </summary>
        public string AuthGuid { get; set; }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddDate { get; set; }
    }
}
