/*
 * Decides which release files need downloading. It fetches the latest edition published on the
 * server, compares its version with the one in the local config, and keeps only the files whose
 * local copy is missing or has a different size. Both methods log any exception and swallow it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elrivio.Comm;
using log4net;
using Newtonsoft.Json.Linq;

namespace Elrivio.AutoUpdater.AutoUpdateHelper
{
    public class AutoUpdater : IAutoUpdater
    {
        private static ILog logger = LogManager.GetLogger(typeof(AutoUpdater));
        private Config config;

        public AutoUpdater()
        {
            // The config is read once, from the application directory; because there is no catch
            // here, a missing or unreadable file makes construction throw.
            config = Config.LoadConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Config.FileName));
        }

        public RemoteFile GetLatestEdition()
        {
            try
            {
                var resultObj = HttpWebHelper.HttpGet(config.ServerUrl + "edition", null);
                if (resultObj != null)
                {
                    JObject result = JObject.Parse(resultObj.responseJosn);
                    // Only a response whose "s" field is the string "10006" yields an edition. Any
                    // other value, a null response or a parse failure returns null.
                    if ((string)result["s"] == "10006")
                        return result["list"].ToObject<RemoteFile>();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return null;
        }

        public List<UpdateDownloadFileInfo> Update(ref string baseUrl)
        {
            List<UpdateDownloadFileInfo> fileInfos = new List<UpdateDownloadFileInfo>();
            try
            {
                RemoteFile remote = GetLatestEdition();
                // Example: local "1.2.0" and remote "1.2.1" go on to the file check. Equal or
                // older versions return the empty list and leave baseUrl unchanged.
                if (remote == null || new Version(remote.LastVer) <= new Version(config.Lastver))
                    return fileInfos;
                baseUrl = config.ServerUrl + "files/";
                foreach (var file in remote.Files)
                {
                    // 增量更新：本地文件大小与发布的一致则不再下载
                    FileInfo local = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.FileName));
                    if (!local.Exists || local.Length != file.FileNameSize)
                        fileInfos.Add(file);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return fileInfos;
        }
    }
}
