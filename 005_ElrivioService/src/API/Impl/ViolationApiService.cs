/*
 * Exchanges violation data with the server. GetBlackList downloads the blacklist. When the server
 * answers "10006" with entries, it replaces the local BlackList table on a background task, so the
 * method returns before the table changes. UploadViolationUser turns the given ViolationUser
 * entries into a JSON array and posts it without cookies. On "10006" it deletes the uploaded
 * entries whose IsUpload is 0 from the local ViolationUser table. Failures are logged rather than
 * thrown to the caller.
 */
using Elrivio.Comm;
using Elrivio.Entity;
using Elrivio.Service.Business;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using Elrivio.SQLite;

namespace Elrivio.Service.API.Impl
{
    [Export(typeof(IViolationApiService))]
    public class ViolationApiService : BaseApi, IDependency, IViolationApiService
    {
        public void GetBlackList()
        {
            try
            {
                logger.Info("同步黑名单---->>>");
                if (CommFunction.IsNetworkAvailable(""))
                {
                    Elrivio.SQLite.DapperContext _dapperContext = SQLite.DapperContext.GetInstance();
                    // No cookie dictionary is passed with this GET.
                    HttpResponse response = HttpWebHelper.HttpGet(GetApiAddress("GetBlackList"));
                    if (response != null)
                    {
                        try
                        {
                            ApiResponse<List<BlackList>> resp = JsonSerializer<ApiResponse<List<BlackList>>>.DeserializeJsonToObject(response.responseJosn);
                            // An empty list keeps the existing table rather than clearing it.
                            if (resp.s == "10006" && resp.list.Count > 0)
                            {
                                Task.Run(() =>
                                {
                                    try
                                    {
                                        // The table is cleared in full and then refilled from
                                        // resp.list, so local entries missing from the server's
                                        // list are dropped.
                                        _dapperContext.ExecuteNonQuery("delete from BlackList");
                                        _dapperContext.SqlBulkCopyByDatatable<BlackList>("BlackList", resp.list);
                                    }
                                    catch (Exception ex) { logger.Error(ex); }
                                });

                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex);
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
        /// 上传违规记录
        /// $dataJson = "[{'BlackId':'1459','processName':'transmission-qt'}]";
        /// </summary>
        /// <param name="list"></param>
        public void UploadViolationUser(List<ViolationUser> list)
        {
            try
            {
                if (CommFunction.IsNetworkAvailable(""))
                {
                    logger.Info("上传违规信息1 ");
                    Elrivio.SQLite.DapperContext _dapperContext = SQLite.DapperContext.GetInstance();
                    // A null list does nothing. An empty list still posts "[]", since the brackets
                    // are added regardless.
                    if (list != null)
                    {
                        string data = "[";
                        foreach (var item in list)
                        {
                            // Each item becomes an object with BlackId, processName and UserId,
                            // followed by a comma. TrimEnd below removes the trailing comma, so
                            // two items give [{...},{...}].
                            data += "{\"BlackId\":\"" + item.BlackId + "\",\"processName\":\"" + item.ProcessName + "\",\"UserId\":\"" + item.UserId + "\"},";
                        }
                        data = data.TrimEnd(',') + "]";

                        string httpUri = GetApiAddress("AddViolationUser");
                        Dictionary<string, string> keyPairs = new Dictionary<string, string>();
                        // The JSON is passed through JScript escape and sent as the
                        // violationUserJson form field; the cookie argument is null.
                        keyPairs.Add("violationUserJson", Microsoft.JScript.GlobalObject.escape(data));
                        HttpResponse response = HttpWebHelper.HttpPost(httpUri, keyPairs, null, "", true);
                        if (response != null && !string.IsNullOrEmpty(response.responseJosn))
                        {
                            try
                            {
                                // The reply is typed as a list of ViolationUser, but only s and
                                // msg are read.
                                ApiResponse<List<ViolationUser>> resp = JsonSerializer<ApiResponse<List<ViolationUser>>>.DeserializeJsonToObject(response.responseJosn);
                                logger.Info("上传违规信息结果:" + resp.msg + "*********" + resp.s??"");
                                if (resp.s == "10006")
                                {
                                    // Only entries with IsUpload equal to 0 are deleted locally,
                                    // by ID. Entries with any other IsUpload value stay in the
                                    // table.
                                    List<int> ids = list.Where(x => x.IsUpload == 0).Select(x => x.ID).ToList();
                                    string sql = "delete from ViolationUser where id  in(" + string.Join(",", ids) + ")";
                                    _dapperContext.ExecuteNonQuery(sql);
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
            catch (Exception ex)
            {
                logger.Error(ex);
            }

        }

      
    }
}
