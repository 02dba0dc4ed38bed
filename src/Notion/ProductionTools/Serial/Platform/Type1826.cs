/*
 * Drives a device under production test. Each override builds either an AT command or a shell
 * command string and sends it through ExecCmd, through a fresh AsyncSerialPort, or through an SSH
 * helper. It then judges the reply by searching it for markers such as "OK", "ERROR" or a reply
 * prefix. Read values come back through ref parameters, and msg is set to a localized success or
 * failure text from Global.language, often with the transport's own message appended. Global
 * settings (appConfig, singleWrite, funcTestCfg, rfCheckConfig) pick which command variant a
 * method uses, and some calls depend on order, such as KeyTest preparing the files that
 * ReadKeyTest later reads.
 */
using Notion.ProductionTools;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using System;
using System.Linq;
using System.Threading;

using Notion.ProductionTools.Serial;
using Notion.ProductionTools.Serial.Base;

namespace Notion.ProductionTools.Serial.Platform
{
    /// <summary>
    /// Platform-specific command sequences for the base class's device operations. Operations not
    /// overridden here fall back to AbstractCPBase, and ReadCHARGER calls the base version
    /// explicitly when OpenWrt is not "YES". Plain shell command strings go to ExecCmd with the
    /// third argument true, while strings beginning with "AT" or "at" go with false.
    /// </summary>
    public class Type1826 : AbstractCPBase, IFrameworkFuntion
    {
        /// <summary>
        /// Holds no fields of its own; every method reads the shared Global settings at the moment
        /// it is called.
        /// </summary>
        public Type1826()
        {
        }

        /// <summary>
        /// 读ICCID
        /// </summary>
        /// <param name="iccid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override bool ReadICCID(ref string iccid, ref string msg)
        {
            // The reply is judged twice: first its overall OK/ERROR status, then the value is
            // extracted from it.
            string cmd = @"AT*ICCID?";

            string retMsg = ExecCmd(cmd, ref msg, false, true);

            // A reply needs OK and must contain no ERROR anywhere, so a reply holding both counts
            // as failure. Here msg is replaced without the transport text, unlike the later
            // failure path.
            if (retMsg.IndexOf("OK") == -1 || retMsg.IndexOf("ERROR") != -1)
            {
                msg = Global.language.msgLan.ReadICCIDFail;
                return false;
            }

            // HandleCmd turns the query into the key that GetReadValue uses to find the value
            // inside the reply text.
            string key = HandleCmd(cmd);

            if (GetReadValue(retMsg, key, ref iccid) && !string.IsNullOrEmpty(iccid))
            {
                // An ICCID containing eighteen consecutive '0' characters counts as a failed read
                // even though the command itself succeeded.
                if (iccid.IndexOf("000000000000000000") == -1)
                {
                    msg = Global.language.msgLan.ReadICCIDSucc;
                    return true;
                }

            }


            // Reached when extraction fails, the value is empty, or it holds the zero run;
            // whatever ExecCmd left in msg is kept after the failure text.
            msg = Global.language.msgLan.ReadICCIDFail + msg;

            return false;
        }

        /// <summary>
        /// 读SIM是否在位
        /// </summary>
        public override bool ReadSIM(ref string sim, ref string msg)
        {

            // Selects card slot 0, then turns the radio function off and on before running the
            // detection query. The replies of these setup commands are not inspected; only the
            // detection reply decides the result.
            string cmd = "AT+DOUBLECARD=0";
            ExecCmd(cmd, ref msg, false, true);
            string cmd0 = "AT+CFUN=0";
            ExecCmd(cmd0, ref msg, false, true);
            // Blocks the calling thread; with the second sleep, the method takes at least six
            // seconds plus command time.
            Thread.Sleep(3000);
            string cmd1 = "AT+CFUN=1";
            ExecCmd(cmd1, ref msg, false, true);
            Thread.Sleep(3000);
            string cmdq = "AT*SIMDETEC=1";

            // The detection reply is the only one kept, and both the success and the failure
            // branches read it.
            string retMsg = ExecCmd(cmdq, ref msg, false, true);

            int iOk = retMsg.IndexOf("OK");

            if (iOk != -1)
            {
                // Two reply forms are accepted, with and without a leading "1," field, e.g.
                // "*SIMDETEC: SIM" or "*SIMDETEC: 1,SIM".
                int iSimdetecSIM = retMsg.IndexOf("*SIMDETEC: SIM");
                int iSimdetecOne = retMsg.IndexOf("*SIMDETEC: 1,SIM");

                if (iSimdetecSIM != -1 || iSimdetecOne != -1)
                {
                    sim = "SIM inserted";
                    msg = Global.language.msgLan.ReadSIMSucc;
                    return true;
                }

            }

            // These checks also run when OK was missing, so sim still gets a descriptive status.
            // Every path from here on returns false.
            int iSimdetecNOS = retMsg.IndexOf("*SIMDETEC: NOS");
            int iNosOne = retMsg.IndexOf("*SIMDETEC: 1,NOS");


            if (iSimdetecNOS != -1 || iNosOne != -1)
            {
                sim = "SIM not inserted";
            }
            else
            {
                // Used when the reply matches neither the inserted nor the not-inserted forms,
                // including an empty reply.
                sim = "SIM cannot read status";
            }

            msg = Global.language.msgLan.ReadSIMFail + msg;

            return false;
        }


        /// <summary>
        /// 检测ASR_FLASH分区中DEBUG标志, 并切换到DEBUG模式
        /// </summary>
        public override bool CheckAsrFlag(String chsumValue, ref string mode, ref string msg)
        {
            // Cleared so that earlier text does not leak into this method's messages.
            msg = "";

            bool bStatus = true;

            // chsumValue is sent as the second quoted argument. A value the device rejects
            // produces the "Incorrect verification code" reply handled below.
            String cmd = String.Format(@"at%srvchange=""debug"",""{0}""", chsumValue);

            String retMsg = ExecCmd(cmd, ref msg, false, true);


            // An empty reply is taken as a transport failure, and nothing further is sent.
            if (string.IsNullOrEmpty(retMsg))
            {
                msg = Global.language.msgLan.ATCmdSendErr;
                return false;
            }

            // A rejected verification code stops here, before any flash read, and mode is left
            // unchanged.
            if (retMsg.IndexOf("%SRVCHANGE: Incorrect verification code") != -1)
            {
                msg = Global.language.msgLan.AsrFlagPasswdInValid;

                return false;
            }

            // Without the debug confirmation the method stops before touching flash, and mode
            // keeps its incoming value.
            if (retMsg.IndexOf("%SRVCHANGE: debug mode") == -1)
            {
                msg = Global.language.msgLan.checkAsrFlagFail + "【debug】";
                return false;
            }

            // Set before the flash check, so a caller sees "debug" if any later step fails and the
            // switch back is not confirmed.
            mode = "debug";

            //判断ASR_FLAG分区中标志
            cmd = @"cat /proc/mtd | grep asr_flag";

            retMsg = ExecCmd(cmd, ref msg, true, true);

            // Finds the partition number from the grep output. For example, a last match "mtd7:
            // ... asr_flag" gives iMtd at "mtd7", fileStart at the ": " after it, and Substring(3,
            // fileStart - 3) yields "7".
            int iMtd = retMsg.LastIndexOf("mtd");

            // Default used when no "mtd" text or no ": " separator is found in the reply.
            String mtdFile = "14";
            if (iMtd != -1)
            {
                retMsg = retMsg.Substring(iMtd);
                int fileStart = retMsg.LastIndexOf(": ");

                if (fileStart != -1)
                {
                    mtdFile = retMsg.Substring("mtd".Length, fileStart - "mtd".Length);
                }
            }

            // One-second pause between the partition lookup and the dump.
            Thread.Sleep(1000);

            // hexdump -C prints an ASCII column, which lets the marker strings below be found as
            // plain text in the reply.
            cmd = String.Format(@"cat /dev/mtdblock{0} |hexdump -C", mtdFile);

            retMsg = ExecCmd(cmd, ref msg, true, true);



            // All four marker strings and OK must appear somewhere in the dump reply, and any one
            // missing marks the flag invalid. The result is only recorded here; the method still
            // goes on to switch the mode back.
            if ((
                 retMsg.IndexOf("ATOF") == -1
                || retMsg.IndexOf("OBMD") == -1
                || retMsg.IndexOf("DLFG") == -1
                || retMsg.IndexOf("DLOK") == -1
                ) || retMsg.IndexOf("OK") == -1)
            {

                bStatus = false;
                msg = Global.language.msgLan.AsrFlagInValid;
            }
            else
            {
                msg = Global.language.msgLan.checkAsrFlagSucc;
            }

            // Every path that reached debug mode comes here, so the device is always asked to
            // return to comm mode. A false bStatus from the flash check stays false.
            cmd = String.Format(@"at%srvchange=""comm"",""{0}""", chsumValue);
            retMsg = ExecCmd(cmd, ref msg, false, true);
            // The explicit "comm mode" reply and the final OK are both needed.
            if (retMsg.IndexOf("%SRVCHANGE: comm mode") != -1 && retMsg.IndexOf("OK") != -1)
            {
                // mode becomes "commercial" only with this confirmation; otherwise it stays
                // "debug" and the method returns false.
                mode = "commercial";

            }
            else
            {
                bStatus = false;
            }


            // True only when the debug switch, the flash markers and the switch back to comm mode
            // all succeeded.
            return bStatus;
        }

