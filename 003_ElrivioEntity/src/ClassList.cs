/*
 * Maps a ClassList table row whose long Id is generated by the database on insert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    [Table("ClassList")]
    public class ClassList
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }
        public string ClassId { get; set; }
        public string ClassName { get; set; }
        public string UserId { get; set; }
        /// <summary>
        /// Not stored; holds this class's ClassInfo entries in memory only and is null until
        /// assigned.
        /// </summary>
        [NotMapped]
        public List<ClassInfo> MyClassList { get; set; }

        public DateTime AddDate { get; set; }
    }
}
