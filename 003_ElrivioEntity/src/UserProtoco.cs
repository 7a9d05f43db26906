namespace Elrivio.Entity
{
    /// <summary>
    /// Server payload holding user and class fields; not mapped to a table.
    /// </summary>
    public class UserProtoco
    {
        /// <summary>
        /// Status flag kept as a string exactly as received.
        /// </summary>
        public string stateTf { get; set; }
        /// <summary>
        /// 真实姓名
        /// </summary>
        public string trueName { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string userName { get; set; }
        /// <summary>
        /// 电话号码
        /// </summary>
        public string tel { get; set; }
        /// <summary>
        /// 班级名称
        /// </summary>
        public string myClassName { get; set; }
        /// <summary>
        /// 班级ID
        /// </summary>
        public string myClassId { get; set; }
        /// <summary>
        /// 班级Id
        /// </summary>
        public string codeId { get; set; }
        /// <summary>
        /// 银行
        /// </summary>
        public string bank { get; set; }
    }

}
