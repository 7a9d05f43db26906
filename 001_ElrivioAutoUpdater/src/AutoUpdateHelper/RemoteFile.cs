using System.Collections.Generic;
using Elrivio.Comm;

namespace Elrivio.AutoUpdater.AutoUpdateHelper
{
    /// <summary>
    /// 服务器发布的版本
    /// </summary>
    public class RemoteFile
    {
        /// <summary>
        /// 版本号
        /// </summary>
        public string LastVer { get; set; }
        /// <summary>
        /// 该版本的文件
        /// </summary>
        public List<UpdateDownloadFileInfo> Files { get; set; }
    }
}
