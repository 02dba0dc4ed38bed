/*
 * Reads and changes device state through ubus over SSH: SSH access, LEDs, production mode,
 * battery, version, serial number and IMEI, raw AT commands, Wi-Fi details and PLMN lock. Each
 * method builds a ubus call command line, runs it on the connection from
 * SSHHelperEx.GetInstance().Connect(), and usually parses the JSON reply in two steps,
 * re-deserializing the object under one key before checking its fields. Results come back as a
 * bool plus ref outputs, with msg holding the SSH layer's text, a status text or an exception
 * message. The class keeps no state between calls.
 */
namespace Notion.ProductionTools.Serial.Base
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Notion.ProductionTools.Components;
    using Notion.ProductionTools.AllEnum;


    public class Ubus
    {
        public Ubus()
        {

        }

        /// <summary>
        /// Prepares text to sit inside a single-quoted shell argument. Each ' becomes '\'' , which
        /// closes the quote, adds an escaped quote and reopens the quote, so it's becomes it'\''s.
        /// </summary>
        private static string EscapeSingleQuoted(string value)
        {
            return value.Replace("'", "'\\''");
        }

        /// <summary>
        /// Sends enable 1 for SSHStatus.On and 0 for any other status, UnKnown included, giving for
        /// On the argument '{"enable":"1" }'. The doubled braces in the format string produce
        /// literal JSON braces. Success needs router.setting_response to equal "OK"; every other
        /// reply returns false.
        /// </summary>
        public bool router_set_ssh_onoff(SSHStatus status, ref string msg)
        {
            string cmd = string.Format("ubus call router router_set_ssh_onoff '{{\"enable\":\"{0}\" }}'", (status == SSHStatus.On) ? 1 : 0);
            try
            {
                string result = "";
                // msg is passed to RunSSHCommand, so a failed SSH step returns false with whatever
                // text that call wrote, unless an exception replaces it.
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    // Newtonsoft leaves a nested object as a JObject value inside the dictionary,
                    // so the inner object is turned back into JSON text with ToString and
                    // deserialized again; the other reply parsers here repeat this two-step parse.
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("router"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["router"].ToString());
                        if (rsp.ContainsKey("setting_response") && "OK".Equals(rsp["setting_response"].ToString()))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// status is reset to UnKnown before the call, so any failure leaves it UnKnown. Once
        /// router.ssh_on is present the method returns true, even for a value that is neither "1"
        /// nor "0", in which case status stays UnKnown.
        /// </summary>
        public bool router_get_ssh_onoff(ref SSHStatus status, ref string msg)
        {
            string cmd = string.Format("ubus call router router_get_ssh_onoff");
            string result = "";
            try
            {
                status = SSHStatus.UnKnown;
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("router"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["router"].ToString());
                        if (rsp.ContainsKey("ssh_on"))
                        {
                            string rspLeds = rsp["ssh_on"].ToString();
                            if ("1".Equals(rspLeds))
                            {
                                status = SSHStatus.On;
                            }
                            else if ("0".Equals(rspLeds))
                            {
                                status = SSHStatus.Off;
                            }
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// The LED calls check router.setting for "OK", not setting_response as the SSH setter
        /// does.
        /// </summary>
        public bool all_leds_on(ref string msg)
        {
            string cmd = "ubus call router all_leds_on";
            try
            {
                string result = "";
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("router"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["router"].ToString());
                        if (rsp.ContainsKey("setting") && "OK".Equals(rsp["setting"].ToString()))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Uses the same reply check as all_leds_on: router.setting must equal "OK".
        /// </summary>
        public bool all_leds_off(ref string msg)
        {
            string cmd = "ubus call router all_leds_off";
            try
            {
                string result = "";
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("router"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["router"].ToString());
                        if (rsp.ContainsKey("setting") && "OK".Equals(rsp["setting"].ToString()))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// mode is written only when product.product_mode is present, and true is returned only for
        /// "0" or "1". Any other value sets UnKnown and returns false. On a missing key, an SSH
        /// failure or an exception, mode keeps the caller's value.
        /// </summary>
        public bool get_product_mode(ref ProductionModeType mode, ref string msg)
        {
            string cmd = "ubus call version get_product_mode";
            string result = "";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("product"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["product"].ToString());
                        if (rsp.ContainsKey("product_mode"))
                        {
                            string rspStatus = rsp["product_mode"].ToString();
                            if ("0".Equals(rspStatus))
                            {
                                mode = ProductionModeType.NonProductionMode;
                            }
                            else if ("1".Equals(rspStatus))
                            {
                                mode = ProductionModeType.ProductionMode;
                            }
                            else
                            {
                                mode = ProductionModeType.UnKnown;
                            }
                            return (mode != ProductionModeType.UnKnown);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns true whenever response.setting_response exists; the value it holds does not
        /// change the result.
        /// </summary>
        public bool del_imsi_info(ref string msg)
        {
            string result = "";
            string cmd = "ubus call version del_imsi_info";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("response"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["response"].ToString());
                        if (rsp.ContainsKey("setting_response"))
                        {
                            string rspStatus = rsp["setting_response"].ToString();
                            if ("0".Equals(rspStatus))
                            {

                            }
                            else if ("1".Equals(rspStatus))
                            {

                            }
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Maps battery_info.status to text: "1" gives Discharging, "0" gives Charging, "2" gives
        /// No battery and anything else gives Unknown. The method returns true whenever status is
        /// present, so an Unknown charger text still counts as success.
        /// </summary>
        public bool get_battery_info(ref string charger, ref string msg)
        {
            string cmd = "ubus call version get_battery_info";
            string result = "";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("battery_info"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["battery_info"].ToString());
                        if (rsp.ContainsKey("status"))
                        {
                            string rspStatus = rsp["status"].ToString();
                            if ("1".Equals(rspStatus))
                            {
                                charger = "Discharging";
                            }
                            else if ("0".Equals(rspStatus))
                            {
                                charger = "Charging";
                            }
                            else if ("2".Equals(rspStatus))
                            {
                                charger = "No battery";
                            }
                            else
                            {
                                charger = "Unknown";
                            }
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Success needs both cpver and cptime to be non-empty after parsing. They are ref
        /// parameters and a missing key leaves them untouched, so values passed in by the caller
        /// also pass this check.
        /// </summary>
        public bool get_version(ref string cpver, ref string cptime, ref string msg)
        {
            string cmd = "ubus call version get_version";
            string result = "";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("version_info"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["version_info"].ToString());
                        if (rsp.ContainsKey("baseband_version"))
                        {
                            cpver = rsp["baseband_version"].ToString();
                        }
                        if (rsp.ContainsKey("baseband_build_time"))
                        {
                            cptime = rsp["baseband_build_time"].ToString();
                        }
                        if (!string.IsNullOrEmpty(cptime) && !string.IsNullOrEmpty(cpver))
                        {
                            msg = Global.language.msgLan.ReadCPVerSucc;
                            return true;
                        }
                    }

                }
                // Reached on every non-success path that throws no exception, so this text
                // replaces any message RunSSHCommand wrote into msg.
                msg = Global.language.msgLan.ReadCPVerFail;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Only non-empty values are sent, each as a "key":"value", fragment. With pcbasn, sn and
        /// imei all empty, args stays empty and the command sends '{}'.
        /// </summary>
        public bool set_sn_imei_info(string pcbasn, string sn, string imei, ref string msg)
        {
            string result = "";
            try
            {
                if (!string.IsNullOrEmpty(pcbasn))
                {
                    pcbasn = string.Format("\"pcbasn\":\"{0}\",", pcbasn);
                }
                if (!string.IsNullOrEmpty(sn))
                {
                    sn = string.Format("\"sn\":\"{0}\",", sn);
                }
                if (!string.IsNullOrEmpty(imei))
                {
                    // Keeps only the first 14 characters, so 123456789012345 becomes
                    // 12345678901234. An IMEI shorter than 14 characters makes Substring throw,
                    // and the catch turns that into msg and a false result.
                    imei = imei.Substring(0, 14);
                    imei = string.Format("\"imei\":\"{0}\",", imei);
                }
                // The fragments carry no braces; the key list is wrapped in them below, for
                // example {"sn":"X","imei":"12345678901234"}.
                string args = pcbasn + sn + imei;
                // Every fragment ends in a comma, so the last comma is stripped to leave a valid
                // key list between the braces.
                if (args.EndsWith(","))
                {
                    args = args.Substring(0, args.Length - 1);
                }
                // The whole key list is escaped for the single quotes around it, and the {{{0}}}
                // pattern yields one literal brace on each side of it.
                string cmd = string.Format("ubus call version set_sn_imei_info '{{{0}}}'", EscapeSingleQuoted(args));
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("response"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["response"].ToString());
                        if (rsp.ContainsKey("setting_response") && "OK".Equals(rsp["setting_response"].ToString()))
                        {
                            msg = "set_sn_imei_info successfully!";
                            return true;
                        }
                    }
                }
                msg = "set_sn_imei_info failed!";
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as sn_imei_info is present, even if none of its four keys are. Each
        /// missing key leaves that ref value as the caller passed it.
        /// </summary>
        public bool get_sn_imei_info(ref string pcbasn, ref string sn, ref string imei, ref string imsi, ref string msg)
        {
            string cmd = "ubus call version get_sn_imei_info";
            string result = "";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("sn_imei_info"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["sn_imei_info"].ToString());
                        if (rsp.ContainsKey("pcbasn"))
                        {
                            pcbasn = rsp["pcbasn"].ToString();
                        }
                        if (rsp.ContainsKey("sn"))
                        {
                            sn = rsp["sn"].ToString();
                        }
                        if (rsp.ContainsKey("imei"))
                        {
                            imei = rsp["imei"].ToString();
                        }
                        if (rsp.ContainsKey("imsi"))
                        {
                            imsi = rsp["imsi"].ToString();
                        }
                        msg = "get_sn_imei_info  successfully";
                        return true;
                    }

                }
                msg = "get_sn_imei_info  failed";
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Sends the AT command as the atcmd field and returns the raw SSH output in res without
        /// parsing it. It returns true only when the command ran and produced non-empty output. For
        /// example, AT+CGSN becomes ubus call version set_atcmd_info '{"atcmd":"AT+CGSN"}'.
        /// </summary>
        public bool set_atcmd_info(string atCmd, ref string res, ref string msg)
        {
            if (string.IsNullOrEmpty(atCmd))
            {
                msg = "atCmd Is Null Or Empty! ";
                return false;
            }
            string cmd = "ubus call version set_atcmd_info '{\"atcmd\":\"" + EscapeSingleQuoted(atCmd) + "\"}'";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref res, ref msg) && !string.IsNullOrEmpty(res))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// This method has no try/catch, so exceptions from the SSH call, JSON parsing,
        /// Convert.ToInt32 or a missing key reach the caller. wifikey and ssid are filled from an
        /// SSID entry before its disabled flag is checked, so a false result can still leave them
        /// changed.
        /// </summary>
        public bool wifi_get_detail(bool b5G, ref string wifikey, ref string ssid, ref string msg)
        {
            string strCmd = "ubus call wireless wifi_get_detail";
            string wifiRsp = "";
            if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(strCmd, ref wifiRsp, ref msg) && !string.IsNullOrEmpty(wifiRsp))
            {
                int wirelessNum = 0;
                Dictionary<string, object> rspObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(wifiRsp);
                if (rspObject.ContainsKey("wireless"))
                {
                    rspObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(rspObject["wireless"].ToString());
                    if (rspObject.ContainsKey("wireless_num"))
                    {
                        string wirelessNumStr = rspObject["wireless_num"].ToString();
                        if (!string.IsNullOrEmpty(wirelessNumStr))
                        {
                            wirelessNum = Convert.ToInt32(wirelessNumStr);
                        }
                    }
                    // When wireless_num is absent, empty or zero, nothing more is read and the
                    // method returns false.
                    if (wirelessNum > 0)
                    {
                        // Searches the serialized text of each wireless entry for the band marker,
                        // so the first entry whose JSON contains wifi_if_5G (or wifi_if_24G)
                        // anywhere is chosen. That entry is parsed and its band object becomes
                        // rspObject. Reassigning rspObject does not disturb the loop, which holds
                        // an enumerator over the earlier dictionary and breaks at once. If no
                        // entry matches, rspObject stays the wireless object.
                        foreach (KeyValuePair<string, object> item in rspObject)
                        {
                            string itemValue = rspObject[item.Key].ToString();
                            if (b5G)
                            {
                                if (-1 != itemValue.IndexOf("wifi_if_5G"))
                                {
                                    rspObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(itemValue);
                                    rspObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(rspObject["wifi_if_5G"].ToString());
                                    break;
                                }
                            }
                            else
                            {
                                if (-1 != itemValue.IndexOf("wifi_if_24G"))
                                {
                                    rspObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(itemValue);
                                    rspObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(rspObject["wifi_if_24G"].ToString());
                                    break;
                                }
                            }
                        }
                        // n_ssid is read from whichever object the search left in rspObject; when
                        // it is missing or empty, the loop is skipped and the method returns
                        // false.
                        int ssidNumStr = 0;
                        if (rspObject.ContainsKey("n_ssid"))
                        {
                            string ssidNum = rspObject["n_ssid"].ToString();
                            if (!string.IsNullOrEmpty(ssidNum))
                            {
                                ssidNumStr = Convert.ToInt32(ssidNum);
                                // ssid0 is read first; if its disabled value is "0", the method
                                // returns true with that SSID's key and name in the outputs.
                                for (int i = 0; i < ssidNumStr; i++)
                                {
                                    string key = string.Format("ssid{0}", i);
                                    rspObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(rspObject[key].ToString());
                                    if (rspObject.ContainsKey("key"))
                                    {
                                        wifikey = rspObject["key"].ToString();
                                    }
                                    if (rspObject.ContainsKey("ssid"))
                                    {
                                        ssid = rspObject["ssid"].ToString();
                                    }
                                    if (rspObject.ContainsKey("disabled") && "0".Equals(rspObject["disabled"].ToString()))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Success needs wireless.setting_response to equal "OK"; wifi_ate_enable uses the same
        /// check.
        /// </summary>
        public bool wifi_ate_disabled(ref string msg)
        {
            string result = "";
            string cmd = "ubus call wireless wifi_ate_disabled";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("wireless"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["wireless"].ToString());
                        if (rsp.ContainsKey("setting_response") && "OK".Equals(rsp["setting_response"].ToString()))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        public bool wifi_ate_enable(ref string msg)
        {
            string result = "";
            string cmd = "ubus call wireless wifi_ate_enable";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("wireless"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["wireless"].ToString());
                        if (rsp.ContainsKey("setting_response") && "OK".Equals(rsp["setting_response"].ToString()))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// list is replaced with a new, empty ArrayList before the call, so the caller's list is
        /// dropped even when the call fails. A MEPCG value of "0" returns true with an empty list.
        /// Any other value keeps the full trimmed text in plmn and adds each comma-separated item
        /// after the first to list, so "1,46000,46001" yields 46000 and 46001.
        /// </summary>
        public bool get_lock_plmn_info(ref string plmn, ref System.Collections.ArrayList list, ref string msg)
        {
            string cmd = " ubus call project_config get_lock_plmn_info";
            string result = "";

            try
            {
                list = new ArrayList();
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("plmn_info"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["plmn_info"].ToString());
                        if (rsp.ContainsKey("MEPCG"))
                        {
                            plmn = rsp["MEPCG"].ToString().Trim();
                            if ("0".Equals(plmn))
                            {
                                msg = "get_lock_plmn_info  successfully: MEPCG=0 [unlock]!";
                                return true;
                            }
                            else
                            {
                                string[] items = plmn.Split(',');
                                for (int i = 1; i < items.Length; i++)
                                {
                                    list.Add(items[i]);
                                }
                                msg = "get_lock_plmn_info  successfully:  [locked]!";
                                return true;
                            }
                        }
                    }
                }
                msg = "get_lock_plmn_info  failed";
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Reads prod_info.prod from project_config, not from the version service that
        /// get_product_mode uses. "0" and "1" map to the two modes and return true. Any other reply
        /// path sets UnKnown with a failure msg, while an exception leaves mode unchanged and puts
        /// the exception text in msg.
        /// </summary>
        public bool get_prod_status(ref ProductionModeType mode, ref string msg)
        {
            string cmd = "ubus call project_config get_prod_status";
            string result = "";
            try
            {
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref result, ref msg) && !string.IsNullOrEmpty(result))
                {
                    Dictionary<string, object> rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(result);
                    if (rsp.ContainsKey("prod_info"))
                    {
                        rsp = JsonConvert.DeserializeObject<Dictionary<string, object>>(rsp["prod_info"].ToString());
                        if (rsp.ContainsKey("prod"))
                        {
                            string prod = rsp["prod"].ToString().Trim();
                            if ("0".Equals(prod))
                            {
                                mode = ProductionModeType.NonProductionMode;
                                msg = "get_prod_status  successfully: prod=0 [NonProductionMode]!";
                                return true;
                            }
                            else if ("1".Equals(prod))
                            {
                                mode = ProductionModeType.ProductionMode;
                                msg = "get_prod_status  successfully: prod=1 [ProductionMode]!";
                                return true;
                            }
                        }
                    }

                }
                mode = ProductionModeType.UnKnown;
                msg = "get_prod_status  failed:  [UnKnown]!";
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return false;
        }
    }
}
