using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// 班级下的教师版本
    /// </summary>
    [Table("TeacherVersion")]
    public class TeacherVersion
    {
        /// <summary>
        /// 班级Id
        /// </summary>
        public string MyClassId { get; set; }
        /// <summary>
        /// 教师编号
        /// </summary>
        public string TeacherId { get; set; }
        /// <summary>
        /// 版本名称
        /// </summary>
        public string VersionTitle { get; set; }
    }
}
