using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// 班级与同一版本组下所有班级的对应
    /// </summary>
    [Table("TeacherVersionMyClassInfo")]
    public class TeacherVersionMyClassInfo
    {
        /// <summary>
        /// 班级Id
        /// </summary>
        [Key]
        public string MyClassId { get; set; }
        /// <summary>
        /// 同组班级Id，逗号分隔
        /// </summary>
        public string MyClassIds { get; set; }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddDate { get; set; }
    }
}
