using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// 违规记录（运行了黑名单中的进程）
    /// </summary>
    [Table("ViolationUser")]
    public class ViolationUser
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        /// <summary>
        /// 黑名单编号
        /// </summary>
        public int BlackId { get; set; }
        /// <summary>
        /// 进程名称
        /// </summary>
        public string ProcessName { get; set; }
        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 是否已上传 0：未上传 1：已上传
        /// </summary>
        public int IsUpload { get; set; }
    }
}
