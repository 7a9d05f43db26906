/*
 * Holds the updater's installed version and server base URL and reads or writes them as XML
 * through XmlSerializer. LoadConfig throws if the file is missing or malformed. SaveConfig
 * rewrites the whole file, so a load, edit and save cycle keeps the field that was not changed.
 */
using System.IO;
using System.Xml.Serialization;

namespace Elrivio.AutoUpdater.AutoUpdateHelper
{
    /// <summary>
    /// 更新配置（AutoUpdater.config）
    /// </summary>
    public class Config
    {
        public const string FileName = "AutoUpdater.config";

        /// <summary>
        /// 本地版本号
        /// </summary>
        public string Lastver { get; set; }
        /// <summary>
        /// 更新发布地址
        /// </summary>
        public string ServerUrl { get; set; }

        public static Config LoadConfig(string file)
        {
            XmlSerializer xs = new XmlSerializer(typeof(Config));
            using (StreamReader sr = new StreamReader(file))
            {
                return xs.Deserialize(sr) as Config;
            }
        }

        public void SaveConfig(string file)
        {
            XmlSerializer xs = new XmlSerializer(typeof(Config));
            using (StreamWriter sw = new StreamWriter(file))
            {
                xs.Serialize(sw, this);
            }
        }
    }
}
