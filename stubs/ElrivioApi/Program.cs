// Stand-in for the school's web API (the server behind ApiInteface.xml), which can't be had here.
// A console program on HttpListener at http://127.0.0.1:<port>/ (port = args[0], data file = args[1],
// default data.json beside the exe). It works from its data file (users, bought classes, class content,
// chapters and lessons, teachers, blacklist, updater edition) and keeps what it is sent in memory:
// sign-ins (Auth/AuthGuid cookies, latest sign-in per user), agreements, download machine codes,
// study records and violations. Answers use the envelope {"s":"10006","msg":"...","list":...}.
// It also serves lesson video bytes (GET /video/<videoId>/<bitRate>) for the PolyvLocal download
// stand-in, and the updater's manifest (GET /update/edition) and files (GET /update/files/<name>).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElrivioApi
{
    public class Program
    {
        const string Ok = "10006";
        static JObject data;
        static string dataDir;
        static readonly object sync = new object();
        static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();      // Auth -> UserId
        static readonly Dictionary<string, string> authGuids = new Dictionary<string, string>();     // Auth -> AuthGuid
        static readonly Dictionary<string, string> latestAuth = new Dictionary<string, string>();    // UserId -> Auth of the latest sign-in
        static readonly Dictionary<string, JObject> agreements = new Dictionary<string, JObject>();  // UserId|MyClassId -> agreement
        static readonly Dictionary<string, List<string>> machines = new Dictionary<string, List<string>>(); // UserId|MyClassId -> machine codes
        static readonly List<JObject> downlogs = new List<JObject>();
        static readonly List<JObject> studyRecords = new List<JObject>();
        static readonly List<JObject> violations = new List<JObject>();
        static int nextId = 1;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            string dataPath = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            data = JObject.Parse(File.ReadAllText(dataPath, Encoding.UTF8));
            dataDir = Path.GetDirectoryName(Path.GetFullPath(dataPath));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("ElrivioApi (stand-in for the school's web API) listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            try
            {
                Console.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url.PathAndQuery);
                if (path.StartsWith("/video/", StringComparison.OrdinalIgnoreCase)) { ServeVideo(ctx, path.Substring(7)); return; }
                if (path.StartsWith("/update/files/", StringComparison.OrdinalIgnoreCase)) { ServeUpdateFile(ctx, Uri.UnescapeDataString(path.Substring(14))); return; }
                if (path.Equals("/api/PlayProtocoContent", StringComparison.OrdinalIgnoreCase)) { PlayProtocoContent(ctx); return; }
                var form = ReadForm(ctx.Request);
                object answer;
                lock (sync)
                {
                    answer = Route(ctx, path.TrimEnd('/').ToLowerInvariant(), form);
                }
                if (answer == null) { Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found")); return; }
                Send(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer)));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                try { Send(ctx, 500, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Fail("10000", "服务器错误")))); } catch { }
            }
        }

        static object Route(HttpListenerContext ctx, string path, Dictionary<string, string> form)
        {
            var q = ctx.Request.QueryString;
            switch (path)
            {
                case "/update/edition": return UpdateEdition();
                case "/api/login": return Login(ctx, form);
                case "/api/getblacklist": return Envelope(data["blacklist"], "成功");
                case "/api/addviolationuser": return AddViolationUser(form);
            }
            if (!path.StartsWith("/api/")) return null;
            string userId = UserOf(ctx.Request);
            if (userId == null) return Fail("10002", "请先登录");
            var user = User(userId);
            switch (path)
            {
                case "/api/repeat":
                    return latestAuth[userId] == Cookie(ctx.Request, "Auth") ? Envelope(null, "正常") : Fail("10008", "您的账号已在其他地方登录，请重新登录");
                case "/api/getusercourse": return UserCourse(user);
                case "/api/getmyclasscomtent": return ClassContent(user, q["myclassid"]);
                case "/api/getdetail": return Detail(ctx, user, q["id"], q["myclassid"], q["teacherid"]);
                case "/api/getedition": return Edition(user, q["myclassid"]);
                case "/api/downlog": return Downlog(user, q["myclassid"], q["dcourseid"], q["code"], q["machine"]);
                case "/api/isdown": return Isdown(user, q["myclassid"], q["code"]);
                case "/api/canceldown": return Canceldown(user, q["myclassid"]);
                case "/api/addprotoco": return AddProtoco(user, form);
                case "/api/getprotoco": return GetProtoco(user, q["myclassid"]);
                case "/api/myclassid": return Validity(user, q["myclassid"]);
                case "/api/synsytudytime": return SynStudyTime(user, form);
                case "/api/getnewestcoursestudyrecord": return NewestStudyRecords(user);
                case "/api/delstudylog": return DelStudyLog(user, q["dcourseid"] ?? Get(form, "dcourseid"));
            }
            return null;
        }

        #region envelope, request helpers
        static JObject Envelope(object list, string msg)
        {
            return new JObject { ["s"] = Ok, ["msg"] = msg, ["list"] = list == null ? JValue.CreateNull() : JToken.FromObject(list) };
        }

        static JObject Fail(string code, string msg)
        {
            return new JObject { ["s"] = code, ["msg"] = msg, ["list"] = JValue.CreateNull() };
        }

        static void Send(HttpListenerContext ctx, int status, string contentType, byte[] body)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        static string Get(Dictionary<string, string> form, string key)
        {
            string v;
            return form.TryGetValue(key, out v) ? v : null;
        }

        /// <summary>Form body (application/x-www-form-urlencoded): key=value&amp;..., values URL-encoded.</summary>
        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            var form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!request.HasEntityBody) return form;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            foreach (var pair in body.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0) continue;
                form[pair.Substring(0, eq)] = WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        /// <summary>JavaScript unescape(): %XX and %uXXXX; everything else (also '+') as is.</summary>
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                int code;
                if (s[i] == '%' && i + 5 < s.Length && s[i + 1] == 'u' && int.TryParse(s.Substring(i + 2, 4), NumberStyles.HexNumber, null, out code))
                {
                    sb.Append((char)code); i += 5;
                }
                else if (s[i] == '%' && i + 2 < s.Length && int.TryParse(s.Substring(i + 1, 2), NumberStyles.HexNumber, null, out code))
                {
                    // runs of %XX bytes are UTF-8 when they come from a URL encoder
                    var bytes = new List<byte>();
                    while (i + 2 < s.Length && s[i] == '%' && s[i + 1] != 'u' && int.TryParse(s.Substring(i + 1, 2), NumberStyles.HexNumber, null, out code))
                    {
                        bytes.Add((byte)code); i += 3;
                    }
                    i--;
                    sb.Append(bytes.All(b => b < 0x80) ? Encoding.ASCII.GetString(bytes.ToArray()) : Encoding.UTF8.GetString(bytes.ToArray()));
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static string Cookie(HttpListenerRequest request, string name)
        {
            var header = request.Headers["Cookie"];
            if (header == null) return null;
            foreach (var part in header.Split(';', ','))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim() == name) return part.Substring(eq + 1).Trim();
            }
            return null;
        }

        /// <summary>The signed-in user of the request's Auth cookie (any of the user's sign-ins; an AuthGuid, when sent, must belong to it).</summary>
        static string UserOf(HttpListenerRequest request)
        {
            var auth = Cookie(request, "Auth");
            string userId;
            if (auth == null || !sessions.TryGetValue(auth, out userId)) return null;
            var guid = Cookie(request, "AuthGuid");
            if (guid != null && authGuids[auth] != guid) return null;
            return userId;
        }
        #endregion

        #region data lookups
        static JObject User(string userId)
        {
            return data["users"].Cast<JObject>().First(u => (string)u["UserId"] == userId);
        }

        static JObject Class(string myClassId)
        {
            return data["classes"].Cast<JObject>().FirstOrDefault(c => (string)c["MyClassId"] == myClassId);
        }

        static JObject Course(string myClassId)
        {
            return data["courses"].Cast<JObject>().FirstOrDefault(c => (string)c["MyClassId"] == myClassId);
        }

        static JObject Teacher(string teacherId)
        {
            return data["teachers"].Cast<JObject>().FirstOrDefault(t => (string)t["TeacherId"] == teacherId);
        }

        static IEnumerable<JObject> Bought(JObject user)
        {
            return user["classes"].Select(id => Class((string)id)).Where(c => c != null);
        }

        /// <summary>The user's bought class holding this id: the class itself, a course in it, or another year of such a course.</summary>
        static JObject BoughtClassOf(JObject user, string id)
        {
            var course = Course(id);
            return Bought(user).FirstOrDefault(c => (string)c["MyClassId"] == id
                || c["contents"].Any(k => (string)k == id || (course != null && Course((string)k) != null && (string)Course((string)k)["CourseId"] == (string)course["CourseId"])));
        }

        static bool Expired(JObject boughtClass)
        {
            return EndDate(boughtClass) < DateTime.Now;
        }

        static DateTime EndDate(JObject boughtClass)
        {
            return DateTime.ParseExact((string)boughtClass["EndDateTime"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>Every lesson with its course, edition (teacher) and chapter.</summary>
        static IEnumerable<Tuple<JObject, JObject, JObject, JObject>> Lessons()
        {
            foreach (JObject course in data["courses"])
                foreach (JObject edition in course["editions"])
                    foreach (JObject chapter in edition["chapters"])
                        foreach (JObject lesson in chapter["lessons"])
                            yield return Tuple.Create(course, edition, chapter, lesson);
        }

        static List<JObject> Records(JObject user)
        {
            return studyRecords.Where(r => (string)r["UserId"] == (string)user["UserId"]).ToList();
        }
        #endregion

        #region sign-in
        static object Login(HttpListenerContext ctx, Dictionary<string, string> form)
        {
            string name = Get(form, "username"), pwd = Get(form, "pwd");
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pwd)) return Fail("10004", "请输入用户名和密码");
            var user = data["users"].Cast<JObject>().FirstOrDefault(u => new[] { "UserName", "Mobile", "Email" }
                .Any(k => string.Equals((string)u[k], name, StringComparison.OrdinalIgnoreCase)));
            if (user == null || (string)user["Pwd"] != pwd) return Fail("10001", "用户名或密码错误");
            string userId = (string)user["UserId"];
            string auth = Guid.NewGuid().ToString("N").ToUpperInvariant(), authGuid = Guid.NewGuid().ToString("N");
            sessions[auth] = userId;
            authGuids[auth] = authGuid;
            latestAuth[userId] = auth;
            ctx.Response.AppendHeader("Set-Cookie", "Auth=" + auth + "; path=/");
            ctx.Response.AppendHeader("Set-Cookie", "AuthGuid=" + authGuid + "; path=/");
            var answer = (JObject)user.DeepClone();
            answer.Remove("Pwd");
            answer.Remove("classes");
            return Envelope(answer, "登录成功");
        }
        #endregion

        #region classes
        static object UserCourse(JObject user)
        {
            var list = Bought(user).GroupBy(c => (string)c["ClassId"]).Select(g => new JObject
            {
                ["ClassId"] = g.Key,
                ["ClassName"] = (string)data["subjects"].First(s => (string)s["ClassId"] == g.Key)["ClassName"],
                ["MyClassList"] = new JArray(g.Select(c =>
                {
                    var courses = c["contents"].Select(k => Course((string)k)).ToList();
                    var lessonIds = Lessons().Where(l => courses.Contains(l.Item1)).Select(l => (string)l.Item4["dCourseId"]).ToList();
                    bool signed = agreements.ContainsKey(user["UserId"] + "|" + c["MyClassId"]);
                    return new JObject
                    {
                        ["MyClassId"] = c["MyClassId"], ["MyClassName"] = c["MyClassName"], ["ZhuHeTf"] = c["ZhuHeTf"],
                        ["Coverpic"] = c["Coverpic"], ["EndDateTime"] = c["EndDateTime"], ["BzcName"] = c["BzcName"],
                        ["XieyiId"] = signed ? "0" : (string)c["XieyiId"], ["XieyiName"] = c["XieyiName"],
                        ["NewMyClassId"] = c["NewMyClassId"], ["Relearn"] = c["Relearn"], ["IsExpire"] = Expired(c) ? 1 : 0,
                        ["courseNum"] = lessonIds.Count.ToString(),
                        ["StudyCount"] = Records(user).Select(r => (string)r["DcourseId"]).Distinct().Count(lessonIds.Contains).ToString(),
                        ["tecaherName"] = string.Join(",", courses.Select(k => (string)Teacher((string)k["editions"].First(e => (bool)e["default"])["TeacherId"])["TeacherName"]).Distinct())
                    };
                }))
            });
            return Envelope(list.ToList(), "成功");
        }

        static object ClassContent(JObject user, string myClassId)
        {
            var c = Bought(user).FirstOrDefault(k => (string)k["MyClassId"] == myClassId);
            if (c == null) return Fail("10003", "未购买该课程");
            var studied = Records(user).Select(r => (string)r["DcourseId"]).Distinct().ToList();
            var myClass = c["contents"].Select(k => Course((string)k)).Select(course =>
            {
                var edition = course["editions"].First(e => (bool)e["default"]);
                var lessonIds = Lessons().Where(l => l.Item1 == course).Select(l => (string)l.Item4["dCourseId"]).ToList();
                return new JObject
                {
                    ["MyClassId"] = course["MyClassId"], ["MyClassName"] = course["MyClassName"], ["NewMyClassId"] = course["MyClassId"],
                    ["TeacherName"] = Teacher((string)edition["TeacherId"])["TeacherName"],
                    ["StudyCount"] = studied.Count(lessonIds.Contains).ToString(), ["CourseNum"] = lessonIds.Count.ToString()
                };
            }).ToList();
            return Envelope(new JObject { ["myClass"] = new JArray(myClass) }, "成功");
        }

        static object Detail(HttpListenerContext ctx, JObject user, string id, string myClassId, string teacherId)
        {
            string courseId = myClassId != null && myClassId != "0" ? myClassId : id;
            var course = Course(courseId);
            var bought = course == null ? null : BoughtClassOf(user, courseId);
            if (bought == null) return Fail("10003", "未购买该课程");
            var edition = course["editions"].Cast<JObject>().FirstOrDefault(e => string.IsNullOrEmpty(teacherId) || teacherId == "0" ? (bool)e["default"] : (string)e["TeacherId"] == teacherId);
            if (edition == null) return Fail("10003", "没有该老师的版本");
            string host = "http://" + ctx.Request.Url.Authority + "/video/";
            var records = Records(user);
            int lessonCount = 0;
            var chapters = edition["chapters"].Select(ch => new JObject
            {
                ["ID"] = ch["ID"], ["ChapterName"] = ch["ChapterName"], ["Order"] = ch["Order"],
                ["MyClassDetail"] = new JArray(ch["lessons"].Select(l =>
                {
                    lessonCount++;
                    var last = records.Where(r => (string)r["DcourseId"] == (string)l["dCourseId"]).OrderBy(r => (DateTime)r["AddDate"]).LastOrDefault();
                    int position = last == null ? 0 : (int)last["time"], videoTime = int.Parse((string)l["videoTime"]);
                    string vid = (string)l["outerVideoId"];
                    return new JObject
                    {
                        ["dCourseId"] = l["dCourseId"], ["name"] = l["name"], ["teacherId"] = edition["TeacherId"], ["orders"] = l["orders"],
                        ["freelistenTf"] = l["freelistenTf"], ["isLast"] = last == null ? "0" : "1", ["playTime"] = position.ToString(),
                        ["freelistenUrl"] = (string)l["freelistenTf"] == "1" ? host + vid + "/1" : "",
                        ["liuchangUrl"] = host + vid + "/1", ["chaoqingUrl"] = host + vid + "/3",
                        ["schedule"] = Math.Min(100, position * 100 / Math.Max(1, videoTime)).ToString(),
                        ["videoTime"] = l["videoTime"], ["outerVideoId"] = vid
                    };
                }))
            }).ToList();
            return Envelope(new JObject
            {
                ["Id"] = courseId, ["MyClassId"] = course["MyClassId"], ["ClassId"] = bought["MyClassId"], ["MyClassName"] = course["MyClassName"],
                ["CourseId"] = course["CourseId"], ["MultiVersion"] = course["editions"].Count() > 1 ? "1" : "0", ["Explain"] = course["Explain"],
                ["StudyUrl"] = "", ["Coverpic"] = bought["Coverpic"], ["IsBuy"] = "1", ["YearTh"] = course["Yearth"],
                ["TeacherId"] = edition["TeacherId"], ["TeacherName"] = Teacher((string)edition["TeacherId"])["TeacherName"],
                ["IsDown"] = Expired(bought) ? 0 : agreements.ContainsKey(user["UserId"] + "|" + bought["MyClassId"]) ? 1 : (int)course["IsDown"], ["CourseNum"] = lessonCount.ToString(), ["MyClassChapter"] = new JArray(chapters)
            }, "成功");
        }

        static object Edition(JObject user, string myClassId)
        {
            var course = Course(myClassId);
            if (course == null || BoughtClassOf(user, myClassId) == null) return Fail("10003", "未购买该课程");
            var years = data["courses"].Cast<JObject>().Where(c => (string)c["CourseId"] == (string)course["CourseId"]).ToList();
            var teacherIds = years.SelectMany(y => y["editions"].Select(e => (string)e["TeacherId"])).Distinct().ToList();
            return Envelope(new JObject
            {
                ["Years"] = new JArray(years.Select(y => new JObject
                {
                    ["MyClassId"] = y["MyClassId"], ["Yearth"] = y["Yearth"],
                    ["Teacher"] = new JArray(y["editions"].Select(e => new JObject
                    {
                        ["MyClassId"] = y["MyClassId"], ["TeacherId"] = e["TeacherId"], ["Yearth"] = y["Yearth"],
                        ["TeacherName"] = Teacher((string)e["TeacherId"])["TeacherName"],
                        ["VersionTitle"] = Teacher((string)e["TeacherId"])["TeacherName"] + "版", ["IsDefault"] = (bool)e["default"] ? 1 : 0
                    }))
                })),
                ["Teacher"] = new JArray(teacherIds.Select(t => Teacher(t).DeepClone()))
            }, "成功");
        }
        #endregion

        #region downloads, agreements, validity
        static object Isdown(JObject user, string myClassId, string code)
        {
            var bought = BoughtClassOf(user, myClassId ?? "");
            if (bought == null) return Fail("10003", "未购买该课程");
            if (Expired(bought)) return Fail("10007", "课程已过期，不能下载");
            List<string> codes;
            machines.TryGetValue(user["UserId"] + "|" + myClassId, out codes);
            int max = (int)data["maxDownloadMachines"];
            if (codes == null || codes.Contains(code) || codes.Count < max) return Envelope(null, "可以下载");
            return Fail("10005", "该课程已在" + codes.Count + "台电脑上下载，最多允许" + max + "台，请先在其他电脑取消下载");
        }

        static object Downlog(JObject user, string myClassId, string dCourseId, string code, string machine)
        {
            if (string.IsNullOrEmpty(code)) return Fail("10004", "缺少机器码");
            var check = (JObject)Isdown(user, myClassId, code);
            if ((string)check["s"] != Ok) return check;
            string key = user["UserId"] + "|" + myClassId;
            if (!machines.ContainsKey(key)) machines[key] = new List<string>();
            if (!machines[key].Contains(code)) machines[key].Add(code);
            downlogs.Add(new JObject { ["UserId"] = user["UserId"], ["MyClassId"] = myClassId, ["DcourseId"] = dCourseId, ["Code"] = code, ["Machine"] = machine, ["AddDate"] = DateTime.Now });
            return Envelope(null, "记录成功");
        }

        static object Canceldown(JObject user, string myClassId)
        {
            string key = user["UserId"] + "|" + myClassId;
            int count = machines.ContainsKey(key) ? machines[key].Count : 0;
            machines.Remove(key);
            return Envelope(null, "已取消" + count + "台电脑的下载");
        }

        static object AddProtoco(JObject user, Dictionary<string, string> form)
        {
            string myClassId = Get(form, "MyClassId"), trueName = Get(form, "TrueName"), tel = Get(form, "Tel");
            var bought = BoughtClassOf(user, myClassId ?? "");
            if (bought == null) return Fail("10003", "未购买该课程");
            if (string.IsNullOrEmpty(trueName) || string.IsNullOrEmpty(tel)) return Fail("10004", "请填写姓名和电话");
            agreements[user["UserId"] + "|" + bought["MyClassId"]] = new JObject
            {
                ["stateTf"] = "1", ["trueName"] = trueName, ["userName"] = user["UserName"], ["tel"] = tel, ["myClassName"] = bought["MyClassName"],
                ["myClassId"] = myClassId, ["codeId"] = Get(form, "CodeId") ?? "", ["bank"] = ""
            };
            return Envelope(null, "签署成功");
        }

        static object GetProtoco(JObject user, string myClassId)
        {
            var bought = BoughtClassOf(user, myClassId ?? "");
            if (bought == null) return Fail("10003", "未购买该课程");
            JObject agreement;
            if (agreements.TryGetValue(user["UserId"] + "|" + bought["MyClassId"], out agreement)) return Envelope(agreement, "已签署");
            return Envelope(new JObject
            {
                ["stateTf"] = "0", ["trueName"] = "", ["userName"] = user["UserName"], ["tel"] = user["Mobile"], ["myClassName"] = bought["MyClassName"],
                ["myClassId"] = myClassId, ["codeId"] = bought["XieyiId"], ["bank"] = ""
            }, "未签署");
        }

        static object Validity(JObject user, string myClassId)
        {
            var bought = BoughtClassOf(user, myClassId ?? "");
            if (bought == null) return Fail("10003", "未购买该课程");
            if (Expired(bought)) return Fail("10007", "课程已过期");
            return Envelope((string)bought["EndDateTime"], "有效");
        }

        static void PlayProtocoContent(HttpListenerContext ctx)
        {
            JObject bought;
            string id = ctx.Request.QueryString["myclassid"] ?? "";
            lock (sync) bought = Class(id) ?? data["classes"].Cast<JObject>().FirstOrDefault(c => c["contents"].Any(k => (string)k == id));
            if (bought == null) { Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found")); return; }
            string html = "<html><head><meta charset=\"utf-8\"><title>视频授课确认书</title></head><body><h3>" + System.Security.SecurityElement.Escape((string)bought["MyClassName"])
                + "</h3><p>有效期至：" + bought["EndDateTime"] + "</p><pre>" + System.Security.SecurityElement.Escape((string)data["agreement"]) + "</pre></body></html>";
            Send(ctx, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html));
        }
        #endregion

        #region study records, blacklist, violations
        static object SynStudyTime(JObject user, Dictionary<string, string> form)
        {
            JArray logs;
            try { logs = JArray.Parse(Unescape(Get(form, "logs") ?? "")); }
            catch (JsonException) { return Fail("10004", "学习记录格式错误"); }
            var lessonIds = Lessons().Select(l => (string)l.Item4["dCourseId"]).ToList();
            int saved = 0;
            foreach (JObject log in logs)
            {
                string dCourseId = (string)log["DcourseId"];
                if (!lessonIds.Contains(dCourseId)) continue;
                double time, videoTime;
                double.TryParse((string)log["time"], NumberStyles.Float, CultureInfo.InvariantCulture, out time);
                double.TryParse((string)log["videoTime"], NumberStyles.Float, CultureInfo.InvariantCulture, out videoTime);
                // the study time is the client's DateTime.ToString(); a record without a readable one counts from now
                DateTime studyTime;
                if (!DateTime.TryParse((string)log["StudyTime"], out studyTime) && !DateTime.TryParse((string)log["StudyTime"], CultureInfo.InvariantCulture, DateTimeStyles.None, out studyTime))
                    studyTime = DateTime.Now;
                studyRecords.Add(new JObject
                {
                    ["Id"] = nextId++, ["UserId"] = user["UserId"], ["DcourseId"] = dCourseId, ["StudyTime"] = log["StudyTime"],
                    ["time"] = (int)time, ["videoTime"] = (int)videoTime, ["AddDate"] = studyTime
                });
                saved++;
            }
            return Envelope(null, "同步" + saved + "条学习记录");
        }

        static object NewestStudyRecords(JObject user)
        {
            var byLesson = Lessons().ToDictionary(l => (string)l.Item4["dCourseId"]);
            var list = Records(user).GroupBy(r => { var l = byLesson[(string)r["DcourseId"]]; return (string)l.Item1["MyClassId"] + "|" + l.Item2["TeacherId"]; })
                .Select(g => g.OrderBy(r => (DateTime)r["AddDate"]).ThenBy(r => (int)r["Id"]).Last())
                .Select(r =>
                {
                    var l = byLesson[(string)r["DcourseId"]];
                    var bought = BoughtClassOf(user, (string)l.Item1["MyClassId"]);
                    if (bought == null) return null;
                    return new JObject
                    {
                        ["Id"] = r["Id"], ["Uid"] = int.Parse((string)user["UserId"]), ["NewMyClassId"] = int.Parse((string)l.Item1["MyClassId"]),
                        ["MyClassId"] = int.Parse((string)l.Item1["MyClassId"]), ["DCourseId"] = int.Parse((string)r["DcourseId"]),
                        ["PlayTime"] = Math.Min((int)r["time"], short.MaxValue), ["AddDate"] = r["AddDate"], ["Fromweb"] = 0,
                        ["MyClassName"] = l.Item1["MyClassName"], ["TeacherId"] = int.Parse((string)l.Item2["TeacherId"]), ["DcourseName"] = l.Item4["name"],
                        ["TeacherName"] = Teacher((string)l.Item2["TeacherId"])["TeacherName"], ["OuterVideoId"] = l.Item4["outerVideoId"],
                        ["EndDateTime"] = EndDate(bought), ["ParentClassid"] = int.Parse((string)bought["MyClassId"]),
                        ["YearTh"] = int.Parse((string)l.Item1["Yearth"]), ["VideoTime"] = int.Parse((string)l.Item4["videoTime"])
                    };
                }).Where(r => r != null).ToList();
            return Envelope(list, "成功");
        }

        static object DelStudyLog(JObject user, string dCourseIds)
        {
            if (string.IsNullOrEmpty(dCourseIds)) return Fail("10004", "缺少课程");
            var ids = dCourseIds.Split(',');
            int removed = studyRecords.RemoveAll(r => (string)r["UserId"] == (string)user["UserId"] && ids.Contains((string)r["DcourseId"]));
            return Envelope(null, "删除" + removed + "条学习记录");
        }

        static object AddViolationUser(Dictionary<string, string> form)
        {
            JArray rows;
            try { rows = JArray.Parse(Unescape(Get(form, "violationUserJson") ?? "")); }
            catch (JsonException) { return Fail("10004", "违规记录格式错误"); }
            var stored = new List<JObject>();
            foreach (JObject row in rows)
            {
                var black = data["blacklist"].FirstOrDefault(b => (string)b["ID"] == (string)row["BlackId"]);
                if (black == null) continue;
                var item = new JObject { ["ID"] = nextId++, ["BlackId"] = row["BlackId"], ["ProcessName"] = row["processName"], ["UserId"] = row["UserId"], ["AddDate"] = DateTime.Now };
                violations.Add(item);
                stored.Add(item);
            }
            return Envelope(stored, "上传" + stored.Count + "条违规记录");
        }
        #endregion

        #region video bytes, updater
        /// <summary>GET /video/&lt;videoId&gt;/&lt;bitRate&gt;: the lesson's bytes (generated, size from the data file); Range: bytes=N- answers 206.</summary>
        static void ServeVideo(HttpListenerContext ctx, string rest)
        {
            var parts = rest.Split('/');
            JToken size = null;
            if (parts.Length == 2)
            {
                var lesson = Lessons().Select(l => l.Item4).FirstOrDefault(l => (string)l["outerVideoId"] == parts[0]);
                if (lesson != null) size = lesson["size"][parts[1]];
            }
            if (size == null) { Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("no such video")); return; }
            long length = (long)size, from = 0;
            var range = ctx.Request.Headers["Range"];
            if (range != null && range.StartsWith("bytes=") && range.EndsWith("-") && long.TryParse(range.Substring(6, range.Length - 7), out from))
            {
                if (from >= length)
                {
                    ctx.Response.AddHeader("Content-Range", "bytes */" + length);
                    Send(ctx, 416, "text/plain", new byte[0]);
                    return;
                }
                ctx.Response.StatusCode = 206;
                ctx.Response.AddHeader("Content-Range", "bytes " + from + "-" + (length - 1) + "/" + length);
            }
            ctx.Response.ContentType = "video/mp2t";
            ctx.Response.ContentLength64 = length - from;
            uint seed = 2166136261;
            foreach (char c in rest) seed = (seed ^ c) * 16777619;
            var buffer = new byte[16384];
            for (long pos = from; pos < length;)
            {
                int n = (int)Math.Min(buffer.Length, length - pos);
                for (int i = 0; i < n; i++) buffer[i] = VideoByte(seed, pos + i);
                ctx.Response.OutputStream.Write(buffer, 0, n);
                pos += n;
                // as slow as a real network, so a download shows its progress and can be paused
                if ((long)data["videoBytesPerSecond"] > 0) Thread.Sleep((int)(n * 1000L / (long)data["videoBytesPerSecond"]));
            }
            ctx.Response.Close();
        }

        public static byte VideoByte(uint seed, long pos)
        {
            return (byte)((seed >> (int)(pos % 4 * 8)) ^ (pos * 31) ^ (pos >> 8));
        }

        static string UpdateFolder()
        {
            return Path.Combine(dataDir, (string)data["edition"]["folder"]);
        }

        static object UpdateEdition()
        {
            var files = Directory.GetFiles(UpdateFolder()).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new JObject { ["FileName"] = Path.GetFileName(f), ["FileNameSize"] = new FileInfo(f).Length });
            return Envelope(new JObject { ["LastVer"] = data["edition"]["version"], ["Files"] = new JArray(files) }, "成功");
        }

        static void ServeUpdateFile(HttpListenerContext ctx, string name)
        {
            var file = Path.Combine(UpdateFolder(), Path.GetFileName(name));
            if (name != Path.GetFileName(name) || !File.Exists(file)) { Send(ctx, 404, "text/plain", Encoding.UTF8.GetBytes("not found")); return; }
            Send(ctx, 200, "application/octet-stream", File.ReadAllBytes(file));
        }
        #endregion
    }
}
