namespace Elrivio.VideoDownLoad
{
    /// <summary>
    /// Holds the details of one queued video; no values are checked here, so callers must fill in
    /// VideoID, BitRate and VideoFilePath before use.
    /// </summary>
    public class DownLoadFile
    {
        /// <summary>
        /// 视频ID
        /// </summary>
        public string VideoID { get; set; }

        /// <summary>
        /// 视频码率
        /// </summary>
        public int BitRate { get; set; }

        /// <summary>
        /// 视频存储路径
        /// </summary>
        public string VideoFilePath { get; set; }

        /// <summary>
        /// 班级详细Id
        /// </summary>
        public string ClassDetailId { get; set; }

        /// <summary>
        /// 班级详细名称
        /// </summary>
        public string ClassDetailName { get; set; }

    }
}
