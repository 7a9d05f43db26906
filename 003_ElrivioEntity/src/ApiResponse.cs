namespace Elrivio.Entity
{
    /// <summary>
    /// Generic envelope for server replies; T is constrained to a reference type, so an absent
    /// payload deserializes as null.
    /// </summary>
    public class ApiResponse<T> where T : class
    {

        /// <summary>
        /// 成功还是失败s S为success F为fail
        /// </summary>
        public string s { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 数据列表
        /// </summary>
        public T list { get; set; }

      
    }
}
