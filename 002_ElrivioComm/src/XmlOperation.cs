/*
 * Stores one serialized object per user and file name under the dataPath app setting and reads it
 * back. Add serializes the entity with XmlUtil, replaces the root's inner XML with
 * DesSecurity.DesEncrypt output and saves it. The GetEntity overloads rebuild the path, apply
 * DesDecrypt to the root's inner XML and deserialize, returning default(T) when the file is
 * missing or its root is empty. The three-argument overload also treats the file as a cache that
 * expires after cacheDate days while the API address is reachable.
 */
using System;
using System.Xml;
using System.IO;
using System.Configuration;
using System.Runtime.CompilerServices;

namespace Elrivio.Comm
{
    public class XmlOperation
    {
        private const string DESKEY = "CHANGEME";

        public static void Add<T>(string userName, string fileName, object entity)
        {
            string xml = XmlUtil.Serializer(typeof(T), entity);
            // 使用XmlDocument修改xml节点      
            
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            //加密xml内容
            doc.DocumentElement.InnerXml = DesSecurity.DesEncrypt(doc.DocumentElement.InnerXml, DESKEY);
            string tempPath = ConfigurationManager.AppSettings["dataPath"] + Path.DirectorySeparatorChar + userName + Path.DirectorySeparatorChar;
            var tmpFile = new FileInfo(tempPath);
            if (!Directory.Exists(tmpFile.DirectoryName))
            {
                System.IO.Directory.CreateDirectory(tmpFile.DirectoryName);
            }
            // The file name is fileName followed by the encrypted user name; both GetEntity
            // overloads must build the same name or a saved entity is not found.
            doc.Save(tempPath + Path.DirectorySeparatorChar + fileName + DesSecurity.DesEncrypt(userName, DESKEY) + ".xml");
        }

        public static T GetEntity<T>(string UserName, string fileName)
        {
            string xmlpath = ConfigurationManager.AppSettings["dataPath"] + Path.DirectorySeparatorChar + UserName + Path.DirectorySeparatorChar + fileName + DesSecurity.DesEncrypt(UserName, DESKEY)  +".xml";
            FileInfo tmp = new System.IO.FileInfo(xmlpath);
            if (File.Exists(xmlpath))
            {
                string xml = string.Empty;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(xmlpath);
                xml = doc.InnerXml;
                //解密xml内容
                if (!string.IsNullOrEmpty(doc.DocumentElement.InnerXml))
                {
                    doc.DocumentElement.InnerXml = DesSecurity.DesDecrypt(doc.DocumentElement.InnerXml, DESKEY);
                    xml = doc.InnerXml;
                    object obj = XmlUtil.Deserialize(typeof(T), xml);

                    return (T)obj;
                }
            }
            return default(T);
        }

        /// <summary>
        /// 读取缓存的实体
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="UserName"></param>
        /// <param name="fileName"></param>
        /// <param name="cacheDate">缓存天数；</param>
        /// <returns></returns>
        public static T GetEntity<T>(string UserName, string fileName, int cacheDate)
        {
            string xmlpath = ConfigurationManager.AppSettings["dataPath"] + Path.DirectorySeparatorChar + UserName + Path.DirectorySeparatorChar + fileName + DesSecurity.DesEncrypt(UserName, DESKEY)  + ".xml";
            FileInfo tmp = new System.IO.FileInfo(xmlpath);
            if (File.Exists(xmlpath))
            {
                string xml = string.Empty;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(xmlpath);
                xml = doc.InnerXml;
                object obj = null;
                //解密xml内容

                if (!string.IsNullOrEmpty(doc.DocumentElement.InnerXml))
                {
                    doc.DocumentElement.InnerXml = DesSecurity.DesDecrypt(doc.DocumentElement.InnerXml, DESKEY);
                    xml = doc.InnerXml;
                    obj = XmlUtil.Deserialize(typeof(T), xml);
                }
                // While the API address is unreachable, the cached object is returned whatever its
                // age, even null if the root was empty.
                if (!CommFunction.IsNetworkAvailable(ConfigurationManager.AppSettings["ApiAddress"]))
                {
                    return (T)obj;
                }
                else
                {
                    // Age counts whole calendar days from the file's creation date: with cacheDate
                    // 3, a file created Monday is used through Wednesday and deleted on Thursday;
                    // cacheDate 0 or less deletes it on every reachable read.
                    if (cacheDate > 0 && (DateTime.Now.Date - tmp.CreationTime.Date).Days < cacheDate)
                    {
                        return (T)obj;
                    }
                    // The expired file is removed and default(T) is returned.
                    File.Delete(xmlpath);
                }
            }
            return default(T);
        }
    }
}
