/*
 * Synchronises video play records between the local SQLite store and the server for the most
 * recently logged-in user. Each method first checks the network, then picks that user by the
 * latest LoginTime. Requests send the stored Auth cookie, plus AuthGuid on posts. SynSytudytime
 * uploads every unsynced record and SynNewsSytudytime only the newest one; both mark rows
 * IsSynchro=1 once the server answers "10006". GetNewestCourseStudyRecord pulls server records and
 * replaces older local ones, and Delstudylog reports rows flagged IsDelete, then removes them
 * locally. Exceptions are logged and make the bool methods return false.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Elrivio.Service.API.Impl
{
    [Export(typeof(Elrivio.Service.API.IVideoPlayRecordApiService))]
    public class VideoPlayRecordApiService : BaseApi, IDependency, IVideoPlayRecordApiService
    {

        /// <summary>
        /// Returns true only when a batch was posted and the server answered "10006". With no
        /// network, no user, no unsynced rows, or only rows without a start time, nothing is posted
        /// and the result is false.
        /// </summary>
        public bool SynSytudytime()
        {
            try
            {

                bool bl = false;
                if (CommFunction.IsNetworkAvailable(""))
                {

                    Elrivio.SQLite.DapperContext _dapperContext = SQLite.DapperContext.GetInstance();
                    string sql = "select * from User order by LoginTime desc";
                    var user = _dapperContext.GetFirst<User>(sql);
                    if (user != null)
                    {
                        // Only rows with IsSynchro='0' are loaded, so rows the server has already
                        // accepted are not sent again.
                        sql = "select * from VideoPlayRecord where userid='" + SqlText(user.UserId) + "' and IsSynchro='0'";
                        var videoPlayRecords = _dapperContext.GetList<VideoPlayRecord>(sql);
                        if (videoPlayRecords.Count > 0)
                        {
                            string logs = string.Empty;
                            foreach (var li in videoPlayRecords)
                            {
                                // A StartPlayTime in year 1 is the default DateTime value, from
                                // which no play length can be computed; such rows are deleted
                                // instead of uploaded.
                                if (li.StartPlayTime.Year>1)
                                {
                                    if (string.IsNullOrEmpty(logs))
                                        logs = "[";
                                    // A non-numeric Position throws here; the exception reaches
                                    // the outer catch, and the method returns false without
                                    // posting.
                                    double PlayTime = Convert.ToDouble(li.Position);
                                    var tmpVideTime = li.PlayDate - li.StartPlayTime;
                                    // videoTime is the whole seconds between the start and the
                                    // last play, truncated: a start of 10:00:00 and a PlayDate of
                                    // 10:05:30.8 give 330.
                                    int VideoTime = (int)tmpVideTime.TotalSeconds;

                                    // Each entry is followed by a comma. StudyTime uses DateTime's
                                    // default ToString, so its text follows the current culture.
                                    logs += "{\"DcourseId\":\"" + li.DCourseId + "\",\"StudyTime\":\"" + li.StartPlayTime + "\",\"time\":\"" + PlayTime + "\",\"videoTime\":\"" + VideoTime + "\"},";

                                }
                                else
                                {
                                    //删除无效的播放记录
                                    string delsql = "delete from VideoPlayRecord  where id="+li.Id ?? "";
                                    _dapperContext.ExecuteNonQuery(delsql);
                                }
                                
                            }
                            if (!string.IsNullOrEmpty(logs))
                            {
                                // Drops the last comma and closes the array: "[{a},{b}," becomes
                                // "[{a},{b}]".
                                logs = logs.Substring(0, logs.Length - 1) + "]";
                                string httpUri = GetApiAddress("synsytudytime");
                                Dictionary<string, string> cookie_dic = new Dictionary<string, string>();
                                cookie_dic.Add("Auth", user.Auth);
                                cookie_dic.Add("AuthGuid", user.AuthGuid);
                                Dictionary<string, string> hs_dz = new Dictionary<string, string>();
                                // The JSON is passed through JScript escape and sent as the logs
                                // form field.
                                hs_dz.Add("logs", Microsoft.JScript.GlobalObject.escape(logs.Trim()));
                                HttpResponse response = HttpWebHelper.HttpPost(httpUri, hs_dz, cookie_dic, "", true);
                                if (response != null && !string.IsNullOrEmpty(response.responseJosn))
                                {
                                    try
                                    {
                                        ApiResponse<object> resp = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(response.responseJosn);
                                        logger.Info(resp.s);
                                        if (resp.s == "10006")
                                        {
                                            // The Ids of all loaded rows are used. Rows deleted in
                                            // the loop no longer exist and are unaffected.
                                            var updateIds = videoPlayRecords.Select(x => x.Id).ToList();
                                            string updatesql = "update VideoPlayRecord set IsSynchro=1 where id in(" + string.Join(",", updateIds) + ")";
                                            _dapperContext.ExecuteNonQuery(updatesql);
                                            bl = true;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        logger.Error(ex);
                                    }
                                }
                            }

                        }


                    }
                }
                return bl;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Uploads only the unsynced record with the latest PlayDate, as a one-element array. Older
        /// unsynced rows are left for SynSytudytime.
        /// </summary>
        public bool SynNewsSytudytime()
        {
            try
            {
                logger.Info("准备上传最新听课记录");
                bool bl = false;
                if (CommFunction.IsNetworkAvailable(""))
                {
                    logger.Info("开始上传最新听课记录");
                    Elrivio.SQLite.DapperContext _dapperContext = SQLite.DapperContext.GetInstance();
                    string sql = "select * from User order by LoginTime desc";
                    var user = _dapperContext.GetFirst<User>(sql);
                    if (user != null)
                    {
                        sql = "select * from VideoPlayRecord  where userid='" + SqlText(user.UserId) + "' and IsSynchro='0' order by playDate desc";
                        var videoPlayRecord = _dapperContext.GetFirst<VideoPlayRecord>(sql);
                        if (videoPlayRecord != null)
                        {
                            logger.Info("同步最新播放记录 MyclassId:" + videoPlayRecord.MyClassId + " 用户ID：" + user.UserId ?? "");

                            double PlayTime = Convert.ToDouble(videoPlayRecord.Position);

                            // Same whole-seconds calculation as in the batch upload: PlayDate
                            // minus StartPlayTime, truncated to int.
                            var tmpVideTime = videoPlayRecord.PlayDate - videoPlayRecord.StartPlayTime;
                            int VideoTime = (int)tmpVideTime.TotalSeconds;

                            string logs = "[{\"DcourseId\":\"" + videoPlayRecord.DCourseId + "\",\"StudyTime\":\"" + videoPlayRecord.StartPlayTime + "\",\"time\":\"" + PlayTime + "\",\"videoTime\":\"" + VideoTime + "\"}]";
                            string httpUri = GetApiAddress("synsytudytime");
                            Dictionary<string, string> cookie_dic = new Dictionary<string, string>();
                            cookie_dic.Add("Auth", user.Auth);
                            cookie_dic.Add("AuthGuid", user.AuthGuid);
                            Dictionary<string, string> hs_dz = new Dictionary<string, string>();
                            hs_dz.Add("logs", Microsoft.JScript.GlobalObject.escape(logs));
                            logger.Info("同步地址：" + httpUri);
                            logger.Info("同步数据：" + logs);
                            HttpResponse response = HttpWebHelper.HttpPost(httpUri, hs_dz, cookie_dic, "", true);
                            if (response != null && !string.IsNullOrEmpty(response.responseJosn))
                            {
                                try
                                {
                                    ApiResponse<object> resp = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(response.responseJosn);
                                    logger.Info("同步状态：" + resp.msg);
                                    if (resp.s == "10006")
                                    {
                                        // Only this one row is marked as synchronised.
                                        string updatesql = "update VideoPlayRecord set IsSynchro=1 where id =" + videoPlayRecord.Id ?? "";
                                        _dapperContext.ExecuteNonQuery(updatesql);
                                        bl = true;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.Error(ex);
                                    bl = false;
                                }
                            }

                        }
                    }
                }
                return bl;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }



        /// <summary>
        /// Merges the server's newest study records into the local table. Nothing is written until
        /// the whole list has been compared; then stale rows are deleted and the new ones are
        /// bulk-inserted.
        /// </summary>
        public void GetNewestCourseStudyRecord()
        {
            try
            {
                logger.Info("GetNewestCourseStudyRecord******准备同步播放记录");
                if (CommFunction.IsNetworkAvailable(""))
                {
                    logger.Info("GetNewestCourseStudyRecord******开始同步播放记录");
                    Elrivio.SQLite.DapperContext _dapperContext = SQLite.DapperContext.GetInstance();
                    string sql = "select * from User order by LoginTime desc";
                    var user = _dapperContext.GetFirst<User>(sql);
                    if (user != null)
                    {
                        string httpUri = GetApiAddress("getnewestcoursestudyrecord");
                        Dictionary<string, string> cookie_dic = new Dictionary<string, string>();
                        cookie_dic.Add("Auth", user.Auth);
                        // This GET sends only the Auth cookie, not AuthGuid.
                        HttpResponse response = HttpWebHelper.HttpGet(httpUri, cookie_dic, false);
                        if (response != null)
                        {
                            var resp = JsonSerializer<ApiResponse<List<CourseStudyRecord>>>.DeserializeJsonToObject(response.responseJosn);
                            // An accepted but empty list leaves the local table untouched.
                            if (resp.s == "10006" && resp.list.Count > 0)
                            {
                                // Ordered newest first, so FirstOrDefault below finds the latest
                                // local row for a given class and teacher.
                                sql = "select * from VideoPlayRecord where UserId='" + SqlText(user.UserId) + "' order by PlayDate desc";
                                var playRecordList = _dapperContext.GetList<VideoPlayRecord>(sql);
                                var deletePlayRecordIds = new List<long>();
                                var addPlayRecord = new List<VideoPlayRecord>();
                                resp.list.ForEach(x =>
                                {
                                    // Matching compares MyClassId and TeacherId as strings, after
                                    // ToString on the server values.
                                    var playRecord = playRecordList.FirstOrDefault(k => (k.MyClassId == x.MyClassId.ToString() && k.TeacherId == x.TeacherId.ToString()));
                                    if (playRecord != null)
                                    {
                                        // A server record replaces the matched local row only when
                                        // the local PlayDate is earlier than its AddDate. For
                                        // example, local 09:00 against server 10:00 replaces the
                                        // row, while local 11:00 against server 10:00 keeps it.
                                        // Only that first matching row is deleted; other local
                                        // rows for the same class and teacher stay.
                                        if (playRecord.PlayDate < x.AddDate.Value)
                                        {
                                            deletePlayRecordIds.Add(playRecord.Id);
                                        }
                                    }
                                    // When no local row matches, the server record is added
                                    // outright. A record whose AddDate is null throws from .Value
                                    // and ends the method before any write.
                                    if ((playRecord != null && playRecord.PlayDate < x.AddDate.Value) || playRecord == null)
                                    {
                                        // PlayDate, UpdateTime and StartPlayTime all take AddDate,
                                        // so PlayDate minus StartPlayTime is zero for these rows.
                                        // BitRate, JointIndex and ChapterIndex get fixed values.
                                        addPlayRecord.Add(new VideoPlayRecord
                                        {
                                            MyClassId = x.MyClassId.ToString(),
                                            MyClassName = x.MyClassName,
                                            OuterVideoId = x.OuterVideoId.ToString(),
                                            DCourseId = x.DCourseId==null?"":x.DCourseId.ToString(),
                                            DcourseName = x.DcourseName,
                                            TeacherId = x.TeacherId.ToString(),
                                            YearTh = x.YearTh.ToString(),
                                            TeacherName = x.TeacherName,
                                            Position = x.PlayTime.ToString(),
                                            VideoTime = x.VideoTime.ToString(),
                                            BitRate = "2",
                                            EndTime = x.EndDateTime,
                                            JointIndex = "1",
                                            ChapterIndex = "1",
                                            PlayDate = x.AddDate.Value,
                                            UpdateTime = x.AddDate.Value,
                                            UserId = x.Uid.ToString(),
                                            ParentClassid = x.ParentClassid.ToString(),
                                            IsSynchro = true,
                                            StartPlayTime = x.AddDate.Value,
                                            IsDelete=0

                                        });
                                    }
                                });
                                if (deletePlayRecordIds.Count > 0)
                                {
                                    // Stale rows are removed before their replacements are
                                    // inserted.
                                    var deletesql = "delete from VideoPlayRecord where  id in(" + string.Join(",", deletePlayRecordIds) + ")";
                                    _dapperContext.ExecuteNonQuery(deletesql);
                                }
                                if (addPlayRecord.Count > 0)
                                {
                                    _dapperContext.SqlBulkCopyByDatatable<VideoPlayRecord>("VideoPlayRecord", addPlayRecord);
                                }


                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }

        /// <summary>
        /// Reports rows flagged IsDelete='1' to the server by DCourseId. Once the server answers
        /// "10006", it deletes those rows locally and returns true; every other path returns false.
        /// </summary>
        public bool Delstudylog()
        {
            try
            {
                bool bl = false;
                if (CommFunction.IsNetworkAvailable(""))
                {
                    Elrivio.SQLite.DapperContext _dapperContext = SQLite.DapperContext.GetInstance();
                    string sql = "select * from User order by LoginTime desc";
                    var user = _dapperContext.GetFirst<User>(sql);
                    if (user != null)
                    {
                        sql = "select * from VideoPlayRecord  where userid='" + SqlText(user.UserId) + "' and IsDelete='1'";
                        var videoPlayRList = _dapperContext.GetList<VideoPlayRecord>(sql);
                        if (videoPlayRList != null && videoPlayRList.Count > 0)
                        {

                            List<string> dcouseids = videoPlayRList.Select(x => x.DCourseId).ToList();
                            string httpUri = GetApiAddress("delstudylog");
                            Dictionary<string, string> cookie_dic = new Dictionary<string, string>();
                            cookie_dic.Add("Auth", user.Auth);
                            cookie_dic.Add("AuthGuid", user.AuthGuid);
                            Dictionary<string, string> hs_dz = new Dictionary<string, string>();
                            // The ids travel in the query string, comma-joined: DCourseIds "5" and
                            // "9" give ?dcourseid=5,9. The form body stays empty.
                            httpUri = httpUri + "?dcourseid=" + string.Join(",", dcouseids);
                            logger.Info("发送删除学习记录*****" + httpUri);
                            HttpResponse response = HttpWebHelper.HttpPost(httpUri, hs_dz, cookie_dic, "", true);
                            if (response != null && !string.IsNullOrEmpty(response.responseJosn))
                            {
                                try
                                {
                                    ApiResponse<object> resp = JsonSerializer<ApiResponse<object>>.DeserializeJsonToObject(response.responseJosn);
                                    logger.Info("状态：" + resp.msg);
                                    if (resp.s == "10006")
                                    {
                                        var ids = videoPlayRList.Select(x => x.Id).ToList();
                                        var delsql = "delete from VideoPlayRecord where id in(" + string.Join(",", ids) + ")";
                                        _dapperContext.ExecuteNonQuery(delsql);
                                        bl = true;

                                    }
                                }
                                catch (Exception ex)
                                {
                                    logger.Error(ex);
                                    bl = false;
                                }
                            }

                        }
                    }
                }
                return bl;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }

        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside quoted SQL text; null becomes an empty
        /// string.
        /// </summary>
        static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

    }
}
