namespace Elrivio.Entity
{
    /// <summary>
    /// 记录日志
    /// </summary>
    public class StudyLog
    {
        /// <summary>
        /// Lowercase id has no Key attribute; as a plain transport object it is not mapped.
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 班级编号
        /// </summary>
        public string MyClassId { get; set; }
        /// <summary>
        /// 课程编号
        /// </summary>
        public string DcourseId { get; set; }

        /// <summary>
        /// 播放名称
        /// </summary>
        public string DetailName { get; set; }
    }
}
