/*
 * Converts objects to and from XML text with XmlSerializer for a given runtime type. Each method
 * catches its own exceptions, logs them through the shared logger and returns null or an empty
 * string instead of throwing, so callers must check for those values.
 */
using log4net;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Elrivio.Comm
{
    public class XmlUtil
    {
        private static ILog logger = LogManager.GetLogger(typeof(XmlUtil));
        #region //反序列（还原）//
        /// <summary>
        /// 反序列字符串得到一个对象
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="xml">序列化后的字符串</param>
        /// <returns>树型</returns>
        public static object Deserialize(Type type, string xml)
        {
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    XmlSerializer xmldes = new XmlSerializer(type);
                    // Malformed XML and XML whose root does not match the type both end here as
                    // null.
                    return xmldes.Deserialize(sr);
                }

            }
            catch (Exception ex)
            {
                // Log error
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 反序列化输入流获得对象实例
        /// </summary>
        /// <param name="type"></param>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static object Deserialize(Type type, Stream stream)
        {
            try
            {
                XmlSerializer xmldes = new XmlSerializer(type);
                // Reading starts at the stream's current position, and the stream is left open for
                // the caller to close.
                return xmldes.Deserialize(stream);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }
        #endregion

        #region //序列化//
        /// <summary>
        /// 序列化得到一个字符串
        /// </summary>
        /// <param name="type">类型</param>
        /// <param name="obj">对象</param>
        /// <returns>xml字符串</returns>
        public static string Serializer(Type type, object obj)
        {
            try
            {
                MemoryStream Stream = new MemoryStream();
                XmlSerializer xml = new XmlSerializer(type);
                try
                {
                    //序列化对象
                    xml.Serialize(Stream, obj);
                }
                catch (InvalidOperationException)
                {
                    // The rethrow reaches the outer catch, so the method returns an empty string,
                    // on which XmlOperation.Add's LoadXml then throws.
                    throw;
                }
                Stream.Position = 0;
                StreamReader sr = new StreamReader(Stream);
                string str = sr.ReadToEnd();

                sr.Close();
                sr.Dispose();
                Stream.Close();
                Stream.Dispose();

                return str;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return string.Empty;
            }
        }
        #endregion
    }
}
