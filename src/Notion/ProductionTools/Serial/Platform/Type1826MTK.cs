/*
 * Runs the checks and writes of a production test station against one family of modem platforms,
 * using AT commands over the serial link and shell commands over SSH. Most methods build one
 * command and send it through the inherited ExecCmd, a fresh AsyncSerialPort bound to
 * Global.serialsConfig, or the shared SSHModelHelper or SSHHelperEx instance. They then decide
 * pass or fail by searching the reply for marker text such as "OK", and report through a bool
 * return plus a ref msg. Shared global settings steer the work: Global.USBInsert picks SSH or
 * serial shell access for LED control, Global.funcTestCfg picks the LED path, and
 * Global.rfCheckConfig picks which calibration files are queried. CheckAsrFlag has a fixed call
 * order: it enters debug mode before reading flash and returns to commercial mode afterwards.
 */
using System;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.AllEnum;
using System.Threading;
using System.Linq;

namespace Notion.ProductionTools.Serial.Platform
{
    /// <summary>
    /// mtk处理平台
    /// 目前有1886T,1886K,1886M,1826T,1826K,1826M
    /// </summary>
    public class Type1826MTK : AbstractMTKBase, IFrameworkFuntion
    {

        public Type1826MTK()
        {
        }
        /// <summary>
        /// Checks the type A.
        /// </summary>
        /// <returns><c>true</c>, if type a was checked, <c>false</c> otherwise.</returns>
        public override bool CheckTypeA(ref string msg)
        {
            string result = "";
            string sshCmd = "ubus call version get_device_sda";
            // The device query runs over SSH through the shared SSHModelHelper connection; result
            // receives the command output.
            SSHModelHelper.GetInstance().Connect().RunSSHCommand(sshCmd, ref result, ref msg);
            // Presence is decided by a plain substring test: any '1' anywhere in the output counts
            // as present, and output without one counts as absent.
            if (result.Contains("1"))
            {
                msg = "USB口检测在位";
                return true;
            }
            else
            {
                msg = "USB口不在位";
                return false;
            }
        }

