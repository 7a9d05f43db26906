/*
 * Carries one course study entry with integer ids, play timing and course and teacher names. It
 * has no Table or Key attribute, so under Entity Framework conventions Id would serve as the key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    public class CourseStudyRecord
    {
        public int Id { get; set; }
        public int Uid { get; set; }
        /// <summary>
        /// Nullable ids, PlayTime and AddDate can mark a missing value, while the other numbers
        /// default to zero.
        /// </summary>
        public int? NewMyClassId { get; set; }
        public int MyClassId { get; set; }
        public int? DCourseId { get; set; }
        /// <summary>
        /// Int16 limits PlayTime to 32767.
        /// </summary>
        public Int16? PlayTime { get; set; }
        public DateTime? AddDate { get; set; }
        public int Fromweb { get; set; }
        public string MyClassName { get; set; }
        public int TeacherId { get; set; }
        public string DcourseName { get; set; }
        public string TeacherName { get; set; }
        public string OuterVideoId { get; set; }
        public DateTime EndDateTime { get; set; }
        public int ParentClassid { get; set; }
        public int YearTh { get; set; }
        public int VideoTime { get; set; }
    }
}
