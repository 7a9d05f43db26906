/*
 * Reads the current time from a web server's HTTP Date header, so the time comes from the network
 * rather than the local clock. Any failure, including a timeout after 3 seconds or a missing
 * header, is logged and returns null.
 */
using Elrivio.Comm;
using System.Net;

namespace System
{
    public class NetTime
    {
        //log4net日志
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(NetTime));

        /// <summary>
        /// 获取服务器时间
        /// </summary>
        /// <returns></returns>
        public static DateTime? GetBeijingTime()
        {
            WebRequest request = null;
            WebResponse response = null;
            WebHeaderCollection headerCollection = null;
            string strDateTimeNow = string.Empty;
            try
            {
                request = WebRequest.Create("http://www.baidu.com/");
                request.Timeout = 3000;
                request.Credentials = CredentialCache.DefaultCredentials;
                response = (WebResponse)request.GetResponse();
                headerCollection = response.Headers;
                foreach (var header in headerCollection.AllKeys)
                {
                    // If Date appears more than once the last one wins; without it the string
                    // stays empty and the parse below throws, giving null.
                    if (header == "Date")
                    {
                        strDateTimeNow = headerCollection[header];
                    }
                }
                // The header is in GMT form, so parsing converts it to this machine's local time
                // zone; the text round trip then drops fractions of a second.
                var dtServerTime = Convert.ToDateTime(strDateTimeNow);
                strDateTimeNow = dtServerTime.ToString("yyyy-MM-dd HH:mm:ss");
                return DateTime.Parse(strDateTimeNow);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
            finally
            {
                // Aborting the request and closing the response release the connection whether or
                // not parsing succeeded.
                if (request != null)
                {
                    request.Abort();
                }
                if (response != null)
                {
                    response.Close();
                }
                if (headerCollection != null)
                {
                    headerCollection.Clear();
                }
            }
        }

    }
}
