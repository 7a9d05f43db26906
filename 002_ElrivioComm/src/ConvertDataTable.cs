/*
 * Converts between ADO.NET data objects and XML text. A DataTable is written to an in-memory UTF-8
 * stream and read back as a string, and an XML string is read into a new DataSet. Failures return
 * an empty string or null instead of throwing.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;

namespace Elrivio.Comm
{
    public class ConvertDataTable
    {
        #region 数据集，数据表与XML 相互转换

        /// <summary>
        /// 将数据表对象转换成XML
        /// </summary>
        /// <param name="xmlDS"></param>
        /// <returns></returns>
        public static string ConvertDataTableToXML(DataTable xmlDS)
        {
            MemoryStream stream = null;
            XmlTextWriter writer = null;
            try
            {
                stream = new MemoryStream();
                // UTF8Encoding(false) writes no byte-order mark, so the decoded text does not
                // begin with a BOM character.
                writer = new XmlTextWriter(stream, new UTF8Encoding(false));
                // DataTable.WriteXml throws when the table has no TableName; the catch then
                // returns an empty string.
                xmlDS.WriteXml(writer);
                int count = (int)stream.Length;
                byte[] arr = new byte[count];
                // Rewinds because writing left the position at the end of the stream.
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(arr, 0, count);
                UTF8Encoding utf = new UTF8Encoding();
                return utf.GetString(arr).Trim();
            }
            catch
            {
                return String.Empty;
            }
            finally
            {
                // Closing the writer also closes the underlying memory stream.
                if (writer != null) writer.Close();
            }
        }


        /// <summary>
        /// 将XML转换成数据集
        /// </summary>
        /// <param name="xmlData"></param>
        /// <returns></returns>
        public static DataSet ConvertXMLToDataSet(string xmlData)
        {
            StringReader stream = null;
            XmlTextReader reader = null;
            try
            {
                DataSet xmlDS = new DataSet();
                stream = new StringReader(xmlData);
                reader = new XmlTextReader(stream);
                xmlDS.ReadXml(reader);
                return xmlDS;
            }
            catch (Exception ex)
            {
                string strTest = ex.Message;
                // Any malformed XML yields null, so callers must null-check the result.
                return null;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        #endregion
    }
}
