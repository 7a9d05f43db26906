/*
 * Resolves API endpoint URLs from the ApiInteface.xml file in the application's base directory.
 * GetApiAddress loads that XML into a DataSet and takes the first row of the first table whose
 * name column matches. It returns that row's address unchanged, or appends it to ApiAddress, which
 * resolves the "BaseAPI" entry through the same method once and caches it.
 */
using Elrivio.Comm;
using log4net;
using System;
using System.Data;
using System.Linq;
using System.Xml;

namespace Elrivio.Service.API
{
    /// <summary>
    /// Api基类
    /// </summary>
    public abstract class BaseApi
    {
        private string apiAddress = string.Empty;

        /// <summary>
        /// 基础Api地址
        /// </summary>
        public string ApiAddress
        {
            get
            {
                if (string.IsNullOrEmpty(apiAddress))
                {
                    // Filled only while the cached value is null or empty, so the XML is reread on
                    // each access until BaseAPI resolves to a non-empty address.
                    apiAddress = GetApiAddress("BaseAPI");
                }
                return apiAddress;
            }
        }

        public ILog logger = LogManager.GetLogger(typeof(BaseApi));

        public string GetApiAddress(string interfaceName)
        {
            string apiurl = string.Empty;
            string path = AppDomain.CurrentDomain.BaseDirectory + "ApiInteface.xml";
            var xmlDoc = new XmlDocument();
            // Clearing the resolver keeps Load from fetching external DTDs or entities referenced
            // by the file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            var dst = ConvertDataTable.ConvertXMLToDataSet(xmlDoc.InnerXml);
            if (dst != null && dst.Tables[0].Rows.Count > 0)
            {
                var row = dst.Tables[0].AsEnumerable().FirstOrDefault(x => x["name"].ToString() == interfaceName);
                // isApiAddress must parse as a boolean; true means the stored address is relative
                // and gets the base address prefixed.
                if (!bool.Parse(row["isApiAddress"].ToString()))
                {
                    apiurl = row["address"].ToString();
                }
                else
                {
                    apiurl = ApiAddress + row["address"].ToString();
                }
            }
            return apiurl;
        }
    }
}
