/*
 * Declares the remote course operations called with the signed-in User: listing a user's courses
 * and class contents, fetching class details and teacher editions, logging and checking downloads,
 * and adding or reading Protoco entries. GetUsercourse, Isdown and Repeat pass message text back
 * to the caller through a ref string.
 */
using Elrivio.Entity;
using Elrivio.SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elrivio.Service.API
{
    public interface ICourseApiService
    {
        List<ClassList> GetUsercourse(User userInfo, ref string error);
        List<ScomtentClassInfo> GetClasScomtent(User userInfo, string classid);
        ClassDetailList GetDetail(User userInfo, string id, string myclassid, string teacherid);
        TeacherEdition GetTeacherEdition(User userInfo, string classid);

        bool Downlog(string myclassid, string dcourseid, User userInfo);

        bool Isdown(string myclassid, User userInfo, ref string msg);

        bool Repeat(ref string msg,User userInfo);

        bool Addprotoco(User userInfo, string codeId, string myClassId, string tel, string trueName);

        UserProtoco GetUserProtoco(User userInfo, string myclassid);

        string PlayProtocoContent(string myClassId);

        string DownloadProtocoContent();

        bool Canceldown(User userInfo, string myClassId);

        #region 课程鉴权
        /// <summary>
        /// The course authentication group has three overloads of one name: this one answers for a
        /// single class id and end date, while the two list overloads return nothing.
        /// </summary>
        bool GetMyClassValidity(User userInfo, string myClassid, DateTime endDate);
        void GetMyClassValidity(User userInfo, List<DownloadItem> downloadItemList);
        void GetMyClassValidity(User userInfo, List<VideoPlayRecord> videoPlayRecordList);
        #endregion
    }

}
