using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// 自动登录、记住密码
    /// </summary>
    [Table("LoginAuto")]
    public class LoginAuto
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
        /// 密码
        /// </summary>
        public string UserPwd { get; set; }
        /// <summary>
        /// 记住密码
        /// </summary>
        public string keepPassword { get; set; }
        /// <summary>
        /// 自动登录
        /// </summary>
        public string AutoLogin { get; set; }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime UpdateDate { get; set; }
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public DateTime LoginTime { get; set; }
    }
}
