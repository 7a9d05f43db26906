using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// Keyed by UserID, so each user has at most one settings row.
    /// </summary>
    [Table("SetUpItem")]/// <summary>
    /// 设置表
    /// </summary>
    public class SetUpItem
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        [Key]
        public string UserID { get; set; }
        /// <summary>
        /// 清晰度
        /// </summary>
        public string Definition { get; set; }
        /// <summary>
        /// 视频保存目录
        /// </summary>
        public string VideoPath { get; set; }
        /// <summary>
        /// 是否自动下载
        /// </summary>
        public Boolean IsAutoDownLoad { get; set; }
        /// <summary>
        /// 保存时长（天数）
        /// </summary>
        public int CacheDay { get; set; }
    }
}