        public override bool CheckAsrFlag(string chsumValue, ref string mode, ref string msg)
        {
            // msg is cleared up front so that later failure texts replace, rather than append to,
            // a caller's earlier message.
            msg = "";
            bool bResult = true;
            //通过AT+SRVCHANGE变更为debug，参数为序列号后4位
            string atcmd = string.Format("at%srvchange=\"debug\",\"{0}\"", chsumValue);
            string result = ExecCmd(atcmd, ref msg, false);
            // The reply is checked in a fixed order: no reply at all, then the
            // wrong-verification-code text (reported as a password error), then absence of the
            // debug-mode text (reported as a generic failure tagged 【debug】).
            if (string.IsNullOrEmpty(result))
            {
                msg = Global.language.msgLan.ATCmdSendErr;
                return false;
            }

            if (-1 != result.IndexOf("%SRVCHANGE: Incorrect verification code"))
            {
                msg = Global.language.msgLan.AsrFlagPasswdInValid;
                return false;
            }

            if (-1 == result.IndexOf("%SRVCHANGE: debug mode"))
            {
                msg = Global.language.msgLan.checkAsrFlagFail + "【debug】";
                return false;
            }

            // mode tracks the state the device was last switched to; it stays "debug" if the
            // switch back to commercial mode at the end fails.
            mode = "debug";

            //校验asr_flag         
            atcmd = "cat /proc/mtd | grep asr_flag";
            result = ExecCmd(atcmd, ref msg, true);
            // The mtd index is cut from the last "mtd" entry of the listing: for a line such as
            // mtd14: 00020000 00010000 "asr_flag", pos2 is 5 and Substring(3, 2) yields "14". When
            // no entry or separator is found, minor keeps its default.
            int pos1 = result.LastIndexOf("mtd");
            string minor = "14";
            if (-1 != pos1)
            {
                result = result.Substring(pos1);
                int pos2 = result.LastIndexOf(": ");
                if (-1 != pos2)
                {
                    minor = result.Substring(3, pos2 - 3);
                }
            }

            // Pauses 1000 ms between locating the partition and dumping it.
            Thread.Sleep(1000);

            // hexdump -C prints an ASCII column beside the hex bytes, which is what the marker
            // search below runs against.
            atcmd = string.Format("cat /dev/mtdblock{0} |hexdump -C", minor);
            result = ExecCmd(atcmd, ref msg, true);

            // All five markers must appear somewhere in the dump text. A missing one sets bResult
            // false but does not return, so the device is still switched back to commercial mode
            // below.
            if (-1 == result.IndexOf("ATOF") ||
                -1 == result.IndexOf("OBMD") ||
                -1 == result.IndexOf("DLFG") ||
                -1 == result.IndexOf("DLOK") ||
                -1 == result.IndexOf("OK"))
            {
                bResult = false;

                msg = Global.language.msgLan.AsrFlagInValid;
            }
            else
            {
                msg = Global.language.msgLan.checkAsrFlagSucc;
            }

            // The switch back to commercial mode runs whether or not the flag check passed; a
            // failed switch turns an otherwise passing result into false, while msg keeps whatever
            // the flag check and ExecCmd left in it.
            atcmd = string.Format("at%srvchange=\"comm\",\"{0}\"", chsumValue);
            result = ExecCmd(atcmd, ref msg, false);
            // Both the mode text and the final "OK" are needed.
            if (-1 != result.IndexOf("%SRVCHANGE: comm mode") &&
                -1 != result.IndexOf("OK"))
            {
                mode = "commercial";
            }
            else
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Reads the mac.
        /// </summary>
        /// <returns><c>true</c>, if mac was read, <c>false</c> otherwise.</returns>
        public override bool ReadMAC(ref string mac, ref string msg)
        {
            bool bResult = false;

            string atcmd = "AT*MRD_WIFIID?";
            string result = ExecCmd(atcmd, ref msg, false, "OK");
            // The reply must contain "OK" and must not contain "ERROR" before any value is parsed
            // from it; the failure text is prefixed to the msg that ExecCmd returned.
            if (-1 == result.IndexOf("OK") ||
                -1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ReadMACFail + msg;
                return false;
            }
            string returnCmd = HandleCmd(atcmd);
            // GetReadValue pulls the MAC out of the reply using the string HandleCmd derives from
            // the command; mac is trimmed whether or not that succeeded.
            bResult = GetReadValue(result, returnCmd, ref mac);
            mac = mac.Trim();
            if (!bResult)
            {
                msg = Global.language.msgLan.ReadMACFail + msg;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.ReadMACSucc;
                return true;
            }
        }


        /// <summary>
        /// Writebands the frequencies.
        /// </summary>
        /// <param name="bandW">Band.</param>
        public override bool WriteBand(string bandW, ref string msg)
        {
            string result = "";
            string writeBandCommand = "AT*BAND=" + bandW;
            // Band writes bypass ExecCmd and use their own AsyncSerialPort with a 5000 timeout;
            // any reply containing "OK" counts as success.
            AsyncSerialPort asp = new AsyncSerialPort(Global.serialsConfig);
            asp.Timeout(5000);
            result = asp.SyncSendData(writeBandCommand, ref msg, "\r\n");
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }

            msg = Global.language.msgLan.WriteBANDSucc;
            return true;
        }

        /// <summary>
        /// Readwifies this instance.
        /// </summary>
        /// <returns>The wifi.</returns>
        public override bool ReadWIFI(ref string wifi, ref string msg)
        {
            // wifi is cleared first, so a failed read never hands back a value from a previous
            // call.
            wifi = "";
            string atcmd = "AT+WIFIFUN?";
            string result = ExecCmd(atcmd, ref msg, false);
            // CR, LF and spaces are all removed before matching. For example, "+WIFIFUN: 1,
            // 1\r\n\r\nOK" becomes "+WIFIFUN:1,1OK" and satisfies both tests.
            result = result.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            if (-1 != result.IndexOf("OK") && -1 != result.IndexOf("+WIFIFUN:1,1"))
            {
                // The reported value uses the spaced form "1, 1", not the compacted reply text.
                wifi = "1, 1";
                msg = Global.language.msgLan.ReadWIFISucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.ReadWIFIFail + msg;
                return false;
            }
        }
        /// <summary>
        /// Returns false with a NOFunction message tagged [WIFI5G]. It is virtual rather than an
        /// override, so a subclass can replace it.
        /// </summary>
        public virtual bool Read5GWIFI(ref string wifi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WIFI5G]";
            return false;
        }

