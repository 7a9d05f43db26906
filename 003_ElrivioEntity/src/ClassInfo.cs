using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// Id is an identity column, so inserts must leave it unset and read it back after saving.
    /// </summary>
    [Table("ClassInfo")]
    /// <summary>
    /// 班级信息
    /// </summary>
    public class ClassInfo
    {
        /// <summary>
        /// ClassID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }
        /// <summary>
        /// Class identifiers are stored as strings alongside the numeric surrogate key.
        /// </summary>
        public string MyClassId { get; set; }
        public string MyClassName { get; set; }
        public string ClassId { get; set; }

        /// <summary>
        /// 学习进度（水印）
        /// </summary>
        [NotMapped]
        public string StudyCount { get; set; }
        /// <summary>
        /// 是新的么？
        /// </summary>
        public string ZhuHeTf { get; set; }
        /// <summary>
        /// 封面
        /// </summary>
        public string Coverpic { get; set; }

        /// <summary>
        /// End time is kept as text, so ordering or comparing it needs parsing first.
        /// </summary>
        public string EndDateTime { get; set; }
        /// <summary>
        /// Bzc的版本名字
        /// </summary>
        public string BzcName { get; set; }
        /// <summary>
        /// 协议版本ID
        /// </summary>
        public string XieyiId { get; set; }
        /// <summary>
        /// 协议版本名字
        /// </summary>
        public string XieyiName { get; set; }
        /// <summary>
        /// 学习记录
        /// </summary>
        [NotMapped]
        public StudyLog StudyLog { get; set; }

        /// <summary>
        /// 班级ID
        /// </summary>
        public string NewMyClassId { get; set; }
        /// <summary>
        /// 是否允许重学
        /// </summary>
        public string Relearn { get; set; }
        /// <summary>
        /// 是否过期
        /// </summary>
        public long IsExpire { get; set; }
        /// <summary>
        /// Owning user; queries must filter on it to keep users' classes apart.
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 课程编号
        /// </summary>
        public string courseNum { get; set; }
        /// <summary>
        /// 教师的名字
        /// </summary>
        public string tecaherName { get; set; }

        /// <summary>
        /// Non-nullable, defaulting to DateTime.MinValue when not assigned.
        /// </summary>
        public DateTime AddDate { get; set; }
    }
}