        /// <summary>
        /// 读MAC地址
        /// </summary>
        public override bool ReadMAC(ref string mac, ref string msg)
        {
            // Same query-then-extract pattern as ReadICCID, but with no zero-run check on the
            // value.
            bool bStatus = false;
            string cmd = @"AT*MRD_WIFIID?";

            string retMsg = ExecCmd(cmd, ref msg, false, true);

            if (retMsg.IndexOf("OK") == -1 || retMsg.IndexOf("ERROR") != -1)
            {
                msg = Global.language.msgLan.ReadMACFail + msg;
                return false;
            }



            string key = HandleCmd(cmd);

            bStatus = GetReadValue(retMsg, key, ref mac);
            // Trim runs before bStatus is tested, so mac must be non-null after GetReadValue even
            // when extraction fails.
            mac = mac.Trim();
            if (!bStatus)
            {
                msg = Global.language.msgLan.ReadMACFail + msg;
                return false;
            }

            msg = Global.language.msgLan.ReadMACSucc;
            return true;
        }
        /// <summary>
        /// 写IMEI
        /// </summary>
        public override bool WriteIMEI(string imei, ref string msg)
        {
            // The IMEI is inserted between fixed leading fields and a trailing ",0"; its length
            // and digits are not checked here.
            string cmd = @"AT*MRD_IMEI=U,0101,19JUN2012," + imei + @",0";

            string retMsg = ExecCmd(cmd, ref msg, false, true);

            // Only OK is required; unlike the read commands, an ERROR elsewhere in the reply is
            // not tested.
            if (retMsg.IndexOf("OK") == -1)
            {
                msg = Global.language.msgLan.WriteIMEIFail;
                return false;
            }

            // The WebUI update runs only when the WebUIpwd setting is "YES" and the global
            // platform is CPE or 1826. The log line prints asterisks instead of a value.
            if (Global.appConfig.WebUIpwd == "YES" &&
              (Global.platformType == PlatformType.TypeCPE || Global.platformType == PlatformType.Type1826))
            {
                Global.logger.Log(NLog.LogLevel.Info, "WebUI密码：******");

                // A failed WebUI update fails the whole write even though the device accepted the
                // IMEI; msg then holds whatever UpdateIMEI left in it.
                bool updateIMEIRet = CPEHttpHelper.GetInstance().Connect().UpdateIMEI(ref msg);
                if (!updateIMEIRet)
                {
                    return false;
                }
            }

            msg = Global.language.msgLan.WriteIMEISucc;

            return true;
        }

        /// <summary>
        /// 读WIFI MAC
        /// </summary>
        public override bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            // wifimac_2gmrd takes precedence. When it is set, the method never reaches the
            // fw_printenv or efuse paths, whatever wifimac_fast says.
            if (Global.singleWrite.wifimac_2gmrd)
            {
                string cmd = "AT*MRD_WIFI2GID?";

                string resp = ExecCmd(cmd, ref msg, false, true);


                if (resp.IndexOf("OK") == -1 || resp.IndexOf("ERROR") != -1)
                {
                    msg = Global.language.msgLan.ReadWIFIMACFail + msg;
                    return false;
                }

                string key = HandleCmd(cmd);

                // Trim runs before bStatus is tested, so wifimac must be non-null after
                // GetReadValue even on failure.
                bool bStatus = GetReadValue(resp, key, ref wifimac);
                wifimac = wifimac.Trim();
                if (!bStatus)
                {
                    msg = Global.language.msgLan.ReadWIFIMACFail + msg;
                    return false;
                }

                msg = Global.language.msgLan.ReadWIFIMACSucc;
                return true;

            }


            // Chooses between reading the environment variable and reading the address from efuse;
            // the two paths parse differently shaped replies.
            if (Global.singleWrite.wifimac_fast)
            {
                String cmd = "fw_printenv -n wifimac";

                String retMsg = ExecCmd(cmd, ref msg, true, true);

                if (retMsg.IndexOf("OK") != -1)
                {
                    // Line breaks, spaces and every "OK" are stripped. For example,
                    // "wifimac=AABBCCDDEEFF\r\nOK" becomes "wifimac=AABBCCDDEEFF".
                    wifimac = retMsg.Replace("\r", "").Replace("\n", "").Replace(" ", "").Replace("OK", "");

                    // When "wifimac" appears, the text after its last occurrence plus the eight
                    // characters of "wifimac=" is kept; otherwise the whole stripped reply is the
                    // value.
                    int pos = wifimac.LastIndexOf("wifimac");
                    if (pos != -1)
                    {
                        wifimac = wifimac.Substring(pos + "wifimac=".Length, wifimac.Length - pos - "wifimac=".Length);
                    }

                    msg = Global.language.msgLan.ReadWIFIMACSucc;

                    return true;

                }
            }
            else
            {

                String cmd = @"iwpriv wlan0 efuse_get HW_WLAN0_WLAN_ADDR";

                String retMsg = ExecCmd(cmd, ref msg, true, true);

                // Spaces are removed before searching, so the marker below is matched in its
                // space-free form.
                retMsg = retMsg.Replace("\r", "").Replace("\n", "").Replace(" ", "");

                if (retMsg.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.ReadWIFIMACFail;
                    return false;
                }

                // 29 is the length of "efuse_get:HW_WLAN0_WLAN_ADDR=". For example,
                // "efuse_get:HW_WLAN0_WLAN_ADDR=001122aabbccOK" yields "001122aabbcc", which is
                // upper-cased and passed to Global.CovertMac with ":" as the separator.
                int iStart = retMsg.IndexOf("efuse_get:HW_WLAN0_WLAN_ADDR=");


                if (iStart != -1)
                {
                    wifimac = retMsg.Substring(iStart + 29);
                    int iEndOK = wifimac.IndexOf("OK");
                    wifimac = wifimac.Substring(0, iEndOK);
                    wifimac = Global.CovertMac(wifimac.ToUpper(), ":");

                    msg = Global.language.msgLan.ReadWIFIMACSucc;

                    return true;
                }

            }

            // Reached when the fw_printenv reply lacks OK, or when the efuse reply had OK but not
            // the address marker.
            msg = Global.language.msgLan.ReadWIFIMACFail;
            return false;



        }

       


