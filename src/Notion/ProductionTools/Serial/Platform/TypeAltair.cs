/*
 * Carries out production-line test steps for one device platform by sending commands to the device
 * and judging each outcome from the reply text. Many steps run over SSH through SSHModelHelper,
 * usually as an AT command wrapped in the device's /etc/ue_lte/at.sh script. The flight mode, WiFi
 * MAC reading, key test and band steps use the serial port instead, each through a fresh
 * AsyncSerialPort built from Global.serialsConfig, and WriteWIFIMAC runs an SSHHelperEx command
 * batch. Results come back through ref parameters, and msg usually ends up holding localized text
 * from Global.language.msgLan, on failure often put in front of the transport's own message.
 * Several overrides just report "NO FUNCTION" and return false, and the class keeps no state of
 * its own between calls.
 */
using System;
using System.Threading;
using System.Management;
using Notion.ProductionTools.Components;
using Notion.ProductionTools;

namespace Notion.ProductionTools.Serial.Platform
{
    /// <summary>
    /// Altair的实现类
    /// </summary>
    public class TypeAltair : AbstractAltairBase, IFrameworkFuntion
    {
        public TypeAltair()
        {

        }

        /////////////////////[ 以下为框架功能 ]////////////////////////////////////
        #region 框架功能

        public override bool SetCalBanks(ref string msg)
        {
            bool result = false;

            String cmd_SetCalBank = string.Format(@"/etc/ue_lte/at.sh 'at%exe=""fw_setenv boot_number 1""' '1'");
            String resp_cmd_SetCalBank = "";
            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd_SetCalBank, ref resp_cmd_SetCalBank, ref msg);

            int npos_ful = resp_cmd_SetCalBank.IndexOf("at%exe=\"fw_setenv boot_number 1\"OK");
            if (npos_ful != -1)
            {
                result = true;
                msg = Global.language.msgLan.SetCalBanksSucc;
            }
            else
            {
                result = false;
                msg = Global.language.msgLan.SetCalBanksFail + msg;
            }
            return result;
        }
        /// <summary>
        /// Same flow as SetCalBanks but with boot_number 2. The match string must change together
        /// with the command, since success needs that exact echoed command followed directly by OK.
        /// </summary>
        public override bool SetNotCalBanks(ref string msg)
        {
            bool result = false;

            String cmd_SetCalBank = string.Format(@"/etc/ue_lte/at.sh 'at%exe=""fw_setenv boot_number 2""' '1'");
            String resp_cmd_SetCalBank = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd_SetCalBank, ref resp_cmd_SetCalBank, ref msg);

