using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// 教师
    /// </summary>
    [Table("TeacherInfo")]
    public class TeacherInfo
    {
        /// <summary>
        /// 教师编号
        /// </summary>
        [Key]
        public string TeacherId { get; set; }
        /// <summary>
        /// 教师名称
        /// </summary>
        public string TeacherName { get; set; }
    }
}
