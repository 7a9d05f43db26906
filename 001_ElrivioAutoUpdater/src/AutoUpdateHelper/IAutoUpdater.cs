/*
 * Contract for finding the latest server edition and the local files that need downloading,
 * together with their download base URL.
 */
using System.Collections.Generic;
using Elrivio.Comm;

namespace Elrivio.AutoUpdater.AutoUpdateHelper
{
    public interface IAutoUpdater
    {
        /// <summary>
        /// 取得需要更新的文件，baseUrl返回文件的下载地址
        /// </summary>
        List<UpdateDownloadFileInfo> Update(ref string baseUrl);

        /// <summary>
        /// 取得服务器上发布的最新版本，服务器无应答时返回null
        /// </summary>
        RemoteFile GetLatestEdition();
    }
}
