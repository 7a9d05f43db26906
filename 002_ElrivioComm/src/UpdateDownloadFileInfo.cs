namespace Elrivio.Comm
{
    /// <summary>
    /// Plain data holder. Nothing in this class checks or fills its values.
    /// </summary>
    public class UpdateDownloadFileInfo
    {
        /// <summary>
        /// 文件名（增量更新使用，增量更新时上次更新失败的文件下次更新还可准确判断是否需要更新）
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件大小
        /// </summary>
        public long FileNameSize { get; set; }
    }
}
