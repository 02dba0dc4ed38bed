/*
 * Wraps one HttpWebRequest for a single exchange. The constructor sets fixed timeouts and accepts
 * any server certificate. Callers set the method and headers on HttpRequest, call WriteParam if a
 * body is needed, then call ReadToEnd for the reply. A write failure is kept in m_writeError, so
 * ReadToEnd reports it without sending the request.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using NLog;

namespace Notion.ProductionTools.Utils
{
    /// <summary>
    /// HttpWebRequest 的简单封装：设置 HttpRequest 后 WriteParam 写正文，ReadToEnd 读应答
    /// </summary>
    public class HttpClient
    {
        public const string POST = "POST";

        /// <summary>
        /// Set only by WriteParam and never cleared, so after one failed write every ReadToEnd on
        /// this instance returns false.
        /// </summary>
        private Exception m_writeError = null;

        public HttpWebRequest HttpRequest { get; private set; }

        public HttpClient(string url)
        {
            HttpRequest = (HttpWebRequest)WebRequest.Create(url);
            // The connection gets 10 seconds, and so does each stream read or write.
            HttpRequest.Timeout = 10000;
            HttpRequest.ReadWriteTimeout = 10000;
            HttpRequest.ServicePoint.Expect100Continue = false;
            // 设备 WebUI 用自签名证书，https 时不校验证书
            HttpRequest.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
        }

        /// <summary>
        /// 写请求正文（UTF-8）；出错时记下，ReadToEnd 返回 false
        /// </summary>
        public void WriteParam(string param)
        {
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(param ?? "");
                // ContentLength must be set before GetRequestStream. If the method is still GET,
                // GetRequestStream throws, and that is recorded like any other write error.
                HttpRequest.ContentLength = data.Length;
                using (Stream stream = HttpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            catch (Exception ex)
            {
                m_writeError = ex;
                Global.logger.Log(LogLevel.Error, HttpRequest.RequestUri + ": " + ex.Message);
            }
        }

        /// <summary>
        /// 读出应答全文到 result；失败时 result 为空串并返回 false（HTTP 错误码的应答正文照样读出，返回 false）
        /// </summary>
        public bool ReadToEnd(ref string result)
        {
            if (m_writeError != null)
            {
                result = "";
                return false;
            }
            HttpWebResponse response = null;
            bool ok = true;
            try
            {
                try
                {
                    response = (HttpWebResponse)HttpRequest.GetResponse();
                }
                catch (WebException ex)
                {
                    // An HTTP error status still yields a response, so its body is read into
                    // result while ok stays false. For example, a 500 error page comes back as
                    // text with false.
                    ok = false;
                    response = ex.Response as HttpWebResponse;
                    Global.logger.Log(LogLevel.Error, HttpRequest.RequestUri + ": " + ex.Message);
                }
                result = "";
                if (response != null)
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        result = reader.ReadToEnd();
                    }
                }
                return ok;
            }
            catch (Exception ex)
            {
                // Failures without a usable response, or while reading the body, end here with an
                // empty result.
                Global.logger.Log(LogLevel.Error, HttpRequest.RequestUri + ": " + ex.Message);
                result = "";
                return false;
            }
            finally
            {
                // The response is closed on every path, including after a failed read.
                if (response != null)
                {
                    response.Close();
                }
            }
        }
    }
}
