/*
 * Maps a row of the ClassDetailList table, keyed by the string Id, with class, course, teacher and
 * display fields for one user. The myClassChapter list is marked NotMapped, so its chapters live
 * only in memory and are never read from or written to the table. AddDate is the row's only date
 * column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    [Table("ClassDetailList")]
    /// <summary>
    /// 班级信息
    /// </summary>
    public class ClassDetailList
    {
        /// <summary>
        /// ClassID
        /// </summary>
        [Key]
        public string Id { get; set; }
        public string MyClassId { get; set; }
        public string MyClassName { get; set; }
        public string ClassId { get; set; }
        /// <summary>
        /// IsDefault and IsDown are int columns rather than bool, so any integer may be stored.
        /// </summary>
        public int IsDefault { get; set; }
        public string UserId { get; set; }
        public string CourseId { get; set; }

        public string MultiVersion { get; set; }
   
     
        public string Explain { get; set; }

        public string StudyUrl { get; set; }

        public string Coverpic { get; set; }

        public string IsBuy { get; set; }

        public string YearTh { get; set; }
        public string TeacherId { get; set; }
        public string TeacherName { get; set; }
        public int IsDown { get; set; }

        public string CourseNum { get; set; }

        /// <summary>
        /// Null after a load unless code assigns it, since no column backs it.
        /// </summary>
        [NotMapped]
        public List<ClassChapter> myClassChapter { get; set; }

        /// <summary>
        /// UpdateTime
        /// </summary>
        public DateTime AddDate { get; set; }
    }
}
