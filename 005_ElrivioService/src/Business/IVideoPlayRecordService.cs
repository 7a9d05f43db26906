/*
 * Declares the local play record store: save, update, delete per user or per record, and lookups
 * by parent class ids or by class and teacher. It also covers filtering by sync state.
 * GetByIsSynchroList defaults to isSynchro = true, so callers that want unsynced rows must pass
 * false.
 */
using Elrivio.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Elrivio.Service.Business
{
    public interface IVideoPlayRecordService
    {
        void Save(VideoPlayRecord model);
        void Update(VideoPlayRecord model);
        void Delete(string userId);
        void Delete(string userId, int videoPlayRecordId);
        List<VideoPlayRecord> GetALL(string userId);
        List<VideoPlayRecord> GetByParentClassId(List<string> parentClassIds, string userId);
        VideoPlayRecord GetByMyClassIdAndTeacherId(string myClassId, string teacherId, string userId);
        void Update(string parentClassid, DateTime endDate);

        List<VideoPlayRecord> GetByIsSynchroList(string userId, bool isSynchro = true);
    }
}
