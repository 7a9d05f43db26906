/*
 * Sends GET and form-encoded POST requests with WebClient, decodes the body as UTF-8, and returns
 * it with any Set-Cookie values parsed into a dictionary by GetCookie. Incoming cookies are a
 * dictionary flattened into one Cookie header, so a response's Cookie map can feed the next
 * request. A private chain builds a Basic authorization string. CreateAuthorization makes a
 * timestamp and nonce, SignatureString hashes them with the app secret through Md5, and
 * CreateBasicCredentials Base64-encodes the joined result. Errors are logged and returned as null.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Elrivio.Comm
{
    public class HttpWebHelper
    {
        private static ILog logger = LogManager.GetLogger(typeof(HttpWebHelper));

        /// <summary>
        /// HttpGet方式访问
        /// </summary>
        /// <param name="requestUrl">请求url</param>
        /// <returns></returns>
        public static HttpResponse HttpGet(string requestUrl, Dictionary<string, string> cookie = null, bool flag = false)
        {
            try
            {
                WebClient client = new WebClient();
                Encoding encode = Encoding.GetEncoding("UTF-8");
                client.Headers.Add("ContentType", "application/json");
                if (cookie != null && cookie.Count > 0)
                {
                    // Each pair becomes key=value; and the pairs are concatenated, e.g. {sid:1,
                    // u:2} gives sid=1;u=2;.
                    client.Headers.Add("Cookie", string.Join("", cookie.Select(c => c.Key + "=" + c.Value + ";")));
                }

                byte[] bytes = null;
                try
                {
                    // A failed download is logged here and leaves bytes null, so the method
                    // returns null rather than throwing.
                    bytes = client.DownloadData(requestUrl);
                }
                catch (Exception ex)
                {
                    logger.Error(ex + requestUrl + "\r\n");
                }
                if (bytes != null)
                {
                    string responseJosn = encode.GetString(bytes);

                    // Several Set-Cookie headers arrive comma-joined in this one value, which is
                    // why GetCookie splits on commas.
                    string responseCookie = client.ResponseHeaders["Set-Cookie"];

                    HttpResponse response = new HttpResponse();
                    if (!string.IsNullOrEmpty(responseCookie))
                    {
                        // Cookie stays null when the response sets no cookie.
                        response.Cookie = GetCookie(responseCookie);
                    }
                    response.responseJosn = responseJosn;
                    return response;
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex + requestUrl);
                return null;
            }
        }

        /// <summary>
        /// HttpPost方式请求
        /// </summary>
        /// <param name="requestUrl">请求地址</param>
        /// <param name="postData">参数（Key/Value形式） 若无参数 null</param>
        /// <returns></returns>
        public static HttpResponse HttpPost(string requestUrl, Dictionary<string, string> postData, Dictionary<string, string> cookie, string cookieRequest = "", bool flag = false)
        {
            try
            {
                string strPostData = string.Empty;
                if (postData != null)
                {
                    foreach (var key in postData.Keys.ToArray())//key 参数名
                    {
                        var value = postData[key];//value 参数值
                        // Values are URL-encoded and keys are not, and every pair ends with &: a=1
                        // and b="x y" give a=1&b=x+y&.
                        strPostData += key + "=" + WebUtility.UrlEncode(value) + "&";
                    }
                }

                byte[] data = Encoding.UTF8.GetBytes(strPostData);
                WebClient client = new WebClient();
                client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                client.Headers.Add("ContentLength", strPostData.Length.ToString());

                if ((cookie != null && cookie.Count > 0) || !string.IsNullOrEmpty(cookieRequest))
                {
                    // Dictionary cookies come first and cookieRequest is appended verbatim, so
                    // cookieRequest must carry its own separators.
                    client.Headers.Add("Cookie", (cookie == null ? "" : string.Join("", cookie.Select(c => c.Key + "=" + c.Value + ";"))) + cookieRequest);
                }

                Encoding encode = Encoding.GetEncoding("UTF-8");

                // Unlike in HttpGet, a failed upload is not caught separately; it reaches the
                // outer catch and returns null.
                byte[] bytes = client.UploadData(requestUrl, "POST", data);

                string Cookies = client.ResponseHeaders["Set-Cookie"];//获取cookie

                string responseJosn = encode.GetString(bytes);

                HttpResponse response = new HttpResponse();
                if (!string.IsNullOrEmpty(Cookies))
                {
                    response.Cookie = GetCookie(Cookies);
                }
                response.responseJosn = responseJosn;
                return response;
            }
            catch (Exception ex)
            {
                logger.Error(ex + requestUrl);
                return null;
            }
        }


        /// <summary>
        /// 生成鉴权串
        /// </summary>
        /// <param name="appKey">andromedia平台应用标识</param>
        /// <returns></returns>
        private static string CreateAuthorization(string appKey = "YOUR_APP_KEY")
        {
            try
            {
                string appSecretStr = "YOUR_APP_SECRET";

                var dateNow = DateTime.Now;
                var dateStart = DateTime.Parse("1970-01-01 00:00");
                // Seconds since the Unix epoch, counted from local wall-clock time rather than UTC
                // and written as a double, so the text can include a fractional part.
                string timestamp = dateNow.Subtract(dateStart).TotalSeconds.ToString();

                byte[] nonceBytes = new byte[8];
                using (var rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(nonceBytes);
                }
                // Keeps the top 53 bits of a random 64-bit value and divides by 2^53, giving a
                // double in [0, 1).
                double nonceRandom = (BitConverter.ToUInt64(nonceBytes, 0) >> 11) / (double)(1UL << 53);
                // The nonce is the local time to ten-thousandths of a second followed by the text
                // of that random fraction.
                string nonce = DateTime.Now.ToString("yyyyMMddHHmmssffff") + nonceRandom;
                string sign = SignatureString(appSecretStr, timestamp, nonce);

                // Fields are joined as sign:timestamp:nonce:appKey before encoding.
                string key = sign + ":" + timestamp + ":" + nonce + ":" + appKey;

                return CreateBasicCredentials(key);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// 签名算法
        /// </summary>
        /// <param name="appSecret"></param>
        /// <param name="timestamp"></param>
        /// <param name="nonce"></param>
        /// <returns></returns>
        private static string SignatureString(string appSecret, string timestamp, string nonce)
        {
            try
            {
                string[] Stringarr = new string[3] { appSecret, timestamp, nonce };
                // Sorting first makes the signature independent of argument order; Array.Sort on
                // strings uses the current culture's comparison.
                Array.Sort(Stringarr);
                string Str = string.Join("", Stringarr);
                // Yields the 32-character MD5 hex of the sorted, concatenated strings.
                Str = Md5.Encrypt(Str, 32);
                return Str.ToLower();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        ///<summary>   
        /// 生成Basic Authentication认证用Credentials   
        ///</summary>   
        ///<param name ="key">认证串</param>   
        ///<returns>string 准备好的认证用Credentials</returns>   
        private static string CreateBasicCredentials(string key)
        {
            try
            {
                string ecryptedStr = key;
                //继续进行BASE64编码   
                Encoding encode = Encoding.GetEncoding("iso-8859-1");
                // ISO-8859-1 maps each character to one byte; characters outside that set become
                // ?.
                byte[] bytedata = encode.GetBytes(ecryptedStr);
                string base64data = Convert.ToBase64String(bytedata);
                //返回认证结果   
                return "Basic " + base64data;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }


        /// <summary>
        /// 解析浏览器Cookie
        /// </summary>
        /// <param name="cookieStr"></param>
        /// <returns></returns>
        private static Dictionary<string, string> GetCookie(string cookieStr)
        {
            try
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Example: "sid=abc; path=/, tok=a=b; HttpOnly" yields sid→abc and tok→a=b. Only
                // the part before the first ; counts, and it splits at the first =.
                string[] Header = cookieStr.Split(',');
                if (Header.Count() > 0)
                {
                    foreach (string str in Header)
                    {
                        string[] strArr = str.Split(';');
                        // Segments with no = in their first part, such as the piece after a comma
                        // inside an expires value, are skipped.
                        if (strArr[0].Trim().Split(new[] { '=' }, 2).Length == 2)
                        {
                            string key = strArr[0].Trim().Split(new[] { '=' }, 2)[0];
                            string value = strArr[0].Trim().Split(new[] { '=' }, 2)[1];
                            // A repeated cookie name makes Add throw, and the catch then returns
                            // null for the whole map.
                            dic.Add(key, value);
                        }
                    }
                }
                return dic;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

    }

    /// <summary>
    /// Result of HttpGet and HttpPost: the raw response body text and the parsed response cookies.
    /// </summary>
    public class HttpResponse
    {
        public string responseJosn { get; set; }

        public Dictionary<string, string> Cookie { get; set; }
    }

}
