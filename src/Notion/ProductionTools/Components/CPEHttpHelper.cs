/*
 * Drives a device under production test through its web interface, with a few steps run as shell
 * commands over SSH. Connect logs in with an MD5 digest exchange and keeps the session id in
 * m_CGSID. Most other methods build a fixed XML request and post it through GetData, which sends
 * that id as the Cookie header. They then read single tag values from the reply with SubStringEx
 * and turn them into a bool and a localized message. One shared instance comes from GetInstance,
 * and its Connected flag makes Connect log in once until Close clears it; ReadIMEI and ReadCPVer
 * call Close when their reply is empty. The public Result field carries each reply, or the value
 * extracted from it, so every call on an instance reads and overwrites the same field.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Notion.ProductionTools.Components;
using NLog;
using Notion.ProductionTools.Utils;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.AllEnum;
using System.IO;
using Notion.ProductionTools.Encrypt;
using System.Data;
using Encoder = Notion.ProductionTools.Encrypt.Encoder;

namespace Notion.ProductionTools.Components
{
    #region cpe http工具类

    /// <summary>
    /// Cpe Http方式操作辅助类
    /// </summary>
    public class CPEHttpHelper
    {
        /// <summary>
        /// Shared instance, created when the type is first used. The constructor is public, so
        /// other instances can exist, each with its own session id, Connected flag and Result.
        /// </summary>
        private static CPEHttpHelper CPEHttp = new CPEHttpHelper();

        /// <summary>
        /// Holds the last password derived by ONAT. It is static, so every instance sees the same
        /// value, and only ONAT writes it.
        /// </summary>
        private static string pwd = "";

        /// <summary>
        /// Returns the shared instance without logging in. Callers chain Connect() on it before any
        /// request that needs a session, because GetData sends whatever m_CGSID holds at that
        /// moment.
        /// </summary>
        public static CPEHttpHelper GetInstance()
        {
            return CPEHttp;
        }

        #region Propertys
        /// <summary>
        /// Session id from the last successful login. The setter is private, so only Connect and
        /// Close change it. GetData sends it as the raw Cookie header, and WriteIMEI and UpdateIMEI
        /// pass it to Global.GetWebUIPassWordFromIMEI.
        /// </summary>
        public  string m_CGSID { get; private set; }

        /// <summary>
        /// Set to true only after a login returns a session id. While it is true, Connect skips the
        /// login and reuses m_CGSID. Close clears it, so the next Connect logs in again.
        /// </summary>
        private bool Connected = false;

        /// <summary>
        /// Digest response that Connect computes, or that HttpRequestHelper.GetResponse fills
        /// through ref when the pbkdf2 option is on. It is public and kept after the login.
        /// </summary>
        public string Response = "";

        public string Protoctl { get; set; }

        public string Gateway { get; set; }

        public string User { get; set; }

        public string Passwd { get; set; }

        /// <summary>
        /// Nonce, Realm and Qop are fixed in Connect. Nc and CNonce are derived there and used only
        /// on the P28BRARANIX login path.
        /// </summary>
        public string Nonce { get; set; }

        public string Realm { get; set; }

        public string Qop { get; set; }

        public string Nc { get; set; }

        public string CNonce { get; set; }

        /// <summary>
        /// Shared scratch field. GetData first sets it to the request text, then ReadToEnd
        /// overwrites it through ref with the reply. Many callers then replace it with one
        /// extracted tag value, so after a call it may hold either the raw reply or a single value.
        /// </summary>
        public string Result;

        /// <summary>
        /// Derives a password from the device IMEI. It needs a live session because ReadIMEI goes
        /// through GetData. On a failed read it returns "", leaves pwd unchanged, and the session
        /// has already been closed by ReadIMEI.
        /// </summary>
        public string ONAT()
        {

            string Msg = "";
            string imei = "";
            bool flag = ReadIMEI(ref imei, ref Msg);
            if (!flag)
            {
                return "";
            }
            // The IMEI is passed with the 16-bit mode and the front and back parts configured for
            // AT unlock. The result is stored in the static pwd as well as returned.
            pwd = Global.PasswordByIMEI(imei, PasswordBit.Bit16, Global.auth.ATUnlock16front , Global.auth.ATUnlock16back );
            return pwd;
        }
        #endregion

        #region interface
        /// <summary>
        /// 构造函数
        /// </summary>
        public CPEHttpHelper()
        {
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            // Clears only local state; no logout request is sent. With Connected false and m_CGSID
            // empty, the next Connect performs a full login.
            Connected = false;
            m_CGSID = "";
        }

        /// <summary>
        /// URL
        /// </summary>
        public string URL()
        {
            // Reads Global.sshConfig.Gateway on every call rather than the Gateway property, so a
            // gateway change in config takes effect without a new login. The scheme still comes
            // from Protoctl, which is set only in Connect.
            return Protoctl + Global.sshConfig.Gateway + "/xml_action.cgi?method=set";
        }

        /// <summary>
        /// 设置飞行模式,可用于重启射频射频
        /// </summary>
        /// <param name="status">0射频可用(重启射频), 4飞行模式关闭射频</param>
        internal bool CFUN(int status, ref string msg)
        {
            // Sends the AT command through the set_atcmd_info call with the status number
            // appended. For example, status 4 sends AT+CFUN=4.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>set_atcmd_info</obj_method></param>"
                                   + "<version><atcmd>AT+CFUN=" + status.ToString() + "</atcmd></version>"
                                   + "</RGW>";
            GetData(datagram);
            // Success needs setting_response to be exactly "OK" after SubStringEx strips quotes
            // and whitespace. A reply such as "OK OK" or a missing tag (giving "") counts as
            // failure.
            Result = SubStringEx(Result, "<setting_response>", "</setting_response>");
            if ("OK".Equals(Result))
            {
                msg = "AT+CFUN" + status.ToString() + " success";
                return true;
            }
            msg = "AT+CFUN" + status.ToString() + " fail";
            return false;

        }

        /// <summary>
        /// 切换网口模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool SetNetworkport(ref string msg)
        {
            // Three shell commands run in order over SSH. Each step calls Connect() on the SSH
            // helper again. The first failure returns false and leaves msg as the SSH helper set
            // it, so the later commands are not sent.
            string retMsg = "";
            string cmd = "serial_atcmd AT*PROD=1";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);
            if (!flag)
            {
                return false;
            }
            cmd = "serial_atcmd AT*DIAGSWITCH=u,1";
            flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);
            if (!flag)
            {
                return false;
            }
            // The last command wraps its quoted argument in single quotes so the shell passes the
            // inner double quotes to serial_atcmd. Only this step sets the final success or
            // failure message.
            cmd = "serial_atcmd 'at+aconfig=\"EEHP=2,SDLG=5,RDUP=1\"'";
            flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);
            if (flag)
            {
                msg = "切换网口模式成功";
                return true;
            }
            msg = "切换网口模式失败";
            return false;
        }

        /// <summary>
        /// 设置wifi快速设置
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool SetWifiFastWay(ref string msg)
        {
            // The CombinWorkstations setting picks the remote method: exactly "YES" selects
            // update_wifi_ssid_password, and any other value selects restart_wifi_ssid_password.
            // The reply is judged the same way in both cases.
            string datagram;
            //wifi 合一网关
            if ("YES".Equals(Global.appConfig.CombinWorkstations))
            {
                datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>update_wifi_ssid_password</obj_method></param>"
                                   + "</RGW>";
            }
            else
            {
                datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>restart_wifi_ssid_password</obj_method></param>"
                                   + "</RGW>";
            }

            GetData(datagram);
            // wifi_status must equal "OK" exactly after trimming. A missing tag yields "" and
            // fails.
            Result = SubStringEx(Result, "<wifi_status>", "</wifi_status>").Trim();

            if ("OK".Equals(Result))
            {
                msg = "wifi 快速设置操作成功";
                return true;
            }
            msg = "wifi 快速设置操作失败";
            return false;
        }


        /// <summary>
        /// 强制切换非生产模式，成功后重启设备。
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ChangeMode(ref string msg)
        {
            // Runs AT*PROD=0 over SSH instead of over HTTP, as SetNonProductMode does. On success
            // it reboots through Restart.
            string retMsg = "";
            string cmd = "serial_atcmd AT*PROD=0";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);
            if (!flag)
            {
                msg = "强制切换非生产模式失败";
                return false;
            }
            else
            {
                msg = "强制切换非生产模式成功";
                // Restart replaces msg with its own success or failure text, so the success text
                // set just above is not what the caller sees. The method returns true even if the
                // reboot request fails.
                this.Restart(ref msg);
                return true;
            }

        }

        /// <summary>
        /// 检查ATE状态
        /// </summary>
        /// <returns></returns>
        internal bool CheckATE(ref string msg)
        {
            // Reads the ATE state from get_wifi_ate_info.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_wifi_ate_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            Result = SubStringEx(Result, "<wifi_ate>", "</wifi_ate>").Trim();

            // Only the value "0" counts as success. Any other value, including an empty one from a
            // missing tag, gives the fail message.
            if ("0".Equals(Result))
            {
                msg = Global.language.msgLan.CheckATESucc;
                return true;
            }
            msg = Global.language.msgLan.CheckATEFail;
            return false;
        }

        /// <summary>
        /// 检查slic是否在位
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool CheckSlic(ref string msg)
        {
            // Unlike most readers, this one does not extract a tag. It passes if the text "OK"
            // appears anywhere in the raw reply.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>slic</obj_path>"
                                   + "<obj_method>get_slic_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);

            if (-1 != Result.IndexOf("OK"))
            {
                msg = msg = "slic 硬件检测 OK ";
                return true;
            }
            msg = "slic 硬件检测 ERROR ";
            return false;
        }

        /// <summary>
        /// 关闭ATE
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool CloseATE(ref string msg)
        {
            // Sends wifi_ate_disabled on the wireless object. Success is "OK" appearing anywhere
            // in the reply.
            string datagram = "<?xml version:\"1.0\" encoding=\"US-ASCII\"?>"
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>wireless</obj_path>"
                                    + "<obj_method>wifi_ate_disabled</obj_method></param>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.CloseATESucc;
                return true;
            }
            msg = Global.language.msgLan.CloseATEFail;
            return false;
        }

        /// <summary>
        /// 检查SSH开关状态
        /// </summary>
        /// <param name="status"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool CheckSSH(ref SSHStatus status, ref string msg)
        {
            // Maps dropbear_mode to the SSHStatus ref: "1" gives On and "0" gives Off, both
            // returning true.
            string datagram = "<?xml version:\"1.0\" encoding=\"US-ASCII\"?><RGW>"
                                   + "<param><method>call</method>"
                                   + "<session>000</session><obj_path>router</obj_path>"
                                   + "<obj_method>get_dropbear_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            Result = SubStringEx(Result, "<dropbear_mode>", "</dropbear_mode>").Trim();

            // For any other value the status ref is left as the caller passed it and false is
            // returned. The return value tells whether the state is known, not whether SSH is on.
            if ("1".Equals(Result))
            {
                status = SSHStatus.On;
                msg = "Ssh is on  ";
                return true;
            }
            else if ("0".Equals(Result))
            {
                status = SSHStatus.Off;
                msg = "Ssh is off  ";
                return true;
            }
            msg = "Ssh onoff is unknown  ";
            return false;
        }

        /// <summary>
        /// 按关键字索引
        /// </summary>
        private string SubStringEx(string data, string start, string end)
        {
            // Returns the text between the first start marker and the next end marker after it,
            // with quotes, CR, LF, tabs and closing braces removed and the ends trimmed. If either
            // marker is missing it returns "". For example, data "<a><x> 1 </x></a>" with "<x>"
            // and "</x>" gives "1". A null data argument throws.
            int s = data.IndexOf(start);
            if (s != -1)
            {
                // Cutting the text at the start marker makes the end search begin at the start
                // marker, so an end marker earlier in the text is ignored. After the cut the start
                // index is always 0.
                data = data.Substring(s);
                s = data.IndexOf(start);
                int e = data.IndexOf(end);
                if (e != -1)
                {
                    // The length is e minus the start marker's length. For example, "<x>12</x>"
                    // gives s=0, e=5, length 5-0-3=2, which is "12". The stripping also removes
                    // any quotes or braces inside the value.
                    return data.Substring(s + start.Length, e - s - start.Length).Replace("\"", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("}", "").Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// 转义SSH命令中单引号内的参数
        /// </summary>
        private static string EscapeShellArg(string value)
        {
            // Prepares a value for a double-quoted JSON string inside a single-quoted shell
            // argument. Null and empty both give "".
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }
            // The order matters. Backslashes are doubled first so the backslashes added for quotes
            // are not doubled again. Double quotes become \" for the JSON. Each single quote
            // becomes '\'' so the shell closes the quote, adds a literal quote and reopens it. For
            // example, a'b becomes a'\''b.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("'", "'\\''");
        }
        #endregion

        #region 业务逻辑



        /// <summary>
        /// 锁定SIM卡
        /// </summary>
        /// <param name="password"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool LockPn(string password, ref string msg)
        {
            // Sends set_sim_mep over SSH with mep_action 1 and the escaped password inside the
            // JSON. UnLockPn builds the same command with action 6.
            string cmd = "ubus call sim set_sim_mep '{\"pin_puk\":{\"mep_action\":\"1\",\"mep_pswd\":\"" + EscapeShellArg(password) + "\"}}'";
            string retMsg = "";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);
            if (flag)
            {
                // Success needs both a successful SSH run and the exact text "ril_response": "OK",
                // with one space after the colon, somewhere in the command output. Any other
                // spacing in the output counts as failure.
                if (retMsg.Contains("\"ril_response\": \"OK\""))
                {
                    msg = Global.language.msgLan.LockPnSucc;
                    return true;
                }
            }
            
            msg = Global.language.msgLan.LockPnFail;
            return false;
        }

        /// <summary>
        /// 连接会话
        /// </summary>
        public CPEHttpHelper Connect()
        {
            // Logs in only when no session is cached. Later calls return at once with the existing
            // m_CGSID, so a changed config takes effect only after Close. A failed login throws,
            // leaves Connected false and m_CGSID empty, and the next call tries again. It returns
            // this so calls can be chained.
            if (!Connected)
            {
                // The old session id is cleared first, so a login that throws cannot leave a stale
                // id for GetData to send.
                m_CGSID = "";
                string cgsid = "";
                // Empty WebUI user or password settings fall back to one fixed default value, used
                // for both fields.
                User = string.IsNullOrEmpty(Global.appConfig.WebUIUser) ? "pldthome" : Global.appConfig.WebUIUser;
                Passwd = string.IsNullOrEmpty(Global.appConfig.WebUIPassWord) ? "pldthome" : Global.appConfig.WebUIPassWord;

                // Only the exact value "YES" selects https; any other value, including empty,
                // gives http.
                Protoctl = "YES".Equals(Global.appConfig.https) ? "https://" : "http://";
                Gateway = Global.sshConfig.Gateway;
                Realm = "Highwmg";
                Nonce = "1000";
                Qop = "auth";
                // ncTmp and the eight-zero string make up the request counter Nc used below. Only
                // the P28BRARANIX branch uses them.
                int ncTmp = 1;
                string nc = "00000000";

                // HA1 is MD5 of "user:realm:password" and HA2 is MD5 of the fixed
                // "GET:/cgi/xml_action.cgi". Both are lowercased so every hash fed into the next
                // MD5 has one letter case.
                string ha1 = Encoder.MD5Encrypt(string.Format("{0}:{1}:{2}", User, Realm, Passwd)).ToLower();
                string ha2 = Encoder.MD5Encrypt("GET:/cgi/xml_action.cgi").ToLower();

                if ("YES".Equals(Global.appConfig.P28BRARANIX))
                {
                    // The client nonce comes from four bytes of the cryptographic random
                    // generator, which is disposed as soon as the bytes are read.
                    byte[] randomBytes = new byte[4];
                    using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(randomBytes);
                    }
                    // Masking with int.MaxValue clears the sign bit, so str3 lies in
                    // 0..2147483647. For example, bytes read as -5 (0xFFFFFFFB) become 0x7FFFFFFB,
                    // which is 2147483643. The current tick count is appended as text to vary the
                    // input further.
                    int str3 = BitConverter.ToInt32(randomBytes, 0) & int.MaxValue;
                    long strLongTime = DateTime.Now.Ticks;
                    string strRandom = str3.ToString() + strLongTime.ToString();
                    
                    // CNonce is the first 16 characters of the lowercased MD5 string of that
                    // random text.
                    string CNonceTmp = Encoder.MD5Encrypt(strRandom).ToLower();
                    CNonce = CNonceTmp.Substring(0, 16);
                    // With pbkdf2 on, the response is fetched from HttpRequestHelper.GetResponse
                    // using the scheme, gateway and credentials, and the HA1 and HA2 computed
                    // above go unused. A false return throws and aborts the login.
                    if (Global.appConfig.pbkdf2)
                    {
                        if (!HttpRequestHelper.GetResponse(Protoctl,Gateway,User,Passwd,ref Response))
                        {
                            throw new Exception("PBKDF2加密算法失败.");
                        }
                    }
                    else
                    {
                        // The MD5 digest is built from HA1, nonce, counter, client nonce, qop and
                        // HA2, joined by colons. The counter is written as the literal "00000001",
                        // which equals the Nc value computed next.
                        Response = Encoder.MD5Encrypt(ha1 + ":" + Nonce + ":00000001:" + CNonce + ":" + Qop + ":" + ha2).ToLower();
                    } 
                    // Left-pads the counter to eight digits. "00000000" + "1" is "000000001" (9
                    // characters), and its last 8 are "00000001". A counter of 12 would give
                    // "00000012".
                    string ncStr = nc + ncTmp.ToString();
                    Nc = ncStr.Substring(ncStr.Length - 8, 8);
                    // Every digest field goes into one query string, which is both appended to the
                    // login URL and passed again to LoginP28_Post as strData.
                    string strData = "Action=Digest&username=" + User + "&realm=" + Realm + "&nonce=" + Nonce + "&response=" + Response + "&qop=" + Qop + "&nc=" + Nc + "&cnonce=" + CNonce + "&temp=marvell";
                    string PostUrl = Protoctl + Gateway + "/login.cgi?" + strData;
                    // LoginP28_Post fills cgsid through ref. False throws, so Connected stays
                    // false and m_CGSID stays empty.
                    if (!HttpRequestHelper.LoginP28_Post(PostUrl, strData, ref cgsid))
                    {
                        throw new Exception("Login Failed  ");
                    }
                }
                else
                {
                    // The non-P28BRARANIX path hashes the literal words nonce, nc, cnonce and qop,
                    // and the URL sends the same literals, so both sides use fixed values.
                    string response = Encoder.MD5Encrypt(string.Format("{0}:nonce:nc:cnonce:qop:{1}", ha1, ha2)).ToLower();
                    string url = string.Format("{0}{1}/login.cgi?Action=Digest&username={2}&realm=Highwmg&nonce=nonce&response={3}&qop=qop&cnonce=cnonce&nc=nc&temp=marvell", Protoctl, Gateway, User, response);
                    if (!HttpRequestHelper.Login(url, "text/html", ref cgsid))
                    {
                        throw new Exception("Login Failed  ");
                    }
                }
                // The session id is stored before Connected is set, so any later GetData call
                // sends the id from this login.
                m_CGSID = cgsid;
                Connected = true;

            }
            // Logs only whether a session id is present, masked as asterisks, never the id itself.
            Global.logger.Log(LogLevel.Info, "CGSID:" + (string.IsNullOrEmpty(m_CGSID) ? "" : "******"));
            return this;
        }

        /// <summary>
        /// 打开WIFI ATE
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool OpenATE(ref string msg)
        {
            // Sends wifi_ate_enable; the counterpart of CloseATE. Success is "OK" anywhere in the
            // raw reply.
            string datagram = "<?xml version:\"1.0\" encoding=\"US-ASCII\"?>"
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>wireless</obj_path>"
                                    + "<obj_method>wifi_ate_enable</obj_method></param>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.OpenATESucc;
                return true;
            }
            msg = Global.language.msgLan.OpenATEFail;
            return false;
        }

        /// <summary>
        /// 打开WIFICAL
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool OpenWIFICAL(ref string msg)
        {
            // Sends wifi_set_calibration_open. CheckWIFICAL reads the resulting calibration state.
            string datagram = "<?xml version:\"1.0\" encoding=\"US-ASCII\"?>"
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>wireless</obj_path>"
                                   + "<obj_method>wifi_set_calibration_open</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.OpenWIFICALSucc;
                return true;
            }
            msg = Global.language.msgLan.OpenWIFICALFail;
            return false;
        }

        /// <summary>
        /// 检查电池状态
        /// </summary>
        /// <param name="strbatteryresult"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool CheckBatteryPower(ref string strbatteryresult, ref string msg)
        {
            // Reads charger information from the aoc object.
            string datagram = "<?xml version:\"1.0\" encoding=\"US-ASCII\"?>"
                                  + "<RGW><param><method>call</method>"
                                  + "<session>000</session>"
                                  + "<obj_path>aoc</obj_path>"
                                  + "<obj_method>get_chg_info</obj_method></param>"
                                  + "</RGW>";
            GetData(datagram);
            // Capacity is copied to the ref output whether or not a battery is reported. Success
            // depends only on present being exactly "1" after trimming.
            string present = SubStringEx(Result, "<present>", "</present>");
            strbatteryresult = SubStringEx(Result, "<capacity>", "</capacity>").Trim();
            if ("1".Equals(present.Trim()))
            {
                msg = Global.language.msgLan.CheckBatterySucc;
                return true;
            }

            msg = Global.language.msgLan.CheckBatteryFail;
            return false;
        }

        /// <summary>
        /// 检查usb是否在位
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool CheckTypeA(ref string msg)
        {
            // Reads the storage device state from get_device_sda.
            string datagram = "<?xml version:\"1.0\" encoding=\"US-ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>version</obj_path><obj_method>get_device_sda</obj_method></param></RGW>";
            GetData(datagram);
            string STATUSA = SubStringEx(Result, "<sda_state>", "</sda_state>");


            // Spaces are removed before the compare, on top of what SubStringEx already strips.
            // Only "1" counts as present.
            if ("1" == STATUSA.Replace(" ", ""))
            {
                msg = "USB口检测在位";
                return true;
            }
            msg = "USB口不在位";
            return false;
        }

        /// <summary>
        /// 检查BootloaderProtect
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool CheckBPSupport(ref string msg)
        {
            // Queries AT+FLASHBP? through set_atcmd_info. Any "OK" in the raw reply, not a
            // specific value, counts as supported.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>set_atcmd_info</obj_method></param>"
                                   + "<version><atcmd>AT+FLASHBP?</atcmd></version>"
                                   + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.CheckBPSupportSucc;
                return true;
            }
            msg = Global.language.msgLan.CheckBPSupportFail;
            return false;
        }

        /// <summary>
        /// Sends AT+FLASHBP=0. Switch_card2 sends the same command through SetatCmdInfo before
        /// switching cards.
        /// </summary>
        internal bool FlashbpBeforeWrite(ref string msg)
        {
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>set_atcmd_info</obj_method></param>"
                                   + "<version><atcmd>AT+FLASHBP=0</atcmd></version>"
                                   + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.FlashbpBeforeWriteSucc;
                return true;
            }
            msg = Global.language.msgLan.FlashbpBeforeWriteFail;
            return false;
        }

        /// <summary>
        /// Sends AT+FLASHBP=2. Like FlashbpBeforeWrite, it only checks for "OK" anywhere in the
        /// reply.
        /// </summary>
        internal bool FlashbpAfterWrite(ref string msg)
        {
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>set_atcmd_info</obj_method></param>"
                                   + "<version><atcmd>AT+FLASHBP=2</atcmd></version>"
                                   + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.FlashbpAfterWriteSucc;
                return true;
            }
            msg = Global.language.msgLan.FlashbpAfterWriteFail;
            return false;
        }

        /// <summary>
        /// 获取5GSSID
        /// </summary>
        /// <param name="wifikey"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Read5GSSID(ref string wifikey, ref string g5ssid, ref string msg)
        {
            // Reads the 5 GHz block from wifi_get_detail, which ReadWIFIKEY also calls for the 2.4
            // GHz block. The key is written to the first ref and the SSID to the second.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>wireless</obj_path>"
                                   + "<obj_method>wifi_get_detail</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            // All further parsing works inside the wifi_if_5G element, so SSID entries from the
            // 2.4 GHz block cannot match.
            string data = SubStringEx(Result, "<wifi_if_5G>", "</wifi_if_5G>");
            // With P50NewRule "YES", ssid0 is taken whether or not it is disabled, and success is
            // returned even when the SSID or key comes out empty.
            if (Global.appConfig.P50NewRule == "YES")
            {
                string wifiKeyStr = SubStringEx(data, "<ssid0>", "</ssid0>");
                g5ssid = SubStringEx(wifiKeyStr, "<ssid>", "</ssid>");
                wifikey = SubStringEx(wifiKeyStr, "<key>", "</key>");
                WifiKeyUnicode(ref wifikey);

                msg = Global.language.msgLan.ReadWIFIKEYSucc + "[5G]";
                return true;
            }
            else
            {
                // Otherwise n_ssid gives the entry count. A missing or non-numeric count makes
                // Convert.ToInt32 throw FormatException, and an empty string does too.
                int ssidCount = Convert.ToInt32(SubStringEx(data, "<n_ssid>", "</n_ssid>"));
                // Entries ssid0 to ssid(n-1) are scanned in order, and the first whose disabled
                // value is exactly "0" wins. For example, with n_ssid 3 and only ssid1 enabled,
                // ssid1's SSID and key are returned.
                for (int i = 0; i < ssidCount; i++)
                {
                    string ssid = "ssid" + i;
                    ssid = SubStringEx(data, "<" + ssid + ">", "</" + ssid + ">");
                    string disabled = SubStringEx(ssid, "<disabled>", "</disabled>");
                    // A missing disabled tag gives "" and the entry is skipped, so entries must
                    // state disabled=0 to be chosen.
                    if ("0".Equals(disabled))
                    {
                        g5ssid = SubStringEx(ssid, "<ssid>", "</ssid>");
                        wifikey = SubStringEx(ssid, "<key>", "</key>");
                        WifiKeyUnicode(ref wifikey);
                        msg = Global.language.msgLan.ReadWIFIKEYSucc + "[5G]";
                        return true;
                    }
                }
                msg = Global.language.msgLan.ReadWIFIKEYFail + "[5G]";
                return false;
            }
        }

        /// <summary>
        /// 获取5wifikey信息
        /// </summary>
        /// <param name="g5wifikey"></param>
        /// <param name="g5ssid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg)
        {
            // Same call and result as Read5GSSID; the key is written to the first ref and the SSID
            // to the second.
            return Read5GSSID(ref g5wifikey, ref g5ssid, ref msg);
        }


        /// <summary>
        /// 获取5GWIFIMAC
        /// </summary>
        /// <param name="g5wifiMac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Read5GWIFIMAC(ref string g5wifiMac, ref string msg)
        {
            // Reads the MAC list from get_macaddr_info, which ReadWIFIMAC and ReadLanMAC also
            // call.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_macaddr_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            // Uppercased so the value matches the case Write5GWIFIMAC writes. A missing tag gives
            // "" and the method returns false.
            g5wifiMac = SubStringEx(Result, "<wifi_5g_mac>", "</wifi_5g_mac>").ToUpper();
            if (g5wifiMac.Length > 0)
            {
                msg = Global.language.msgLan.ReadWIFIMACSucc + "[5G]";
            }
            else
            {
                msg = Global.language.msgLan.ReadWIFIMACFail + "[5G]";
            }
            return !string.IsNullOrEmpty(g5wifiMac);
        }

        /// <summary>
        /// 亮灯
        /// </summary>
        /// <param name="ledOn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            // Each name in contents becomes its own element set to 1 in one set_led_info request.
            // The name led_ota is instead switched over SSH by writing 1 to its sysfs brightness
            // file.
            string message = "";
            for (int i = 0; i < contents.Length;i++)
            {
                // For contents {"a","led_ota"} the message becomes "<a>1</a>" and one SSH command
                // runs. An empty array still sends a request with an empty version element.
                if (contents[i] == "led_ota")
                {
                    string retMsg = "";
                    string command = "echo 1 > /sys/class/leds/led_ota/brightness";
                    // The SSH result is not checked. msg may be set by the helper here but is
                    // always overwritten at the end.
                    SSHHelperEx.GetInstance().Connect().RunSSHCommand(command, ref retMsg, ref msg);

                }else
                {
                    string messageTmp;
                    messageTmp = "<" + contents[i] + ">1</" + contents[i] + ">";
                    message += messageTmp;
                }
            }
            // The request is sent even when every entry was led_ota, and success is judged only on
            // "OK" in the HTTP reply.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                 + "<RGW><param><method>call</method>"
                                 + "<session>000</session>"
                                 + "<obj_path>version</obj_path>"
                                 + "<obj_method>set_led_info</obj_method></param>"
                                 + "<version>" + message + "</version>"
                                 + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.LedOnSucc;
                return true;
            }
            msg = Global.language.msgLan.LedOnFail;
            return false;
        }

        /// <summary>
        /// 关灯
        /// </summary>
        /// <param name="ledOff"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {
            // Mirrors LedOn with each value set to 0. The led_ota branch here uses SSHModelHelper
            // instead of SSHHelperEx.
            string message = "";
            for (var i = 0; i < contents.Length; i++)
            {
                if (contents[i] == "led_ota")
                {
                    string retMsg = "";
                    string command = "echo 0 > /sys/class/leds/led_ota/brightness";
                    // Writes 0 to the brightness file. The command result is ignored, as in LedOn.
                    SSHModelHelper.GetInstance().Connect().RunSSHCommand(command, ref retMsg, ref msg);
                }
                else
                {
                    string messageTmp;
                    messageTmp = "<" + contents[i] + ">0</" + contents[i] + ">";
                    message += messageTmp;
                }
            }
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                  + "<RGW><param><method>call</method>"
                                  + "<session>000</session>"
                                  + "<obj_path>version</obj_path>"
                                  + "<obj_method>set_led_info</obj_method></param>"
                                  + "<version>" + message + "</version>"
                                  + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.LedOffSucc;
                return true;
            }
            msg = Global.language.msgLan.LedOffFail;
            return false;
        }

        /// <summary>
        /// 检查双卡
        /// </summary>
        /// <param name="esim1"></param>
        /// <param name="esim2"></param>
        /// <param name="on_work"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Double_card(ref bool esim1, ref bool esim2, ref SimCardType on_work, ref string msg)
        {
            // Queries AT+DOUBLECARD? with a reply prefix, then parses atcmd_response as three
            // comma-separated fields.
            string datagram = 
                "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                + "<RGW><param><method>call</method>"
                + "<session>000</session>"
                + "<obj_path>version</obj_path>"
                + "<obj_method>set_atcmd_info</obj_method></param>"
                + "<version><atcmd>AT+DOUBLECARD?</atcmd>"
                + "<prefix>+DOUBLECARD:</prefix></version>"
                + "</RGW>";
            GetData(datagram);
            Result = SubStringEx(Result, "<atcmd_response>", "</atcmd_response>");

            //10,20,0
            string[] strLine = Result.Split(',');
            // Exactly three fields are needed; otherwise false is returned and none of the refs is
            // changed. For example, "1,0,2" sets esim1 true, esim2 false and on_work ESIM2.
            if (strLine.Length == 3)
            {
                esim1 = "1".Equals(strLine[0].Trim());
                esim2 = "1".Equals(strLine[1].Trim());
                // The third field picks the active card: 0 gives SIM, 1 gives ESIM1, 2 gives
                // ESIM2, and any other value gives Unknown while still returning true.
                if ("0".Equals(strLine[2].Trim()))
                {
                    on_work = SimCardType.SIM;
                }
                else if ("1".Equals(strLine[2].Trim()))
                {
                    on_work = SimCardType.ESIM1;
                }
                else if ("2".Equals(strLine[2].Trim()))
                {
                    on_work = SimCardType.ESIM2;
                }
                else
                {
                    on_work = SimCardType.Unknown;
                }
                return true;
            }
          else  return false;
        }

        /// <summary>
        /// atcmd设置
        /// </summary>
        /// <param name="stCmd"></param>
        /// <param name="prefix"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool SetatCmdInfo(string stCmd,string prefix,ref string msg)
        {
            // Sends any AT command through set_atcmd_info. WriteLteBand, WriteMAC, WriteBand and
            // Switch_card2 build on it, passing a null prefix.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                 + "<RGW><param><method>call</method>"
                                 + "<session>000</session>"
                                 + "<obj_path>version</obj_path>"
                                 + "<obj_method>set_atcmd_info</obj_method></param>"
                                 + "<version><atcmd>" + stCmd + "</atcmd></version>"
                                 + "</RGW>";
            // A non-empty prefix adds a prefix element after the command. Null or empty keeps the
            // plain form.
            if (!string.IsNullOrEmpty(prefix))
            {
                 datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                 + "<RGW><param><method>call</method>"
                                 + "<session>000</session>"
                                 + "<obj_path>version</obj_path>"
                                 + "<obj_method>set_atcmd_info</obj_method></param>"
                                 + "<version><atcmd>" + stCmd + "</atcmd><prefix>"+prefix+"</prefix></version>"
                                 + "</RGW>";
            }
            GetData(datagram);
            // Success means "OK" appears anywhere inside setting_response, not an exact match as
            // in CFUN. A missing tag gives "" and fails.
            Result = SubStringEx(Result, "<setting_response>", "</setting_response>");
            if (-1 != Result.IndexOf("OK"))
            {
                msg = "set at cmd success";
                return true;
            }
            msg = "set at cmd fail";
            return false;
        }

        /// <summary>
        /// 获取当前卡
        /// </summary>
        /// <param name="cur"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool GetCurCard(ref string cur, ref string msg)
        {
            // Returns true whatever the reply contains. A missing current_card tag just leaves cur
            // empty, so callers must check the value themselves.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>sim</obj_path>"
                                   + "<obj_method>get_double_sim_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            cur = SubStringEx(Result, "<current_card>", "</current_card>");
            return true;
        }

        /// <summary>
        /// 读vcardid
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadVCARDID(ref string vid, ref string msg)
        {
            // Reads virtualiccid from the multi_card object. The result is true whenever the value
            // is non-empty.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>multi_card</obj_path>"
                                   + "<obj_method>get_virtualiccid</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            vid = SubStringEx(Result, "<virtualiccid>", "</virtualiccid>");
            if (vid.Length > 1)
            {
                msg = Global.language.msgLan.ReadVCARDSucc;
            }
            else
            {
                msg = Global.language.msgLan.ReadVCARDFail;
            }
            return !string.IsNullOrEmpty(vid);
        }
        /// <summary>
        /// 写vcardid
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WriteVCARDID(string vid, ref string msg)
        {
            // The value is inserted into the XML without escaping, so it must not contain markup
            // characters.
            string message = "<virtualiccid>" + vid + "</virtualiccid>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                                  + "<RGW><param><method>call</method>"
                                  + "<session>000</session>"
                                  + "<obj_path>multi_card</obj_path>"
                                  + "<obj_method>set_virtualiccid</obj_method></param>"
                                  + "<version>" + message + "</version>"
                                  + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteVCARDIDSucc;
                return true;
            }
            msg = Global.language.msgLan.WriteVCARDIDFail;
            return false;
        }

        /// <summary>
        ///  读chipid
        /// </summary>
        /// <param name="chipId"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadChipId(ref string chipId, ref string msg)
        {
            // Reads chipuid from the multi_card object and returns true when it is non-empty.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>multi_card</obj_path>"
                                   + "<obj_method>get_chipuid</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            chipId = SubStringEx(Result, "<chipuid>", "</chipuid>");
            if (chipId.Length > 1)
            {
                msg = Global.language.msgLan.ReadChipIDSucc;
            }
            else
            {
                msg = Global.language.msgLan.ReadChipIDFail;
            }
            return !string.IsNullOrEmpty(chipId);
        }


        /// <summary>
        /// 切换卡
        /// </summary>
        /// <param name="sIM"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Switch_card(SimCardType sIM, ref string msg)
        {
            // Two different switching schemes, selected by the checkSingleChipcpe setting. Both
            // return true whatever the device replies.
            string datagram = "";
            if ("YES".Equals(Global.appConfig.checkSingleChipcpe))
            { 
                //申请终止multicard TERM信号会ISP_get_card_status函数返回-1，然后main退出循环
                string command = "killall -TERM multi_card";
                string retmsg = "";
                // Neither kill result is checked. The same retmsg and msg are reused, and later
                // steps may overwrite msg.
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(command, ref retmsg, ref msg);

                //强杀进程,双芯片的程序立即挂。硬杀进程的作用：立即关闭射频，进行参数切换，等待测试项完成，发送TERM信号，让重启进程继续工作
                //双核芯片的话，让重启进程开启进程
                command = "killall -9 doublecard";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(command, ref retmsg, ref msg);
                // With DoubleSIMSwtich "YES", one set_double_sim_status request carries use_card
                // and sim_type: SIM gives 1/0, SIM2 gives 2/0, ESIM1 gives 1/1, ESIM2 gives 2/1
                // and ESIM3 gives 3/1. That request is sent by the shared GetData after this
                // block.
                if (Global.appConfig.DoubleSIMSwtich.Equals("YES"))
                {
                    // A card type matching no branch leaves datagram as "", and an empty body is
                    // posted.
                    if (sIM == SimCardType.SIM)
                    {
                        //卡切换
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>sim</obj_path><obj_method>set_double_sim_status</obj_method></param><sim><use_card>1</use_card><sim_type>0</sim_type></sim></RGW>";
                    }
                    else if (sIM == SimCardType.SIM2)
                    {
                        //卡切换
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>sim</obj_path><obj_method>set_double_sim_status</obj_method></param><sim><use_card>2</use_card><sim_type>0</sim_type></sim></RGW>";
                    }
                    else if (sIM == SimCardType.ESIM1)
                    {
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>sim</obj_path><obj_method>set_double_sim_status</obj_method></param><sim><use_card>1</use_card><sim_type>1</sim_type></sim></RGW>";
                    }
                    else if (sIM == SimCardType.ESIM2)
                    {
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>sim</obj_path><obj_method>set_double_sim_status</obj_method></param><sim><use_card>2</use_card><sim_type>1</sim_type></sim></RGW>";
                    }
                    else if (sIM == SimCardType.ESIM3)
                    {
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>sim</obj_path><obj_method>set_double_sim_status</obj_method></param><sim><use_card>3</use_card><sim_type>1</sim_type></sim></RGW>";
                    }
                }
                else
                {
                    // Without the switch setting, three AT commands run in order: AT+CFUN=0, then
                    // AT+DOUBLECARD=n, then AT+CFUN=4 (sent after this block). Each reply is
                    // extracted into Result and not checked.
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                    + "<session>000</session><obj_path>version</obj_path>"
                    + "<obj_method>set_atcmd_info</obj_method></param><version>"
                    + "<atcmd>AT+CFUN=0</atcmd>"
                    + "</version></RGW>";
                    // CFUN=0 is sent before the card change and CFUN=4 after it, so the card
                    // selection happens between those two AT+CFUN states.
                    GetData(datagram);
                    Result = SubStringEx(Result, "<atcmd_response>", "</atcmd_response>");

                    //卡切换
                    if (sIM == SimCardType.SIM)
                    {
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>version</obj_path>"
                        + "<obj_method>set_atcmd_info</obj_method></param><version>"
                        + "<atcmd>AT+DOUBLECARD=0</atcmd>"
                        + "</version></RGW>";
                    }
                    else if (sIM == SimCardType.ESIM1)
                    {
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>version</obj_path>"
                        + "<obj_method>set_atcmd_info</obj_method></param><version>"
                        + "<atcmd>AT+DOUBLECARD=1</atcmd>"
                        + "</version></RGW>";
                    }
                    else if (sIM == SimCardType.ESIM2)
                    {
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>version</obj_path>"
                        + "<obj_method>set_atcmd_info</obj_method></param><version>"
                        + "<atcmd>AT+DOUBLECARD=2</atcmd>"
                        + "</version></RGW>";
                    }
                    else if (sIM == SimCardType.ESIM3)
                    {
                        datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>version</obj_path>"
                        + "<obj_method>set_atcmd_info</obj_method></param><version>"
                        + "<atcmd>AT+DOUBLECARD=3</atcmd>"
                        + "</version></RGW>";
                    }
                    // SIM maps to 0, ESIM1 to 1, ESIM2 to 2 and ESIM3 to 3. For SIM2 no branch
                    // matches, so datagram still holds the CFUN=0 request and that request is sent
                    // again here.
                    GetData(datagram);
                    Result = SubStringEx(Result, "<atcmd_response>", "</atcmd_response>");

                    //卡切换
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>version</obj_path>"
                        + "<obj_method>set_atcmd_info</obj_method></param><version>"
                        + "<atcmd>AT+CFUN=4</atcmd>"
                        + "</version></RGW>";
                }

                // Sends whichever request the branch above left in datagram: the
                // set_double_sim_status call or the final AT+CFUN=4.
                GetData(datagram);
                Result = SubStringEx(Result, "<atcmd_response>", "</atcmd_response>");
                // A fixed two-second pause before returning, giving the device time to act on the
                // switch before the caller's next request.
                Thread.Sleep(2000);
            }
            else
            {
                // In this branch no switch command is sent. The card's ICCID entry is requested
                // through get_multi_card_conf with an empty element naming the card.
                string start = "<response>";
                string end = "</response>";
                // SIM reads the generic response tag. Each eSIM reads its own esimN_iccid tag.
                // Other card types send an empty datagram and read response.
                if (sIM == SimCardType.SIM)
                {
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>multi_card</obj_path><obj_method>get_multi_card_conf</obj_method></param><multi_card><sim_iccid></sim_iccid></multi_card></RGW>";
                }
                else if (sIM == SimCardType.ESIM1)
                {
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>multi_card</obj_path><obj_method>get_multi_card_conf</obj_method></param><multi_card><esim1_iccid></esim1_iccid></multi_card></RGW>";
                    start = "<esim1_iccid>";
                    end = "</esim1_iccid>";
                }
                else if (sIM == SimCardType.ESIM2)
                {
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>multi_card</obj_path><obj_method>get_multi_card_conf</obj_method></param><multi_card><esim2_iccid></esim2_iccid></multi_card></RGW>";
                    start = "<esim2_iccid>";
                    end = "</esim2_iccid>";
                }
                else if (sIM == SimCardType.ESIM3)
                {
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method><session>000</session><obj_path>multi_card</obj_path><obj_method>get_multi_card_conf</obj_method></param><multi_card><esim3_iccid></esim3_iccid></multi_card></RGW>";
                    start = "<esim3_iccid>";
                    end = "</esim3_iccid>";
                }

                GetData(datagram);
                string strMesg = SubStringEx(Result, start, end);
                // msg gets the raw extracted value, such as the ICCID, rather than a localized
                // message. It is "" if the tag is missing.
                msg = strMesg;
                Thread.Sleep(2000);
            }
            return true;

        }


        /// <summary>
        /// 读取cp版本
        /// </summary>
        /// <param name="cpVerInter"></param>
        /// <param name="cpVerTimeInter"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadVerInternal(ref string cpVerInter, ref string cpVerTimeInter, ref string msg)
        {
            // Reads the internal baseband version and build time from get_version. Only the
            // version decides the result.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_version</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            cpVerInter = SubStringEx(Result, "<internal_baseband_version>", "</internal_baseband_version>");
            cpVerTimeInter = SubStringEx(Result, "<internal_baseband_build_time>", "</internal_baseband_build_time>");
            msg = !string.IsNullOrEmpty(cpVerInter) ? Global.language.msgLan.ReadCPVerSucc : Global.language.msgLan.ReadCPVerFail;
            return !string.IsNullOrEmpty(cpVerInter);
        }

        /// <summary>
        /// 执行ssh(22)动作
        /// </summary>
        /// <param name="status"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool SetSSH(SSHStatus status, ref string msg)
        {
            // Builds one of two set_dropbear_info requests. On sends mode 1 with key type 99;
            // every other status sends mode 0 with key type 0.
            string datagram;
            if (status == SSHStatus.On)
            {
                datagram = "<?xml version=\"1.0\" encoding=\"US-ASCII\"?> <RGW>"
                                   + "<param><method>call</method><session>000</session>"
                                   + "<obj_path>router</obj_path>"
                                   + "<obj_method>set_dropbear_info</obj_method>"
                                   + "</param>"
                                   + "<router_setting>"
                                   + "<dropbear_mode>1</dropbear_mode>"
                                   + "<dropbear_key_type>99</dropbear_key_type>"
                                   + "</router_setting>"
                                   + "</RGW>";
            }
            else
            {
                datagram = "<?xml version=\"1.0\" encoding=\"US-ASCII\"?> <RGW>"
                                   + "<param><method>call</method><session>000</session>"
                                   + "<obj_path>router</obj_path>"
                                   + "<obj_method>set_dropbear_info</obj_method>"
                                   + "</param>"
                                   + "<router_setting>"
                                   + "<dropbear_mode>0</dropbear_mode>"
                                   + "<dropbear_key_type>0</dropbear_key_type>"
                                   + "</router_setting>"
                                   + "</RGW>";
            }
            // Success is any "OK" in the raw reply. The message appends the enum name, for example
            // "Set ssh status OKOn".
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = "Set ssh status OK" + status.ToString();
                return true;
            }
            msg = "Set ssh status Fail" + status.ToString();
            return false;
        }

        /// <summary>
        /// 读取Band
        /// </summary>
        /// <param name="band"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadBAND(ref string band, ref string msg)
        {
            // Reads strband from get_band; a non-empty value means success.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_band</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            band = SubStringEx(Result, "<strband>", "</strband>");
            msg = !string.IsNullOrEmpty(band) ? Global.language.msgLan.ReadBANDSucc : Global.language.msgLan.ReadBANDFail;
            return !string.IsNullOrEmpty(band);
        }

        /// <summary>
        /// 引用HTTP Get Post方法
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool GetData(string data)
        {
            // Every HTTP request goes through here. It logs the request, posts it as text/plain to
            // URL() with the session cookie, reads the whole reply into Result, and logs that
            // reply.
            Result = data;
            Global.logger.Log(LogLevel.Info, data);
            // A new client is created per call, so no connection state is kept between requests
            // beyond m_CGSID.
            HttpClient HttpCl = new HttpClient(URL());
            HttpCl.HttpRequest.Method = HttpClient.POST;
            HttpCl.HttpRequest.ContentType = "text/plain";
            HttpCl.HttpRequest.Accept = "*/*";
            // Both headers are added on each request. The cookie value is exactly m_CGSID as
            // returned by the login, which Connect must have filled.
            HttpCl.HttpRequest.Headers.Add("X-Requested-With", "XMLHttpRequest");
            HttpCl.HttpRequest.Headers.Add("Cookie", m_CGSID);
            HttpCl.WriteParam(data);
            // Callers in this class ignore this bool and judge only Result, so a failed read shows
            // up as missing tags or missing "OK".
            bool flag = HttpCl.ReadToEnd(ref Result);
            Global.logger.Log(LogLevel.Info, Result);
            return flag;

        }

        /// <summary>
        /// 写入函数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool SetData(string data)
        {
            Result = "";
            Global.logger.Log(LogLevel.Info, data);
            HttpClient HttpCl = new HttpClient(URL());
            HttpCl.HttpRequest.Method = HttpClient.POST;
            HttpCl.HttpRequest.ContentType = "text/plain";
            HttpCl.HttpRequest.Accept = "*/*";
            HttpCl.HttpRequest.Headers.Add("X-Requested-With", "XMLHttpRequest");
            HttpCl.HttpRequest.Headers.Add("Cookie", m_CGSID);
            HttpCl.WriteParam(data);

            int i = 0;
            while (i < 40)
            {
                Thread.Sleep(500);
                Result = Global.PingResult(Global.sshConfig.Gateway);
                if ("Success" == Global.PingResult(Global.sshConfig.ModuleGateway) && "Success" == Result)
                {
                    //不做处理，此时modem尚未重启
                }
                else
                {
                    return true;
                }
                i++;

            }

            return false;

        }
        #endregion

        /// <summary>
        /// 读按键
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadKeyTest(ref string msg)
        {
            // One get_key_info read. The keys needed depend on configuration, and each must report
            // exactly "1".
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_key_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            // With PS09 set, only the restore key is checked.
            if (Global.oneKeyRead.PS09)
            {
                if ("1".Equals(SubStringEx(Result, "<restore>", "</restore>")))
                {
                    msg = Global.language.msgLan.KeyTestSucc;
                    return true;
                }
            }
            else
            {
                // When the configured key count is exactly 5, wps, restore, up, down and enter
                // must all read "1".
                if (5 == Global.funcTestCfg.GetKeyTestNum())
                {
                    if ("1".Equals(SubStringEx(Result, "<wps>", "</wps>"))
                        && "1".Equals(SubStringEx(Result, "<restore>", "</restore>"))
                        && "1".Equals(SubStringEx(Result, "<up>", "</up>"))
                        && "1".Equals(SubStringEx(Result, "<down>", "</down>"))
                        && "1".Equals(SubStringEx(Result, "<enter>", "</enter>")))
                    {
                        msg = Global.language.msgLan.KeyTestSucc;
                        return true;
                    }
                }
                else
                {
                    // For any other count, only wps and restore are required.
                    if ("1".Equals(SubStringEx(Result, "<wps>", "</wps>"))
                        && "1".Equals(SubStringEx(Result, "<restore>", "</restore>")))
                    {
                        msg = Global.language.msgLan.KeyTestSucc;
                        return true;
                    }
                }
            }
            

            msg = Global.language.msgLan.KeyTestFail;
            return false;
        }

        /// <summary>
        /// 解锁SIM卡
        /// </summary>
        /// <param name="password"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool UnLockPn(string password, ref string msg)
        {
            // Same as LockPn but with mep_action 6. The same exact "ril_response": "OK" text in
            // the SSH output decides success.
            string cmd = "ubus call sim set_sim_mep '{\"pin_puk\":{\"mep_action\":\"6\",\"mep_pswd\":\"" + EscapeShellArg(password) + "\"}}'";
            string retMsg = "";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);
            if (flag)
            {
                if (retMsg.Contains("\"ril_response\": \"OK\""))
                {
                    msg = Global.language.msgLan.UnLockPnSucc;
                    return true;
                }
            }

            msg = Global.language.msgLan.UnLockPnFail;
            return false;
        }


        /// <summary>
        /// Reads lteband from get_lteband. It reuses the band messages with an "[Lte]" suffix.
        /// </summary>
        public bool ReadLteBand(ref string band, ref string msg)
        {
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_lteband</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            band = SubStringEx(Result, "<lteband>", "</lteband>");
            msg = !string.IsNullOrEmpty(band) ? Global.language.msgLan.ReadBANDSucc+"[Lte]" : Global.language.msgLan.ReadBANDFail+"[Lte]";
            return !string.IsNullOrEmpty(band);
        }

        #region

        /// <summary>
        /// 获取解锁SIM卡状态
        /// </summary>
        /// <param name="status"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadLockPn(ref LockPnState status, ref string msg)
        {
            // Reads pn_status from get_sim_status: "1" gives LOCKED and "0" gives UnLOCK, both
            // returning true.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>sim</obj_path>"
                                   + "<obj_method>get_sim_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            Result = SubStringEx(Result, "<pn_status>", "</pn_status>");

            // Any other value, including "" from a missing tag, sets UnKnown, returns false and
            // puts the raw value into the fail message.
            if ("1".Equals(Result))
            {
                status = LockPnState.LOCKED;
            }
            else if ("0".Equals(Result))
            {
                status = LockPnState.UnLOCK;
            }
            else
            {
                status = LockPnState.UnKnown;
                msg = Global.language.msgLan.ReadLockPnFail + "->pn_status:" + Result;
                return false;
            }

            msg = Global.language.msgLan.ReadLockPnSucc;
            return true;
        }
        /// <summary>
        /// The same request and mapping as the overload above; the bool argument is not read. The
        /// fail message labels the value differently.
        /// </summary>
        internal bool ReadLockPn(bool flag,ref LockPnState status, ref string msg)
        {
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>sim</obj_path>"
                                   + "<obj_method>get_sim_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            Result = SubStringEx(Result, "<pn_status>", "</pn_status>");

            if ("1".Equals(Result))
            {
                status = LockPnState.LOCKED;
            }
            else if ("0".Equals(Result))
            {
                status = LockPnState.UnLOCK;
            }
            else
            {
                status = LockPnState.UnKnown;
                msg = Global.language.msgLan.ReadLockPnFail + "->pin_status:" + Result;
                return false;
            }

            msg = Global.language.msgLan.ReadLockPnSucc;
            return true;
        }

        /// <summary>
        /// 获取网口mac信息
        /// </summary>
        /// <param name="lanMAC"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadLanMAC(ref string lanMAC, ref string msg)
        {

            // Reads lan_mac from the MAC list. Unlike the Wi-Fi readers it is not uppercased.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_macaddr_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            lanMAC = SubStringEx(Result, "<lan_mac>", "</lan_mac>");
            msg = !string.IsNullOrEmpty(lanMAC) ? Global.language.msgLan.ReadLanMACSucc : Global.language.msgLan.ReadLanMACFail;
            return !string.IsNullOrEmpty(lanMAC);
        }

        /// <summary>
        /// 获取PCBASN
        /// </summary>
        /// <param name="pcbasn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadPCBASN(ref string pcbasn, ref string msg)
        {
            // Reads pcbasn from get_sn_imei_info, the same call ReadSN and ReadIMEI use.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_sn_imei_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            pcbasn = SubStringEx(Result, "<pcbasn>", "</pcbasn>");
            msg = !string.IsNullOrEmpty(pcbasn) ? Global.language.msgLan.ReadPCBASNSucc : Global.language.msgLan.ReadPCBASNFail;
            return !string.IsNullOrEmpty(pcbasn);
        }

        /// <summary>
        /// 读取RF强度
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            // Reads signal values for three radio types from get_cesq. Any missing value comes
            // back as "".
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_cesq</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            // Each value is trimmed again after the stripping SubStringEx already does.
            rssi2g = SubStringEx(Result, "<rssi>", "</rssi>").Trim();
            rssi3g = SubStringEx(Result, "<rscp>", "</rscp>").Trim();
            rssi4g = SubStringEx(Result, "<rsrp>", "</rsrp>").Trim();

            //非法的值。没有信号
            if ("99".Equals(rssi2g))
            {
                rssi2g = "";
            }
            if ("255".Equals(rssi3g))
            {
                rssi3g = "";
            }
            if ("255".Equals(rssi4g))
            {
                rssi4g = "";
            }
            // Only a non-empty, non-zero 4G value is converted, so "0" passes through unchanged. A
            // non-numeric value makes Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(rssi4g) && !"0".Equals(rssi4g))
            {
                // Subtracts 141 from the reported number; for example, 50 becomes "-91". The 2G
                // and 3G values are returned as reported.
                rssi4g = (Convert.ToInt32(rssi4g) - 141).ToString();
            }
            // Always returns true; the caller has to judge the ref values itself.
            msg = Global.language.msgLan.RFRSSICheckSucc;
            return true;
        }


        /// <summary>
        /// 获取SSID信息
        /// </summary>
        /// <param name="ssid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadSSID(ref string ssid, ref string msg)
        {
            // Reuses ReadWIFIKEY and keeps only the SSID; the key goes into a local that is thrown
            // away. The message is replaced with SSID-specific text.
            string wifikey = "";

            if (ReadWIFIKEY(ref wifikey, ref ssid, ref msg))
            {
                msg = Global.language.msgLan.ReadSSIDSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.ReadSSIDFail;
            }
            return false;
        }

        /// <summary>
        /// 获取WIFIMAC
        /// </summary>
        /// <param name="wifimac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            // Reads the 2.4 GHz Wi-Fi MAC from the MAC list.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_macaddr_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            wifimac = SubStringEx(Result, "<wifi_2g_mac>", "</wifi_2g_mac>").ToUpper();
            // If wifi_2g_mac is missing, falls back to the wifi_mac tag, which WriteWIFIMAC
            // writes. Either value is uppercased.
            if (wifimac == "")
            {
                wifimac = SubStringEx(Result, "<wifi_mac>", "</wifi_mac>").ToUpper();

            }
            msg = !string.IsNullOrEmpty(wifimac) ? Global.language.msgLan.ReadWIFIMACSucc : Global.language.msgLan.ReadWIFIMACFail;
            return !string.IsNullOrEmpty(wifimac);
        }

        /// <summary>
        /// 重启
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Restart(ref string msg)
        {
            // Sends router_call_reboot. Success is "OK" in the reply; ChangeMode relies on this
            // method's message.
            string datagram = "<?xml version: \"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>router</obj_path>"
                                   + "<obj_method>router_call_reboot</obj_method></param>"
                                   + "</RGW>";

            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.RestartSucc;
                return true;
            }
            msg = Global.language.msgLan.RestartFail;
            return false;
        }


        /// <summary>
        /// 非生产模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool SetNonProductMode(ref string msg)
        {

            // Sets AT*PROD=0 over HTTP. ChangeMode sends the same command over SSH.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>version</obj_path>"
                                    + "<obj_method>set_atcmd_info</obj_method></param>"
                                    + "<version><atcmd>AT*PROD=0</atcmd></version>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SetNonProductModeSucc;
                return true;
            }
            msg = Global.language.msgLan.SetNonProductModeFail;
            return false;
        }

        /// <summary>
        /// 恢复出厂
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Reset(ref string msg)
        {
            // Factory reset. The device reboots after receiving it, so the reply may never arrive.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>router</obj_path>"
                                   + "<obj_method>router_call_rst_factory</obj_method></param>"
                                   + "</RGW>";
            // Any exception from the post is swallowed, so a dropped connection during reboot does
            // not stop the caller.
            try
            {
                GetData(datagram);
            }
            catch (Exception)
            { 
              //暂时不做处理
            }
            //发送指令后会自动重启，但是系统这里捕捉不住重启，一定要捕捉到重启的返回，所以抛出松故以继续进行后续功能、
            msg = Global.language.msgLan.ResetSucc;
            // Reports success without looking at Result.
            return true;

        }

        /// <summary>
        /// 写入5G WIFIMAC
        /// </summary>
        /// <param name="g5wifimac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Write5GWIFIMAC(string g5wifimac, ref string msg)
        {
            // The MAC is uppercased before sending, the same way the 5G reader returns it.
            string message = "<wifi_5g_mac>" + g5wifimac.ToUpper() + "</wifi_5g_mac>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>version</obj_path>"
                                    + "<obj_method>set_macaddr_info</obj_method></param>"
                                    + "<version>" + message + "</version>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteWIFIMACSucc + "[5G]";
                return true;
            }
            msg = Global.language.msgLan.WriteWIFIMACFail + "[5G]";
            return false;
        }

        /// <summary>
        /// 开环境模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool SetProductMode(ref string msg)
        {
            // Sets AT*PROD=1 over HTTP. SetNetworkport sends the same command over SSH.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>set_atcmd_info</obj_method></param>"
                                   + "<version><atcmd>AT*PROD=1</atcmd></version>"
                                   + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SetProductModeSucc;
                return true;
            }
            msg = Global.language.msgLan.SetProductModeFail;
            return false;
        }

        /// <summary>
        /// 写Band
        /// </summary>
        /// <param name="lteBand"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WriteLteBand(string lteBand, ref string msg)
        {
            // Appends the value to AT*LTEBAND= and sends it through SetatCmdInfo. Success follows
            // SetatCmdInfo's "OK" check, and its message is replaced.
            if (SetatCmdInfo("AT*LTEBAND=" + lteBand, null, ref msg))
            {
                msg = Global.language.msgLan.WriteBANDSucc + "[lte]";
                return true;
            }
            msg = Global.language.msgLan.WriteBANDFail + "[lte]";
            return false;
        }


        /// <summary>
        /// 写入MAC
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WriteMAC(string mac, ref string msg)
        {
            // Sends AT+MIFIMAC=W, plus the given MAC through SetatCmdInfo; the value is not
            // uppercased here.
            if (SetatCmdInfo("AT+MIFIMAC=W," + mac, null, ref msg))
            {
                msg = Global.language.msgLan.WriteMACSucc;
                return true;
            }
            msg = Global.language.msgLan.WriteMACFail;
            return false;
        }

        /// <summary>
        /// 写入网口mac信息
        /// </summary>
        /// <param name="lanMAC"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WriteLanMAC(string lanMAC, ref string msg)
        {
            // Writes lan_mac uppercased through set_macaddr_info, though ReadLanMAC returns the
            // value without case change.
            string message = "<lan_mac>" + lanMAC.ToUpper() + "</lan_mac>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>version</obj_path>"
                                    + "<obj_method>set_macaddr_info</obj_method></param>"
                                    + "<version>" + message + "</version>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteLanMACSucc;
                return true;
            }
            msg = Global.language.msgLan.WriteLanMACFail;
            return false;
        }

        /// <summary>
        /// 写pcbasn
        /// </summary>
        /// <param name="pcbasn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WritePCBASN(string pcbasn, ref string msg)
        {
            // Writes pcbasn through set_sn_imei_info, the call WriteSN and WriteIMEI also use,
            // each sending one element.
            string message = "<pcbasn>" + pcbasn + "</pcbasn>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>version</obj_path>"
                                    + "<obj_method>set_sn_imei_info</obj_method></param>"
                                    + "<version>" + message + "</version>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WritePCBASNSucc;
                return true;
            }
            msg = Global.language.msgLan.WritePCBASNFail;
            return false;
        }

        /// <summary>
        /// 写sn
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WriteSN(string sn, ref string msg)
        {
            // Writes the sn element alone; other fields of set_sn_imei_info are not included in
            // the request.
            string message = "<sn>" + sn + "</sn>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>version</obj_path>"
                                    + "<obj_method>set_sn_imei_info</obj_method></param>"
                                    + "<version>" + message + "</version>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteSNSucc;
                return true;
            }
            msg = Global.language.msgLan.WriteSNFail;
            return false;
        }

        /// <summary>
        /// 写入WIFIMAC
        /// </summary>
        /// <param name="wifimac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WriteWIFIMAC(string wifimac, ref string msg)
        {
            // Writes wifi_mac uppercased; ReadWIFIMAC reads this tag back when wifi_2g_mac is
            // missing.
            string message = "<wifi_mac>" + wifimac.ToUpper() + "</wifi_mac>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>version</obj_path>"
                                    + "<obj_method>set_macaddr_info</obj_method></param>"
                                    + "<version>" + message + "</version>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteWIFIMACSucc;
                return true;
            }
            msg = Global.language.msgLan.WriteWIFIMACFail;
            return false;
        }

        /// <summary>
        /// 写IMEI
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WriteIMEI(string imei, ref string msg)
        {
            // Writes the IMEI, then optionally refreshes the WebUI account that depends on it.
            string message = "<imei>" + imei + "</imei>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                                    + "<RGW><param><method>call</method>"
                                    + "<session>000</session>"
                                    + "<obj_path>version</obj_path>"
                                    + "<obj_method>set_sn_imei_info</obj_method></param>"
                                    + "<version>" + message + "</version>"
                                    + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                // With WebUIpwd "YES", router_create_account is called and
                // Global.GetWebUIPassWordFromIMEI is given the session id. Either failure returns
                // false even though the IMEI write itself succeeded.
                if (Global.appConfig.WebUIpwd == "YES")
                {
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                             + "<RGW><param><method>call</method>"
                             + "<session>000</session>"
                             + "<obj_path>router</obj_path>"
                             + "<obj_method>router_create_account</obj_method></param>"
                             + "</RGW>";
                    GetData(datagram);
                    if (-1 == Result.IndexOf("OK"))
                    {
                        msg = "WebUI密码刷新失败。";
                        return false;
                    }
                    // Uses the current m_CGSID, so this must run within the session that wrote the
                    // IMEI.
                    if (!Global.GetWebUIPassWordFromIMEI(m_CGSID))
                    {
                        msg = "WebUI密码获取失败。";
                        return false;
                    }
                }
                msg = Global.language.msgLan.WriteIMEISucc;
                return true;
            }
            msg = Global.language.msgLan.WriteIMEIFail;
            return false;
        }

        /// <summary>
        /// The same account refresh WriteIMEI performs, without writing an IMEI and without
        /// checking the WebUIpwd setting. msg stays unchanged on success.
        /// </summary>
        public bool UpdateIMEI(ref string msg)
        {
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?>"
                             + "<RGW><param><method>call</method>"
                             + "<session>000</session>"
                             + "<obj_path>router</obj_path>"
                             + "<obj_method>router_create_account</obj_method></param>"
                             + "</RGW>";
            GetData(datagram);
            if (-1 == Result.IndexOf("OK"))
            {
                msg = "WebUI密码刷新失败。";
                return false;
            }
            if (!Global.GetWebUIPassWordFromIMEI(m_CGSID))
            {
                msg = "WebUI密码获取失败。";
                return false;
            }
            return true;

        }


        /// <summary>
        /// 写入band
        /// </summary>
        /// <param name="bandW"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool WriteBand(string bandW, ref string msg)
        {
            // Sends AT*BAND= plus the given value through SetatCmdInfo.
            if (SetatCmdInfo("AT*BAND=" + bandW, null, ref msg))
            {
                msg = Global.language.msgLan.WriteBANDSucc;
                return true;
            }
            msg = Global.language.msgLan.WriteBANDFail;
            return false;
        }



        /// <summary>
        /// 读取WIFIKEY信息
        /// </summary>
        /// <param name="wifikey"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {

            // Same logic as Read5GSSID, applied to the wifi_if_24G block. The SSID goes into ssid
            // and the key into wifikey.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>wireless</obj_path>"
                                   + "<obj_method>wifi_get_detail</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            // Narrowing to the 2.4 GHz element first keeps 5 GHz entries with the same ssidN names
            // out of the search.
            string data = SubStringEx(Result, "<wifi_if_24G>", "</wifi_if_24G>");
            if (Global.appConfig.P50NewRule == "YES")
            {
                string wifiKeyStr = SubStringEx(data, "<ssid0>", "</ssid0>");
                ssid = SubStringEx(wifiKeyStr, "<ssid>", "</ssid>");
                wifikey = SubStringEx(wifiKeyStr, "<key>", "</key>");
                WifiKeyUnicode(ref wifikey);

                msg = Global.language.msgLan.ReadWIFIKEYSucc;
                return true;
            }
            else
            {
                // Throws FormatException when n_ssid is missing or not a number. A count of 0
                // skips the loop and returns false.
                int ssidCount = Convert.ToInt32(SubStringEx(data, "<n_ssid>", "</n_ssid>"));
                for (int i = 0; i < ssidCount; i++)
                {
                    string ssid2 = "ssid" + i;
                    ssid2 = SubStringEx(data, "<" + ssid2 + ">", "</" + ssid2 + ">");
                    string disabled = SubStringEx(ssid2, "<disabled>", "</disabled>");
                    if ("0".Equals(disabled))
                    {
                        ssid = SubStringEx(ssid2, "<ssid>", "</ssid>");
                        wifikey = SubStringEx(ssid2, "<key>", "</key>");
                        WifiKeyUnicode(ref wifikey);
                        msg = Global.language.msgLan.ReadWIFIKEYSucc;
                        return true;
                    }
                }
                msg = Global.language.msgLan.ReadWIFIKEYFail;
                return false;
            }
        }

        /// <summary>
        /// Converts a key returned as hex groups into text when WifiTranscode is "YES"; otherwise
        /// it leaves the key unchanged.
        /// </summary>
        private void WifiKeyUnicode(ref string wifikey)
        {
            if (Global.appConfig.WifiTranscode.Equals("YES"))
            {
                // Each group of four hex digits gives one byte, so a 16-character key gives 4
                // bytes. If the length is not a multiple of four, the last Substring runs past the
                // end and throws ArgumentOutOfRangeException.
                int unicodeArratSize = wifikey.Length / 4;
                byte[] unicodeArrat = new byte[unicodeArratSize];//每个字符由四个16进制数组成，一个byte8bit
                for (int i = 0; i < wifikey.Length; i = i + 4)
                {
                    string tempStr = wifikey.Substring(i, 4);
                    // Casting to byte keeps only the low 8 bits. "0041" gives 0x41 and "0141" also
                    // gives 0x41.
                    unicodeArrat[i / 4] = (byte)Convert.ToInt32(tempStr, 16);
                }
                // The bytes are decoded as UTF-8, so multi-byte characters come back whole. For
                // example, "00C300A9" gives bytes C3 A9, which decode to "é".
                wifikey = Encoding.UTF8.GetString(unicodeArrat);
            }
        }
        /// <summary>
        /// 获取SN
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadSN(ref string sn, ref string msg)
        {
            // Reads sn from get_sn_imei_info; a non-empty value means success.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_sn_imei_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            sn = SubStringEx(Result, "<sn>", "</sn>");
            msg = !string.IsNullOrEmpty(sn) ? Global.language.msgLan.ReadSNSucc : Global.language.msgLan.ReadSNFail;
            return !string.IsNullOrEmpty(sn);
        }

        /// <summary>
        /// 读取SIM卡是否在位
        /// </summary>
        /// <param name="sim"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadSIM(ref string sim, ref string msg)
        {
            // Reads sim_status from get_sim_status, the same call ReadLockPn uses.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>sim</obj_path>"
                                   + "<obj_method>get_sim_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            sim = SubStringEx(Result, "<sim_status>", "</sim_status>");
            // The ref is replaced with readable text. Only "1" counts as inserted, and any other
            // value, including empty, reads as not inserted.
            if ("1".Equals(sim))
            {
                sim = "SIM inserted";
                msg = Global.language.msgLan.ReadSIMSucc;
                return true;
            }
            else
            {
                sim = "SIM not inserted";
                msg = Global.language.msgLan.ReadSIMFail;
                return false;
            }
        }

        /// <summary>
        /// 读取SD卡是否在位
        /// </summary>
        /// <param name="sd"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadSD(ref string sd, ref string msg)
        {
            // Reads sdcard from get_sdcard and judges it by the word "not" rather than by a
            // number.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_sdcard</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            sd = SubStringEx(Result, "<sdcard>", "</sdcard>");
            // Any value containing "not" fails. An empty or missing value contains no "not", so it
            // counts as success.
            if (-1 != sd.IndexOf("not"))
            {
                msg = Global.language.msgLan.ReadSDFail;
            }
            else
            {
                msg = Global.language.msgLan.ReadSDSucc;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 射频校准检测
        /// </summary>
        /// <param name="gsm"></param>
        /// <param name="td"></param>
        /// <param name="lte"></param>
        /// <param name="wcdma"></param>
        /// <param name="nr"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {
            // Reads the calibration file status once from get_rf_files_status, then checks each
            // radio type that rfCheckConfig enables.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_rf_files_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            // Each flag starts true, so a disabled check cannot fail the final AND. The ref string
            // for a disabled check keeps the caller's value.
            bool Bgsm = true, Btd = true, Blte = true, Bwcdma = true, Bnr = true;

            if (Global.rfCheckConfig.Gsm)
            {
                // Each enabled check turns the tag into "Pass" when it reads exactly "1" and
                // "Fail" for anything else, including a missing tag.
                gsm = "1".Equals(SubStringEx(Result, "<GsmCalData>", "</GsmCalData>")) ? "Pass" : "Fail";
                Bgsm = "Pass".Equals(gsm);
            }

            if (Global.rfCheckConfig.Td)
            {
                td = "1".Equals(SubStringEx(Result, "<TdCalData>", "</TdCalData>")) ? "Pass" : "Fail";
                Btd = "Pass".Equals(td);
            }

            if (Global.rfCheckConfig.Lte)
            {
                lte = "1".Equals(SubStringEx(Result, "<LteCalData>", "</LteCalData>")) ? "Pass" : "Fail";
                Blte = "Pass".Equals(lte);
            }

            if (Global.rfCheckConfig.Wcdma)
            {
                // If either the analysis or the aplp_rf_pd setting is on, a stricter rule applies.
                // Calibration must be "1", and so must either the analysis or the PD calibration
                // tag, whichever setting turned the rule on.
                if (Global.rfCheckConfig.analysis || Global.rfCheckConfig.aplp_rf_pd)
                {
                    // For example, calibration "1", analysis "0" and PD "1" passes. Calibration
                    // "0" fails whatever the other two say.
                    if ("1".Equals(SubStringEx(Result, "<aplp_rf_calibration>", "</aplp_rf_calibration>")) && ("1".Equals(SubStringEx(Result, "<aplp_rf_analysis>", "</aplp_rf_analysis>")) || "1".Equals(SubStringEx(Result, "<aplp_rf_pd_calibration>", "</aplp_rf_pd_calibration>"))))
                    {
                        wcdma = "Pass";
                    }
                    else
                    {
                        wcdma = "Fail";
                    }
                }
                else
                {
                    if ("1".Equals(SubStringEx(Result, "<aplp_rf_calibration>", "</aplp_rf_calibration>")))
                    {
                        wcdma = "Pass";
                    }
                    else
                    {
                        wcdma = "Fail";
                    }
                }
                Bwcdma = "Pass".Equals(wcdma);
            }

            if (Global.rfCheckConfig.NR)
            {
                nr = "1".Equals(SubStringEx(Result, "<NRCalData>", "</NRCalData>")) ? "Pass" : "Fail";
                Bnr = "Pass".Equals(nr);
            }

            // Succeeds only if every enabled check passed.
            if (Bgsm && Btd && Blte && Bwcdma && Bnr)
            {
                msg = Global.language.msgLan.RFCheckSucc;
                return true;
            }

            msg = Global.language.msgLan.RFCheckFail;
            return false;
        }

        /// <summary>
        /// 获取充电信息
        /// </summary>
        /// <param name="charger"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadCHARGER(ref string charger, ref string msg)
        {
            // Reads status from get_battery_info and replaces the ref with a readable name.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_battery_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            charger = SubStringEx(Result, "<status>", "</status>");
            // Only "0" is success. "1" and "2" get names but still return false, and any other
            // value becomes the unknown text.
            if ("0".Equals(charger))
            {
                charger = "Charging";
                msg = Global.language.msgLan.ReadCHARGERSucc;
                return true;
            }
            else
            {
                if ("1".Equals(charger))
                {
                    charger = "DisCharging";
                }
                else if ("2".Equals(charger))
                {
                    charger = "No battery";
                }
                else
                {
                    charger = "Unknown staus";
                }

                msg = Global.language.msgLan.ReadCHARGERFail;
            }
            return false;
        }

        /// <summary>
        /// 获取当前工作模式
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadMode(ref ProductionModeType mode, ref string msg)
        {
            // Reads product_mode: "0" gives NonProductionMode and "1" gives ProductionMode, each
            // with its own success message.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                  + "<RGW><param><method>call</method>"
                                  + "<session>000</session>"
                                  + "<obj_path>version</obj_path>"
                                  + "<obj_method>get_product_mode</obj_method></param>"
                                  + "</RGW>";
            GetData(datagram);
            string str = SubStringEx(Result, "<product_mode>", "</product_mode>");
            if ("0".Equals(str))
            {
                mode = ProductionModeType.NonProductionMode;
                msg = Global.language.msgLan.ReadNonProductionModeSucc;
            }
            else if ("1".Equals(str))
            {
                mode = ProductionModeType.ProductionMode;
                msg = Global.language.msgLan.ReadProductionModeSucc;
            }
            else
            {
                mode = ProductionModeType.UnKnown;
                msg = Global.language.msgLan.ReadModeFail;
                return false;
            }
            // Here mode is always one of the two known values, so this returns true; the UnKnown
            // case has already returned false above.
            return mode != ProductionModeType.UnKnown;
        }

        /// <summary>
        /// 开始测试按键
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool KeyTestStart(ref string msg)
        {
            // Sends key_test_start. msg is not changed.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>key_test_start</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            // Lowercases the reply first, so "OK", "ok" or "Ok" anywhere in it counts as success.
            return -1 != Result.ToLower().IndexOf("ok");
        }

        /// <summary>
        /// 获取IMEI
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadIMEI(ref string imei, ref string msg)
        {
            // Reads imei from get_sn_imei_info. ONAT uses the result to derive its password.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_sn_imei_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            imei = SubStringEx(Result, "<imei>", "</imei>");
            msg = !string.IsNullOrEmpty(imei) ? Global.language.msgLan.ReadIMEISucc : Global.language.msgLan.ReadIMEIFail;
            // An empty IMEI closes the local session, so the next Connect logs in again before
            // further requests.
            if (string.IsNullOrEmpty(imei))
            {
                Close();
            }

            return !string.IsNullOrEmpty(imei);
        }

        /// <summary>
        /// 获取ICCID
        /// </summary>
        /// <param name="iccid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadICCID(ref string iccid, ref string msg)
        {
            // Reads iccid from get_iccid; a non-empty value means success.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_iccid</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            iccid = SubStringEx(Result, "<iccid>", "</iccid>");
            if (!string.IsNullOrEmpty(iccid))
            {
                msg = Global.language.msgLan.ReadICCIDSucc;
                return true;
            }

            msg = Global.language.msgLan.ReadICCIDFail;
            return false;
        }

        /// <summary>
        /// 读AP版本
        /// </summary>
        /// <param name="apVer"></param>
        /// <param name="apVerTime"></param>
        /// <param name="apVerOwn"></param>
        /// <param name="apVerTimeOwn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadAPVer(ref string apVer, ref string apVerTime, ref string apVerOwn, ref string apVerTimeOwn, ref string msg)
        {
            // Reads four values from one get_version reply. Only sw_version decides success; the
            // other three may come back empty.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_version</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            apVer = SubStringEx(Result, "<sw_version>", "</sw_version>");
            apVerTime = SubStringEx(Result, "<build_time>", "</build_time>");
            apVerOwn = SubStringEx(Result, "<internal_sw_version>", "</internal_sw_version>");
            apVerTimeOwn = SubStringEx(Result, "<internal_build_time>", "</internal_build_time>");
            if (string.IsNullOrEmpty(apVer))
            {
                msg = Global.language.msgLan.ReadAPVerFail;
            }
            else
            {
                msg = Global.language.msgLan.ReadAPVerSucc;
            }
            return !string.IsNullOrEmpty(apVer);
        }

        /// <summary>
        /// 读取cp版本
        /// </summary>
        /// <param name="cpVer"></param>
        /// <param name="cpTime"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg)
        {
            // Prefers baseband_version and baseband_build_time, falling back to sw_version and
            // build_time from the same reply.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_version</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            cpVer = SubStringEx(Result, "<baseband_version>", "</baseband_version>");
            // The fallback applies when the baseband value is empty or is only digits and dots.
            // "1.2.3" becomes "123", so sw_version is used, while "V1.0" is kept.
            if (cpVer == "" || IsCPVer(cpVer))
            {
                cpVer = SubStringEx(Result, "<sw_version>", "</sw_version>");
            }
            cpTime = SubStringEx(Result, "<baseband_build_time>", "</baseband_build_time>");
            // The build time falls back on its own test, so the version and time may come from
            // different tags.
            if (cpTime == "")
            {
                cpTime = SubStringEx(Result, "<build_time>", "</build_time>");
            }
            msg = !string.IsNullOrEmpty(cpVer) ? Global.language.msgLan.ReadCPVerSucc : Global.language.msgLan.ReadCPVerFail;
            // If neither tag gives a version, the session is closed, as in ReadIMEI.
            if (string.IsNullOrEmpty(cpVer))
            {
                Close();
            }
            return !string.IsNullOrEmpty(cpVer);
        }

        /// <summary>
        /// True when the text, with dots removed, is non-empty and all digits. A value made only of
        /// dots becomes "" and gives false.
        /// </summary>
        private bool IsCPVer(string cpVer)
        {
            cpVer = cpVer.Replace(".", "");
            return !string.IsNullOrEmpty(cpVer) && cpVer.All(char.IsDigit);
        }

        /// <summary>
        /// Switches cards through the doublecard object, but only when current_card differs from
        /// the target. After a confirmed switch it waits the configured eSIM time.
        /// </summary>
        internal bool Switch_card2(SimCardType sIM, ref string msg)
        {
            //设置不记录IMEI
            SetatCmdInfo("AT+FLASHBP=0", null, ref msg);  
            // Both AT commands are sent before reading the configuration, and their results are
            // ignored. msg may carry SetatCmdInfo's text if no switch follows.
            SetatCmdInfo("AT+DEFAULTCARD=1", null, ref msg);

            
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                    + "<session>000</session><obj_path>doublecard</obj_path>"
                    + "<obj_method>get_doublecard_conf</obj_method></param></RGW>";
            // One read of get_doublecard_conf gives current_card. The target numbers are SIM 0,
            // ESIM1 1, ESIM2 2 and ESIM3 3.
            GetData(datagram);
            string data = Result;
            string cur = SubStringEx(Result, "<current_card>", "</current_card>");
            //卡切换
            if (sIM == SimCardType.SIM)
            {
                // If the card is already the target, nothing is sent and true is returned without
                // waiting.
                if (!"0".Equals(cur))
                {
                    string setData = "<current_card>0</current_card>";
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>doublecard</obj_path>"
                        + "<obj_method>set_doublecard_conf</obj_method></param><doublecard>" + setData + "</doublecard></RGW>";
                    GetData(datagram);
                    if (-1 == Result.IndexOf("OK"))
                    {
                        msg = "切换SIM失败";
                        return false;
                    }
                    // The wait runs only after the device answered "OK", so a failed switch
                    // returns at once with its message.
                    Thread.Sleep(Global.funcTestCfg.GetEsimWait());

                }
            }
            else if (sIM == SimCardType.ESIM1)
            {
                if (!"1".Equals(cur))
                {
                    string setData = "<current_card>1</current_card>";
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>doublecard</obj_path>"
                        + "<obj_method>set_doublecard_conf</obj_method></param><doublecard>" + setData + "</doublecard></RGW>";
                    GetData(datagram);
                    if (-1 == Result.IndexOf("OK"))
                    {
                        msg = "切换ESIM1失败";
                        return false;
                    }
                    Thread.Sleep(Global.funcTestCfg.GetEsimWait());

                }
            }
            else if (sIM == SimCardType.ESIM2)
            {
                if (!"2".Equals(cur))
                {
                    string setData = "<current_card>2</current_card>";
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>doublecard</obj_path>"
                        + "<obj_method>set_doublecard_conf</obj_method></param><doublecard>" + setData + "</doublecard></RGW>";
                    GetData(datagram);
                    if (-1 == Result.IndexOf("OK"))
                    {
                        msg = "切换ESIM2失败";
                        return false;
                    }
                    Thread.Sleep(Global.funcTestCfg.GetEsimWait());

                }
            }
            else if (sIM == SimCardType.ESIM3)
            {
                if (!"3".Equals(cur))
                {
                    string setData = "<current_card>3</current_card>";
                    datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?><RGW><param><method>call</method>"
                        + "<session>000</session><obj_path>doublecard</obj_path>"
                        + "<obj_method>set_doublecard_conf</obj_method></param><doublecard>" + setData + "</doublecard></RGW>";
                    GetData(datagram);
                    if (-1 == Result.IndexOf("OK"))
                    {
                        msg = "切换ESIM3失败";
                        return false;
                    }
                    Thread.Sleep(Global.funcTestCfg.GetEsimWait());

                }
            }
            // Also reached for card types with no branch, such as SIM2, which return true without
            // any switch request.
            return true;

        }

        /// <summary>
        /// 读取电话号码
        /// </summary>
        /// <param name="msisdn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadMSISDN(ref string msisdn, ref string msg)
        {
            msisdn = "";
            msg = "";
            return true;
        }

        /// <summary>
        /// 检查WIFI校准状态
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool CheckWIFICAL(ref string msg)
        {
            // Reads calibration_status_response from wifi_get_calibration_status.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>wireless</obj_path>"
                                   + "<obj_method>wifi_get_calibration_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            Result = SubStringEx(Result, "<calibration_status_response>", "</calibration_status_response>").Trim();

            if ("0".Equals(Result))
            {
                msg = "未进行wifi校准";
                return false;
            }
            else if ("1".Equals(Result))
            {
                msg = "已进行wifi校准";
                return true;
            }
            msg = "未知的wifi校准状态";
            return false;
        }

        /// <summary>
        /// 检查WIFI状态
        /// </summary>
        /// <param name="wifi"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool ReadWIFI(ref string wifi, ref string msg)
        {
            // Reads STATUS_24G from router_get_wifi_status: "1" gives PASS and true, "0" gives
            // FAIL, and anything else gives UNKNOWN.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>router</obj_path>"
                                   + "<obj_method>router_get_wifi_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            string wifi_status = SubStringEx(Result, "<STATUS_24G>", "</STATUS_24G>");

            if ("1".Equals(wifi_status.Trim()))
            {
                wifi = "PASS";
                msg = Global.language.msgLan.ReadWIFISucc;
                return true;
            }
            else if ("0".Equals(wifi_status.Trim()))
            {
                wifi = "FAIL";
            }
            else
            {
                wifi = "UNKNOWN";
            }

            msg = Global.language.msgLan.ReadWIFIFail;
            return false;
        }

        /// <summary>
        /// 检查5GWIFI状态
        /// </summary>
        /// <param name="wifi"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool Read5GWIFI(ref string wifi, ref string msg)
        {
            // Same request as ReadWIFI but reads STATUS_5G, with the same PASS, FAIL and UNKNOWN
            // mapping.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>router</obj_path>"
                                   + "<obj_method>router_get_wifi_status</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            string wifi_status = SubStringEx(Result, "<STATUS_5G>", "</STATUS_5G>");

            if ("1".Equals(wifi_status.Trim()))
            {
                wifi = "PASS";
                msg = Global.language.msgLan.Read5GWIFISucc;
                return true;
            }
            else if ("0".Equals(wifi_status.Trim()))
            {
                wifi = "FAIL";
            }
            else
            {
                wifi = "UNKNOWN";
            }

            msg = Global.language.msgLan.Read5GWIFIFail;
            return false;
        }

        /// <summary>
        /// OLED亮灯
        /// </summary>
        /// <param name="oledOn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool OledOn(ref string oledOn, ref string msg)
        {
            // Sets lcd_bl to 1 through set_lcd_info and writes PASS or FAIL into the ref according
            // to "OK" in the reply.
            string message = "<lcd_bl>1</lcd_bl>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>set_lcd_info</obj_method></param>"
                                   + "<version>" + message + "</version>"
                                   + "</RGW>";
            GetData(datagram);

            if (-1 != Result.IndexOf("OK"))
            {
                oledOn = "PASS";
                msg = Global.language.msgLan.OledOnSucc;
                return true;
            }

            oledOn = "FAIL";
            msg = Global.language.msgLan.OledOnFail;
            return false;
        }

        /// <summary>
        /// OLED关灯
        /// </summary>
        /// <param name="oledOff"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        internal bool OledOff(ref string oledOff, ref string msg)
        {
            // Sets lcd_bl to 0; otherwise the same as OledOn.
            string message = "<lcd_bl>0</lcd_bl>";
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>set_lcd_info</obj_method></param>"
                                   + "<version>" + message + "</version>"
                                   + "</RGW>";
            GetData(datagram);

            if (-1 != Result.IndexOf("OK"))
            {
                oledOff = "PASS";
                msg = Global.language.msgLan.OledOffSucc;
                return true;
            }

            oledOff = "FAIL";
            msg = Global.language.msgLan.OledOffFail;
            return false;
        }
        /// <summary>
        ///  读投屏宝参数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="msg"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        internal bool ReadScreanInfo(ref string value, ref string msg,int type)
        {
            // Reads four values from one get_screen_casting_info call, with type picking the
            // field: 0 is nal, 1 is device_model, 2 is customer_code and 3 is short_code.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>get_screen_casting_info</obj_method></param>"
                                   + "</RGW>";
            GetData(datagram);
            string strMsg ="";
            if (type == 0)
            {
                // The presence check looks for the bare name anywhere in the reply, not the full
                // tag, so text containing that name passes even if the tag itself is missing,
                // leaving value empty.
                if (-1 != Result.IndexOf("nal"))
                {
                    value = SubStringEx(Result, "<nal>", "</nal>");
                    msg = "读Nal成功.";
                    return true;
                }
                strMsg = "[Nal]";
            }
            else if (type == 1)
            {
                if (-1 != Result.IndexOf("device_model"))
                {
                    value = SubStringEx(Result, "<device_model>", "</device_model>");
                    msg = "读DeviceModel成功.";
                    return true;
                }
                strMsg = "[DeviceModel]";
            }

            else if (type == 2)
            {
                if (-1 != Result.IndexOf("customer_code"))
                {
                    value = SubStringEx(Result, "<customer_code>", "</customer_code>");
                    msg = "读CustomerCode成功.";
                    return true;
                }
                strMsg = "[CustomerCode]";
            }
            else if (type == 3)
            {
                if (-1 != Result.IndexOf("short_code"))
                {
                    value = SubStringEx(Result, "<short_code>", "</short_code>");
                    msg = "读ShortCode成功.";
                    return true;
                }
                strMsg = "[ShortCode]";
            }

            // Reached when the field is absent, or with an empty label when type is outside 0..3;
            // value is left unchanged.
            msg = "投屏宝信息读取失败" + strMsg + ".";
            return false;
        }

        /// <summary>
        /// 刷入投屏宝参数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="msg"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        internal bool WriteScreanInfo(ref string value, ref string msg, int type)
        {
            // type picks the element, using the same numbers as ReadScreanInfo. The value goes
            // into the XML without escaping.
            string message = "";
            string strMsg = "";
            if (type == 0)
            {
                message = "<nal>" + value + "</nal>";
                strMsg = "[Nal]";
            }
            else if (type == 1)
            {
                message = "<device_model>" + value + "</device_model>";
                strMsg = "[DeviceModel]";
            }
            else if (type == 2)
            {
                message = "<customer_code>" + value + "</customer_code>";
                strMsg = "[CustomerCode]";
            }
            else if (type == 3)
            {
                message = "<short_code>" + value + "</short_code>";
                strMsg = "[ShortCode]";
            }
            // For a type outside 0..3 the version element is empty, the request is still sent, and
            // the message label is blank.
            string datagram = "<?xml version=\"1.0\" encoding=\"US - ASCII\"?> "
                                   + "<RGW><param><method>call</method>"
                                   + "<session>000</session>"
                                   + "<obj_path>version</obj_path>"
                                   + "<obj_method>set_screen_casting_info</obj_method></param>"
                                   + "<version>" + message + "</version>"
                                   + "</RGW>";
            GetData(datagram);
            if (-1 != Result.IndexOf("OK"))
            {
                msg = "投屏宝信息写入成功" + strMsg + ".";
                return true;
            }
            msg = "投屏宝信息写入失败" + strMsg + ".";
            return false;
        }



        #endregion
    }
    #endregion



}
