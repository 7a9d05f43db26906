/*
 * Declares the local download item store: queries by user, by class with teacher id or name, by
 * chapter, end time, DcourseId or a list of parent class ids, plus save, update and delete. Update
 * has two overloads, one taking a whole item and one taking a parent class id with an end date.
 * DeleteALL takes no user id, unlike the per-user queries.
 */
using Elrivio.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface IDownloadItemService
    {
        List<DownloadItem> GetALL(string userId);
        List<DownloadItem> GetByMyClassIdAndTeacherID(string myClassID, string teacherID, string userId);
        List<DownloadItem> GetByMyClassIdAndTeacherName(string myClassID, string teacherName, string userId);
       
        /// <summary>
        /// 下载目录的id是章节id
        /// </summary>
        /// <param name="chapterId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        List<DownloadItem> GetByChapterId(string chapterId, string userId);
        List<DownloadItem> GetByEndTime(DateTime endTime, string userId);
        DownloadItem GetByDcourseId(string classDetailId, string userId);
        List<DownloadItem> GetByMyClassId(List<string> parentClassids, string userId);
        void Save(List<DownloadItem> model);
        void Update(DownloadItem model);
        void Update(string parentClassid, DateTime endDate);
        void DeleteByMyclassId(string myclassId, string teacherID, string userId);
        void DeleteById(long id);
        void DeleteALL();
    }

}
