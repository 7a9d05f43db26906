using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// The Table attribute sits before the doc comment, so the summary is not attached as XML
    /// documentation.
    /// </summary>
    [Table("ClassChapter")]
    /// <summary>
    /// 章节信息
    /// </summary>
    public class ClassChapter
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ChapterID { get; set; }
        /// <summary>
        /// 章节编号
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 教师编号
        /// </summary>
        public string TeacherId { get; set; }
        /// <summary>
        /// 班级编号
        /// </summary>
        public string MyClassId { get; set; }

        /// <summary>
        /// Initialized to empty so the getter's Replace calls never run on null when the name is
        /// never set.
        /// </summary>
        private string _chapterName = string.Empty;
        /// <summary>
        /// 章节名称
        /// </summary>
        public string ChapterName
        {
            // Strips newline, carriage return and vertical tab on read, so "Ch\r\n1" is returned
            // as "Ch1" while the raw value stays stored.
            get { return _chapterName.Replace("\n", "").Replace("\r", "").Replace("\v", ""); }
            set { _chapterName = value ?? string.Empty; }
        }
        /// <summary>
        /// 排序号
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// Child lessons are kept out of the table and must be filled by the caller after loading.
        /// </summary>
        [NotMapped]
        /// <summary>
        /// 章节下面的课程列表
        /// </summary>
        public List<ClassDetail> myClassDetail;

        /// <summary>
        /// DateTime is non-nullable, so an unset value is stored as DateTime.MinValue.
        /// </summary>
        public DateTime AddDate { get; set; }
    }
}
