/*
 * Maps a Years table row keyed by MyClassId, so each class id holds one year value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    [Table("Years")]
   public class Years
    {
        /// <summary>
        /// 班级Id
        /// </summary>
        [Key]
        public string MyClassId { get; set; }
        /// <summary>
        /// 年份
        /// </summary>
        public string Yearth { get; set; }

        /// <summary>
        /// Not stored with the row; the teacher version list exists only in memory and starts null.
        /// </summary>
        [NotMapped]
        /// <summary>
        /// 老师列表
        /// </summary>
        public List<TeacherVersion> Teacher { get; set; }
        public DateTime AddDate { get; set; }
    }
}
