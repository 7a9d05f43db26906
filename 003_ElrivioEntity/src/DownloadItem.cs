using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// One row per downloaded video; Id is filled by the database on insert.
    /// </summary>
    [Table("DownloadItem")]
    public class DownloadItem
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }
        /// <summary>
        /// 直播班级Id
        /// </summary>
        public string ParentClassid { get; set; }
        /// <summary>
        /// 班级Id/串讲班级Id
        /// </summary>
        public string MyClassId { get; set; }
        /// <summary>
        /// 班级名称/串讲班级名称
        /// </summary>
        public string MyClassName { get; set; }
        /// <summary>
        /// 章节索引
        /// </summary>
        public long ChapterIndex { get; set; }
        /// <summary>
        /// 章节ID
        /// </summary>
        public string ChapterID { get; set; }
        /// <summary>
        /// Empty default so the chapter name getter is safe before any assignment.
        /// </summary>
        private string _chapterName = string.Empty;
        /// <summary>
        /// 章节
        /// </summary>
        public string ChapterName
        {
            // Strips \n, \r and \v on read; "Part\v2" is returned as "Part2".
            get { return _chapterName.Replace("\n", "").Replace("\r", "").Replace("\v", ""); }
            set { _chapterName = value ?? string.Empty; }
        }
        /// <summary>
        /// 串讲索引
        /// </summary>
        public long JointIndex { get; set; }
        /// <summary>
        /// 课程Id
        /// </summary>
        public string ClassDetailId { get; set; }
        /// <summary>
        /// 课程编号
        /// </summary>
        public string dCourseId { get; set; }
        /// <summary>
        /// Empty default so the lesson name getter is safe before any assignment.
        /// </summary>
        private string _name = string.Empty;
        /// <summary>
        /// 课程名称
        /// </summary>
        public string name
        {
            // Same control-character stripping as ChapterName, applied on read only.
            get { return _name.Replace("\n", "").Replace("\r", "").Replace("\v", ""); }
            set { _name = value ?? string.Empty; }
        }
        /// <summary>
        /// 教师编号
        /// </summary>
        public string TeacherId { get; set; }
        /// <summary>
        /// 教师名称
        /// </summary>
        public string TeacherName { get; set; }
        /// <summary>
        /// 年级
        /// </summary>
        public string YearTh { get; set; }
        /// <summary>
        /// 清晰度
        /// </summary>
        public string Clear { get; set; }
        /// <summary>
        /// 录播视频的课程ID,学习进度列表时用到此参数
        /// </summary>
        public string outerVideoId { get; set; }
        /// <summary>
        /// 有效结束时间
        /// </summary>
        public DateTime EndTime { get; set; }
        /// <summary>
        /// 视频路径
        /// </summary>
        public string VideoFilePath { get; set; }
        /// <summary>
        /// 视频大小
        /// </summary>
        public long VideoSize { get; set; }
        /// <summary>
        /// 收到流的字节数
        /// </summary>
        public long ReceiveBytes { get; set; }
        /// <summary>
        /// 是否下载完成
        /// </summary>
        public int  IsDownloadState { get; set; }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime AddTime { get; set; }
        /// <summary>
        /// 用户
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 课程排序
        /// </summary>
        public int Orders { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
    }
}
