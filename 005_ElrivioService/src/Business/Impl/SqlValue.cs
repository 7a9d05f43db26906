/*
 * Doubles every single quote for the services' quoted SQL literals, so it's becomes it''s; null
 * stays null.
 */
namespace Elrivio.Service.Business.Impl
{
    internal static class SqlValue
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Escape(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }
    }
}
