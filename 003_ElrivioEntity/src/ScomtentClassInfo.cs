using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// Identity key generated on insert; MyClassId is not the key here.
    /// </summary>
    [Table("ScomtentClassInfo")]
  public  class ScomtentClassInfo
    {


        /// <summary>
        /// ClassID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }
        /// <summary>
        /// 班级Id
        /// </summary>
        public string MyClassId { get; set; }
        /// <summary>
        /// 班级名称
        /// </summary>
        public string MyClassName { get; set; }
        /// <summary>
        /// 父级班级Id
        /// </summary>
        public string ParentClassId { get; set; }
       
        /// <summary>
        /// 用户Id
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 课程编号
        /// </summary>
        public string CourseNum { get; set; }
        /// <summary>
        /// 学习进度
        /// </summary>
        public string StudyCount { get; set; }
        /// <summary>
        /// 班级ID
        /// </summary>
        public string NewMyClassId { get; set; }
        /// <summary>
        /// 教师的名字
        /// </summary>
        public string TeacherName { get; set; }

        /// <summary>
        /// UpdateTime
        /// </summary>
        public DateTime AddDate { get; set; }
    
    }
}