        /// <summary>
        /// 写WIFI MAC
        /// </summary>
        public override bool WriteWIFIMAC(string wifimac, ref string msg)
        {
            // Same precedence as ReadWIFIMAC: the MRD store wins over both shell paths.
            if (Global.singleWrite.wifimac_2gmrd)
            {
                // For example, "001122AABBCC" gives "AT*MRD_WIFI2GID=u,,,001122AABBCC"; the
                // address is sent exactly as passed.
                string cmd = "AT*MRD_WIFI2GID=u,,," + wifimac;

                string resp = ExecCmd(cmd, ref msg, false, true);


                if (resp.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.WriteWIFIMACFail + msg;
                    return false;
                }

                msg = Global.language.msgLan.WriteWIFIMACSucc;
                return true;

            }

            if (Global.singleWrite.wifimac_fast)
            {
                // Both variables are set in one shell line, with wifimac_updated reset to 0 next
                // to the new address; only the OK of the combined line is checked.
                String cmd = String.Format(@"fw_setenv wifimac {0};fw_setenv wifimac_updated 0", wifimac);

                String retMsg = ExecCmd(cmd, ref msg, true, true);

                if (retMsg.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.WriteWIFIMACFail;
                    return false;
                }
            }
            else
            {

                // The interface is taken down, switched to mp_specific mode and brought up again
                // before the efuse write. The replies of these three steps are not inspected.
                String cmd = "ifconfig wlan0 down";

                ExecCmd(cmd, ref msg, true, true);

                cmd = "iwpriv wlan0 set_mib mp_specific = 1";

                ExecCmd(cmd, ref msg, true, true);

                cmd = "ifconfig wlan0 up";

                ExecCmd(cmd, ref msg, true, true);

                // The set command and then, after a one-second pause, the sync command must each
                // reply OK. A failure of either returns at once.
                cmd = "iwpriv wlan0 efuse_set HW_WLAN0_WLAN_ADDR=" + wifimac;
                string cmd1 = @"iwpriv wlan0 efuse_sync";

                String retMsg = ExecCmd(cmd, ref msg, true, true);

                if (retMsg.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.WriteWIFIMACFail;
                    return false;
                }
                Thread.Sleep(1000);

                retMsg = ExecCmd(cmd1, ref msg, true, true);

                if (retMsg.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.WriteWIFIMACFail;
                    return false;
                }

            }


            msg = Global.language.msgLan.WriteWIFIMACSucc;
            return true;
        }

        /// <summary>
        /// 读SSID
        /// </summary>
        public override bool ReadSSID(ref string ssid, ref string msg)
        {
            // This query only gates the method: its reply must contain OK, but the SSID itself
            // comes from the uci command that follows.
            String cmd = "iwpriv wlan0 get_mib ssid";

            String retMsg = ExecCmd(cmd, ref msg, true, true);

            int iOk = retMsg.IndexOf("OK");

            if (iOk == -1)
            {
                msg = "ssid状态检查失败!";
                return false;
            }


            // The reply of the gating query is overwritten; from here on only the uci reply is
            // parsed.
            cmd = @"uci get wireless.@wifi-iface[0].ssid";

            retMsg = ExecCmd(cmd, ref msg, true, true);

            iOk = retMsg.IndexOf("OK");

            if (iOk != -1)
            {


                // With OpenWrt set, the first line of the reply is the SSID, e.g. "MyNet\nOK"
                // gives "MyNet"; msg is not set on this path.
                if ("YES".Equals(Global.appConfig.OpenWrt))
                {
                    int iEnd = retMsg.IndexOf("\n");
                    ssid = retMsg.Substring(0, iEnd);
                    return true;
                }

                // Otherwise the reply is expected to echo the at%exe-wrapped command. The SSID is
                // the text after the last echo, up to the first OK, with line breaks removed and
                // trimmed.
                String cmd1 = @"at%exe=""uci get wireless.@wifi-iface[0].ssid""";

                int iStart = retMsg.LastIndexOf(cmd1);

                if (iStart != -1)
                {

                    ssid = retMsg.Substring(iStart + cmd1.Length).TrimStart();

                    iOk = ssid.IndexOf("OK");

                    ssid = ssid.Substring(0, iOk).Replace("\r", "").Replace("\n", "").Trim();

                    return true;
                }



            }

            // Fallback when OK is missing or the echo is not found: the whole reply, minus line
            // breaks, becomes ssid, and success only requires it to be non-empty.
            retMsg = retMsg.Replace("\r", "").Replace("\n", "").Trim();

            ssid = retMsg;


            return System.String.IsNullOrEmpty(ssid) ? false : true;


        }
        /// <summary>
        /// Sends nothing on this platform and reports success; msg is left as passed.
        /// </summary>
        public bool Sendflashflag(ref string msg)
        {
            return true;
        }
        /// <summary>
        /// Sends nothing on this platform and reports success; msg is left as passed.
        /// </summary>
        public bool Clearflashflag(ref string msg)
        {
            return true;
        }
        /// <summary>
        /// Reads only the key; the ssid argument is never assigned here.
        /// </summary>
        public override bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {
            String cmd = @"uci get wireless.@wifi-iface[0].key";

            String retMsg = ExecCmd(cmd, ref msg, true, true);

            int iOk = retMsg.IndexOf("OK");


            if (iOk != -1)
            {

                // With OpenWrt set, the first line of the reply is the key, as in ReadSSID.
                if ("YES".Equals(Global.appConfig.OpenWrt))
                {
                    int iEnd = retMsg.IndexOf("\n");
                    wifikey = retMsg.Substring(0, iEnd);

                    msg = Global.language.msgLan.ReadWIFIKEYSucc;

                    return true;
                }

                // The key is the text after the last echo of the wrapped command, with line breaks
                // and spaces removed, so spaces inside the key are removed too.
                String cmd1 = @"at%exe=""uci get wireless.@wifi-iface[0].key""";

                int iStart = retMsg.LastIndexOf(cmd1);

                wifikey = retMsg.Substring(iStart + cmd1.Length).Replace("\r", "").Replace("\n", "").Replace(" ", "");

                iOk = wifikey.IndexOf("OK");

                // Success needs both the echo and an OK after it; otherwise the failure text is
                // set below.
                if (iStart != -1 && iOk != -1)
                {
                    // Every "OK" is removed, which drops the trailing status and leaves the key.
                    wifikey = wifikey.Replace("OK", "").Replace("\r", "").Replace("\n", "").Trim();

                    msg = Global.language.msgLan.ReadWIFIKEYSucc;

                    return true;
                }

            }

            msg = Global.language.msgLan.ReadWIFIKEYFail;
            return false;

        }

        /// <summary>
        /// 灯打开
        /// </summary>
        public override bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            // Each name in contents is a directory under /sys/class/leds that gets 1 written to
            // its brightness file. The loop stops at the first command without OK, so LEDs earlier
            // in the array stay lit. An empty array sends nothing and reports success, and ledOn
            // is never assigned.
            msg = "";

            for (int i = 0; i < contents.Length; i++)
            {
                String cmd = @"echo 1 > /sys/class/leds/" + contents.ElementAt(i) + @"/brightness";

                String retMsg = ExecCmd(cmd, ref msg, true, true);

                int iOk = retMsg.IndexOf("OK");

                if (iOk == -1)
                {
                    msg = Global.language.msgLan.LedOnFail;
                    return false;
                }
            }

