using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elrivio.Entity
{
    /// <summary>
    /// 视频学习记录
    /// </summary>
    [Table("VideoPlayRecord")]
    public class VideoPlayRecord
    {
        /// <summary>
        /// ClassID
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }
        /// <summary>
        /// 父级班级Id
        /// </summary>
        public string ParentClassid { get; set; }
        /// <summary>
        /// 班级Id
        /// </summary>
        public string MyClassId { get; set; }
        /// <summary>
        /// 班级名称
        /// </summary>
        public string MyClassName { get; set; }
        /// <summary>
        /// 录播视频编号
        /// </summary>
        public string OuterVideoId { get; set; }
        /// <summary>
        /// 课程编号
        /// </summary>
        public string DCourseId { get; set; }

        /// <summary>
        /// 课程名称
        /// </summary>
        public string DcourseName { get; set; }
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
        /// 播放时长，播放到时间点秒
        /// </summary>
        public string  Position { get; set; }
        /// <summary>
        /// 课程时长（秒）
        /// </summary>
        public string VideoTime { get; set; }
        /// <summary>
        /// 码率
        /// </summary>
        public string  BitRate { get; set; }
        /// <summary>
        /// 有效结束时间
        /// </summary>
        public DateTime EndTime { get; set; }
        /// <summary>
        /// 串讲下标
        /// </summary>
        public string JointIndex { get; set; }
        /// <summary>
        /// 播放章节
        /// </summary>
        public string ChapterIndex { get; set; }
        /// <summary>
        /// 播放日期
        /// </summary>
        public DateTime PlayDate { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 开始播放时间
        /// </summary>
        public DateTime StartPlayTime { get; set; }
        /// <summary>
        /// 是否同步
        /// </summary>
        public bool IsSynchro { get; set; }
        /// <summary>
        /// 逻辑删除
        /// </summary>
        public int IsDelete { get; set; }
    }

}
