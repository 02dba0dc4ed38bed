/*
 * Sends HTTP GET and POST requests to the server API and to device web UIs, and logs in to a
 * device's login.cgi to collect its session cookies. Server calls build their request in
 * CreateRequest. Device calls use CreateDeviceRequest, which also accepts any certificate and
 * attaches an empty CookieContainer. Both kinds are sent through GetHttpResponse, which returns
 * null when the connection fails and still returns the response for HTTP error statuses. Callers
 * hand a returned response to GetResponseString, which reads and closes it. The login methods go
 * through GetSession instead, which joins the received cookies into one Cookie header string;
 * GetResponse makes its own salt request before deriving the PBKDF2 login value.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using NLog;

namespace Notion.ProductionTools
{
    /// <summary>
    /// HTTP 请求辅助类：服务器接口的 GET/POST，以及设备 WebUI 的登录（/login.cgi，会话 cookie 即 cgsid）
    /// </summary>
    public static class HttpRequestHelper
    {
        /// <summary>
        /// 未指定超时（0）时的超时，毫秒
        /// </summary>
        private const int DefaultTimeout = 10000;

        /// <summary>
        /// Used when the caller passes null or an empty string; CreateRequest applies it to every
        /// request, device requests included.
        /// </summary>
        private const string DefaultUserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64) ProductionTools";

        /// <summary>
        /// 创建 GET 请求并返回应答；连不上时返回 null（GetResponseString 得到空串）
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="timeout">超时，毫秒；0 为默认</param>
        /// <param name="userAgent">浏览器标识；null 为默认</param>
        /// <param name="cookies">随请求发送的 cookie；可为 null</param>
        public static HttpWebResponse CreateGetHttpResponse(string url, int timeout, string userAgent, CookieCollection cookies)
        {
            HttpWebRequest request = CreateRequest(url, "GET", timeout, userAgent, cookies);
            // A null body makes GetHttpResponse skip the request stream entirely, as a GET must.
            return GetHttpResponse(request, null);
        }

        /// <summary>
        /// 创建 POST 请求并返回应答；JSON 文本以 application/json 发送，其余以表单发送
        /// </summary>
        public static HttpWebResponse CreatePostHttpResponse(string url, string parameters, CookieCollection cookies)
        {
            // Timeout 0 and a null user agent select the defaults, so POST callers cannot override
            // either.
            HttpWebRequest request = CreateRequest(url, "POST", 0, null, cookies);
            string body = parameters ?? "";
            // The content type is chosen from the first non-blank character. For example, "
            // {\"a\":1}" starts with { after TrimStart and is sent as JSON, while "a=1&b=2" is
            // sent as a form; the body itself is sent untrimmed.
            string trimmed = body.TrimStart();
            request.ContentType = (trimmed.StartsWith("{") || trimmed.StartsWith("["))
                ? "application/json;charset=UTF-8" : "application/x-www-form-urlencoded";
            return GetHttpResponse(request, body);
        }

        /// <summary>
        /// 读出应答的全部文本并释放应答；应答为 null 时返回空串
        /// </summary>
        public static string GetResponseString(HttpWebResponse response)
        {
            if (response == null)
            {
                return "";
            }
            try
            {
                Encoding encoding = Encoding.UTF8;
                // CharacterSet comes from the Content-Type header. An unknown charset name makes
                // GetEncoding throw ArgumentException, which is swallowed so UTF-8 stays in use.
                if (!string.IsNullOrEmpty(response.CharacterSet))
                {
                    try
                    {
                        encoding = Encoding.GetEncoding(response.CharacterSet);
                    }
                    catch (ArgumentException)
                    {
                    }
                }
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // A read failure is logged and gives an empty string, the same result as a null
                // response, so callers cannot tell the two apart.
                Global.logger.Log(LogLevel.Error, "HTTP read " + response.ResponseUri + ": " + ex.Message);
                return "";
            }
            finally
            {
                // The response is closed on every path after the null check, so the caller must
                // not touch it afterwards.
                response.Close();
            }
        }

        /// <summary>
        /// WebUI 摘要登录（GET）：应答 200 且带回会话 cookie 时成功，cgsid 为可直接作 Cookie 头的 "名=值; 名=值"
        /// </summary>
        /// <param name="url">完整的 login.cgi 地址（参数在 URL 中）</param>
        /// <param name="contentType">请求的 Content-Type</param>
        /// <param name="cgsid">会话 cookie</param>
        public static bool Login(string url, string contentType, ref string cgsid)
        {
            // The request's own CookieContainer is what makes response.Cookies hold the Set-Cookie
            // values that GetSession reads.
            HttpWebRequest request = CreateDeviceRequest(url, "GET");
            request.ContentType = contentType;
            // A null body keeps this a plain GET; the login parameters travel only in the URL.
            return GetSession(request, null, ref cgsid);
        }

        /// <summary>
        /// P28 WebUI 摘要登录（POST，postData 作为表单正文）：成功条件和 cgsid 同 Login
        /// </summary>
        public static bool LoginP28_Post(string url, string postData, ref string cgsid)
        {
            HttpWebRequest request = CreateDeviceRequest(url, "POST");
            request.ContentType = "application/x-www-form-urlencoded";
            // Null postData becomes an empty form body, so the request stream is still written
            // with ContentLength 0.
            return GetSession(request, postData ?? "", ref cgsid);
        }

        /// <summary>
        /// PBKDF2 方式的登录 response：先向设备要盐
        /// GET {protocol}{gateway}/login.cgi?Action=GetSalt&amp;username={user}，
        /// 应答文本中 &lt;salt&gt;十六进制盐（至少 8 字节）&lt;/salt&gt;（必须）和 &lt;iterations&gt;次数&lt;/iterations&gt;（缺省 1000），
        /// response = PBKDF2-HMAC-SHA256(password, salt, iterations) 的 32 字节，小写十六进制
        /// </summary>
        public static bool GetResponse(string protocol, string gateway, string user, string password, ref string response)
        {
            // The user name is percent-encoded, so "a b" is sent as "a%20b"; a null user becomes
            // an empty name.
            string url = protocol + gateway + "/login.cgi?Action=GetSalt&username=" + Uri.EscapeDataString(user ?? "");
            // If the salt request fails, the text here is empty, and the salt check below then
            // returns false.
            string text = GetResponseString(GetHttpResponse(CreateDeviceRequest(url, "GET"), null));
            string salt = Global.SubStringEx(text, "<salt>", "</salt>");
            int iterations;
            // A missing, non-numeric, zero or negative iteration count falls back to 1000.
            if (!int.TryParse(Global.SubStringEx(text, "<iterations>", "</iterations>"), out iterations) || iterations <= 0)
            {
                iterations = 1000;
            }
            // The salt must be non-empty hex of even length, because each byte takes two
            // characters.
            if (string.IsNullOrEmpty(salt) || salt.Length % 2 != 0)
            {
                Global.logger.Log(LogLevel.Error, "PBKDF2: no salt from " + url);
                return false;
            }
            try
            {
                byte[] saltBytes = new byte[salt.Length / 2];
                for (int i = 0; i < saltBytes.Length; i++)
                {
                    // Each pair of hex characters becomes one byte; for example, "0a1B" gives
                    // 0x0A, 0x1B. A non-hex pair throws FormatException, which the catch turns
                    // into false.
                    saltBytes[i] = Convert.ToByte(salt.Substring(i * 2, 2), 16);
                }
                using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password ?? "", saltBytes, iterations, HashAlgorithmName.SHA256))
                {
                    // The 32 derived bytes become 64 hex digits: BitConverter gives "0A-1B-…",
                    // then the dashes are removed and the letters lower-cased. response is
                    // assigned only on success.
                    response = BitConverter.ToString(pbkdf2.GetBytes(32)).Replace("-", "").ToLower();
                }
                return true;
            }
            catch (Exception ex)
            {
                Global.logger.Log(LogLevel.Error, "PBKDF2: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds the base request for every call in this class; only the device path adds
        /// certificate handling and a cookie container on top.
        /// </summary>
        private static HttpWebRequest CreateRequest(string url, string method, int timeout, string userAgent, CookieCollection cookies)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // A zero or negative timeout means DefaultTimeout. The same value also bounds each
            // stream read and write.
            request.Timeout = timeout > 0 ? timeout : DefaultTimeout;
            request.ReadWriteTimeout = request.Timeout;
            request.UserAgent = string.IsNullOrEmpty(userAgent) ? DefaultUserAgent : userAgent;
            // 嵌入式服务器多不理会 Expect: 100-continue，正文直接发送
            request.ServicePoint.Expect100Continue = false;
            // Given cookies are scoped to the request URI so they are sent to that host. Without
            // cookies no container is set, so cookies in the response are not collected.
            if (cookies != null)
            {
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(request.RequestUri, cookies);
            }
            return request;
        }

        /// <summary>
        /// 发往设备 WebUI 的请求：设备用自签名证书，https 时不校验证书；cookie 收进 CookieContainer
        /// </summary>
        private static HttpWebRequest CreateDeviceRequest(string url, string method)
        {
            HttpWebRequest request = CreateRequest(url, method, 0, null, null);
            request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            request.CookieContainer = new CookieContainer();
            return request;
        }

        /// <summary>
        /// 发送请求（body 非 null 时写正文），返回应答；HTTP 错误码也返回其应答，连不上返回 null
        /// </summary>
        private static HttpWebResponse GetHttpResponse(HttpWebRequest request, string body)
        {
            try
            {
                if (body != null)
                {
                    // The body is always UTF-8. ContentLength is set from the byte count, not the
                    // character count, before the stream is opened.
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    request.ContentLength = data.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(data, 0, data.Length);
                    }
                }
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                Global.logger.Log(LogLevel.Error, request.Method + " " + request.RequestUri + ": " + ex.Message);
                // For an HTTP error such as 401 or 500, ex.Response holds the server's reply and
                // is returned for reading. For a timeout or a refused connection it is null.
                // Exceptions other than WebException reach the caller.
                return ex.Response as HttpWebResponse;
            }
        }

        /// <summary>
        /// Turns a login response into a session string; it is shared by the GET and POST login
        /// methods.
        /// </summary>
        private static bool GetSession(HttpWebRequest request, string body, ref string cgsid)
        {
            HttpWebResponse response = GetHttpResponse(request, body);
            if (response == null)
            {
                return false;
            }
            StringBuilder sb = new StringBuilder();
            foreach (Cookie cookie in response.Cookies)
            {
                // Cookies are joined as name=value pairs separated by "; ". For example, cookies
                // a=1 and b=2 give "a=1; b=2".
                sb.Append(sb.Length > 0 ? "; " : "").Append(cookie.Name).Append("=").Append(cookie.Value);
            }
            // A 200 status with no cookies counts as a failure, and so does any other status even
            // when it carries cookies.
            bool ok = response.StatusCode == HttpStatusCode.OK && sb.Length > 0;
            // Only the status code is logged; the cookie text is masked.
            Global.logger.Log(LogLevel.Info, "login " + (int)response.StatusCode + (ok ? " session ******" : " no session"));
            response.Close();
            // On failure cgsid is left as it was, so an earlier session value survives.
            if (ok)
            {
                cgsid = sb.ToString();
            }
            return ok;
        }
    }
}
