/*
 * Connectivity checks and an interface-address lookup. IsConnectInternet asks the Windows wininet
 * API whether the machine has a connection, and PingIpOrDomainName sends one ICMP echo.
 * GetApiAddress finds an address by name in ApiInteface.xml beside the application, reading it
 * through ConvertDataTable.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

namespace Elrivio.Comm
{
    /// <summary>
    /// 网络检测类
    /// </summary>
    public class InternetCheck
    {
        /// <summary>
        /// 判断是否联网
        /// </summary>
        /// <param name="Description"></param>
        /// <param name="ReservedValue"></param>
        /// <returns></returns>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(int Description, int ReservedValue);

        /// <summary>
        /// 判断是否联网
        /// </summary>
        /// <param name="strIpOrDName"></param>
        /// <returns></returns>
        public static bool IsConnectInternet(string strIpOrDName)
        {
            int Description = 0;
            // The answer comes only from InternetGetConnectedState, called with flags of 0.
            return InternetGetConnectedState(Description, 0);
        }


        /// <summary>
        /// 获取接口地址
        /// </summary>
        /// <param name="interfaceName"></param>
        /// <returns></returns>
        public static string GetApiAddress(string interfaceName)
        {
            // The file must sit in the application base directory; a missing or malformed file
            // makes Load throw to the caller.
            var filePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "ApiInteface.xml";
            XmlDocument root = new XmlDocument();
            root.Load(filePath);
            // Re-read as a DataSet, repeated record elements become rows of the first table, with
            // their child elements as columns.
            var xmlDs = ConvertDataTable.ConvertXMLToDataSet(root.InnerXml);

            if (xmlDs != null && xmlDs.Tables[0].Rows.Count > 0)
            {
                // The lookup is an exact, case-sensitive match on the name column: the first match
                // wins, and no match gives an empty string. The table needs name and address
                // columns.
                var model = xmlDs.Tables[0].AsEnumerable().FirstOrDefault(x => x["name"].ToString() == interfaceName);
                return model != null ? model["address"].ToString() : string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// 通过Ping检查网络是否连接
        /// </summary>
        /// <param name="strIpOrDName">可以是IP地址也可以是域名,如果是局域网则是IP地址</param>
        /// <returns></returns>
        private static bool PingIpOrDomainName(string strIpOrDName)
        {
            try
            {
                Ping objPingSender = new Ping();
                PingOptions objPinOptions = new PingOptions();
                objPinOptions.DontFragment = true;
                string data = "";
                byte[] buff = Encoding.UTF8.GetBytes(data);
                int intTimeout = 120;
                // Waits at most 120 ms with an empty payload; only a Success status counts, and
                // timeouts or errors return false.
                PingReply objPinReply = objPingSender.Send(strIpOrDName, intTimeout, buff, objPinOptions);
                string strInfo = objPinReply.Status.ToString();
                if (strInfo == "Success")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

        }
    }
}