            int npos_ful = resp_cmd_SetCalBank.IndexOf("at%exe=\"fw_setenv boot_number 2\"OK");
            if (npos_ful != -1)
            {
                result = true;
                msg = Global.language.msgLan.SetNonCalBanksSucc;
            }
            else
            {
                result = false;
                msg = Global.language.msgLan.SetNonCalBanksFail + msg;
            }
            return result;
        }
        public override bool ReadCalResult(ref string calResult, ref string msg)
        {
            bool result = false;
            // msg is set to the failure text before the SSH call and is replaced only when PASS is
            // found. Every other path returns whatever msg holds after the call.
            msg = Global.language.msgLan.ReadCalResultFail + msg;
            String cmd_ReadCalResult = string.Format(@"/etc/ue_lte/at.sh 'at%getacfg=Calibration.Status.CalStatus' '1'");
            String resp_cmd_ReadCalResult = "";
            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd_ReadCalResult, ref resp_cmd_ReadCalResult, ref msg);

            int npos_ful = resp_cmd_ReadCalResult.IndexOf("running at%getacfg=Calibration.Status.CalStatus");
            if (npos_ful != -1)
            {
                // 47 is the length of "running at%getacfg=Calibration.Status.CalStatus", so this
                // keeps only the text after that marker. The next search then looks for the key's
                // echo further on in the reply.
                calResult = resp_cmd_ReadCalResult.Substring(npos_ful + 47);
                int s1 = calResult.IndexOf("=Calibration.Status.CalStatus");
                if (s1 != -1)
                {
                    // 29 is the length of "=Calibration.Status.CalStatus"; the value is what
                    // follows it, up to the next newline. If this second marker is absent, the
                    // whole tail after the first marker is kept and still checked for PASS.
                    calResult = calResult.Substring(s1 + 29);
                    s1 = calResult.IndexOf("\n");
                    if (s1 != -1)
                    {
                        calResult = calResult.Substring(0, s1);
                    }
                }
                // This is a substring match, so any value containing PASS counts. calResult keeps
                // the parsed text whether or not it passes, and is left as the caller passed it if
                // the first marker is missing.
                if (calResult.IndexOf("PASS") != -1)
                {
                    result = true;
                    msg = Global.language.msgLan.ReadCalResultSucc;
                }
            }
            return result;
        }
        /// <summary>
        /// 设置single mode
        /// </summary>
        public override bool SetSinagleMode(ref string msg)
        {
            bool result = false;

            String cmd_AutoConnectMode = string.Format(@"/etc/ue_lte/at.sh 'at%setacfg=""ecm.Mode.AutoConnectMode"",""true""' '1'");
            String resp_cmd_AutoConnectMode = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd_AutoConnectMode, ref resp_cmd_AutoConnectMode, ref msg);

            int npos_ful = resp_cmd_AutoConnectMode.IndexOf("at%setacfg=\"ecm.Mode.AutoConnectMode\",\"true\"OK");
            if (npos_ful != -1)
            {
                result = true;
                msg = Global.language.msgLan.SetSinagleModeSucc;
            }
            else
            {
                result = false;
                msg = Global.language.msgLan.SetSinagleModeFail + msg;
            }

            return result;
        }

        /// <summary>
        /// 关闭single mode
        /// </summary>
        public override bool SetNotSinagleMode(ref string msg)
        {
            bool result = false;

            String cmd_AutoConnectMode = string.Format(@"/etc/ue_lte/at.sh 'at%setacfg=""ecm.Mode.AutoConnectMode"",""false""' '1'");
            String resp_cmd_AutoConnectMode = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd_AutoConnectMode, ref resp_cmd_AutoConnectMode, ref msg);

            int npos_ful = resp_cmd_AutoConnectMode.IndexOf("at%setacfg=\"ecm.Mode.AutoConnectMode\",\"false\"OK");
            if (npos_ful != -1)
            {
                result = true;
                msg = Global.language.msgLan.SetNotSinagleModeSucc;
            }
            else
            {
                result = false;
                msg = Global.language.msgLan.SetNotSinagleModeFail + msg;
            }
            return result;
        }

        /// <summary>
        /// 读取single mode
        /// </summary>
        public override bool ReadSinagle(ref AllEnum.SinagleModeType mode, ref string msg)
        {
            bool result = false;

            String cmd_AutoConnectMode = string.Format(@"/etc/ue_lte/at.sh 'at%getacfg=""ecm.Mode.AutoConnectMode""' '1'");
            String resp_cmd_AutoConnectMode = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd_AutoConnectMode, ref resp_cmd_AutoConnectMode, ref msg);

            int npos_true = resp_cmd_AutoConnectMode.IndexOf("\nat%getacfg=\"ecm.Mode.AutoConnectMode\"true\nOK");
            int npos_false = resp_cmd_AutoConnectMode.IndexOf("\nat%getacfg=\"ecm.Mode.AutoConnectMode\"false\nOK");

            if (npos_true != -1)
            {
                mode = AllEnum.SinagleModeType.SinagleMode;
                result = true;
            }
            else if (npos_false != -1)
            {
                mode = AllEnum.SinagleModeType.NonSinagleMode;
                result = true;
            }
            else
            {
                mode = AllEnum.SinagleModeType.UnKnown;
                msg = Global.language.msgLan.ReadSinagleFail + msg;
                return false;
            }
            msg = Global.language.msgLan.ReadSinagleSucc;

            return result;
        }
        public override bool OpenFlightMode(ref string msg)
        {
            // The port check runs before any serial port is built. If it fails, the method returns
            // false with msg as PortNameCheck left it.
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }
            string cmd = "AT+CFUN=0";
            // A new AsyncSerialPort is built per call from the global serial settings.
            // SyncSendData sends the command with "\r\n" and returns the reply text, which is then
            // searched for OK.
            AsyncSerialPort async = new AsyncSerialPort(Global.serialsConfig);
            string strlist = async.SyncSendData(cmd, ref msg, "\r\n", true);

            if (strlist.IndexOf("OK") != -1)
            {
                msg = Global.language.msgLan.OpenFlightModeSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.OpenFlightModeFail + msg;
                return false;
            }
        }
        /// <summary>
        /// Success is judged the other way round from OpenFlightMode: any reply without ERROR
        /// counts as success, including an empty one. rssi is never written.
        /// </summary>
        public override bool CloseFlightMode(ref string rssi, ref string msg)
        {
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }
            string cmd = "AT+CFUN=1";
            AsyncSerialPort async = new AsyncSerialPort(Global.serialsConfig);
            string strlist = async.SyncSendData(cmd, ref msg, "\r\n", true);

            if (strlist.IndexOf("ERROR") != -1)
            {
                msg = Global.language.msgLan.CloseFlightModeFail + msg;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.CloseFlightModeSucc;
                return true;
            }
        }
        public override bool ReadFlightMode(ref AllEnum.FlightModeType mode, ref string msg)
        {
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            string cmd = "AT+CFUN?";
            AsyncSerialPort async = new AsyncSerialPort(Global.serialsConfig);
            string strlist = async.SyncSendData(cmd, ref msg, "\r\n", true);

            // The reply is searched for "+CFUN: 0" first, then "+CFUN: 1". Anything else sets
            // UnKnown and returns false. mode is left untouched when the port check fails.
            if (strlist.IndexOf("+CFUN: 0") != -1)
            {
                mode = AllEnum.FlightModeType.FlightMode;
                msg = Global.language.msgLan.FlightModeOn;
                return true;
            }
            else if (strlist.IndexOf("+CFUN: 1") != -1)
            {
                mode = AllEnum.FlightModeType.NonFlightMode;
                msg = Global.language.msgLan.FlightModeClose;
                return true;
            }
            else
            {
                mode = AllEnum.FlightModeType.UnKnown;
                msg = Global.language.msgLan.FlightModeUnKnown;
                return false;
            }
        }

        /*************************** FW-FUNC [FC-020]：读取AP版本 ***************************/
        public override bool ReadAPVer(ref string apVer, ref string apVerTime, ref string apVerOwn, ref string apVerTimeOwn, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Methods that set msg to "NO FUNCTION" and return false mark steps this platform does not
        /// provide. Callers see an ordinary failure.
        /// </summary>
        public override bool SwitchUserMode(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public override bool OpenWIFICAL(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }
        /// <summary>
        /// Battery 校准功能
        /// </summary>
        public override bool CheckBatteryPower(ref string strbatteryresult, ref string msg)
        {
            // Unlike the other unsupported steps, this one also sets its result string to "0"
            // before reporting no function.
            strbatteryresult = "0";
            msg = "NO FUNCTION";
            return false;
        }

        public override bool OpenATE(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public override bool CloseATE(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public override bool CheckATE(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }
        #endregion End

        #region 固定的SIM锁定

        /// <summary>
        /// Sends +CLCK with mode 1 for the PN facility through at.sh, using a fixed code in the
        /// command. Success needs only OK anywhere in the reply. msg keeps whatever the SSH call
        /// left there.
        /// </summary>
        public override bool LockPn(String password, ref string msg)
        {
            string cmd = @"/etc/ue_lte/at.sh 'at+clck=""PN"",1,""12345678""' '1'";
            string strlist = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref strlist, ref msg);
            if (strlist.IndexOf("OK") == -1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as LockPn but with mode 0. The success check is the same bare search for OK.
        /// </summary>
        public override bool UnLockPn(String password, ref string msg)
        {
            string cmd = @"/etc/ue_lte/at.sh 'at+clck=""PN"",0,""12345678""' '1'";
            string strlist = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref strlist, ref msg);
            if (strlist.IndexOf("OK") == -1)
            {
                return false;
            }
            return true;
        }

        public override bool ReadLockPn(ref AllEnum.LockPnState status, ref string msg)
        {
            // Query mode 2 reports the lock state: "+CLCK: 0" unlocked, "+CLCK: 1" locked. true
            // means only that OK was seen.
            string cmd = @"/etc/ue_lte/at.sh 'at+clck=""PN"",2' '1'";
            string strlist = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref strlist, ref msg);
            if (strlist.IndexOf("OK") == -1)
            {
                return false;
            }
            // If both strings appear, LOCKED wins because it is tested last. If neither appears,
            // status keeps the caller's value.
            if (strlist.IndexOf("+CLCK: 0") != -1)
            {
                status = AllEnum.LockPnState.UnLOCK;
            }
            if (strlist.IndexOf("+CLCK: 1") != -1)
            {
                status = AllEnum.LockPnState.LOCKED;
            }
            return true;
        }

        #endregion End
        #region 新增的无线功能

        public override bool ReadMAC(ref string mac, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public override bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            bool result = false;
            // Reads the efuse address over the serial port, not SSH: the AT%exe command runs
            // iwpriv on the device. The reply must contain OK before any parsing starts.
            string cmd = "at%exe=\"iwpriv wlan0 efuse_get HW_WLAN0_WLAN_ADDR\"";
            AsyncSerialPort async = new AsyncSerialPort(Global.serialsConfig);
            string strlist = async.SyncSendData(cmd, ref msg, "\r\n", true);

            if (strlist.IndexOf("OK") == -1)
            {
                return false;
            }

            // 29 is the length of "efuse_get:HW_WLAN0_WLAN_ADDR=". A reply without the marker
            // fails.
            int npos = strlist.IndexOf("efuse_get:HW_WLAN0_WLAN_ADDR=");
            if (npos == -1)
            {
                return false;
            }
            wifimac = strlist.Substring(npos + 29);

            // The value runs to the end of its line; the final OK comes on a later line.
            int eol = wifimac.IndexOf("\r\n");
            wifimac = wifimac.Substring(0, eol);

            // The raw efuse value is upper-cased and passed to Global.CovertMac with ":". Whatever
            // that returns becomes wifimac.
            wifimac = Global.CovertMac(wifimac.ToUpper(),":");

            result = true;

            return result;

        }

        public override bool Read5GWIFIMAC(ref string G5wifiMac, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// Runs efuse_set and then efuse_sync as one SSHHelperEx batch. If the combined output
        /// contains the new address, the method returns true; otherwise it returns the batch's own
        /// result. wifimac goes into the shell command as given.
        /// </summary>
        public override bool WriteWIFIMAC(String wifimac, ref string msg)
        {
            string strlist = "";
            string wifimac_set = "iwpriv wlan0 efuse_set HW_WLAN0_WLAN_ADDR=" + wifimac;
            string wifimac_flash = "iwpriv wlan0 efuse_sync";
            string[] cmds = { wifimac_set, wifimac_flash };

            bool r = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref strlist, ref msg);

            int npos = strlist.IndexOf(wifimac);
            if (npos != -1)
            {
                return true;
            }
            return r;
        }


        /// <summary>
        /// Reads the SSID with uci over SSH and keeps the text before the first "\n". Output
        /// without a newline returns false and leaves ssid as passed in.
        /// </summary>
        public override bool ReadSSID(ref string ssid, ref string msg)
        {
            string cmd = "uci get wifi.wifi.ssid";
            string strlist = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref strlist, ref msg);

            int npos = strlist.IndexOf("\n");
            if (npos != -1)
            {
                ssid = strlist.Substring(0, npos);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sendflashflag and Clearflashflag do nothing and always return true.
        /// </summary>
        public bool Sendflashflag(ref string msg)
        {
            return true;
        }

        public bool Clearflashflag(ref string msg)
        {
            return true;
        }

        public override bool ReadWIFIKEY(ref string wifikey, ref string G5ssid, ref string msg)
        {
            string cmd = @"/etc/ue_lte/at.sh 'at%getacfg=wifi.wifi.sec_pass' '1'";
            string strlist = "";

            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref strlist, ref msg);

            int npos = strlist.IndexOf("running at%getacfg=wifi.wifi.sec_pass");
            if (npos != -1)
            {
                // 37 is the length of "running at%getacfg=wifi.wifi.sec_pass", and 29 that of the
                // "at%getacfg=wifi.wifi.sec_pass" echo searched next. The key is the text after
                // that echo, up to the next newline. Only the full match returns true; on the
                // other paths wifikey may hold partly cut text. G5ssid is never written.
                wifikey = strlist.Substring(npos + 37);
                int s1 = wifikey.IndexOf("at%getacfg=wifi.wifi.sec_pass");
                if (s1 != -1)
                {
                    wifikey = wifikey.Substring(s1 + 29);

                    int s2 = wifikey.IndexOf("\n");
                    if (s2 != -1)
                    {
                        wifikey = wifikey.Substring(0, s2);
                        return true;
                    }
                }
            }
            return false;
        }



        public override bool ReadSD(ref string sd, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public override bool KeyTest(ref string haskey, ref string msg)
        {
            // Starts the key test with AT+FUNC=2,1. The reply must contain both OK and the
            // "Waiting For Press" prompt. haskey is not written.
            string cmd = "AT+FUNC=2,1";
            AsyncSerialPort async = new AsyncSerialPort(Global.serialsConfig);
            string strlist = async.SyncSendData(cmd, ref msg, "\r\n", true);
            int nIndex_OK = strlist.IndexOf("OK");
            if ((nIndex_OK != -1) && (strlist.IndexOf("+FUNC KEY:Waiting For Press") != -1))
            {
                return true;
            }
            else
            {
                msg = Global.language.msgLan.KeyTestFail + msg;
                return false;
            }

        }


        /// <summary>
        /// Sends the same command and applies the same two checks as KeyTest, so it succeeds under
        /// the same reply conditions. mifikey is not written.
        /// </summary>
        public override bool ReadKeyTest(String hasKey, ref string mifikey, ref string msg)
        {
            string cmd = "AT+FUNC=2,1";
            AsyncSerialPort async = new AsyncSerialPort(Global.serialsConfig);
            string strlist = async.SyncSendData(cmd, ref msg, "\r\n", true);
            int nIndex_OK = strlist.IndexOf("OK");
            if ((nIndex_OK != -1) && (strlist.IndexOf("+FUNC KEY:Waiting For Press") != -1))
            {
                return true;
            }
            else
            {
                msg = Global.language.msgLan.KeyTestFail + msg;
                return false;
            }

        }


        public override bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public override bool WriteBand(String bandW, ref string msg)
        {
            String strBandW = "";
            String cmd = @"AT*BAND=" + bandW;
            AsyncSerialPort async = new AsyncSerialPort(Global.serialsConfig);
            // The timeout is set once on this port instance and applies to all three sends below.
            async.Timeout(5000);
            strBandW = async.SyncSendData(cmd, ref msg, "\r\n", true);
            if (strBandW.IndexOf("OK") == -1)
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }

            // Once the BAND command is accepted, the D and then W MRD_CDF commands on the same
            // file run in that order. Any step without OK stops the sequence. On failure msg is
            // replaced by the generic WriteBANDFail text, dropping the serial error.
            cmd = @"AT*MRD_CDF=D,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki";
            strBandW = async.SyncSendData(cmd, ref msg, "\r\n", true);
            if (strBandW.IndexOf("OK") == -1)
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }

            cmd = @"AT*MRD_CDF=W,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki";
            strBandW = async.SyncSendData(cmd, ref msg, "\r\n", true);
            if (strBandW.IndexOf("OK") == -1)
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }

            msg = Global.language.msgLan.WriteBANDSucc;
            return true;
        }
        #endregion
    }
}
