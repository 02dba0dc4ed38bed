/*
 * Runs production-line checks and writes on a device by sending AT commands and reading back the
 * text replies. Nearly every method builds one command, passes it to ExecCmd and decides success
 * by searching the reply for markers such as OK, ERROR or an expected phrase. ExecCmd sends the
 * command over SSH through serial_atcmd when OpenWrt is YES on the Type1826 or Type1826MTK
 * platform, and otherwise opens the configured serial port, sends, and closes it again.
 * GetReadValue pulls a field out of a reply, using a prefix that HandleCmd derives from the
 * command itself. Port settings, feature switches and message texts come from the shared Global
 * object. The methods are virtual, and many only return a fixed result, so a derived class can
 * supply the real behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Notion.ProductionTools.Components;
using Newtonsoft.Json;
using Renci.SshNet;
using Notion.ProductionTools.Serial.Base;

namespace Notion.ProductionTools.Serial
{
    /// <summary>
    /// Abstract base for the command set. Each public step returns a bool and reports its outcome
    /// through a ref msg. On most paths msg ends up holding either a localized success text or a
    /// failure text followed by the device reply.
    /// </summary>
    public abstract class AbstractCPBase
    {
        /// <summary>
        /// Sends one query directly over the serial port, so the OpenWrt SSH routing and the 5000
        /// timeout in ExecCmd do not apply here. The reply is then handed to GetReadValue. Example:
        /// "AT+MIFIMAC?" produces the prefix "+MIFIMAC:", and readValue receives the text after
        /// that prefix up to the first line break before the last OK.
        /// </summary>
        protected bool ExecuteATCmd(ref string readValue, string atCmd, ref string msg)
        {
            // If the port check fails, the method returns at once with msg as the check set it and
            // readValue unchanged.
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            // A new SerialTool is opened for each command, so no port state carries over between
            // calls.
            SerialTool serialTool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);

            // Waits for "OK", with lines ending in CR LF. The reply text is left in msg, which the
            // parse below reads.
            bool result = serialTool.SyncSendData(atCmd, ref msg, "OK", "\r\n");
            // The port is closed before the result is tested, so it is released on the failure
            // path as well.
            serialTool.Close();
            if (!result)
            {
                return false;
            }

            //去除 at* at; 只保留 AP命令字
            string cmdIndex = HandleCmd(atCmd);
            // msg still holds the raw reply at this point. Because GetReadValue works on a copy,
            // msg is not cleaned here.
            return GetReadValue(msg, cmdIndex, ref readValue);
        }

        /// <summary>
        /// 去除 at* at; 只保留 AP命令字
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        protected string HandleCmd(string cmd)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                return "";
            }
            // Removes every case variant of "AT" anywhere in the string, not only at the start. It
            // then turns "?" into ":" so that a query matches the header of its answer. Example:
            // "AT*MRD_IMEI?" becomes "*MRD_IMEI:". The echoed command "AT*MRD_IMEI?" does not
            // contain that prefix, so the search skips the echo and lands on the answer line.
            return cmd.Replace("AT", "").Replace("at", "").Replace("aT", "").Replace("At", "").Replace("?", ":");
        }

        /// <summary>
        /// Extracts a single value from an AT reply. It returns true only when a clean OK follows
        /// the command prefix. On failure it returns false and puts the whitespace-stripped reply
        /// into returnValue instead.
        /// </summary>
        protected bool GetReadValue(string res, string cmdIndex, ref string returnValue)
        {
            // Removes all spaces and double quotes. This lets "+X: v" and "+X:v" both match the
            // prefix and returns quoted values without their quotes. A value that contains spaces
            // therefore comes back with them removed.
            res = res.Replace(" ", "").Replace("\"", "").Trim();

            int cmdIndexPos = res.IndexOf(cmdIndex);
            int okIndex = res.LastIndexOf("OK");
            int errIndex = res.LastIndexOf("ERROR");

            bool result = false;
            // All four conditions are required: an OK exists, the prefix exists, the last OK comes
            // after the prefix, and "ERROR" appears nowhere in the reply.
            if (-1 != okIndex && -1 != cmdIndexPos && okIndex > cmdIndexPos && -1 == errIndex)
            {
                int startIndex = cmdIndexPos + cmdIndex.Length;
                // Takes everything between the end of the prefix and the last OK, then cuts at the
                // first CR LF or LF CR. Example: "*MRD_SN:ABC123\r\n\r\nOK" gives "ABC123\r\n\r\n"
                // and then "ABC123". The Trim above only affected the ends of the whole reply, so
                // this cut is what removes the trailing line breaks.
                string allStr = res.Substring(startIndex, okIndex - startIndex);
                if (-1 != allStr.IndexOf("\r\n"))
                {
                    returnValue = allStr.Substring(0, allStr.IndexOf("\r\n"));
                }
                else if (-1 != allStr.IndexOf("\n\r"))
                {
                    returnValue = allStr.Substring(0, allStr.IndexOf("\n\r"));
                }
                else
                {
                    returnValue = allStr;
                }
                result = true;
            }
            else
            {
                result = false;
                // On failure the cleaned reply is passed back in returnValue, so the caller can
                // still show what the device said.
                returnValue = res;
            }
            return result;
        }

        //代码语句配置
        public virtual bool ReadLockPn(bool flag, ref AllEnum.LockPnState status, ref string msg)
        {
            // Overload with a flag. It returns true without contacting the device and leaves
            // status and msg unchanged.
            return true;
        }
        public virtual bool CheckAsrFlag(string chsumValue, ref string mode, ref string msg)
        {
            // Base version reports "no function" with a bracketed tag naming the step, and returns
            // false. The neighbouring steps follow the same pattern. This one also sets mode to
            // "UnKnown" so the caller does not keep a stale value.
            mode = "UnKnown";
            msg = Global.language.msgLan.NOFunction + "[checkAsrFlag]";
            return false;
        }
        public virtual bool SetCalBanks(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CalBanks]";
            return false;
        }
        public virtual bool SetNotCalBanks(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[NonCalBanks]";
            return false;
        }
        public virtual bool ReadCalResult(ref string calResult, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadCalResult]";
            return false;
        }
        public virtual bool SetSinagleMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SinagleMode]";
            return false;
        }
        public virtual bool SetNotSinagleMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[NonSinagleMode]";
            return false;
        }
        public virtual bool ReadSinagle(ref AllEnum.SinagleModeType mode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadSinagle]";
            return false;
        }
        public virtual bool ReadRSSI(ref string rssi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[Read RSSI]";
            return false;
        }
        public virtual bool OpenFlightMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[OpenFlightMode]";
            return false;
        }
        public virtual bool CloseFlightMode(ref string rssi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CloseFlightMode]";
            return false;
        }
        public virtual bool ReadFlightMode(ref AllEnum.FlightModeType flightMode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadFlightMode]";
            return false;
        }

        //基础函数
        public virtual bool ReadMode(ref AllEnum.ProductionModeType mode, ref string msg)
        {
            // Asks for the production flag. The reply is not stripped of spaces, so the device
            // must answer exactly "*PROD: 1" or "*PROD: 0", with the space.
            string atCmd = "AT*PROD?";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 != result.IndexOf("*PROD: 1"))
            {
                mode = AllEnum.ProductionModeType.ProductionMode;
                msg = Global.language.msgLan.ReadProductionModeSucc;
            }
            else if (-1 != result.IndexOf("*PROD: 0"))
            {
                mode = AllEnum.ProductionModeType.NonProductionMode;
                msg = Global.language.msgLan.ReadNonProductionModeSucc;
            }
            else
            {
                mode = AllEnum.ProductionModeType.UnKnown;
                // An unrecognised reply sets mode to UnKnown and puts the reply text after the
                // failure message.
                msg = Global.language.msgLan.ReadModeFail+msg;
                return false;
            }
            return true;
        }

        public virtual bool OffchangeSIM(ref string msg)
        {
            string atCmd = "AT*TOOLSSTART=1";
            string result = ExecCmd(atCmd, ref msg);
            // Only the word ERROR counts as failure. An empty reply, or one without OK, is treated
            // as success. Both ExecCmd paths return text containing "ERROR" when the port check or
            // the SSH command fails.
            if (result.Contains("ERROR"))
            {
                return false;
            }
            return true;
        }

        public virtual bool SetProductMode(ref string msg)
        {
            // msg is cleared first, so whatever text a failed call leaves behind comes only from
            // this command.
            msg = "";
            string atCmd = "AT*PROD=1";
            string result = ExecCmd(atCmd, ref msg);
            // 多处改为已经进入
            if (-1 != result.IndexOf("ignore,already in normal mode") || -1 != result.IndexOf("already entered prod mode once"))
            {
                // The two "already" replies are checked before OK, so they count as success even
                // when no OK is present.
                msg = Global.language.msgLan.SetProductModeSucc;
                return true;
            }
            else if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SetProductModeFail;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.SetProductModeSucc;
                return true;
            }
        }

        public virtual bool SetNonProductMode(ref string msg)
        {
            msg = "";
            string atCmd = "AT*PROD=0";
            string result = ExecCmd(atCmd, ref msg);
            // 多处改为已经进入
            if (-1 != result.IndexOf("ignore,already in normal mode"))
            {
                // Accepts only the "already in normal mode" reply as an early success. It does not
                // accept the "already entered prod mode once" text that SetProductMode allows.
                msg = Global.language.msgLan.SetNonProductModeSucc;
                return true;
            }
            else if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SetNonProductModeFail;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.SetNonProductModeSucc;
                return true;
            }
        }

        public virtual bool SetNetworkport(ref string msg)
        {
            return false;
        }

        public virtual bool SelectNewwork(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SelectNewwork]";
            return false;
        }

        public virtual bool ChangeMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ChangeMode]";
            return false;
        }

        public virtual bool BTCheck(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[BTCheck]";
            return false;
        }

        public virtual bool BTClose(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[BTClose]";
            return false;
        }

        public virtual bool SetWifiFastWay(ref string msg)
        {
            string atCmd = "";
            // The match is case-sensitive and must be exactly "YES". Combined workstations send
            // AT+WIFIUPDATE; every other value sends AT+WIFIRESTART.
            if ("YES".Equals(Global.appConfig.CombinWorkstations))
            {
                atCmd = "AT+WIFIUPDATE";
            }
            else
            {
                atCmd = "AT+WIFIRESTART";
            }
            string result = ExecCmd(atCmd, ref msg);
            return -1 != result.IndexOf("OK");
        }

        /// <summary>
        /// Single transport for commands. It returns the reply text, and on the serial path the
        /// same text is also left in msg. ssh true means atCmd is a shell command rather than an AT
        /// command. log is passed on to the serial send.
        /// </summary>
        protected string ExecCmd(string atCmd, ref string msg, bool ssh = false, bool log = true)
        {
            string result = "";
            // 根据同一个功能分开 openWrt 
            if ("YES".Equals(Global.appConfig.OpenWrt) && (Global.platformType == Components.PlatformType.Type1826 || Global.platformType == Components.PlatformType.Type1826MTK))
            {
                // When OpenWrt is YES on the Type1826 or Type1826MTK platform, an AT command is
                // wrapped as the single-quoted argument of serial_atcmd. Each embedded quote is
                // replaced with '\'' so it stays one shell word. Example: AT+X='a' is sent as
                // serial_atcmd 'AT+X='\''a'\'''.
                if (!ssh)
                {
                    atCmd = string.Format("serial_atcmd '{0}'", atCmd.Replace("'", "'\\''"));
                }
                // Connects through the shared SSH helper on every call. "OK" or "ERROR" is
                // appended to the output depending on RunSSHCommand's result, so callers that
                // search for these markers see the SSH outcome.
                if (SSHModelHelper.GetInstance().Connect().RunSSHCommand(atCmd, ref result, ref msg))
                {
                    result += "OK";
                }
                else
                {
                    result += "ERROR";
                }

            }
            else
            {
                if (!Global.PortNameCheck(ref msg))
                {
                    // The literal "ERROR" makes the callers' ERROR tests fail and their OK tests
                    // fail as well.
                    return "ERROR";
                }
                if (ssh)
                {
                    // On the serial path, a shell command is wrapped in at%exe="..." so that the
                    // device runs it. The command text is inserted as it is.
                    atCmd = string.Format("at%exe=\"{0}\"", atCmd);
                }
                SerialTool serialTool = null;
                try
                {
                    serialTool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
                    // Sets a 5000 timeout before sending. ExecuteATCmd and the other direct
                    // SerialTool users keep the tool's default.
                    serialTool.Timeout(5000);
                    // The boolean result is ignored. Success is decided later by the callers from
                    // the reply text.
                    serialTool.SyncSendData(atCmd, ref msg, "OK", "\r\n", log);
                }
                catch (Exception ex)
                {
                    // Exceptions are logged at Info level and not rethrown. The method then
                    // returns whatever msg held, which the callers inspect as usual.
                    Global.logger.Log(NLog.LogLevel.Info, ex.ToString() + "\r\n" + ex.Message);

                }
                finally
                {
                    if (serialTool != null)
                    {
                        serialTool.Close();
                    }
                }
                // On the serial path, the returned string and msg are the same reply text.
                result = msg;
            }
            return result;
        }

        //功能性命令
        public virtual bool ReadIMEI(ref string imei, ref string msg)
        {
            string atCmd = "AT*MRD_IMEI?";
            string result = ExecCmd(atCmd, ref msg);
            // Checks for OK and for the absence of ERROR before parsing. On any failure, msg
            // becomes the failure text followed by the reply.
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ReadIMEIFail +msg;
                return false;
            }

            string cmdIndex = HandleCmd(atCmd);
            bool isOk = GetReadValue(result, cmdIndex, ref imei);
            if (false == isOk)
            {
                msg = Global.language.msgLan.ReadIMEIFail + msg;
                return false;
            }
            msg = Global.language.msgLan.ReadIMEISucc;
            return true;
        }

        public virtual bool CheckATValid(string password, ref string msg)
        {
            // The password is concatenated into the command as it is. Success needs only OK
            // somewhere in the reply.
            string atCmd = "AT+CHECKATVALID=" + password;
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.ATCmdUnlockFail;
                return false;
            }

            msg = Global.language.msgLan.ATCmdUnlockSucc;
            return true;
        }

        public virtual bool OpenRealtekwifiOpt(ref string strRes, ref string msg)
        {
            // Returns true without sending anything, leaving strRes and msg unchanged.
            return true;
        }

        public virtual bool ReadPCBASN(ref string pcbasn, ref string msg)
        {
            // Same read-and-parse pattern as ReadIMEI, with the prefix "*MRD_SECOND_SN:".
            string atCmd = "AT*MRD_SECOND_SN?";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ReadPCBASNFail + msg;
                return false;
            }

            string cmdIndex = HandleCmd(atCmd);
            bool isOk = GetReadValue(result, cmdIndex, ref pcbasn);
            if (false == isOk)
            {
                msg = Global.language.msgLan.ReadPCBASNFail + msg;
                return false;
            }
            msg = Global.language.msgLan.ReadPCBASNSucc;
            return true;
        }

        public virtual bool ReadSN(ref string sn, ref string msg)
        {
            // Same read-and-parse pattern, with the prefix "*MRD_SN:".
            string atCmd = "AT*MRD_SN?";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ReadSNFail + msg;
                return false;
            }

            string cmdIndex = HandleCmd(atCmd);
            bool isOk = GetReadValue(result, cmdIndex, ref sn);
            if (false == isOk)
            {
                msg = Global.language.msgLan.ReadSNFail + msg;
                return false;
            }
            msg = Global.language.msgLan.ReadSNSucc;
            return true;
        }

        public virtual bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg)
        {
            string atCmd = "AT*READVER";
            string res = ExecCmd(atCmd, ref msg);
            // Valid only when "release_version:" comes first, "release_time:" follows it, and the
            // last OK comes after both. The condition timeIndex > verIndex also means the time
            // label was found.
            int okIndex = res.LastIndexOf("OK");
            int verIndex = res.IndexOf("release_version:");
            int timeIndex = res.IndexOf("release_time:");

            if (-1 != verIndex && okIndex > timeIndex && timeIndex > verIndex)
            {
                // 16 is the length of "release_version:". The version is read up to the first CR
                // LF or LF CR. If there is no line break it is empty, even though the method still
                // returns true.
                string allVerStr = res.Substring(verIndex + 16);
                if (allVerStr.Contains("\r\n"))
                {
                    cpVer = allVerStr.Substring(0, allVerStr.IndexOf("\r\n"));
                }
                else if (allVerStr.Contains("\n\r"))
                {
                    cpVer = allVerStr.Substring(0, allVerStr.IndexOf("\n\r"));
                }
                else
                {
                    cpVer = "";
                }

                // 13 is the length of "release_time:". Example:
                // "release_version:V1\r\nrelease_time:T1\r\nOK" gives cpVer "V1" and cpTime "T1".
                string allTimeStr = res.Substring(timeIndex + 13);
                if (allTimeStr.Contains("\r\n"))
                {
                    cpTime = allTimeStr.Substring(0, allTimeStr.IndexOf("\r\n"));
                }
                else if (allTimeStr.Contains("\n\r"))
                {
                    cpTime = allTimeStr.Substring(0, allTimeStr.IndexOf("\n\r"));
                }
                else
                {
                    cpTime = "";
                }
                msg = Global.language.msgLan.ReadCPVerSucc;
                return true;
            }
            else
            {
                cpVer = "";
                cpTime = "";
                msg = Global.language.msgLan.ReadCPVerFail + msg;
                return false;
            }
        }

        public virtual bool ReadAPVer(ref string apVer, ref string apVerYime, ref string apVerOwn, ref string apVerYimeOwn, ref string msg)
        {
            // With USBInsert set, the whole output of "cat /etc/mversion" becomes apVer unchanged.
            // The other three outputs are not touched.
            if (Global.USBInsert)
            {
                string CmdStr = "cat /etc/mversion";
                string response = "";
                bool isOk = SSHHelperEx.GetInstance().Connect().RunSSHCommand(CmdStr, ref response, ref msg);
                if (isOk)
                {
                    apVer = response;
                }
            }
            else
            {
                string CmdStr = "ubus call version get_version";
                string response = "";
                bool isOk = SSHHelperEx.GetInstance().Connect().RunSSHCommand(CmdStr, ref response, ref msg);
                if (isOk && !string.IsNullOrEmpty(response))
                {
                    // The ubus reply is JSON. Its "version_info" value is turned back into text
                    // and parsed again, because Json.NET's ToString on a nested object yields its
                    // JSON text.
                    var dic = JsonConvert.DeserializeObject<Dictionary<string, object>>(response);

                    if (dic.ContainsKey("version_info"))
                    {
                        dic = JsonConvert.DeserializeObject<Dictionary<string, object>>(dic["version_info"].ToString());

                        if (dic.ContainsKey("sw_version"))
                        {
                            // Each field is copied only when its key is present. Missing keys
                            // leave the caller's incoming values in place.
                            apVer = dic["sw_version"].ToString();
                        }

                        if (dic.ContainsKey("build_time"))
                        {
                            apVerYime = dic["build_time"].ToString();
                        }
                        if (dic.ContainsKey("internal_sw_version"))
                        {
                            apVerOwn = dic["internal_sw_version"].ToString();
                        }
                        if (dic.ContainsKey("internal_build_time"))
                        {
                            apVerYimeOwn = dic["internal_build_time"].ToString();
                        }
                    }
                }
            }
            // Only apVer is checked, and it must be at least 4 characters. It is judged as it
            // stands after the call, including any value the caller passed in. The build times and
            // the second version are not checked.
            if (string.IsNullOrEmpty(apVer) || apVer.Length < 4)
            {
                msg = Global.language.msgLan.ReadAPVerFail;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.ReadAPVerSucc;
                return true;
            }
        }


        public virtual bool CheckBPSupport(ref string msg)
        {
            // Success is the presence of OK only. The content of the answer is not read.
            string atCmd = "AT+FLASHBP?";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.CheckBPSupportFail + msg;
                return false;
            }
            msg = Global.language.msgLan.CheckBPSupportSucc;
            return true;
        }

        public virtual bool CheckTypeA(ref string msg)
        {
            return true;
        }

        public virtual bool CheckWIFICAL(ref string msg)
        {
            string atCmd = "AT*WIFICAL?";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                // Fixed message texts are used here, not the language table.
                msg = "命令执行失败";
                return false;
            }

            // Spaces are removed so that "+WIFI_CAL: 0" matches. Any reply with OK that lacks this
            // marker counts as calibrated.
            if (result.Replace(" ", "").Contains("+WIFI_CAL:0"))
            {
                msg = "WIFI未校准";
                return false;
            }

            msg = "WIFI已校准";
            return true;
        }

        public virtual bool FlashbpBeforeWrite(ref string msg)
        {
            // FlashbpBeforeWrite and FlashbpAfterWrite differ only in the argument, 0 here and 2
            // in the other, and in their messages. Both need only OK.
            string atCmd = "AT+FLASHBP=0";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.FlashbpBeforeWriteFail + msg;
                return false;
            }
            msg = Global.language.msgLan.FlashbpBeforeWriteSucc;
            return true;
        }

        public virtual bool FlashbpAfterWrite(ref string msg)
        {
            string atCmd = "AT+FLASHBP=2";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.FlashbpAfterWriteFail + msg;
                return false;
            }
            msg = Global.language.msgLan.FlashbpAfterWriteSucc;
            return true;
        }

        public virtual bool SwitchUserMode(ref string msg)
        {
            // Two steps in order: clear the USB mode with =D, then write mode 2. The write is
            // rejected if "+CME ERROR:" appears even when OK is present. ReadMifiUSBMode
            // recognises only modes 4 and 5.
            string atCmd = "AT+MIFIUSBMODE=D";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SwitchUserModeFail + msg;
                return false;
            }

            atCmd = "AT+MIFIUSBMODE=W,2";
            result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("+CME ERROR:"))
            {
                msg = Global.language.msgLan.SwitchUserModeFail + msg;
                return false;
            }
            msg = Global.language.msgLan.SwitchUserModeSucc;
            return true;
        }

        public virtual bool Reset(ref string msg)
        {
            string atCmd = "AT+RSTSET";

            // When PowerBank is exactly "YES", the device is powered off instead of reset.
            if ("YES".Equals(Global.appConfig.PowerBank))
            {
                atCmd = "AT+POWEROFF";
            }

            string result = ExecCmd(atCmd, ref msg);
            // Both paths return true, and only msg differs. A caller that needs the outcome has to
            // compare msg with ResetFail.
            if (-1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ResetFail;
                return true;
            }

            msg = Global.language.msgLan.ResetSucc;
            return true;
        }

		public virtual bool Restart(ref string msg)
        {
            string atCmd = "AT+RESET";

            // Same shape as Reset but sends AT+RESET. Again, only msg tells RestartFail and
            // RestartSucc apart.
            string result = ExecCmd(atCmd, ref msg);
            if (-1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.RestartFail;
                return true;
            }

            msg = Global.language.msgLan.RestartSucc;
            return true;
        }

        public virtual bool SwitchBank2OSDMode(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool ReadBANKS(ref string banks, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }
		
		
        public virtual bool ReadICCID(ref string iccid, ref string msg)
        {
            string atCmd = "AT*ICCID?";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ReadICCIDFail;
                return false;
            }

            string cmdIndex = HandleCmd(atCmd);
            // The value must parse and be non-empty. It is also rejected if it contains a run of
            // eighteen zeros.
            if (GetReadValue(result, cmdIndex, ref iccid) && !string.IsNullOrEmpty(iccid))
            {
                if (-1 == iccid.IndexOf("000000000000000000"))
                {
                    msg = Global.language.msgLan.ReadICCIDSucc;
                    return true;
                }
            }
            msg = Global.language.msgLan.ReadICCIDFail + msg;
            return false;
        }

        public virtual bool ReadMSISDN(ref string msisdn, ref string msg)
        {
            // Base version clears both outputs and returns true without contacting the device.
            msisdn = "";
            msg = "";
            return true;
        }

        public virtual bool IMSIUnLock(ref string msg)
        {
            // Clears the stored IMSI with =D, then queries with =Q.
            string atCmd = "AT*MRD_IMSI=D";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.IMSIUnLockFail;
                return false;
            }

            atCmd = "AT*MRD_IMSI=Q";
            result = ExecCmd(atCmd, ref msg);
            // Success is any "0" character anywhere in the query reply, including inside the echo
            // or other fields.
            if (-1 != result.IndexOf("0"))
            {
                msg = Global.language.msgLan.IMSIUnLockSucc;
                return true;
            }
            msg = Global.language.msgLan.IMSIUnLockFail;
            return false;
        }

        public virtual bool OpenWIFICAL(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[OpenWIFICAL]";
            return false;
        }

        public virtual bool CheckBatteryPower(ref string strbatteryresult, ref string msg)
        {
            // Starts at "0", which is the value returned when OK is present but the "+GETBATVOL:"
            // header is not.
            strbatteryresult = "0";
            string atCmd = "AT+GETBATVOL?";
            string result = ExecCmd(atCmd, ref msg);
            // All whitespace and line breaks are removed before parsing, so the value runs right
            // up to OK.
            result = result.Replace(" ", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim();
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.CheckBatteryFail;
                return false;
            }

            result = result.Replace("OK", "");
            int FunctionIndex = result.IndexOf("+GETBATVOL:");
            if (-1 != FunctionIndex)
            {
                // 11 is the length of "+GETBATVOL:". Example: "+GETBATVOL: 3987\r\nOK" becomes
                // "+GETBATVOL:3987OK", then "+GETBATVOL:3987" after OK is removed, and finally
                // "3987".
                strbatteryresult = result.Substring(FunctionIndex + 11);
            }
            msg = Global.language.msgLan.CheckBatterySucc;
            return true;


        }

        public virtual bool OpenATE(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[OpenATE]";
            return false;
        }

        public virtual bool CloseATE(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CloseATE]";
            return false;
        }

        public virtual bool CheckATE(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CheckATE]";
            return false;
        }

        public virtual bool LockPn(string password, ref string msg)
        {
            // Mode 1 with the password appended as it is. Success needs OK and no "CME ERROR".
            // UnLockPn is identical except for mode 0.
            string atCmd = "AT+clck=PN,1," + password;
            string result = ExecCmd(atCmd, ref msg);
            int index = result.IndexOf("OK");
            if (-1 != index && -1 == result.IndexOf("CME ERROR"))
            {
                msg = Global.language.msgLan.LockPnSucc;
                return true;
            }
            msg = Global.language.msgLan.LockPnFail;
            return false;

        }

        public virtual bool UnLockPn(string password, ref string msg)
        {
            string atCmd = "AT+clck=PN,0," + password;
            string result = ExecCmd(atCmd, ref msg);
            int index = result.IndexOf("OK");
            if (-1 != index && -1 == result.IndexOf("CME ERROR"))
            {
                msg = Global.language.msgLan.UnLockPnSucc;
                return true;
            }

            msg = Global.language.msgLan.UnLockPnFail;
            return false;
        }

        public virtual bool ReadLockPn(ref AllEnum.LockPnState status, ref string msg)
        {
            string atCmd = "AT+clck=PN,2";
            string result = ExecCmd(atCmd, ref msg);
            // CR, LF and spaces are removed, so "+CLCK: 0\r\n\r\nOK" becomes "+CLCK:0OK". The
            // digit must be directly followed by OK. Any other reply leaves status unchanged.
            result = result.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            if (-1 != result.IndexOf("CLCK:0OK"))
            {
                status = AllEnum.LockPnState.UnLOCK;
            }
            else if (-1 != result.IndexOf("CLCK:1OK"))
            {
                status = AllEnum.LockPnState.LOCKED;
            }
            else
            {
                msg = Global.language.msgLan.ReadLockPnFail;
                return false;
            }

            msg = Global.language.msgLan.ReadLockPnSucc;
            return true;
        }

        public virtual bool ReadMAC(ref string mac, ref string msg)
        {
            string atCmd = "AT+MIFIMAC?";
            // Goes through ExecuteATCmd, which uses the serial port directly and skips the OpenWrt
            // SSH routing.
            bool result = ExecuteATCmd(ref mac, atCmd, ref msg);
            // Upper-cases and trims whatever is in mac. If parsing failed, that is the cleaned
            // reply; if the port check failed, it is the caller's value.
            mac = mac.Trim().ToUpper();
            if (result && !string.IsNullOrEmpty(mac))
            {
                msg = Global.language.msgLan.ReadMACSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.ReadMACFail + msg;
                return false;
            }
        }
		
		public virtual bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            // Sends the same command as ReadMAC, so both report the same address.
            string atCmd = "AT+MIFIMAC?";
            bool result = ExecuteATCmd(ref wifimac, atCmd, ref msg);
            wifimac = wifimac.Trim().ToUpper();
            if (result && !string.IsNullOrEmpty(wifimac))
            {
                msg = Global.language.msgLan.ReadMACSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.ReadMACFail + msg;
                return false;
            }
        }
		
		public virtual bool Read5GWIFIMAC(ref string G5wifiMac, ref string msg)
        {
			// Base version has no 5G WiFi MAC support.
			msg = Global.language.msgLan.NOFunction + "[5GWIFIMAC]";
			return false;
        }
		

        public virtual bool WritePCBASN(string pcbasn, ref string msg)
        {
            string atCmd = "AT*MRD_SECOND_SN=D";
            // Deletes the stored value first. The reply to the delete is discarded.
            string result = ExecCmd(atCmd, ref msg);
            atCmd = "AT*MRD_SECOND_SN=W,,," + pcbasn;
            result = ExecCmd(atCmd, ref msg);
            // Only ERROR or "timeout" in the write reply fails. A reply with neither counts as
            // success even without OK. The value goes in the fourth field after "W,,,".
            if (-1 != result.IndexOf("ERROR") || -1 != result.IndexOf("timeout"))
            {
                msg = Global.language.msgLan.WritePCBASNFail;
                return false;
            }

            msg = Global.language.msgLan.WritePCBASNSucc;
            return true;
        }

        public virtual bool WriteSN(string sn, ref string msg)
        {
            // Same delete-then-write sequence as WritePCBASN. On failure the reply is appended to
            // the message.
            string atCmd = "AT*MRD_SN=D";
            string result = ExecCmd(atCmd, ref msg);
            atCmd = "AT*MRD_SN=W,,," + sn;
            result = ExecCmd(atCmd, ref msg);
            if (-1 != result.IndexOf("ERROR") || -1 != result.IndexOf("timeout"))
            {
                msg = Global.language.msgLan.WriteSNFail + msg;
                return false;
            }
            msg = Global.language.msgLan.WriteSNSucc;
            return true;
        }

        public virtual bool WriteIMEI(string imei, ref string msg)
        {
            // Same delete-then-write sequence. The IMEI is passed as the fourth field.
            string atCmd = "AT*MRD_IMEI=D";
            string result = ExecCmd(atCmd, ref msg);
            atCmd = "AT*MRD_IMEI=W,,," + imei;
            result = ExecCmd(atCmd, ref msg);
            if (-1 != result.IndexOf("ERROR") || -1 != result.IndexOf("timeout"))
            {
                msg = Global.language.msgLan.WriteIMEIFail + msg;
                return false;
            }

            msg = Global.language.msgLan.WriteIMEISucc;
            return true;
        }

        public virtual bool WriteMAC(string mac, ref string msg)
        {
            // Same delete-then-write pattern, except that the address is the second field after
            // "W,".
            string atCmd = "AT+MIFIMAC=D";
            string result = ExecCmd(atCmd, ref msg);

            atCmd = "AT+MIFIMAC=W," + mac;
            result = ExecCmd(atCmd, ref msg);
            if (-1 != result.IndexOf("ERROR") || -1 != result.IndexOf("timeout"))
            {
                msg = Global.language.msgLan.WriteMACFail + msg;
                return false;
            }

            msg = Global.language.msgLan.WriteMACSucc;
            return true;
        }
        
        
        public virtual bool WriteWIFIMAC(string wifimac, ref string msg)
        {
            // Same commands as WriteMAC, so the two write the same stored address.
            string atCmd = "AT+MIFIMAC=D";
            string result = ExecCmd(atCmd, ref msg);

            atCmd = "AT+MIFIMAC=W," + wifimac;
            result = ExecCmd(atCmd, ref msg);
            if (-1 != result.IndexOf("ERROR") || -1 != result.IndexOf("timeout"))
            {
                msg = Global.language.msgLan.WriteMACFail + msg;
                return false;
            }

            msg = Global.language.msgLan.WriteMACSucc;
            return true;
        }

        public virtual bool Write5GWIFIMAC(string g5wifimac, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[Write5GWIFIMAC]";
            return false;
        }


        public virtual bool CalibrationVoltage(ref string msg)
        {
            bool pp2Flag = false;

            string atCmd = "AT+GETVOLCALCFG?";
            string result = ExecCmd(atCmd, ref msg);
            // A reply without OK returns true with CalibrationNoNeed, so calibration is treated as
            // not applicable rather than failed.
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.CalibrationNoNeed;
                return true;
            }
            string pp4 = "";
            string pp2D8 = "";
            string pp2 = "";
            string buf = "";
            int FunctionIndex = result.IndexOf("+GETVOLCALCFG:");

            // 14 is the length of "+GETVOLCALCFG:". The text after it holds three values: two
            // separated by commas and the last ended by CR LF.
            buf = result.Substring(FunctionIndex + 14);

            //存储品4.2V
            int commaIndex = buf.IndexOf(",");
            // Example: "+GETVOLCALCFG:100,120,255\r\nOK" gives pp4 "100", pp2D8 "120" and pp2
            // "255".
            pp4 = buf.Substring(0, commaIndex);
            //剩余部分
            buf = buf.Substring(commaIndex + 1);

            //存储项2d8
            commaIndex = buf.IndexOf(",");
            pp2D8 = buf.Substring(0, commaIndex);
            //剩余部分
            buf = buf.Substring(commaIndex + 1);
            //存储品2V
            commaIndex = buf.IndexOf("\r\n");
            pp2 = buf.Substring(0, commaIndex);

            // "255" is matched as a substring, so "1255" also matches. In the example, pp2 "255"
            // triggers this branch: CFUN 0 first, then volcal with 4.
            int index = pp2.IndexOf("255");
            if (-1 != index)
            {
                //下电
                atCmd = "AT+cfun=0";
                // Each calibration branch turns the radio off with AT+cfun=0 before it runs. If
                // that step gets no OK, the method stops with false.
                result = ExecCmd(atCmd, ref msg);

                int okIndex = result.IndexOf("OK");
                if (-1 == okIndex)
                {
                    msg = Global.language.msgLan.pp4CalibrationFail + msg;
                    return false;
                }

                //校准
                atCmd = "AT+volcal=4";
                result = ExecCmd(atCmd, ref msg);
                okIndex = result.IndexOf("OK");
                if (-1 == okIndex)
                {
                    msg = Global.language.msgLan.pp4CalibrationFail + msg;
                    return false;
                }

                pp2Flag = true;
            }

            // The second field triggers a separate CFUN 0 followed by volcal with 2. Both branches
            // can run in one call.
            index = pp2D8.IndexOf("255");
            if (-1 != index)
            {
                //下电
                atCmd = "AT+cfun=0";
                result = ExecCmd(atCmd, ref msg);

                int okIndex = result.IndexOf("OK");
                if (-1 == okIndex)
                {
                    msg = Global.language.msgLan.pp2CalibrationFail + msg;
                    return false;
                }

                //校准
                atCmd = "AT+volcal=2";
                result = ExecCmd(atCmd, ref msg);
                okIndex = result.IndexOf("OK");
                if (-1 == okIndex)
                {
                    msg = Global.language.msgLan.pp4CalibrationFail + msg;
                    return false;
                }
                pp2Flag = true;
            }

            // When neither branch ran, msg reports that calibration has already happened. When one
            // did run, msg keeps the text of the last reply.
            if (!pp2Flag)
            {
                msg = Global.language.msgLan.CalibrationHasOccured;
            }

            return true;
        }

        public virtual bool ReadSSID(ref string ssid, ref string msg)
        {
            string atCmd = "AT+MIFISSID?";
            // Uses the SSID variant, which keeps spaces and quotes so that an SSID containing them
            // comes back intact.
            bool result = ExecuteATCmdSSID(ref ssid, atCmd, ref msg);
            if (result && !string.IsNullOrEmpty(ssid))
            {
                msg = Global.language.msgLan.ReadSSIDSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.ReadSSIDFail + msg;
                return result;
            }
        }

        /// <summary>
        /// 执行Linux下的at指令  并等待 OK
        /// </summary>
        /// <param name="readValue"></param>
        /// <param name="atCmd"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        protected bool ExecuteATCmdSSID(ref string readValue, string atCmd, ref string msg)
        {
            // Same as ExecuteATCmd except for the parser, which is GetReadValueSSID.
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }
            SerialTool serialTool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);

            bool result = serialTool.SyncSendData(atCmd, ref msg, "OK", "\r\n");
            serialTool.Close();
            if (!result)
            {
                return false;
            }

            //去除 at* at; 只保留 AP命令字
            string cmdIndex = HandleCmd(atCmd);
            return GetReadValueSSID(msg, cmdIndex, ref readValue);
        }

        protected bool GetReadValueSSID(string res, string cmdIndex, ref string returnValue)
        {
            bool result = false;

            // Same position rules as GetReadValue, applied to the raw reply. A space after the
            // colon or surrounding quotes stay in the value. Example: "+MIFISSID: My Net\r\nOK"
            // yields " My Net".
            int cmdIndexPos = res.IndexOf(cmdIndex);
            int okIndex = res.LastIndexOf("OK");
            int errIndex = res.LastIndexOf("ERROR");
            string allStr = "";

            if (-1 != okIndex && -1 != cmdIndexPos && okIndex > cmdIndexPos && -1 == errIndex)
            {
                int startIndex = cmdIndexPos + cmdIndex.Length;
                allStr = res.Substring(startIndex, okIndex - startIndex);
                if (-1 != allStr.IndexOf("\r\n"))
                {
                    returnValue = allStr.Substring(0, allStr.IndexOf("\r\n"));
                }
                else if (-1 != allStr.IndexOf("\n\r"))
                {
                    returnValue = allStr.Substring(0, allStr.IndexOf("\n\r"));
                }
                else
                {
                    returnValue = allStr;
                }
                result = true;
            }
            else
            {
                result = false;
                returnValue = res;
            }
            return result;
        }

        /// <summary>
        /// 写入数采标志位
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool Sendflashflag(ref string msg)
        {
            // Writes the flag. msg is then replaced by the raw reply.
            string atCmd = "AT*PROD_DONE=W";
            string result = ExecCmd(atCmd, ref msg);
            msg = result;

            // Upper-cases the reply first, so a lowercase "ok" also counts.
            int okIndex = result.ToUpper().IndexOf("OK");
            if (okIndex < 0)
                return false;
           
            return true;
        }
        /// <summary>
        /// 清楚数采标志位
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool Clearflashflag(ref string msg)
        {
            bool result = false;
            // Sends the command without =W. Unlike Sendflashflag, the OK check here is
            // case-sensitive.
            string atCmd = "AT*PROD_DONE";
            string res = ExecCmd(atCmd, ref msg);
            msg = res;
            // msg receives the raw reply.
            result = -1 != res.IndexOf("OK");
            return result;
        }

        public virtual bool Read5GSSID(ref string wifikey, ref string G5ssid, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }
        
        public virtual bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {
            // The key is the text between "get mixed key" and the following "success" marker.
            string waitRes = "success";
            string atCmd = "AT+WIFIMIXEDKEY=R";
            string result = ExecCmd(atCmd, ref msg);
            string remain = "get mixed key";
            int wifikeyIndex = result.IndexOf(remain);
            if (-1 == result.IndexOf("OK") || -1 == wifikeyIndex)
            {
                msg = Global.language.msgLan.ReadWIFIKEYFail + msg;
                return false;
            }
            if (-1 != wifikeyIndex)
            {
                // Example: "...get mixed key 12345678\r\nsuccess\r\nOK" gives " 12345678\r\n" up
                // to "success", and Trim reduces that to "12345678".
                wifikey = result.Substring(wifikeyIndex + remain.Length);
            }
            wifikeyIndex = wifikey.IndexOf(waitRes);
            wifikey = wifikey.Substring(0, wifikeyIndex);
            wifikey = wifikey.Trim();
            msg = Global.language.msgLan.ReadWIFIKEYSucc;
            return true;
        }

        public virtual bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool ReadBAND(ref string band, ref string msg)
        {
            string atCmd = "AT*BAND?";
            // Reads over the direct serial path. msg becomes the success text, or the failure text
            // followed by the reply.
            bool result = ExecuteATCmd(ref band, atCmd, ref msg);

            msg = result ? Global.language.msgLan.ReadBANDSucc : Global.language.msgLan.ReadBANDFail+msg;
            return result;
        }

        public virtual bool ReadSIM(ref string sim, ref string msg)
        {
            // Up to three attempts. A SIM-present answer ends the loop with true, and a "NOS"
            // answer ends it early with false.
            bool result = false;
            int i = 0;

            // 增加重试功能
            for (; (false == result && i < 3); i++)
            {
                string atCmd = "AT*SIMDETEC=1";
                string res = ExecCmd(atCmd, ref msg);
                // Spaces are removed, so "*SIMDETEC: 1,SIM" matches the "*SIMDETEC:1,SIM" pattern.
                res = res.Replace(" ", "");
                int okIndex = res.IndexOf("OK");
                if (-1 != okIndex)
                {
                    int index = res.IndexOf("*SIMDETEC:SIM");
                    int index0 = res.IndexOf("*SIMDETEC:1,SIM");
                    if (-1 != index || -1 != index0)
                    {
                        result = true;
                        break;
                    }
                }
                // The NOS check runs even when OK is missing. A reply that matches neither pattern
                // simply triggers another attempt.
                int nIndex = res.IndexOf("*SIMDETEC:NOS");
                int nIndex0 = res.IndexOf("*SIMDETEC:1,NOS");
                if (-1 != nIndex || -1 != nIndex0)
                {
                    result = false;
                    break;
                }
            }

            if (result)
            {
                sim = "SIM inserted";
                msg = Global.language.msgLan.ReadSIMSucc;
                return true;
            }

            // break skips the i++, so i stays below 3 only when a NOS answer stopped the loop.
            // Example: NOS on the third try leaves i at 2, giving "not inserted". Three unreadable
            // replies leave i at 3, giving "cannot read status".
            if (3 > i)
            {
                sim = "SIM not inserted";
            }
            else
            {
                sim = "SIM cannot read status";
            }
            msg = Global.language.msgLan.ReadSIMFail + msg;
            return false;
        }

        public virtual bool ReadSD(ref string sd, ref string msg)
        {
            string atCmd = "AT+SDCARD?";
            string res = ExecCmd(atCmd, ref msg);
            int okIndex = res.IndexOf("OK");
            if (-1 != okIndex)
            {
                // Only code 0 succeeds. Codes 1 to 3 and unknown codes set sd but fall through to
                // failure. A reply without OK leaves sd unchanged. Spaces are not stripped, so the
                // reply must have no space after the colon.
                if (-1 != res.IndexOf("+SDCARD:0"))
                {
                    sd = "SD inserted";
                    msg = Global.language.msgLan.ReadSDSucc;
                    return true;
                }
                else if (-1 != res.IndexOf("+SDCARD:1"))
                {
                    sd = "SD Filesys is not FAT32";
                }
                else if (-1 != res.IndexOf("+SDCARD:2"))
                {
                    sd = "SD cannot read";
                }
                else if (-1 != res.IndexOf("+SDCARD:3"))
                {
                    sd = "SD not inserted";
                }
                else
                {
                    sd = "UnKnown Error";
                }
            }
            msg = Global.language.msgLan.ReadSDFail + msg;
            return false;
        }

        public virtual bool ReadWIFI(ref string wifi, ref string msg)
        {
            wifi = "";
            string atCmd = "AT+WIFIFUN?";
            string res = ExecCmd(atCmd, ref msg);
            // Only state 1 succeeds. States 2 and 0 are recorded in wifi but return false. Any
            // other reply leaves wifi as the empty string set above.
            if (-1 != res.IndexOf("OK") && -1 != res.IndexOf("+WIFIFUN:1"))
            {
                wifi = "1";
                msg = Global.language.msgLan.ReadWIFISucc;
                return true;
            }
            else if (-1 != res.IndexOf("OK") && -1 != res.IndexOf("+WIFIFUN:2"))
            {
                wifi = "2";
            }
            else if (-1 != res.IndexOf("OK") && -1 != res.IndexOf("+WIFIFUN:0"))
            {
                wifi = "0";
            }
            msg = Global.language.msgLan.ReadWIFIFail + msg;
            return false;
        }

        public virtual bool Read5GWIFI(ref string wifi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WIFI5G]";
            return false;
        }

        public virtual bool ReadCHARGER(ref string charger, ref string msg)
        {
            string atCmd = "AT+func=14,2";
            string res = ExecCmd(atCmd, ref msg);
            int okIndex = res.IndexOf("OK");
            if (-1 != okIndex)
            {
                // Either charging phrase passes. The second phrase also contains the first, so the
                // first test already covers it.
                int index2 = res.IndexOf("+FUNC CHG:Charging");
                int index3 = res.IndexOf("+FUNC CHG:USB Charging...");
                if (-1 != index2 || -1 != index3)
                {
                    charger = "PASS";
                    msg = Global.language.msgLan.ReadCHARGERSucc;
                    return true;
                }

                // The removed-charger reply and any other reply with OK both fail with a text
                // result. A reply without OK leaves charger unchanged.
                index2 = res.IndexOf("+FUNC CHG:Charger removed");
                if (-1 != index2)
                {
                    charger = "Charger removed";
                }
                else
                {
                    charger = "FAIL";
                }
            }
            msg = Global.language.msgLan.ReadCHARGERFail + msg;
            return false;
        }

        public virtual bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {
            // A band that is disabled in rfCheckConfig counts as passed and its output parameter
            // is left unchanged. Only enabled bands are queried.
            bool gsmresult = true;
            bool tdresult = true;
            bool lteresult = true;
            bool wcdmaresult = true;
            bool nrresult = true;
            msg = "";
            //GSM
            if (Global.rfCheckConfig.Gsm)
            {
                gsmresult = false;
                gsm = "FAIL";
                string atCmd = "AT*MRD_CDF=q,GsmCalData.nvm";
                string res = ExecCmd(atCmd, ref msg);
                res = res.Replace("\r", "").Replace("\n", "");
                int okIndex = res.IndexOf("OK");
                if (-1 != okIndex)
                {
                    // The reply must echo the command and then give 1 and OK. With CR and LF
                    // removed, this reads "...GsmCalData.nvm1OK". Example:
                    // "AT*MRD_CDF=q,GsmCalData.nvm\r\n1\r\nOK" passes.
                    int index = res.IndexOf("AT*MRD_CDF=q,GsmCalData.nvm1OK");
                    if (-1 != index)
                    {
                        gsm = "PASS";
                        gsmresult = true;
                    }
                }
                if (false == gsmresult)
                {
                    // On failure the band's failure text is put in front of msg. The TD, LTE and
                    // WCDMA checks below do the same.
                    msg = Global.language.msgLan.GsmCheckFail + msg;
                }
            }
            //td
            if (Global.rfCheckConfig.Td)
            {
                tdresult = false;
                td = "FAIL";
                string atCmd = "AT*MRD_CDF=q,TdCalData.nvm";
                string res = ExecCmd(atCmd, ref msg);
                res = res.Replace("\r", "").Replace("\n", "");
                int okIndex = res.IndexOf("OK");
                if (-1 != okIndex)
                {
                    // The TD check queries its own file, with the same echo-then-1-OK rule.
                    int index = res.IndexOf("AT*MRD_CDF=q,TdCalData.nvm1OK");
                    if (-1 != index)
                    {
                        td = "PASS";
                        tdresult = true;
                    }
                }
                if (false == tdresult)
                {
                    msg = Global.language.msgLan.TdCheckFail + msg;
                }
            }
            //LTE
            if (Global.rfCheckConfig.Lte)
            {
                lteresult = false;
                lte = "FAIL";
                string atCmd = "AT*MRD_CDF=q,LteCalData.nvm";
                string res = ExecCmd(atCmd, ref msg);
                res = res.Replace("\r", "").Replace("\n", "");
                int okIndex = res.IndexOf("OK");
                if (-1 != okIndex)
                {
                    // The LTE check queries its own file, with the same echo-then-1-OK rule.
                    int index = res.IndexOf("AT*MRD_CDF=q,LteCalData.nvm1OK");
                    if (-1 != index)
                    {
                        lte = "PASS";
                        lteresult = true;
                    }
                }
                if (false == lteresult)
                {
                    msg = Global.language.msgLan.LteCheckFail + msg;
                }
            }
            //WCDMA
            if (Global.rfCheckConfig.Wcdma)
            {
                wcdma = "FAIL";
                wcdmaresult = false;

                string atCmd = "AT*MRD_CDF=q,aplp_rf_analysis.nvm";
                string res = ExecCmd(atCmd, ref msg);
                res = res.Replace("\r", "").Replace("\n", "");
                int okIndex = res.IndexOf("OK");
                if (-1 != okIndex)
                {
                    // WCDMA needs two files. The calibration file is queried only after the
                    // analysis file passes, and wcdma is set to PASS only when both pass.
                    int index = res.IndexOf("AT*MRD_CDF=q,aplp_rf_analysis.nvm1OK");
                    if (-1 != index)
                    {
                        wcdmaresult = true;
                    }
                }
                if (true == wcdmaresult)
                {
                    atCmd = "AT*MRD_CDF=q,aplp_rf_calibration.nvm";
                    res = ExecCmd(atCmd, ref msg);
                    res = res.Replace("\r", "").Replace("\n", "");
                    okIndex = res.IndexOf("OK");
                    if (-1 != okIndex)
                    {
                        int index = res.IndexOf("AT*MRD_CDF=q,aplp_rf_calibration.nvm1OK");
                        if (-1 != index)
                        {
                            wcdma = "PASS";
                        }
                        else
                        {
                            wcdmaresult = false;
                        }
                    }
                }
                if (false == wcdmaresult)
                {
                    msg = Global.language.msgLan.WcdmaCheckFail + msg;
                }
            }
            //NR
            if (Global.rfCheckConfig.NR)
            {
                nr = "FAIL";
                nrresult = false;
                string atCmd = "AT*CALINFO=R,NRCal";
                string res = ExecCmd(atCmd, ref msg);

                res = res.Replace("\r", "").Replace("\n", "");
                // NR passes on any "PASS" text in the reply. OK is not required, and a failure
                // adds no text of its own to msg.
                int okIndex = res.IndexOf("PASS");
                if (-1 != okIndex)
                {
                    nrresult = true;
                    nr = "PASS";
                }
            }
            // The overall result is true only if every enabled band passed. On failure, msg is the
            // RF failure text followed by the accumulated text.
            if (true == gsmresult && true == tdresult && true == lteresult && true == wcdmaresult && true == nrresult)
            {
                msg = Global.language.msgLan.RFCheckSucc;
                return true;
            }
            msg = Global.language.msgLan.RFCheckFail + msg;
            return false;
        }

        public virtual bool OledOn(ref string oledOn, ref string msg)
        {
            string atCmd = "AT+FUNC=23,1";
            string res = ExecCmd(atCmd, ref msg);
            int okIndex = res.IndexOf("OK");
            // Needs OK plus the exact light-up phrase, with a single space after the colon.
            if (-1 != okIndex && -1 != res.IndexOf("+FUNC LCD:Light up LCD"))
            {
                msg = Global.language.msgLan.OledOnSucc;


                return true;
            }
            msg = Global.language.msgLan.OledOnFail + msg;
            return false;
        }

        public virtual bool OledOff(ref string oledOff, ref string msg)
        {
            string atCmd = "AT+FUNC=23,0";
            string res = ExecCmd(atCmd, ref msg);
            int okIndex = res.IndexOf("OK");
            // Accepts either the light-down phrase or the resume phrase.
            if (-1 != okIndex && (-1 != res.IndexOf("+FUNC LCD:Light down LCD")||-1 != res.IndexOf("+FUNC LCD:Resume LCD")))
            {
                msg = Global.language.msgLan.OledOffSucc;
                return true;
            }
            msg = Global.language.msgLan.OledOffFail + msg;
            return false;
        }

        public virtual bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            string atCmd = "AT+FUNC=11,1";
            string res = ExecCmd(atCmd, ref msg);
            int okIndex = res.IndexOf("OK");
            // Needs OK and the exact "ALL LED ON" phrase. The ledOn and contents parameters are
            // not read.
            if (-1 != okIndex && -1 != res.IndexOf("+FUNC:ALL LED ON"))
            {
                msg = Global.language.msgLan.LedOnSucc;
                return true;
            }
            msg = Global.language.msgLan.LedOnFail + msg;
            return false;
        }

        public virtual bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {
            string atCmd = "AT+FUNC=11,0";
            string res = ExecCmd(atCmd, ref msg);
            int okIndex = res.IndexOf("OK");
            // Needs OK and the exact "ALL LED OFF" phrase.
            if (-1 != okIndex && -1 != res.IndexOf("+FUNC:ALL LED OFF"))
            {
                msg = Global.language.msgLan.LedOffSucc;
                return true;
            }
            msg = Global.language.msgLan.LedOffFail + msg;
            return false;
        }
        public virtual bool WriteBand(string bandW, ref string msg)
        {
            string atCmd = "AT*BAND=" + bandW;

            // Opens the port directly, bypassing ExecCmd, and judges only by OK in the reply left
            // in msg.
            SerialTool serialTool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);

            bool result = serialTool.SyncSendData(atCmd, ref msg, "OK", "\r\n");
            serialTool.Close();
            if (-1 == msg.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }
            msg = Global.language.msgLan.WriteBANDSucc;
            return true;
        }

        public virtual bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            string atCmd = "AT+CESQ";
            string res = ExecCmd(atCmd, ref msg);
            res = res.Replace("\r", "").Replace("\n", "");
            if (-1 != res.IndexOf("OK"))
            {
                // 6 is the length of "+CESQ:". The fields up to OK are split on commas, and the
                // values are taken from positions 0, 2 and 5.
                res = res.Substring(res.IndexOf("+CESQ:") + 6);
                res = res.Substring(0, res.IndexOf("OK"));
                string[] tmpStr = res.Split(',');
                rssi2g = tmpStr[0];
                rssi3g = tmpStr[2];
                rssi4g = tmpStr[5];
                // A sixth field of 255 is turned into an empty string.
                rssi4g = ("255".Equals(rssi4g.Trim())) ? "" : rssi4g;

                //新增格式转换 强制转字符串
                if (!string.IsNullOrEmpty(rssi4g) && !"0".Equals(rssi4g))
                {
                    // Any other non-zero value has 141 subtracted. Example: "+CESQ:
                    // 99,99,255,255,20,50\r\nOK" gives rssi2g " 99" with its leading space, rssi3g
                    // "255", and rssi4g "50", which becomes -91.
                    rssi4g = (Convert.ToInt32(rssi4g)-141).ToString();
                }
                msg = Global.language.msgLan.RFRSSICheckSucc;
                return true;
            }
            msg = Global.language.msgLan.RFRSSICheckFail;
            return false;
        }

        public virtual bool KeyTest(ref string haskey, ref string msg)
        {
            string atCmd = "AT+FUNC=2,1";

            string res = ExecCmd(atCmd, ref msg);
            int okIndex = res.IndexOf("OK");
            // Success means the device is now waiting for a key press. msg is left as the reply,
            // because no success text is set.
            if (-1 != okIndex && -1 != res.IndexOf("+FUNC KEY:Waiting For Press"))
            {
                return true;
            }
            msg = Global.language.msgLan.KeyTestFail + msg;
            return false;
        }

        public virtual bool ReadKeyTest(string hasKey, ref string mifikey, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadKeyTest]";
            return false;
        }

        public virtual bool ReadLanMAC(ref string lanMAC, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadLanMAC]";
            return false;
        }

        public virtual bool WriteLanMAC(string lanMAC, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WriteLanMAC]";
            return false;
        }

        public virtual bool LinuxMifiUSBMode(ref string msg)
        {
            // Two steps: clear with =D, then write mode 4. If the write fails, the message carries
            // the "[Linux]" tag but not the reply.
            string atCmd = "AT+MIFIUSBMODE=D";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + msg;
                return false;
            }

            atCmd = "AT+MIFIUSBMODE=W,4";
            result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + "[Linux]";
                return false;
            }

            msg = Global.language.msgLan.WriteMifiUSBModeSucc + "[Linux]";
            return true;
        }

        public virtual bool WindowsMifiUSBMode(ref string msg)
        {
            // Same as the Linux variant, but writes mode 5 with the "[Windows]" tag.
            string atCmd = "AT+MIFIUSBMODE=D";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + msg;
                return false;
            }

            atCmd = "AT+MIFIUSBMODE=W,5";
            result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + "[Windows]";
                return false;
            }

            msg = Global.language.msgLan.WriteMifiUSBModeSucc + "[Windows]";
            return true;
        }

        public virtual bool ReadMifiUSBMode(ref string usbMode, ref string msg)
        {
            string atCmd = "AT+MIFIUSBMODE=R";
            string result = ExecCmd(atCmd, ref msg);
            // Line breaks are removed, so the mode digit must be directly followed by OK. Only 4
            // and 5 are recognised.
            result = result.Replace("\r", "").Replace("\n", "");
            if (-1 != result.IndexOf("+MIFIUSBMODE:4OK"))
            {
                usbMode = "Linux mode";
            }
            else if (-1 != result.IndexOf("+MIFIUSBMODE:5OK"))
            {
                usbMode = "Windows mode";
            }
            else
            {
                msg = Global.language.msgLan.ReadMifiUSBModeFail + msg;
                return false;
            }

            msg = Global.language.msgLan.ReadMifiUSBModeSucc;
            return true;
        }

        public virtual bool AddUser(string user, string password, ref string msg)
        {
            // Base version returns true without contacting the device. DelUser behaves the same
            // way.
            return true;
        }

        public virtual bool DelUser(string user, ref string msg)
        {
            return true;
        }

        public virtual bool ExistKeyTest(ref string msg)
        {
            string atCmd = "AT+FUNC=2,0";

            string res = ExecCmd(atCmd, ref msg);
            int okIndex = res.IndexOf("OK");
            // Success requires the exact "+FUNC KEY:1" answer together with OK.
            if (-1 != okIndex && -1 != res.IndexOf("+FUNC KEY:1"))
            {
                msg = Global.language.msgLan.ExistKeyTestSucc;
                return true;
            }
            msg = Global.language.msgLan.ExistKeyTestFail + msg;
            return false;
        }

        public virtual bool DeleteIMSIInfo(ref string msg)
        {
            string response = "";
            string CmdStr = "ubus call version del_imsi_info";
            // Runs through SSHHelperEx, the same helper ReadAPVer uses, rather than through
            // ExecCmd.
            bool isOk = SSHHelperEx.GetInstance().Connect().RunSSHCommand(CmdStr, ref response, ref msg);
            response = response.Replace("\r", "").Replace("\n", "");
            // Success is the presence of the exact JSON text "setting_response": " with that
            // spacing, once line breaks are removed. Fixed English messages are used here.
            int index = response.IndexOf("\"setting_response\": \"");
            if (-1 != index)
            {
                msg = "Delete IMSI Info Successful!";
                return true;
            }

            msg = "Delete IMSI Info Failed!";
            return false;
        }

        public virtual bool SetSSH(SSHStatus status, ref string msg)
        {
            return false;
        }
        public virtual bool CheckSSH(ref SSHStatus status, ref string msg)
        {
            // Base version reports an unknown status and returns false.
            status = SSHStatus.UnKnown;
            return false;
        }

        public virtual bool CloseAPPOWERIND(ref string msg)
        {
            try
            {
                string atCmd = "AT*APPOWERIND=0";
                // Uses AsyncSerialPort built from the whole serial configuration. Any exception is
                // swallowed, and the method returns true either way.
                AsyncSerialPort serialPortTool = new AsyncSerialPort(Global.serialsConfig);
                serialPortTool.SyncSendData(atCmd, ref msg);
                return true;
            }
            catch
            {
                return true;
            }
        }

        #region MEPCG临时代码
        public virtual bool ReadCIMI(ref string cimi, ref string msg)
        {
            string Cmd = "AT+CIMI";
            SerialTool tool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
            // Opens the port directly. Only OK in the reply left in msg is checked.
            bool flag = tool.SyncSendData(Cmd, ref msg, "OK", "\r\n");
            tool.Close();

            if (-1 != msg.IndexOf("OK"))
            {
                int CmdIndex = msg.IndexOf("CIMI");
                int okIndex = msg.IndexOf("OK");
                // Takes the text between the first "CIMI", usually the echo, and the first OK,
                // then drops CR and LF. Example: "AT+CIMI\r\nabc\r\nOK" gives "abc". On success
                // msg keeps the raw reply.
                cimi = msg.Substring(CmdIndex + 4, okIndex - CmdIndex - 4);
                cimi = cimi.Replace("\r", "").Replace("\n", "");
                return true;
            }
            return false;
        }

        public virtual bool CPIN(ref string msg)
        {
            string Cmd = "AT+CPIN?";
            SerialTool tool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
            bool flag = tool.SyncSendData(Cmd, ref msg, "OK", "\r\n");
            tool.Close();
            // The SIM counts as ready only if the reply has both OK and READY. Otherwise a fixed
            // English message replaces msg.
            if (-1 != msg.IndexOf("OK") && -1 != msg.IndexOf("READY"))
            {
                return true;
            }
            msg = "SIM Card Exception!";
            return false;
        }

        public virtual bool MEPCG(ref string res, ref string msg)
        {
            string atCmd = "at*mepcg=\"PN\"";
            SerialTool tool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
            bool flag = tool.SyncSendData(atCmd, ref msg, "OK", "\r\n");
            tool.Close();
            // Always returns true whatever the device answers. The reply goes to res for the caller
            // to parse and is also left in msg.
            res = msg;
            return true;
        }
        #endregion

        #region CFUN操作增加
        public virtual bool CFUN(int status, ref string msg)
        {
            // Base version returns true without sending anything, whatever the status value.
            return true;
        }
        #endregion


        #region SDIO3.0注入开关

        public virtual bool SDIO3(AllEnum.ProductionModeType mode, ref string msg)
        {
            return true;
        }
        #endregion

        public virtual bool BandSupport(ref string bandSupport, ref string msg)
        {
            string atCmd = "AT*BANDSUPPORT?";
            // Reads the supported bands over the direct serial path. It reuses the band read and
            // fail messages.
            bool result = ExecuteATCmd(ref bandSupport, atCmd, ref msg);

            msg = result ? Global.language.msgLan.ReadBANDSucc : Global.language.msgLan.ReadBANDFail+msg;
            return result;
        }

        public virtual bool ReadLteBand(ref string lteBand, ref string msg)
        {
            string atCmd = "AT*LTEBAND?";
            bool result = ExecuteATCmd(ref lteBand, atCmd, ref msg);

            // Same messages as ReadBAND, with an "[LTE]" tag added.
            msg = result ? Global.language.msgLan.ReadBANDSucc + "[LTE]" : Global.language.msgLan.ReadBANDFail + "[LTE]" + msg;
            return result;
        }

        public virtual bool WriteLteBand(string lteBand, ref string msg)
        {
            return true;
        }

        public virtual bool SyncBandGki(ref string msg)
        {
            string cmd = "";
            string response = "";
            AsyncSerialPort serialPortTool = new AsyncSerialPort(Global.serialsConfig);
            // Sets a 5000 timeout. Here SyncSendData returns the reply text, which the second step
            // inspects.
            serialPortTool.Timeout(5000);
            //删除gki文件
            cmd = "AT*MRD_CDF=D,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki";
            // Deletes the local customization file first and ignores its reply.
            serialPortTool.SyncSendData(cmd, ref msg);
            //写入文件
            cmd = "AT*MRD_CDF=W,TTPCom_NRAM2_CUSTOMIZATION_DATA.gki";
            // Only the write of the customization file must answer OK. Otherwise the method fails
            // with a fixed message.
            response = serialPortTool.SyncSendData(cmd, ref msg);
            if (-1 == response.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail";
                return false;
            }
            return true;
        }

        public virtual bool CheckSlic(ref string msg)
        {
            return true;
        }

        public virtual bool ReadVerInternal(ref string cpVerOwn, ref string cpVerTimeOwn, ref string msg)
        {
            string atCmd = "AT*READOWNVER";
            SerialTool tool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
            // Parsed the same way as ReadCPVer, but sent over the direct serial path. Fixed
            // messages replace msg, so the reply is not kept.
            bool result = tool.SyncSendData(atCmd, ref msg, "OK", "\r\n");
            tool.Close();
            string res = msg;
            int okIndex = res.LastIndexOf("OK");
            int verIndex = res.IndexOf("release_version:");
            int timeIndex = res.IndexOf("release_time:");

            if (-1 != verIndex && okIndex > timeIndex && timeIndex > verIndex)
            {
                string allVerStr = res.Substring(verIndex + 16);
                if (allVerStr.Contains("\r\n"))
                {
                    cpVerOwn = allVerStr.Substring(0, allVerStr.IndexOf("\r\n"));
                }
                else if (allVerStr.Contains("\n\r"))
                {
                    cpVerOwn = allVerStr.Substring(0, allVerStr.IndexOf("\n\r"));
                }
                else
                {
                    cpVerOwn = "";
                }

                string allTimeStr = res.Substring(timeIndex + 13);
                if (allTimeStr.Contains("\r\n"))
                {
                    cpVerTimeOwn = allTimeStr.Substring(0, allTimeStr.IndexOf("\r\n"));
                }
                else if (allTimeStr.Contains("\n\r"))
                {
                    cpVerTimeOwn = allTimeStr.Substring(0, allTimeStr.IndexOf("\n\r"));
                }
                else
                {
                    cpVerTimeOwn = "";
                }
                msg = "读取CP内部版本号成功";
                return true;
            }
            else
            {
                msg = "读取CP内部版本号失败";
                return false;
            }
        }

        public virtual bool Switch_card(AllEnum.SimCardType sIM, ref string msg)
        {
            return true;
        }

        public virtual bool ReadVCARDID(ref string vid, ref string msg)
        {
            /////虚拟卡临时增加
            string atCmd = "AT*VIRTUALICCID?";
            // Same read-and-parse pattern as ReadIMEI, with the prefix "*VIRTUALICCID:".
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ReadVCARDFail + msg;
                return false;
            }

            //去除 at* at; 只保留 AP命令字
            string cmdIndex = HandleCmd(atCmd);
            bool isOk = GetReadValue(result, cmdIndex, ref vid);

            if (false == isOk)
            {
                msg = Global.language.msgLan.ReadVCARDFail + msg;
                return false;
            }
            msg = Global.language.msgLan.ReadVCARDSucc;
            return true;
        }

        public virtual bool WriteVCARDID(string vid, ref string msg)
        {
            string atCmd = "AT*VIRTUALICCID=d";
            // The delete uses a lowercase d, and its reply is discarded.
            string result = ExecCmd(atCmd, ref msg);
            //添加标记，输入 - 写入虚卡iccid
            atCmd = string.Format("AT*VIRTUALICCID=W,{0}", vid);
            result = ExecCmd(atCmd, ref msg);

            // Success if the write reply contains OK or the specific "+CME ERROR: 504". Either way
            // the reply is appended to msg.
            if (-1 == result.IndexOf("OK") && -1 == result.IndexOf("+CME ERROR: 504"))
            {
                msg = Global.language.msgLan.WriteVCARDIDFail + msg;
                return false;
            }
            msg = Global.language.msgLan.WriteVCARDIDSucc + msg;

            return true;
        }

        public virtual bool ReadChipId(ref string chipId, ref string msg)
        {
            // 获取芯片的HARD_ID
            string atCmd = "AT+GETCHIPUID?";
            string result = ExecCmd(atCmd, ref msg);
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ReadChipIDFail + msg;
                return false;
            }

            //去除 at* at; 只保留 AP命令字
            string cmdIndex = HandleCmd(atCmd);
            // Same parse pattern, with the prefix "+GETCHIPUID:".
            bool isOk = GetReadValue(result, cmdIndex, ref chipId);

            if (false == isOk)
            {
                msg = Global.language.msgLan.ReadChipIDFail + msg;
                return false;
            }
            msg = Global.language.msgLan.ReadChipIDSucc;
            return true;
        }

        public virtual bool GetCurCard(ref string cur, ref string msg)
        {
            return true;
        }

        public virtual bool ReadNal(ref string nal, ref string msg)
        {
            string atCmd = "AT*NAL?";
            // msg is replaced by the raw reply and then reused as the working string for parsing.
            msg = ExecCmd(atCmd, ref msg);

            int consoleIndex = msg.IndexOf("*NAL:");
            if (consoleIndex != -1)
            {
                // Removes OK and all whitespace. The value is the text between the first and
                // second colon, so a colon inside the value cuts it short. Example: "*NAL:
                // 12-34\r\nOK" gives "*NAL:12-34" and then "12-34".
                msg = msg.Replace("OK", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                nal = msg.Split(':')[1];
                if (string.IsNullOrEmpty(nal))
                {
                    msg = "入网标信息读取为空.";
                    return false;
                }
                else
                {
                    msg = "入网标信息读取成功.";
                    return true;
                }
            }
            else
            {
                msg = "入网标信息读取失败.";
                return false;
            }
        }

        public virtual bool WriteNal(string nal, ref string msg)
        {
            string atCmd = "AT*NAL=D";
            ExecCmd(atCmd, ref msg);
            atCmd = "AT*NAL=W," + nal;
            // Delete-then-write. msg becomes the write reply, and success is OK anywhere in it.
            // The three write methods below follow the same pattern.
            msg = ExecCmd(atCmd, ref msg);

            if (msg.IndexOf("OK") != -1)
            {
                return true;
            }
            return false;
        }

        public virtual bool ReadDeviceModel(ref string deviceModel, ref string msg)
        {
            string atCmd = "AT*DEVICE_MODEL?";
            msg = ExecCmd(atCmd, ref msg);

            int consoleIndex = msg.IndexOf("*DEVICE_MODEL:");
            if (consoleIndex != -1)
            {
                // Same stripping and split as ReadNal. The value is taken from between the first
                // and second colon.
                msg = msg.Replace("OK", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                deviceModel = msg.Split(':')[1];
                if (string.IsNullOrEmpty(deviceModel))
                {
                    msg = "设备型号信息读取为空.";
                    return false;
                }
                else
                {
                    msg = "设备型号信息读取成功.";
                    return true;
                }
            }
            else
            {
                msg = "设备型号信息读取失败.";
                return false;
            }
        }

        public virtual bool WriteDeviceModel(string deviceModel, ref string msg)
        {
            string atCmd = "AT*DEVICE_MODEL=D";
            ExecCmd(atCmd, ref msg);
            atCmd = "AT*DEVICE_MODEL=W," + deviceModel;
            // Delete-then-write for the device model. msg keeps the write reply.
            msg = ExecCmd(atCmd, ref msg);

            if (msg.IndexOf("OK") != -1)
            {
                return true;
            }
            return false;
        }

        public virtual bool ReadCustomerCode(ref string customerCode, ref string msg)
        {
            string atCmd = "AT*CUSTOMER_CODE?";
            msg = ExecCmd(atCmd, ref msg);

            int consoleIndex = msg.IndexOf("*CUSTOMER_CODE:");
            if (consoleIndex != -1)
            {
                // Same stripping and split as ReadNal, applied to the customer code.
                msg = msg.Replace("OK", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                customerCode = msg.Split(':')[1];
                if (string.IsNullOrEmpty(customerCode))
                {
                    msg = "客户代码信息读取为空.";
                    return false;
                }
                else
                {
                    msg = "客户代码信息读取成功.";
                    return true;
                }
            }
            else
            {
                msg = "客户代码信息读取失败.";
                return false;
            }
        }

        public virtual bool WriteCustomerCode(string customerCode, ref string msg)
        {
            string atCmd = "AT*CUSTOMER_CODE=D";
            ExecCmd(atCmd, ref msg);
            atCmd = "AT*CUSTOMER_CODE=W," + customerCode;
            // Delete-then-write for the customer code. The result depends only on OK in the write
            // reply.
            msg = ExecCmd(atCmd, ref msg);

            if (msg.IndexOf("OK") != -1)
            {
                return true;
            }
            return false;
        }

        public virtual bool ReadShortCode(ref string shortCode, ref string msg)
        {
            string atCmd = "AT*SHORT_CODE?";
            msg = ExecCmd(atCmd, ref msg);

            int consoleIndex = msg.IndexOf("*SHORT_CODE:");
            if (consoleIndex != -1)
            {
                // Same stripping and split as ReadNal, applied to the short code.
                msg = msg.Replace("OK", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                shortCode = msg.Split(':')[1];
                if (string.IsNullOrEmpty(shortCode))
                {
                    msg = "短号/设备号信息读取为空.";
                    return false;
                }
                else
                {
                    msg = "短号/设备号信息读取成功.";
                    return true;
                }
            }
            else
            {
                msg = "短号/设备号信息读取失败.";
                return false;
            }
        }

        public virtual bool WriteShortCode(string shortCode, ref string msg)
        {
            string atCmd = "AT*SHORT_CODE=D";
            ExecCmd(atCmd, ref msg);
            atCmd = "AT*SHORT_CODE=W," + shortCode;
            // Delete-then-write for the short code. The reply to the delete is ignored.
            msg = ExecCmd(atCmd, ref msg);

            if (msg.IndexOf("OK") != -1)
            {
                return true;
            }
            return false;
        }
    }
}
