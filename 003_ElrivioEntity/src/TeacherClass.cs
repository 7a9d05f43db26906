/*
 * Data record tying a teacher id and a version title to a class id.
 */
using System.ComponentModel.DataAnnotations;

namespace Elrivio.Entity
{
    public class TeacherClass
    {
        /// <summary>
        /// The data annotation makes myClassId the primary key of this entity.
        /// </summary>
        [Key]
        public string myClassId { get; set; }
        public string teacherId { get; set; }
        public string versionTitle { get; set; }
    }
}
