using System;
using System.Collections.Generic;

namespace Elrivio.Entity
{
    /// <summary>
    /// 在班级Manager下面多版本视频列表
    /// </summary>
    public class TeacherEdition
    {
        /// <summary>
        /// 年级
        /// </summary>
        public List<Years> Years { get; set; }

        /// <summary>
        /// 教师
        /// </summary>
        public List<TeacherInfo> Teacher { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue when the payload leaves it out.
        /// </summary>
        public DateTime AddDate { get; set; }
    }
}
