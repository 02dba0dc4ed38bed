/*
 * Fetches a device's production record from an HTTP service and flattens it into a string
 * dictionary. ReadNetDB builds a GET URL from a base address, a lookup field chosen by the
 * condition type, and the product and batch filters. It sends the URL through HttpRequestHelper,
 * logs both the URL and the reply, and parses the JSON. It returns true only when the reply code
 * is "200" and the data object has non-empty imei and sn. Other failures return false with a
 * reason in msg, and an exception also sets Dbdata to null.
 */
using Notion.ProductionTools;
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

using NLog;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Management;

namespace Notion.ProductionTools
{
    public class NetDBHelper
    {
        public static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 读取服务器数据
        /// </summary>
        /// <param name="value">数据</param>
        /// <param name="Dbdata">输出的数据</param>
        /// <param name="type">数据类型</param>
        /// <returns></returns>
        public static bool ReadNetDB(string head, string value, string proName, string subProName, string batch, ref Dictionary<string, string> Dbdata, ref string msg, AllEnum.SelectCondition type)
        {
            try
            {
                // Each call replaces the caller's dictionary. On an empty reply, a non-200 code or
                // missing imei/sn it stays empty, and only the exception path sets it to null.
                Dbdata = new Dictionary<string, string>();

                string url = "";
                // Every branch differs only in the path and query parameter name. The proName,
                // subProName and batch filters are appended the same way in each.
                if (type == AllEnum.SelectCondition.IMEI)
                {
                    url = head + "/interface/range/getByImei?imei=" + value
                    + "&proName=" + proName
                    + "&subProName=" + subProName
                    + "&batch=" + batch;
                }
                else if (type == AllEnum.SelectCondition.PCBASN)
                {
                    url = head + "/interface/range/getByPCBASN?pcbasn=" + value
                        + "&proName=" + proName
                        + "&subProName=" + subProName
                        + "&batch=" + batch;
                }
                else if (type == AllEnum.SelectCondition.SN)
                {
                    url = head + "/interface/range/getBySN?sn=" + value
                    + "&proName=" + proName
                    + "&subProName=" + subProName
                    + "&batch=" + batch;
                }
                else if (type == AllEnum.SelectCondition.MAC)
                {
                    // Every non-alphanumeric character becomes a colon and letters are
                    // upper-cased. So "aa-bb-cc-dd-ee-ff" becomes "AA:BB:CC:DD:EE:FF", but
                    // "aabb.ccdd" becomes "AABB:CCDD" and is not regrouped.
                    value = Regex.Replace(value, "[^a-zA-Z0-9]", ":").ToUpper();
                    url = head + "/interface/range/getByMAC?mac=" + value
                        + "&proName=" + proName
                        + "&subProName=" + subProName
                        + "&batch=" + batch;
                }
                else if (type == AllEnum.SelectCondition.ESIM1)
                {
                    url = head + "/interface/range/getByEsim1?esim1=" + value
                    + "&proName=" + proName
                    + "&subProName=" + subProName
                    + "&batch=" + batch;
                }
                else if (type == AllEnum.SelectCondition.ESIM2)
                {
                    url = head + "/interface/range/getByEsim2?esim2=" + value
                    + "&proName=" + proName
                    + "&subProName=" + subProName
                    + "&batch=" + batch;
                }
                else if (type == AllEnum.SelectCondition.ESIM3)
                {
                    url = head + "/interface/range/getByEsim3?esim3=" + value
                    + "&proName=" + proName
                    + "&subProName=" + subProName
                    + "&batch=" + batch;
                }


                // The URL is logged before the request, so a failing call still records what was
                // attempted.
                logger.Log(NLog.LogLevel.Info, url);
                HttpWebResponse response = HttpRequestHelper.CreateGetHttpResponse(url, 0, null, null);
                string responseString = HttpRequestHelper.GetResponseString(response);
                logger.Log(NLog.LogLevel.Info, responseString);

                // An empty body is reported as a server error with no data returned.
                if (string.IsNullOrEmpty(responseString))
                {
                    msg = "服务器异常：无数据返回.";
                    return false;
                }

                // A reply that is not a JSON object makes this cast throw, which lands in the
                // catch below.
                JObject obj = (JObject)JsonConvert.DeserializeObject(responseString);

                string code = obj["code"].ToString();
                // msg takes the server's message before the code is checked, so a non-200 reply
                // returns false carrying the server's own text.
                msg = obj["msg"].ToString();
                if (code != "200")
                {
                    return false;
                }
                
               
                // Both imei and sn must be non-empty. A missing "data", "imei" or "sn" token makes
                // ToString throw, which is handled by the outer catch.
                if (!string.IsNullOrEmpty(obj["data"]["imei"].ToString()) && !string.IsNullOrEmpty(obj["data"]["sn"].ToString()))
                {
                    // These fields are mandatory: if any is absent, the outer catch sets Dbdata to
                    // null. Keys are renamed for callers, for example mac5g is stored as "5G_MAC".
                    Dbdata.Add("IMEI", obj["data"]["imei"].ToString());
                    Dbdata.Add("MAC", obj["data"]["mac"].ToString());
                    Dbdata.Add("5G_MAC", obj["data"]["mac5g"].ToString());
                    Dbdata.Add("SN", obj["data"]["sn"].ToString());
                    Dbdata.Add("SSID", obj["data"]["ssid"].ToString());
                    Dbdata.Add("5G_SSID", obj["data"]["ssid5g"].ToString());
                    Dbdata.Add("VICCID", obj["data"]["viccid"].ToString());
                    Dbdata.Add("WIFI_KEY", obj["data"]["wifiKey"].ToString());
                    Dbdata.Add("5G_WIFI_K", obj["data"]["wifiKey5g"].ToString());
                    string wifi_mac = "";
                    // If wifimac is absent, the indexer yields null and ToString throws, so
                    // WIFI_MAC falls back to the mac value.
                    try { wifi_mac =  obj["data"]["wifimac"].ToString(); } catch { wifi_mac = obj["data"]["mac"].ToString(); }
                    Dbdata.Add("WIFI_MAC", wifi_mac);

                    // Optional fields are each wrapped separately, so an absent one is skipped.
                    // Callers must check for the key, not assume it exists.
                    try
                    {
                        Dbdata.Add("PCBASN", obj["data"]["pcbasn"].ToString());
                    }
                    catch { }                  
                    //加入nal字段
                    try
                    {
                        Dbdata.Add("Nal", obj["data"]["nal"].ToString());
                    }
                    catch { }
                        //加入devicemodel字段
                    try
                    {
                        Dbdata.Add("DeviceModel", obj["data"]["devicemodel"].ToString());
                    }
                    catch { }
                    //加入customercode字段
                    try
                    {
                        Dbdata.Add("CustomerCode", obj["data"]["customercode"].ToString());
                        
                    }
                    catch { }
                    //加入shortcode字段
                    try
                    {
                        Dbdata.Add("ShortCode", obj["data"]["shortcode"].ToString());

                    }
                    catch { }

                }
                else
                {
                    msg = "服务器异常：数据缺失.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing mandatory field, discards the partial
                // dictionary and prefixes the message with "NetDB Ex:".
                Dbdata = null;
                msg = "NetDB Ex:" + ex.Message;

                return false;
            }

            // Reached only after imei and sn were present and all mandatory fields were added.
            return true;
        }
    }
}