        /// <summary>
        /// Reads the sd.
        /// </summary>
        /// <returns><c>true</c>, if sd was read, <c>false</c> otherwise.</returns>
        public override bool ReadSD(ref string sd, ref string msg)
        {
            string atcmd = "AT+SDCARD?";
            string result = ExecCmd(atcmd, ref msg, false);

            // Only an "OK" reply without the not-ready text passes. A not-ready card sets sd to
            // the not-inserted text but still falls through to the failure message, and a reply
            // without "OK" leaves sd unchanged.
            int index = result.IndexOf("OK");
            if (-1 != index)
            {
                if (-1 != result.IndexOf("+SDCARD: is not ready"))
                {
                    sd = " SD is not insert";
                }
                else
                {
                    sd = " SD is insert";
                    msg = Global.language.msgLan.ReadSDSucc;
                    return true;
                }
            }

            msg = Global.language.msgLan.ReadSDFail + msg;
            return false;
        }

        /* Implements of IFrameworkFuntion interface */
        /// <summary>
        /// Leds the on.
        /// </summary>
        /// <returns><c>true</c>, if on was sed, <c>false</c> otherwise.</returns>
        public override bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            string result = "";
            /* execute 'killall led_module' to stop smart led have higher priority control*/
            /* set multiple leds simultaneously*/
            if (!"YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
            {
                // Global.USBInsert chooses the shell channel: false runs the command over SSH, and
                // true wraps it in at%exe and sends it over the serial port.
                if (!Global.USBInsert)
                {
                    string sshCmd = "killall led_module";
                    SSHModelHelper.GetInstance().Connect().RunSSHCommand(sshCmd, ref result, ref msg);
                }
                else
                {
                    string atCmd = "at%exe =\"killall led_module\"";
                    Components.AsyncSerialPort asyncSerial = new Components.AsyncSerialPort(Global.serialsConfig);
                    asyncSerial.SyncSendData(atCmd, ref msg, "\r\n");
                }
            }

            // The base LedOn runs before any platform step. If it fails, the method returns false
            // and no platform LED command is sent.
            if (!base.LedOn(ref ledOn, ref msg, contents))
            {
                return false;
            }
            else
            {
                if ("YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
                {
                    string sCmdOn = "AT+FUNC=11,1";
                    AsyncSerialPort asyncSerial = new AsyncSerialPort(Global.serialsConfig);
                    result = asyncSerial.SyncSendData(sCmdOn, ref msg, "\r\n");

                    // The CP path passes only when the reply carries the exact "+FUNC:ALL LED ON"
                    // text.
                    if (-1 == result.IndexOf("+FUNC:ALL LED ON"))
                    {
                        return false;
                    }
                }
                else
                {
                    string ledCmdOn = "";

                    //CP 软件不控制signal3灯
                    contents = new string[] { "led_signal1", "led_signal2", "led_signal3" };

                    if (!Global.USBInsert)
                    {
                        for (int i = 0; i < contents.Length; i++)
                        {
                            // For the three names this builds "echo 1 >
                            // /sys/class/leds/led_signal1/brightness;...;echo 1 >
                            // /sys/class/leds/led_signal3/brightness", which the Split below turns
                            // back into three separate commands.
                            ledCmdOn += "echo 1 > /sys/class/leds/" + contents.ElementAt(i) + "/brightness";
                            /* add semicolon except for last one */
                            if (i != contents.Length - 1)
                            {
                                ledCmdOn += ";";
                            }
                        }
                        string[] cmds = ledCmdOn.Split(';');
                        // Neither the SSH outcome nor the serial replies change the result; once
                        // base LedOn has succeeded, this branch ends in true.
                        bool bResult = SSHModelHelper.GetInstance().Connect().RunSSHCommands(cmds, ref result, ref  msg);
                    }
                    else
                    {
                        Components.AsyncSerialPort asyncSerial = new Components.AsyncSerialPort(Global.serialsConfig);

                        for (int i = 0; i < contents.Length; i++)
                        {
                            // Over serial, each LED gets its own at%exe command, sent one after
                            // another on a single AsyncSerialPort.
                            ledCmdOn = "at%exe=\"echo 1 > /sys/class/leds/" + contents[i] + "/brightness\"";
                            result = asyncSerial.SyncSendData(ledCmdOn, ref msg, "\r\n");
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Leds the off.
        /// </summary>
        /// <returns><c>true</c>, if off was sed, <c>false</c> otherwise.</returns>
        public override bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {
            string result = "";
            /* execute 'killall led_module' to stop smart led have higher priority control*/
            if (!"YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
            {
                if (!Global.USBInsert)
                {
                    string sshCmd = "killall led_module";
                    SSHModelHelper.GetInstance().Connect().RunSSHCommand(sshCmd, ref result, ref msg);
                }
                else
                {
                    string atCmd = "at%exe =\"killall led_module\"";
                    Components.AsyncSerialPort asyncSerial = new Components.AsyncSerialPort(Global.serialsConfig);
                    asyncSerial.SyncSendData(atCmd, ref msg, "\r\n");
                }
            }

            // The order matches LedOn: the optional led_module kill, then base LedOff, then either
            // the CP command or the three sysfs writes with value 0.
            if (!base.LedOff(ref ledOff, ref msg, contents))
            {
                return false;
            }
            else
            {
                if ("YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
                {
                    string sCmdOff = "AT+FUNC=11,0";
                    AsyncSerialPort asyncSerial = new AsyncSerialPort(Global.serialsConfig);
                    result = asyncSerial.SyncSendData(sCmdOff, ref msg, "\r\n");
                    // Unlike LedOn, the CP path accepts any reply that contains "OK".
                    if (-1 == result.IndexOf("OK"))
                    {
                        return false;
                    }
                }
                else
                {
                    string ledCmdOff = "";
                    /* set multiple leds simultaneously*/
                    //CP 软件不控制signal3灯
                    contents = new string[] { "led_signal1", "led_signal2", "led_signal3" };

                    if (!Global.USBInsert)
                    {
                        for (int i = 0; i < contents.Length; i++)
                        {
                            ledCmdOff += "echo 0 > /sys/class/leds/" + contents.ElementAt(i) + "/brightness";
                            /* add semicolon except for last one */
                            if (i != contents.Length - 1)
                            {
                                ledCmdOff += ";";
                            }
                        }
                        string[] cmds = ledCmdOff.Split(';');
                        // As in LedOn, the outcome of the SSH and serial writes does not change
                        // the true result.
                        bool bResult = SSHModelHelper.GetInstance().Connect().RunSSHCommands(cmds, ref result, ref  msg);
                    }
                    else
                    {
                        Components.AsyncSerialPort asyncSerial = new Components.AsyncSerialPort(Global.serialsConfig);

                        for (int i = 0; i < contents.Length; i++)
                        {
                            ledCmdOff = "at%exe=\"echo 0 > /sys/class/leds/" + contents[i] + "/brightness\"";
                            result = asyncSerial.SyncSendData(ledCmdOff, ref msg, "\r\n");
                        }
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Reads the RFCHECK.
        /// </summary>
        /// <returns><c>true</c>, if RFCHECK was read, <c>false</c> otherwise.</returns>
        public override bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma,ref string nr, ref string msg)
        {
            // Each flag starts true, so a technology disabled in Global.rfCheckConfig counts as
            // passed and its ref output keeps the caller's value. nr is never assigned here and
            // takes no part in the result.
            bool bGsm = true;
            bool bTd = true;
            bool bLte = true;
            bool bWcdma = true;
            msg = "";
            string atCmd = "";

            if (Global.rfCheckConfig.Gsm)
            {
                bGsm = false;
                gsm = "FAIL";
                // Each enabled check queries one calibration file with AT*MRD_CDF=q and passes
                // when the reply, with CR and LF stripped, contains "OK".
                atCmd = "AT*MRD_CDF=q,GsmCalData.nvm";
                string result = ExecCmd(atCmd, ref msg, false);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("OK");
                if (-1 != index)
                {
                    gsm = "PASS";
                    bGsm = true;
                }

                if (!bGsm)
                {
                    // The failure text is prefixed to the current msg, which the query may itself
                    // have changed through its ref parameter.
                    msg = Global.language.msgLan.GsmCheckFail + msg;
                }
            }

            if (Global.rfCheckConfig.Td)
            {
                bTd = false;
                td = "FAIL";
                atCmd = "AT*MRD_CDF=q,TdCalData.nvm";
                string result = ExecCmd(atCmd, ref msg, false);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("OK");
                if (-1 != index)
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
                atCmd = "AT*MRD_CDF=q,LteCalData.nvm";
                string result = ExecCmd(atCmd, ref msg, false);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("OK");
                if (-1 != index)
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
                bWcdma = false;
                // WCDMA needs aplp_rf_calibration.nvm and, when rfCheckConfig.aplp_rf_pd is set,
                // also aplp_rf_pd_calibration.nvm; both replies must contain "OK".
                atCmd = "AT*MRD_CDF=q,aplp_rf_calibration.nvm";
                string result = ExecCmd(atCmd, ref msg, false);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("OK");
                if (-1 != index)
                {
                    if (Global.rfCheckConfig.aplp_rf_pd)
                    {
                        atCmd = "AT*MRD_CDF=q,aplp_rf_pd_calibration.nvm";
                        result = ExecCmd(atCmd, ref msg, false);
                        result = result.Replace("\r", "").Replace("\n", "");
                        index = result.IndexOf("OK");
                        if (-1 != index)
                        {
                            bWcdma = true;
                            wcdma = "PASS";
                        }
                    }
                    else
                    {
                        bWcdma = true;
                        wcdma = "PASS";
                    }
                }
                // This test reads the wcdma string rather than bWcdma; the two are always set
                // together in this block.
                if(!wcdma.Equals("PASS"))
                {
                    msg = Global.language.msgLan.WcdmaCheckFail + msg;
                }
            }

            // Success replaces msg with RFCheckSucc and drops the per-check texts. Failure
            // prefixes RFCheckFail to whatever msg then holds.
            if (bGsm && bTd && bLte && bWcdma)
            {
                msg = Global.language.msgLan.RFCheckSucc;
                return true;
            }

            msg = Global.language.msgLan.RFCheckFail + msg;
            return false;
        }

        /// <summary>
        /// Reads the lan mac.
        /// </summary>
        /// <returns><c>true</c>, if lan mac was read, <c>false</c> otherwise.</returns>
        /// <param name="lanMAC">Lan mac.</param>
        public override bool ReadLanMAC(ref string lanMAC, ref string msg)
        {
            string result = "";
            string sshCmd = "fw_printenv lanaddr";
            // The LAN MAC is read from the U-Boot environment with fw_printenv, through
            // SSHHelperEx rather than the SSHModelHelper used elsewhere; success depends only on
            // the output containing "lanaddr=".
            bool bResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(sshCmd, ref result, ref msg);

            int pos = result.IndexOf("lanaddr=");
            if (-1 != pos)
            {
                // Skips the 8 characters of "lanaddr=" and keeps everything after it except CR and
                // LF, so "lanaddr=00:11:22:33:44:55\n" gives "00:11:22:33:44:55".
                lanMAC = result.Substring(pos + 8);
                lanMAC = lanMAC.Replace("\r", "").Replace("\n", "");
                msg = Global.language.msgLan.ReadLanMACSucc;
                return true;
            }
            msg = Global.language.msgLan.ReadLanMACFail;
            return false;
        }

        /// <summary>
        /// Writes the lan mac.
        /// </summary>
        /// <returns><c>true</c>, if lan mac was written, <c>false</c> otherwise.</returns>
        /// <param name="lanMAC">Lan mac.</param>
        public override bool WriteLanMAC(string lanMAC, ref string msg)
        {
            string result = "";
            // Global.CovertMac formats the MAC with ':' separators. A null result becomes an empty
            // string, so the command is still built.
            string macValue = Global.CovertMac(lanMAC,":") ?? "";
            // Each single quote in the value becomes '\'' (close quote, escaped quote, reopen
            // quote), so the whole value reaches fw_setenv as one shell word.
            string sshCmd = "fw_setenv lanaddr '" + macValue.Replace("'", "'\\''") + "'";
            bool bResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(sshCmd, ref result, ref msg);
            
            // The outcome follows the SSH call's own return value; the command output in result is
            // not inspected.
            if (bResult)
            {
                msg = Global.language.msgLan.WriteLanMACSucc;
            }
            else
            {
                msg = Global.language.msgLan.WriteLanMACFail;
            }

            return bResult;
        }
        /* end of Implements of IFrameworkFuntion interface*/

        public override bool ReadLteBand(ref string lteBand, ref string msg)
        {
            string atCmd = "AT*LTEBAND?";
            // lteBand is passed by ref to ExecuteATCmd, which decides success; this method only
            // adds the [LTE]-tagged text to msg.
            bool bResult = ExecuteATCmd(ref lteBand, atCmd, ref msg);
            if (bResult)
            {
                msg = Global.language.msgLan.ReadBANDSucc + "[LTE]";
            }
            else
            {
                msg = Global.language.msgLan.ReadBANDFail + "[LTE]" + msg;
            }
            return bResult;
        }

        /// <summary>
        /// Writes lte band.
        /// </summary>
        /// <param name="lteBand">LTE Band.</param>
        /// <param name="msg">Message.</param>
        /// <returns>true --- sucess, false ---- failed</returns>
        public override bool WriteLteBand(string lteBand, ref string msg)
        {
            // An empty or null band means there is nothing to write, so it counts as success
            // without opening the serial port or touching msg.
            if (string.IsNullOrEmpty(lteBand))
                return true;
            string result = "";
            string writeBandCommand = "AT*LTEBAND=" + lteBand;
            AsyncSerialPort asp = new AsyncSerialPort(Global.serialsConfig);
            asp.Timeout(5000);
            // Like WriteBand, any reply containing "OK" passes; here the failure message carries
            // no [LTE] tag, but the success message does.
            result = asp.SyncSendData(writeBandCommand, ref msg, "\r\n");
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.WriteBANDSucc + "[LTE]";
                return true;
            }
        }
        /// <summary>
        /// Syncs the gki.
        /// </summary>
        /// <param name="msg">Message.</param>
        public override bool SyncBandGki(ref string msg)
        {
            string result = "";
            string gkiCommand = "" ;
            AsyncSerialPort asp = new AsyncSerialPort(Global.serialsConfig);
            asp.Timeout(5000);
            // Updates the gki band file with AT*MRD_CDF=U through a dedicated port with a 5000
            // timeout.
            gkiCommand = "AT*MRD_CDF=U,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
            result = asp.SyncSendData(gkiCommand, ref msg, "\r\n");
            if (-1 == result.IndexOf("OK"))
            {
                // A reply without "OK" is split by whether it contains "606", which the code
                // reports as needing product mode. On success the method returns true and leaves
                // msg as SyncSendData left it.
                if ( -1 != result.IndexOf("606"))
                {
                    msg = "Band synchronous gki fail (required product mode)";
                }
                else 
                {
                    msg = "Band synchronous gki fail ";
                }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// NORBERIA2000 检测SLIC 芯片
        /// </summary>
        /// <param name="msg">Message.</param>
        public override bool CheckSlic(ref string msg)
        {
            string result = "";
            string norberia2000cmd = @"ubus call slic get_slic_status ";
            // Both the SSH call's return value and an "OK" in the ubus output are required; if
            // either is missing, bResult is forced to false.
            bool bResult = SSHModelHelper.GetInstance().Connect().RunSSHCommand(norberia2000cmd,ref result, ref msg);
            if(bResult  && -1  != result.IndexOf("OK"))
            {
                msg = "slic 硬件检测 OK ";
            }
            else
            {
                msg = "slic 硬件检测 ERROR ";
                bResult = false;
            }

            return bResult;        
        }
    }
}