            msg = Global.language.msgLan.LedOnSucc;
            return true;

        }
        /// <summary>
        /// 灯灭
        /// </summary>
        public override bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {
            // Mirror of LedOn that writes 0. It also stops at the first failure, leaving later
            // LEDs unchanged, and an empty array reports success.
            msg = "";


            for (int i = 0; i < contents.Length; i++)
            {
                String cmd = @"echo 0 > /sys/class/leds/" + contents.ElementAt(i) + @"/brightness";

                String retMsg = ExecCmd(cmd, ref msg, true, true);

                int iOk = retMsg.IndexOf("OK");

                if (iOk == -1)
                {
                    msg = Global.language.msgLan.LedOffFail;
                    return false;
                }

            }

            msg = Global.language.msgLan.LedOffSucc;
            return true;

        }



        /// <summary>
        /// 电压校准
        /// </summary>
        public override bool CalibrationVoltage(ref string msg)
        {
            // Not supported here: returns false with the no-function text tagged with the method
            // name.
            msg = Global.language.msgLan.NOFunction + "[CalibrationVoltage]";
            return false;
        }

        /// <summary>
        /// KeyTest
        /// </summary>
        public override bool KeyTest(ref string haskey, ref string msg)
        {
            String response = "";
            // Key-test mode selected by Mifi1826test. It opens its own AsyncSerialPort with
            // Global.serialsConfig and needs both OK and the "Waiting For Press" prompt. On
            // success it returns without setting a success msg.
            if ("YES".Equals(Global.funcTestCfg.Mifi1826test))
            {
                String open = "AT+FUNC=2,1";
                AsyncSerialPort model = new AsyncSerialPort(Global.serialsConfig);
                response = model.SyncSendData(open, ref msg, "\r\n", true);
                int iOk = response.IndexOf("OK");
                int Press = response.IndexOf("+FUNC KEY:Waiting For Press");
                if (iOk != -1 && Press != -1)
                {
                    return true;
                }
                else
                {
                    msg = Global.language.msgLan.KeyTestFail + msg;
                    return false;
                }
            }

            // Reads /proc/has_keys into haskey, then resets /tmp/keytest by removing and
            // recreating it. ReadKeyTest later searches that file for the key names.
            if ("YES".Equals(Global.funcTestCfg.QueryInterfaceOfKeytest))
            {
                String cmd = "cat /proc/has_keys";

                String del = "rm -f /tmp/keytest";

                String touch = "touch /tmp/keytest";

                response = ExecCmd(cmd, ref msg, true, true);

                // Line breaks, quotes and spaces are stripped, and the reply is appended to the
                // incoming haskey, so any text the caller passed stays in front.
                response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "").Replace(" ", "").Trim();

                haskey = haskey + response;

                // When the command echo appears twice, the first 48 characters (two copies of the
                // 24-character echo) and the last two are cut. For example,
                // "at%exe=cat/proc/has_keysat%exe=cat/proc/has_keyswps,resetOK" becomes
                // "wps,reset". The offsets assume the echo starts the string.
                if (haskey.IndexOf("at%exe=cat/proc/has_keysat%exe=cat/proc/has_keys") != -1)
                {
                    string lastEnd = haskey.Substring(48, haskey.Length - 48 - 2 /*减去2是为去掉最后的OK两个字母*/);
                    haskey = lastEnd;
                }

                // The single-echo case cuts 24 characters from the front and two ("OK") from the
                // end. After the double-echo cut above, the echo is normally gone, so this no
                // longer matches.
                if (haskey.Replace(" ", "").IndexOf("at%exe=cat/proc/has_keys") != -1)
                {
                    string lastEnd = haskey.Substring(24, haskey.Length - 24 - 2 /*减去2是为去掉最后的OK两个字母*/);
                    haskey = lastEnd;
                }

                // This check comes after haskey has already been changed, so a failed read still
                // leaves haskey modified.
                if (response.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.KeyTestFail;

                    return false;
                }

                // The remove and then the create must each reply OK; their order gives ReadKeyTest
                // an empty file to start from.
                response = ExecCmd(del, ref msg, true, true);

                response = response.Replace("\r", "").Replace("\n", "").Trim();

                if (response.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.KeyTestFail;

                    return false;
                }

                response = ExecCmd(touch, ref msg, true, true);

                response = response.Replace("\r", "").Replace("\n", "").Trim();

                if (response.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.KeyTestFail;

                    return false;
                }
            }
            else
            {
                // Default mode: writes 0 into the wps and restore test files and reads them back.
                // ReadKeyTest later expects these files to read 1.
                String echoWps = @"echo 0 > /tmp/wpstest";
                String echoRestore = @"echo 0 > /tmp/restoretest";

                String catWps = @"cat /tmp/wpstest";
                String catRestore = @"cat /tmp/restoretest";
                // With U26CKeytest set to "YES", the wps file is skipped and only the restore file
                // is prepared.
                if (!"YES".Equals(Global.funcTestCfg.U26CKeytest))
                {
                    response = ExecCmd(echoWps, ref msg, true, true);
                    response = response.Replace("\r", "").Replace("\n", "").Trim();
                    if (response.IndexOf("OK") == -1)
                    {
                        msg = Global.language.msgLan.KeyTestFail;
                        return false;
                    }
                }

                response = ExecCmd(echoRestore, ref msg, true, true);

                if (response.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.KeyTestFail;
                    return false;
                }


                if (!"YES".Equals(Global.funcTestCfg.U26CKeytest))
                {
                    // Only OK is checked here; the file content is judged later by ReadKeyTest.
                    response = ExecCmd(catWps, ref msg, true, true);

                    if (response.IndexOf("OK") == -1)
                    {
                        msg = Global.language.msgLan.KeyTestFail;
                        return false;
                    }
                }

                response = ExecCmd(catRestore, ref msg, true, true);

                if (response.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.KeyTestFail;
                    return false;
                }

            }

            msg = Global.language.msgLan.KeyTestSucc;
            return true;


        }
        /// <summary>
        /// Read Key Test
        /// </summary>
        /// <param name="hasKey">待判断的字符串</param>
        public override bool ReadKeyTest(String hasKey, ref string mifikey, ref string msg)
        {
            bool bStatus = true;

            String response;

            // hasKey is a comma-separated list such as "wps,reset", and each non-empty name must
            // appear in the content of /tmp/keytest. Every name is checked before returning, and
            // each missing one is appended to msg, e.g. "[reset]". An empty list succeeds, and
            // mifikey is never assigned.
            if ("YES".Equals(Global.funcTestCfg.QueryInterfaceOfKeytest))
            {
                String cmd = "cat /tmp/keytest";

                response = ExecCmd(cmd, ref msg, true, true);

                response = response.Replace("\r", "").Replace("\n", "");

                string[] keyList = hasKey.Split(new char[] { ',' });

                foreach (string enKey in keyList)
                {
                    if (!string.IsNullOrEmpty(enKey) && response.IndexOf(enKey) == -1)
                    {
                        msg = msg + "[" + enKey + "]";
                        bStatus = false;
                    }
                }


                // On success msg keeps whatever ExecCmd left in it; no success text is set on this
                // path.
                return bStatus;
            }
            else
            {
                String catWps = @"cat /tmp/wpstest";
                String catRestore = @"cat /tmp/restoretest";

                // As in KeyTest, U26CKeytest set to "YES" skips the wps check.
                if (!"YES".Equals(Global.funcTestCfg.U26CKeytest))
                {

                    response = ExecCmd(catWps, ref msg, true, true);

                    response = response.Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim();

                    // After whitespace is stripped, the file content runs into the following OK,
                    // so "1\r\nOK" becomes "1OK" and passes, while "0\r\nOK" becomes "0OK" and
                    // fails.
                    if (response.IndexOf("1OK") == -1)
                    {
                        msg = Global.language.msgLan.KeyTestFail + "[wps]";
                        return false;
                    }

                }

                response = ExecCmd(catRestore, ref msg, true, true);

                response = response.Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim();

                if (response.IndexOf("1OK") == -1)
                {
                    msg = Global.language.msgLan.KeyTestFail + "[restore]";
                    return false;
                }


                msg = Global.language.msgLan.KeyTestSucc;

                return true;
            }
        }


        /// <summary>
        /// 写band
        /// </summary>
        public override bool WriteBand(string bandW, ref string msg)
        {
            // Bypasses ExecCmd: a new AsyncSerialPort from Global.serialsConfig, with
            // Timeout(5000), sends the command with "\r\n" as its third argument.
            string response = "";
            string cmd = "AT*BAND=" + bandW;
            AsyncSerialPort sp = new AsyncSerialPort(Global.serialsConfig);
            sp.Timeout(5000);
            response = sp.SyncSendData(cmd, ref msg, "\r\n", true);

            // Only OK is required; the band text is sent exactly as given.
            if (response.IndexOf("OK") == -1)
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }

            msg = Global.language.msgLan.WriteBANDSucc;

            return true;
        }

        /// <summary>
        /// 读wifi
        /// </summary>
        public override bool ReadWIFI(ref string wifi, ref string msg)
        {
            // wifi starts as "FAIL" and becomes "PASS" only on success. The sequence loads the
            // driver if lsmod does not list it, writes 1 to two sysfs control files, brings wlan0
            // up and then lists interfaces, with about four to five seconds of sleeps.
            wifi = "FAIL";
            String cmd = "at%exe = \"lsmod | grep rtl8192\"";
            String cmd1 = "at%exe = \"echo 1 > /sys/devices/pcie-rfkill.4/pwr_ctrl\"";
            String cmd2 = "at%exe = \"echo 1 > /sys/bus/platform/drivers/pcie-falcon/d4206000.pcie/host_ctrl\"";
            String cmd3 = "at%exe=\"ifconfig wlan0 up\"";
            String cmd4 = "at%exe = \"ifconfig | grep wlan0\"";
            String reta = ExecCmd(cmd, ref msg, false, true);
            reta = reta.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            // Spaces are stripped first, so the module name is matched anywhere in the lsmod
            // output.
            if (reta.IndexOf("rtl8192cd") == -1)
            {
                String cmda = "at%exe = \"insmod rtl8192cd\"";
                ExecCmd(cmda, ref msg, false, true);
                Thread.Sleep(1000);
            }
            // The replies of the power-control writes and of the interface-up command are not
            // inspected; only the final listing decides.
            String retb = ExecCmd(cmd1, ref msg, false, true);
            String retb2 = ExecCmd(cmd2, ref msg, false, true);
            Thread.Sleep(1000);
            String retc = ExecCmd(cmd3, ref msg, false, true);
            Thread.Sleep(2000);
            String retd = ExecCmd(cmd4, ref msg, false, true);

            retd = retd.Replace("\r", "").Replace("\n", "").Replace(" ", "");


            // "Link encap" in ifconfig output loses its space in the stripping above, hence the
            // joined marker.
            if (retd.IndexOf("Linkencap") != -1)
            {
                wifi = "PASS";
                msg = Global.language.msgLan.ReadWIFISucc;
                return true;
            }


            msg = Global.language.msgLan.ReadWIFIFail + msg;
            return false;


        }

        /// <summary>
        /// 读WIFI
        /// </summary>
        public override bool Read5GWIFI(ref string wifi, ref string msg)
        {
            // Not supported here: returns false with the no-function text.
            msg = Global.language.msgLan.NOFunction + "[WIFI5G]";
            return false;
        }

        /// <summary>
        /// 读SD
        /// </summary>
        public override bool ReadSD(ref string sd, ref string msg)
        {
            // Without OK, sd is left as passed. With OK, a "not ready" reply sets sd and fails,
            // and any other OK reply counts as ready.
            String cmd = @"AT+SDCARD?";

            String retMsg = ExecCmd(cmd, ref msg, false, true);

            int iOK = retMsg.IndexOf("OK");
            if (iOK != -1)
            {
                if (retMsg.IndexOf("+SDCARD: is not ready") != -1)
                {
                    sd = " SD is not ready";

                }
                else
                {
                    sd = " SD is ready";
                    msg = Global.language.msgLan.ReadSDSucc;
                    return true;
                }
            }

            msg = Global.language.msgLan.ReadSDFail + msg;
            return false;
        }

        /// <summary>
        /// 写MAC
        /// </summary>
        public override bool WriteMAC(string mac, ref string msg)
        {

            // For example, "001122AABBCC" gives "AT*MRD_WIFIID=u,,,001122AABBCC"; only OK is
            // checked.
            string cmd = @"AT*MRD_WIFIID=u,,," + mac;

            string retMsg = ExecCmd(cmd, ref msg, false, true);

            if (retMsg.IndexOf("OK") == -1)
            {
                msg = Global.language.msgLan.WriteMACFail + msg;
                return false;
            }

            msg = Global.language.msgLan.WriteMACSucc;

            return true;
        }

        /// <summary>
        /// 读充电
        /// </summary>
        public override bool ReadCHARGER(ref string charger, ref string msg)
        {
            // The OpenWrt path queries battery status over SSH. The status code in the reply alone
            // decides the result, because bStatus from the SSH call is overwritten in every
            // branch.
            if ("YES".Equals(Global.appConfig.OpenWrt))
            {
                String cmd = @"ubus call version get_battery_info";
                String retMsg = "";

                bool bStatus = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);

                // Matching is exact text, including one space after the colon and the trailing
                // comma. Only status 0 ("Charging") counts as success.
                if (retMsg.IndexOf("\"status\": 2,") != -1)
                {
                    charger = "No battery";
                    bStatus = false;
                }
                else if (retMsg.IndexOf("\"status\": 0,") != -1)
                {
                    charger = "Charging";
                    bStatus = true;
                    msg = Global.language.msgLan.ReadCHARGERSucc;
                }
                else if (retMsg.IndexOf("\"status\": 1,") != -1)
                {
                    charger = "Discharging";
                    bStatus = false;
                }
                else
                {
                    charger = "UnknownState";
                    bStatus = false;
                }


                if (!bStatus)
                {
                    msg = Global.language.msgLan.ReadCHARGERFail + msg;
                }
                return bStatus;
            }
            else
            {
                // Any other configuration uses the base class implementation.
                return base.ReadCHARGER(ref charger, ref msg);
            }

        }


        /// <summary>
        /// 读RFCHECK
        /// </summary>
        public override bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {
            if (Global.rfCheckConfig.Flag)
            {
                bool bGsm = true;
                bool bTd = true;
                bool bLte = true;
                bool bWcdma = true;

                // Cleared so failure texts can build up. Each failing band puts its text in front
                // of what msg then holds, so if GSM and LTE both fail, the LTE text comes before
                // the GSM text, provided ExecCmd leaves msg unchanged.
                msg = "";

                if (Global.rfCheckConfig.Gsm)
                {
                    // The band is assumed failed until the reply proves otherwise.
                    bGsm = false;
                    gsm = "FAIL";

                    String cmd = "AT*CALINFO=R,GsmCal";


                    String retMsg = ExecCmd(cmd, ref msg, false, true);

                    // Line breaks are removed so the PASS marker is matched regardless of how the
                    // reply is split across lines.
                    retMsg = retMsg.Replace("\r", "").Replace("\n", "");


                    int iOk = retMsg.IndexOf("OK");

                    if (iOk != -1)
                    {
                        // A PASS marker counts only inside a reply that also holds OK.
                        int pass = retMsg.IndexOf("*CALINFO: GsmCal,PASS");

                        if (pass != -1)
                        {
                            gsm = "PASS";
                            bGsm = true;

                        }
                    }

                    if (!bGsm)
                    {
                        msg = Global.language.msgLan.GsmCheckFail + msg;
                    }
                }


                if (Global.rfCheckConfig.Td)
                {
                    bTd = false;
                    td = "FAIL";

                    String cmd = "AT*CALINFO=R,TdscdmaCal";


                    String retMsg = ExecCmd(cmd, ref msg, false, true);

                    retMsg = retMsg.Replace("\r", "").Replace("\n", "");


                    int iOk = retMsg.IndexOf("OK");

                    if (iOk != -1)
                    {
                        int pass = retMsg.IndexOf("*CALINFO: TdscdmaCal,PASS");


                        if (pass != -1)
                        {
                            td = "PASS";
                            bTd = true;
                        }

                    }

                    if (!bTd)
                    {
                        msg = Global.language.msgLan.TdCheckFail + msg;
                    }
                }

                if (Global.rfCheckConfig.Lte)
                {
                    bLte = false;
                    lte = "FAIL";

                    String cmd = "AT*CALINFO=R,LteCal";


                    String retMsg = ExecCmd(cmd, ref msg, false, true);

                    retMsg = retMsg.Replace("\r", "").Replace("\n", "");


                    int iOk = retMsg.IndexOf("OK");

                    if (iOk != -1)
                    {
                        int pass = retMsg.IndexOf("*CALINFO: LteCal,PASS");


                        if (pass != -1)
                        {
                            lte = "PASS";
                            bLte = true;
                        }

                    }

                    if (!bLte)
                    {
                        msg = Global.language.msgLan.LteCheckFail + msg;
                    }


                }

                if (Global.rfCheckConfig.Wcdma)
                {
                    wcdma = "FAIL";
                    bWcdma = false;

                    String cmd = "AT*CALINFO=R,WcdmaCal";


                    String retMsg = ExecCmd(cmd, ref msg, false, true);

                    retMsg = retMsg.Replace("\r", "").Replace("\n", "");


                    int iOk = retMsg.IndexOf("OK");

                    if (iOk != -1)
                    {
                        int pass = retMsg.IndexOf("*CALINFO: WcdmaCal,PASS");

                        if (pass != -1)
                        {
                            wcdma = "PASS";
                            bWcdma = true;
                        }

                    }

                    if (!bWcdma)
                    {
                        msg = Global.language.msgLan.WcdmaCheckFail + msg;
                    }
                }

                // Overall success needs every enabled band to pass; disabled bands count as
                // passed.
                if (bGsm && bTd && bLte && bWcdma)
                {
                    msg = Global.language.msgLan.RFCheckSucc;
                    return true;
                }

                // The overall failure text is placed before the band texts already collected.
                msg = Global.language.msgLan.RFCheckFail + msg;
                return false;
            }
            else
            {                //直接获得NV值
                bool bGsm = true;
                bool bTd = true;
                bool bLte = true;
                bool bWcdm = true;

                msg = "";

                if (Global.rfCheckConfig.Gsm)
                {
                    bGsm = false;
                    gsm = "FAIL";
                    String cmd = "AT*MRD_CDF=q,GsmCalData.nvm";

                    String retMsg = ExecCmd(cmd, ref msg, false, true);

                    retMsg = retMsg.Replace("\r", "").Replace("\n", "");


                    // On this path only OK matters; no PASS marker is looked for.
                    int iok = retMsg.IndexOf("OK");
                    if (iok != -1)
                    {
                        gsm = "PASS";
                        bGsm = true;

                    }
                    if (!bGsm)
                    {
                        msg = Global.language.msgLan.GsmCheckFail + msg;
                    }
                }
                if (Global.rfCheckConfig.Td)
                {
                    bTd = false;
                    td = "FAIL";

                    String cmd = "AT*MRD_CDF=q,TdCalData.nvm";

                    String retMsg = ExecCmd(cmd, ref msg, false, true);

                    retMsg = retMsg.Replace("\r", "").Replace("\n", "");


                    int iOk = retMsg.IndexOf("OK");

                    if (iOk != -1)
                    {
                        td = "PASS";
                        bTd = true;
                    }
                    if (!bTd)
                    {
                        msg = Global.language.msgLan.TdCheckFail + msg;
                    }
                }
                if (Global.rfCheckConfig.Lte)
                {
                    bLte = false;
                    lte = "FAIL";

                    String cmd = "AT*MRD_CDF=q,LteCalData.nvm";

                    String retMsg = ExecCmd(cmd, ref msg, false, true);

                    retMsg = retMsg.Replace("\r", "").Replace("\n", "");


                    int iOk = retMsg.IndexOf("OK");

                    if (iOk != -1)
                    {
                        lte = "PASS";
                        bLte = true;
                    }

                    if (!bLte)
                    {
                        msg = Global.language.msgLan.LteCheckFail + msg;
                    }
                }

                if (Global.rfCheckConfig.Wcdma)
                {
                    wcdma = "FAIL";
                    bWcdm = false;

                    String cmd = "AT*MRD_CDF=q,aplp_rf_calibration.nvm";

                    String retMsg = ExecCmd(cmd, ref msg, false, true);

                    retMsg = retMsg.Replace("\r", "").Replace("\n", "");
                    int iok = retMsg.IndexOf("OK");
                    if (iok != -1)
                    {
                        // With aplp_rf_pd set, WCDMA also needs a second calibration file query to
                        // reply OK. Otherwise the first file alone decides.
                        if (Global.rfCheckConfig.aplp_rf_pd)
                        {
                            cmd = "AT*MRD_CDF=q,aplp_rf_pd_calibration.nvm";

                            retMsg = ExecCmd(cmd, ref msg, false, true);

                            retMsg = retMsg.Replace("\r", "").Replace("\n", "");
                            iok = retMsg.IndexOf("OK");
                            if (iok != -1)
                            {
                                bWcdm = true;
                                wcdma = "PASS";
                            }
                        }
                        else
                        {
                            bWcdm = true;
                            wcdma = "PASS";
                        }
                    }

                    // Tests the string rather than bWcdm; the two are set together, so they agree.
                    if (wcdma != "PASS")
                    {
                        msg = Global.language.msgLan.WcdmaCheckFail + msg;
                    }
                }

                // Same rule as the other branch: every enabled band must pass.
                if (bGsm && bTd && bLte && bWcdm)
                {
                    msg = Global.language.msgLan.RFCheckSucc;
                    return true;
                }

                msg = Global.language.msgLan.RFCheckFail + msg;
                return false;
            }
        }

        /// <summary>
        /// 设置SDIO3
        /// </summary>
        public override bool SDIO3(ProductionModeType mode, ref string msg)
        {
            // The mode argument is not used. Three commands run with pauses of 500, 500 and 2000
            // ms, only the final sync reply is judged, and the messages are fixed English text.
            String cmd = @"iwpriv wlan0 set_mib mp_specific=1";
            String cmd1 = @"iwpriv wlan0 efuse_set SD=3";
            String cmd2 = @"iwpriv wlan0 efuse_sync";
            String ret = "";


            Thread.Sleep(500);

            ret = ExecCmd(cmd, ref msg, true, true);

            Thread.Sleep(500);

            ret = ExecCmd(cmd1, ref msg, true, true);

            Thread.Sleep(2000);

            ret = ExecCmd(cmd2, ref msg, true, true);

            if (ret.IndexOf("OK") == -1)
            {
                msg = "Set SDIO3 fail.";
                return false;
            }

            msg = "Set SDIO3 success.";
            return true;
        }
        /// <summary>
        /// 读band
        /// </summary>
        public override bool ReadBAND(ref string lteBand, ref string msg)
        {
            // A reply without OK, or with ERROR, returns false without setting msg.
            String cmd = @"AT*BAND?";

            String retMsg = ExecCmd(cmd, ref msg, false, true);

            if (retMsg.IndexOf("OK") == -1 || retMsg.IndexOf("ERROR") != -1)
            {
                return false;
            }


            // Both band readers tag their messages "[LTE]", even though this one sends AT*BAND?.
            String key = HandleCmd(cmd);

            bool bStatus = GetReadValue(retMsg, key, ref lteBand);

            if (bStatus)
            {
                msg = Global.language.msgLan.ReadBANDSucc + "[LTE]";
            }
            else
            {
                msg = Global.language.msgLan.ReadBANDFail + "[LTE]" + msg;
            }

            return bStatus;
        }

        /// <summary>
        /// 读ltecband
        /// </summary>
        public override bool ReadLteBand(ref string lteBand, ref string msg)
        {
            // Same pattern as ReadBAND with the AT*LTEBAND? query; failure of the status check
            // again leaves msg unset.
            String cmd = @"AT*LTEBAND?";

            String retMsg = ExecCmd(cmd, ref msg, false, true);

            if (retMsg.IndexOf("OK") == -1 || retMsg.IndexOf("ERROR") != -1)
            {
                return false;
            }


            String key = HandleCmd(cmd);

            bool bStatus = GetReadValue(retMsg, key, ref lteBand);

            if (bStatus)
            {
                msg = Global.language.msgLan.ReadBANDSucc + "[LTE]";
            }
            else
            {
                msg = Global.language.msgLan.ReadBANDFail + "[LTE]" + msg;
            }

            return bStatus;
        }

        /// <summary>
        /// 写ltecband
        /// </summary>
        public override bool WriteLteBand(string lteBand, ref string msg)
        {
            // A null or empty band means nothing to write: the method returns success without
            // sending anything, and msg stays untouched.
            if (String.IsNullOrEmpty(lteBand))
                return true;

            string response = "";
            string cmd = "AT*LTEBAND=" + lteBand;
            // Like WriteBand, this sends through a new AsyncSerialPort with Timeout(5000) instead
            // of ExecCmd.
            AsyncSerialPort sp = new AsyncSerialPort(Global.serialsConfig);
            sp.Timeout(5000);
            response = sp.SyncSendData(cmd, ref msg, "\r\n", true);

            if (response.IndexOf("OK") == -1)
            {
                // The failure text carries no "[LTE]" tag, unlike the success text.
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }

            msg = Global.language.msgLan.WriteBANDSucc + "[LTE]";

            return true;
        }

        /// <summary>
        /// 点击band设置按钮后设置GKI文件
        /// </summary>
        public override bool SyncBandGki(ref string msg)
        {
            // Runs the delete and then the write of the same GKI file over one port. The delete
            // must come first, and only the write's reply is judged.
            string response = "";
            string cmd = "";
            AsyncSerialPort sp = new AsyncSerialPort(Global.serialsConfig);
            sp.Timeout(5000);

            //删除GKI缓存区域
            cmd = "AT*MRD_CDF=D,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
            response = sp.SyncSendData(cmd, ref msg, "\r\n", true);

            //gki导入到GKI缓存区域
            cmd = "AT*MRD_CDF=W,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
            response = sp.SyncSendData(cmd, ref msg, "\r\n", true);

            if (response.IndexOf("OK") == -1)
            {
                msg = "Band synchronous gki fail";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查Slic是否功能正常
        /// </summary>
        /// ubus call slic get_slic_status 
        public override bool CheckSlic(ref string msg)
        {
            // Runs over SSH; success needs both a successful SSH run and OK in the reply. Both
            // messages are fixed text.
            string response = "";
            string cmd = "ubus call slic get_slic_status ";
            bool bStatus = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref response, ref msg);

            if (bStatus && response.IndexOf("OK") != -1)
            {
                msg = "slic 硬件检测 OK ";
            }
            else
            {
                msg = "slic 硬件检测 ERROR ";
                bStatus = false;
            }

            return bStatus;
        }

        /// <summary>
        /// 写5G WIFI MAC
        /// </summary>
        public override bool Write5GWIFIMAC(string g5wifimac, ref string msg)
        {
            // wifimac_5gmrd selects the MRD store. Otherwise the address is split by
            // Global.SplitWifiMac into three parts, written to e2p offsets 04, 06 and 08 over SSH.
            if (Global.singleWrite.wifimac_5gmrd)
            {
                string cmd = "AT*MRD_WIFI5GID=u,,," + g5wifimac;

                string retMsg = ExecCmd(cmd, ref msg, false, true);


                if (retMsg.IndexOf("OK") == -1)
                {
                    msg = Global.language.msgLan.Write5GWIFIMACFail + msg;
                    return false;
                }
            }
            else
            {
                string wifimac1 = "";
                string wifimac2 = "";
                string wifimac3 = "";

                Global.SplitWifiMac(g5wifimac, ref wifimac1, ref wifimac2, ref wifimac3);

                string cmd4 = @"iwpriv rai0 e2p 04=" + wifimac1;
                string cmd5 = @"iwpriv rai0 e2p 06=" + wifimac2;
                string cmd6 = @"iwpriv rai0 e2p 08=" + wifimac3;
                string[] cmds = { cmd4, cmd5, cmd6 };
                string retMsg = "";
                // Failure is either a failed SSH run or an empty combined reply; the reply's
                // content is not otherwise checked.
                if (!SSHModelHelper.GetInstance().Connect().RunSSHCommands(cmds, ref retMsg, ref msg) || string.IsNullOrEmpty(retMsg))
                {
                    msg = Global.language.msgLan.Write5GWIFIMACFail + msg;
                    return false;
                }
            }

            msg = Global.language.msgLan.Write5GWIFIMACSucc;
            return true;
        }

        /// <summary>
        /// 读5G WIFI MAC
        /// </summary>
        public override bool Read5GWIFIMAC(ref string wifimac, ref string msg)
        {
            // The MRD path sets its success text and falls through to the final return; the e2p
            // path returns on its own.
            if (Global.singleWrite.wifimac_5gmrd)
            {
                string cmd = "AT*MRD_WIFI5GID?";

                string resp = ExecCmd(cmd, ref msg, false, true);


                if (resp.IndexOf("OK") == -1 || resp.IndexOf("ERROR") != -1)
                {
                    msg = Global.language.msgLan.Read5GWIFIMACFail + msg;
                    return false;
                }

                string key = HandleCmd(cmd);

                bool bStatus = GetReadValue(resp, key, ref wifimac);
                // Trim runs before bStatus is tested, so wifimac must be non-null after
                // GetReadValue even on failure.
                wifimac = wifimac.Trim();
                if (!bStatus)
                {
                    msg = Global.language.msgLan.Read5GWIFIMACFail + msg;
                    return false;
                }

                msg = Global.language.msgLan.Read5GWIFIMACSucc;
            }
            else
            {
                string cmd1 = "iwpriv rai0 e2p 04";
                string cmd2 = "iwpriv rai0 e2p 06";
                string cmd3 = "iwpriv rai0 e2p 08";
                string[] cmds = { cmd1, cmd2, cmd3 };
                string retMsg1 = "";

                // This read uses SSHHelperEx, while the matching write uses SSHModelHelper.
                bool bResult = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref retMsg1, ref msg);

                // Lower-casing lets the "0x" markers match whatever case the device prints.
                retMsg1 = retMsg1.ToLower();

                int index1 = retMsg1.IndexOf("[0x0004]:0x");
                int index2 = retMsg1.IndexOf("[0x0006]:0x");
                int index3 = retMsg1.IndexOf("[0x0008]:0x");

                if (bResult && index1 != -1 && index2 != -1 && index3 != -1)
                {
                    // "[0x0004]:0x" is 11 characters, so the next four hex digits are one word,
                    // and the two bytes are swapped. For example, words 2211, 4433 and 6655 give
                    // "11:22:33:44:55:66".
                    string value = retMsg1.Substring(index1 + 11, 4);
                    string wifimac11 = (value.Substring(2, 2) + ":" + value.Substring(0, 2));

                    value = retMsg1.Substring(index2 + 11, 4);
                    string wifimac22 = value.Substring(2, 2) + ":" + value.Substring(0, 2);

                    value = retMsg1.Substring(index3 + 11, 4);
                    string wifimac33 = value.Substring(2, 2) + ":" + value.Substring(0, 2);

                    wifimac = wifimac11 + ":" + wifimac22 + ":" + wifimac33;

                    msg = Global.language.msgLan.ReadWIFIMACSucc;
                    return true;
                }
                else
                {
                    msg = Global.language.msgLan.ReadWIFIMACFail;
                    return false;
                }
            }
            // Reached only from the MRD branch after it succeeded.
            return true;
        }

        /// <summary>
        /// 读5G的SSID,和5G的WIFIKEY是同一个
        /// </summary>
        public override bool Read5GSSID(ref string G5wifikey, ref string G5ssid, ref string msg)
        {
            // Both values come from one query, so this delegates with the key first and the SSID
            // second, matching Read5GWIFIKEY's parameter order.
            return Read5GWIFIKEY(ref G5wifikey, ref G5ssid, ref msg);
        }

        /// <summary>
        /// 获取5GWIFIKEY
        /// </summary>
        public override bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg)
        {
            // Parses the wireless detail reply as text. It cuts at the 5G interface section, then
            // at the entry count, then walks the entries reading ssid, disabled and key.
            String cmd = "ubus call wireless wifi_get_detail";
            String retMsg = "";

            // The SSH result is not tested; an empty reply simply fails the section search below.
            SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);

            int num = -1;

            int pos = retMsg.IndexOf("\"wifi_if_5G\":");


            if (pos != -1)
            {
                string retMsg2 = retMsg.Substring(pos);

                pos = retMsg2.IndexOf("\"n_ssid\":");

                if (pos != -1)
                {
                    retMsg2 = retMsg2.Substring(pos);
                }
                else
                {
                    msg = Global.language.msgLan.Read5GWIFIKEYFail + msg;
                    return false;
                }

                int pos1 = retMsg2.IndexOf(",");

                if (pos1 != -1)
                {
                    // '"n_ssid":' is nine characters, so index 10 also skips one space. For
                    // example, '"n_ssid": 2,' gives the first comma at 11 and Substring(10, 1) =
                    // "2". Without a comma, num stays -1 and the loop does not run.
                    num = int.Parse(retMsg2.Substring(10, pos1 - 10));
                }

                int status = -1;

                string tmpMsg = "";

                // These first positions decide the final check when the loop does not run; the out
                // values then stay as passed.
                int ssidPos = retMsg2.IndexOf("\"ssid\":");
                int disabledPos = retMsg2.IndexOf("\"disabled\":");
                int keyPos = retMsg2.IndexOf("\"key\":");

                // Each pass looks the positions up again in the text that starts at the previous
                // entry's key (searching from index 1 skips that key); the loop ends early at the
                // first entry that reports disabled as 0.
                for (int i = 0; i < num; i++)
                {
                    try
                    {
                        ssidPos = retMsg2.IndexOf("\"ssid\":", 1);
                        disabledPos = retMsg2.IndexOf("\"disabled\":", 1);
                        keyPos = retMsg2.IndexOf("\"key\":", 1);
                        if (ssidPos != -1)
                        {

                            tmpMsg = retMsg2.Substring(ssidPos);

                            // The SSID is the text between its label and the next comma, trimmed.
                            g5ssid = Global.SubStringEx(tmpMsg, "\"ssid\":", ",").Trim();

                        }

                        if (disabledPos != -1)
                        {
                            tmpMsg = retMsg2.Substring(disabledPos);

                            status = int.Parse(Global.SubStringEx(tmpMsg, "\"disabled\":", ",").Trim());

                        }

                        if (keyPos != -1)
                        {
                            tmpMsg = retMsg2.Substring(keyPos);

                            // The key is bounded by the line end rather than a comma.
                            g5wifikey = Global.SubStringEx(tmpMsg, "\"key\":", "\n").Trim();

                        }

                        // If no key label was found, tmpMsg still holds the last substring taken
                        // (disabled or ssid), so the next pass starts from there.
                        retMsg2 = tmpMsg;

                        // When no disabled label is found, status keeps the previous entry's
                        // value.
                        if (status == 0)
                        {
                            break;
                        }
                    }
                    catch { }
                }

                // Success only needs the last searched positions to have found an ssid and a key
                // label; the disabled state is not part of the result. If no entry is enabled, the
                // last entry read is returned.
                if (ssidPos != -1 && keyPos != -1)
                {
                    msg = Global.language.msgLan.Read5GWIFIKEYSucc;
                    return true;
                }
            }

            msg = Global.language.msgLan.Read5GWIFIKEYFail + msg;


            return false;
        }

        /// <summary>
        /// 切换Esim卡
        /// </summary>
        public override bool Switch_card(SimCardType sIM, ref string msg)
        {
            // Stops the two card-switching processes, turns the radio off, selects the slot, then
            // sets CFUN=4. The kill replies are not inspected, each AT step fails only on ERROR,
            // and msg gets no result text from this method.
            String cmd1 = "killall -TERM multi_card";
            ExecCmd(cmd1, ref msg, true, true);
            String cmd2 = "killall -9 doublecard";
            ExecCmd(cmd2, ref msg, true, true);
            String cmd3 = "AT+CFUN=0";
            String retMsg = ExecCmd(cmd3, ref msg, false, true);
            Thread.Sleep(500);
            if (retMsg.IndexOf("ERROR") != -1)
            {
                return false;
            }
            // SIM maps to 0, ESIM1 to 1 and ESIM2 to 2. Any other value leaves cmd3 as
            // "AT+CFUN=0", which is sent again.
            if (sIM == SimCardType.SIM)
            {
                cmd3 = "AT+DOUBLECARD=0";
            }
            else if (sIM == SimCardType.ESIM1)
            {
                cmd3 = "AT+DOUBLECARD=1";
            }
            else if (sIM == SimCardType.ESIM2)
            {
                cmd3 = "AT+DOUBLECARD=2";
            }

            retMsg = ExecCmd(cmd3, ref msg, false, true);
            Thread.Sleep(500);
            if (retMsg.IndexOf("ERROR") != -1)
            {
                return false;
            }
            // Ends with the radio in CFUN=4 rather than fully on.
            cmd3 = "AT+CFUN=4";
            retMsg = ExecCmd(cmd3, ref msg, false, true);
            Thread.Sleep(500);
            if (retMsg.IndexOf("ERROR") != -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 网络端口设置
        /// </summary>
        public override bool SetNetworkport(ref string msg)
        {
            String cmd1 = "";
            cmd1 = "AT*DIAGSWITCH=u,1";
            // msg takes the raw reply text, so on return it holds the reply of the last command
            // sent rather than a localized message.
            msg = ExecCmd(cmd1, ref msg, false, true);
            if (msg.IndexOf("ERROR") != -1)
            {
                return false;
            }
            // Sent only after the diag switch reply shows no ERROR; this reply is judged the same
            // way.
            cmd1 = @"at+aconfig=""EEHP=2,SDLG=5,RDUP=1""";
            msg = ExecCmd(cmd1, ref msg, false, true);
            if (msg.IndexOf("ERROR") != -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 选择模式
        /// </summary>
        public override bool SelectNewwork(ref string msg)
        {
            String cmd1 = "";
            cmd1 = "AT*DIAGSWITCH?";
            // Success needs the reply to contain "*DIAGSWITCH:0" exactly, with no space after the
            // colon; msg holds the raw reply.
            msg = ExecCmd(cmd1, ref msg, false, true);
            if (msg.IndexOf("ERROR") != -1 || msg.IndexOf(@"*DIAGSWITCH:0") == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turning SSH on is not supported and returns false. Turning it off sends the dropbear
        /// setting over SSHHelperEx and reports success with a fixed message; the SSH call's result
        /// and reply are not examined.
        /// </summary>
        public override bool SetSSH(SSHStatus status, ref string msg)
        {
            if(status == SSHStatus.On)
            {
                return false;
            }

            string cmd = @"ubus call router set_dropbear_info '{""dropbear_mode"":""0"", ""dropbear_key_type"":""0""}'";
            string retMsg = "";
            SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref retMsg, ref msg);

            msg = @"Ssh is off  ";
            return true;

        }
    }

}
