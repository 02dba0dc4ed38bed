/*
 * Runs production-line operations on a device: reading and writing serial numbers, the IMEI, MAC
 * addresses, versions, boot bank and mode settings. Each operation is a virtual method that sends
 * one or a few commands and judges success by searching the text the device sends back. Commands
 * go one of two ways. AT strings go over a serial port that is built fresh from
 * Global.serialsConfig on each call. Shell commands go over SSH, either through SSHModelHelper,
 * which mostly wraps AT strings in /etc/ue_lte/at.sh, or through SSHHelperEx, for ifconfig, ubus,
 * uci and iwpriv. Where both ways exist, Global.USBInsert picks the serial path when true and SSH
 * otherwise, and results come back through ref parameters with msg usually set from
 * Global.language.msgLan.
 */
using System;
using System.Collections.Generic;
using Notion.ProductionTools.Components;
using Newtonsoft.Json.Linq;
using Notion.ProductionTools.Serial.Base;
using Renci.SshNet;
using Newtonsoft.Json;
using Notion.ProductionTools.AllEnum;

namespace Notion.ProductionTools.Serial
{
    /// <summary>
    /// Abstract base that gives each device operation a default body; derived classes override the
    /// virtual members whose commands or reply formats differ. It declares no fields, so each call
    /// builds its own port or SSH call and shares state only through Global and the SSH helper
    /// singletons.
    /// </summary>
    public abstract class AbstractAltairBase
    {
        /// <summary>
        /// Generic serial query used by BandSupport. It checks the port name, sends atCmd with a
        /// CRLF terminator and treats any reply containing ERROR as failure. Otherwise HandleCmd
        /// turns the command into its reply prefix and GetReadValue cuts out the value. For
        /// AT*BANDSUPPORT? the text after *BANDSUPPORT: up to the first line break becomes
        /// readValue.
        /// </summary>
        protected bool ExecuteATCmd(ref string readValue, string atCmd, ref string msg)
        {
            // On a failed port check the method returns at once, with readValue untouched and msg
            // as PortNameCheck left it.
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            // A new AsyncSerialPort is created for every command from the shared serial settings;
            // this class keeps no port between calls.
            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            //检查是否包含ERROR返回值,如果有则返回false
            if (-1 != res.IndexOf("ERROR"))
            {
                // readValue is cleared so a caller that ignores the false result does not pick up
                // an earlier value.
                readValue = "";
                return false;
            }

            // The prefix built here ends in a colon, so it does not match the echoed command text,
            // which still carries the question mark. Example: AT*PROD? gives *PROD:.
            string cmdIndex = HandleCmd(atCmd);

            return GetReadValue(res, cmdIndex, ref readValue);
        }

        /// <summary>
        /// 转义放入单引号Shell参数中的值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string EscapeShellQuoted(string value)
        {
            if (value == null)
            {
                return "";
            }

            return value.Replace("'", "'\\''");
        }

        /// <summary>
        /// 接收到的返回值特殊处理
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        protected string HandleCmd(string cmd)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                return "";
            }

            return cmd.Replace("AT", "").Replace("at", "").Replace("aT", "").Replace("At", "").Replace("?", ":");
        }

        /// <summary>
        /// 获取返回值
        /// </summary>
        /// <param name="res"></param>
        /// <param name="cmdIndex"></param>
        /// <param name="returnValue"></param>
        /// <returns></returns>
        protected bool GetReadValue(string res, string cmdIndex, ref string returnValue)
        {
            bool retValue = false;
            int cmdStartIndex = res.IndexOf(cmdIndex);
            int cmdEndOKIndex = res.LastIndexOf("OK");
            int cmdEndERRORIndex = res.LastIndexOf("ERROR");
            String realValue = "";

            if (-1 != cmdEndOKIndex && -1 != cmdStartIndex && cmdEndOKIndex > cmdStartIndex)
            {
                // The slice starts just past the prefix and stops before the last OK, so blank
                // lines between the value and OK end up in realValue until the cut below.
                int realValueStartIndex = cmdStartIndex + cmdIndex.Length;
                realValue = res.Substring(realValueStartIndex, cmdEndOKIndex - realValueStartIndex);

                // The first CRLF is preferred and LFCR is tried only if no CRLF exists; a value
                // with neither keeps everything up to OK.
                if(-1 != realValue.IndexOf("\r\n"))
                {
                    returnValue = realValue.Substring(0, realValue.IndexOf("\r\n"));
                }
                else if(-1 != realValue.IndexOf("\n\r"))
                {
                    returnValue = realValue.Substring(0, realValue.IndexOf("\n\r"));
                }
                else
                {
                    returnValue = realValue;
                }
                retValue = true;
            }
            else
            {
                retValue = false;
                returnValue = "";
            }
            return retValue;
        }

        /// <summary>
        /// 分割WIFI MAC
        /// </summary>
        /// <param name="wifimac"></param>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <param name="str3"></param>
        protected void SplitWifiMac(String wifimac, ref string str1, ref string str2, ref string str3)
        {
            WifiMacToWrite(wifimac.Substring(0, 4), ref str1);
            WifiMacToWrite(wifimac.Substring(4, 4), ref str2);
            WifiMacToWrite(wifimac.Substring(8, 4), ref str3);
        }

        /// <summary>
        /// WIFI MAC 对应关系转换
        /// </summary>
        /// <param name="input"></param>
        /// <param name="str"></param>
        protected void WifiMacToWrite(String input, ref string str)
        {
            str = input.Substring(2, 2) + input.Substring(0, 2);
        }

        /// <summary>
        /// Close APPOWERIND
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool CloseAPPOWERIND(ref String msg)
        {
            try
            {
                String atCmd = "AT*APPOWERIND=0";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);
                return true;
            }
            catch (Exception e)
            {
                return true;
            }
        }

        /// <summary>
        /// 读取开关机锁机状态
        /// </summary>
        /// <param name="flag"></param>
        /// <param name="status"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadLockPn(bool flag, ref AllEnum.LockPnState status, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Check Asr-Flag
        /// </summary>
        /// <param name="chsumValue"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual bool CheckAsrFlag(string chsumValue, ref string mode, ref string msg)
        {
            mode = "UnKnown";
            msg = Global.language.msgLan.checkAsrFlagFail + "【NO FUNCTION】";
            return false;
        }

        /// <summary>
        /// 设置校准bank
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool SetCalBanks(ref string msg)
        {

            // The AT command is the first single-quoted argument of at.sh and '1' the second. Most
            // at.sh calls in this class follow that pattern; ReadRSSI passes only the first.
            string setCalBandsCmd = "/etc/ue_lte/at.sh 'at%exe=\"fw_setenv boot_number 1\"' '1'";
            string returnValue = "";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(setCalBandsCmd, ref returnValue, ref msg);

            // The match string is the exact echo with OK appended, so any character between them,
            // such as a line break, makes the call fail.
            int startIndex = returnValue.IndexOf("at%exe=\"fw_setenv boot_number 1\"OK");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.SetCalBanksSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.SetCalBanksFail;
                return false;
            }
        }

        /// <summary>
        /// 设置非校准bank
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool SetNotCalBanks(ref string msg)
        {

            string setNotCalBanksCmd = "/etc/ue_lte/at.sh 'at%exe=\"fw_setenv boot_number 2\"' '1'";
            string returnValue = "";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(setNotCalBanksCmd, ref returnValue, ref msg);

            int startIndex = returnValue.IndexOf("at%exe=\"fw_setenv boot_number 2\"OK");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.SetNonCalBanksSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.SetNonCalBanksFail;
                return false;
            }
        }

        /// <summary>
        /// 读取校准结果
        /// </summary>
        /// <param name="calResult"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadCalResult(ref string calResult, ref string msg)
        {

            string readCalResultCmd = "/etc/ue_lte/at.sh 'at%getacfg=Calibration.Status.CalStatus' '1'";
            string returnValue = "";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(readCalResultCmd, ref returnValue, ref msg);

            // The search is not tied to the reply line, so PASS occurring anywhere in the SSH
            // output, echo included, is enough.
            int startIndex = returnValue.IndexOf("PASS");

            if (-1 != startIndex)
            {
                calResult = "PASS";
                msg = Global.language.msgLan.ReadCalResultSucc;
                return true;
            }
            else
            {
                calResult = "FAIL";
                msg = Global.language.msgLan.ReadCalResultFail;
                return false;
            }
        }

        /// <summary>
        /// 设置单拨模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool SetSinagleMode(ref string msg)
        {

            string setSinagleModeCmd = "/etc/ue_lte/at.sh 'at%setacfg=\"ecm.Mode.AutoConnectMode\",\"true\"' '1'";
            string returnValue = "";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(setSinagleModeCmd, ref returnValue, ref msg);

            int startIndex = returnValue.IndexOf("at%setacfg=\"ecm.Mode.AutoConnectMode\",\"true\"OK");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.SetSinagleModeSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.SetSinagleModeFail;
                return false;
            }
        }

        /// <summary>
        /// 设置非单拨模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool SetNotSinagleMode(ref string msg)
        {

            string setNotSinagleModeCmd = "/etc/ue_lte/at.sh 'at%setacfg=\"ecm.Mode.AutoConnectMode\",\"false\"' '1'";
            string returnValue = "";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(setNotSinagleModeCmd, ref returnValue, ref msg);

            int startIndex = returnValue.IndexOf("at%setacfg=\"ecm.Mode.AutoConnectMode\",\"false\"OK");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.SetNotSinagleModeSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.SetNotSinagleModeFail;
                return false;
            }
        }

        /// <summary>
        /// Reads AutoConnectMode and matches the whole reply block: a newline, the echoed query
        /// directly followed by true or false, a newline, then OK. true gives SinagleMode and false
        /// gives NonSinagleMode. With neither, mode is left unchanged and msg gets the failure
        /// text.
        /// </summary>
        public virtual bool ReadSinagle(ref AllEnum.SinagleModeType mode, ref string msg)
        {

            string readSinagleCmd = "/etc/ue_lte/at.sh 'at%getacfg=\"ecm.Mode.AutoConnectMode\"' '1'";
            string returnValue = "";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(readSinagleCmd, ref returnValue, ref msg);

            // Only \n line breaks match these patterns; output using CRLF would satisfy neither
            // and fall into the failure branch.
            int startIndex1 = returnValue.IndexOf("\nat%getacfg=\"ecm.Mode.AutoConnectMode\"true\nOK");
            int startIndex2 = returnValue.IndexOf("\nat%getacfg=\"ecm.Mode.AutoConnectMode\"false\nOK");

            if (-1 != startIndex1)
            {
                mode = SinagleModeType.SinagleMode;
            }
            else if (-1 != startIndex2)
            {
                mode = SinagleModeType.NonSinagleMode;
            }
            else
            {
                msg = Global.language.msgLan.ReadSinagleFail;
                return true;
            }
            msg = Global.language.msgLan.ReadSinagleSucc;
            return true;
        }

        /// <summary>
        /// Runs at%meas="8" through at.sh and needs both OK and the label RSSI = somewhere in the
        /// output. On success msg gets the RF RSSI check success text, otherwise the failure text.
        /// </summary>
        public virtual bool ReadRSSI(ref string rssi, ref string msg)
        {
            string readRSSICmd = "/etc/ue_lte/at.sh 'at%meas=\"8\"'";
            string returnValue = "";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(readRSSICmd, ref returnValue, ref msg);

            int startIndex = returnValue.IndexOf("RSSI =");

            if (-1 != returnValue.IndexOf("OK") && -1 != startIndex)
            {
                // The offset 6 is the length of "RSSI =". The value runs to the next newline and
                // is not trimmed, so RSSI = -65\n yields " -65". If no newline follows, the rest
                // of the output is kept.
                rssi = returnValue.Substring(startIndex + 6);

                int endIndex = rssi.IndexOf("\n");

                if (endIndex != -1)
                {
                    rssi = rssi.Substring(0, endIndex);
                }

                msg = Global.language.msgLan.RFRSSICheckSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.RFRSSICheckFail;
                return false;
            }
        }

        /// <summary>
        /// 打开飞行模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool OpenFlightMode(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// 关闭飞行模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool CloseFlightMode(ref string rssi, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// 读取飞行模式的状态
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadFlightMode(ref AllEnum.FlightModeType flightMode, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// 读取生产模式
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public virtual bool ReadMode(ref AllEnum.ProductionModeType mode, ref String msg)
        {
            // msg is cleared first so the failure text below is joined only to what this call's
            // port check or send wrote.
            msg = "";

            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            String atCmd = "AT*PROD?";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            // Matching needs the exact spacing *PROD: followed by one space and the digit; a reply
            // without that space matches neither branch.
            if (-1 != res.IndexOf("*PROD: 1"))
            {
                mode = AllEnum.ProductionModeType.ProductionMode;
                msg = Global.language.msgLan.ReadProductionModeSucc;
                return true;
            }
            else if (-1 != res.IndexOf("*PROD: 0"))
            {
                mode = AllEnum.ProductionModeType.NonProductionMode;
                msg = Global.language.msgLan.ReadNonProductionModeSucc;
                return true;
            }
            else
            {
                mode = AllEnum.ProductionModeType.UnKnown;
                msg = Global.language.msgLan.ReadModeFail + msg;
                return false;
            }
        }

        /// <summary>
        /// Sends AT*PROD=1. Only when the reply contains OK does it call Reset, and Reset's result
        /// becomes the result here. A reply without OK sets the failure text without appending msg.
        /// </summary>
        public virtual bool SetProductMode(ref string msg)
        {
            msg = "";

            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            String atCmd = "AT*PROD=1";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SetProductModeFail;
                return false;
            }
            else
            {

                msg = Global.language.msgLan.SetProductModeSucc;
                // msg holds the success text when it is handed to Reset by ref, so after return it
                // is whatever Reset left there.
                if (Reset(ref msg))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Sends AT*PROD=0; a reply without OK prefixes the failure text to msg. On OK, Reset is
        /// called with msg passed by ref, so msg after return is what Reset left.
        /// </summary>
        public virtual bool SetNonProductMode(ref string msg)
        {
            msg = "";

            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            String atCmd = "AT*PROD=0";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SetNonProductModeFail + msg;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.SetNonProductModeSucc;
                Reset(ref msg);
                return true;
            }
        }

        /// <summary>
        /// Default stubs: CheckTypeA reports true, while OffchangeSIM and CheckWIFICAL below report
        /// false. None of them touches the device or msg.
        /// </summary>
        public virtual bool CheckTypeA(ref String msg)
        {
            return true;
        }

        public virtual bool OffchangeSIM(ref string msg)
        {
            return false;
        }

        public virtual bool CheckWIFICAL(ref String msg)
        {
            return false;
        }

        /// <summary>
        /// 读取IMEI
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadIMEI(ref String imei, ref String msg)
        {
            msg = "";

            bool flag = false;
            string returnValue = "";
            string cmd = "";
            // The SSH path skips PortNameCheck; only the serial branch below performs it.
            if (!Global.USBInsert)
            {
                cmd = "/etc/ue_lte/at.sh 'at%getcfg=\"debug_imei\"' '1'";
                flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
                if (-1 != returnValue.IndexOf("OK"))
                {
                    // The SSH path searches from the last echo followed by \n. Example:
                    // ...at%getcfg="debug_imei"\n001010123456789\nOK gives 001010123456789.
                    string sep = "at%getcfg=\"debug_imei\"\n";
                    int startIndex = returnValue.LastIndexOf(sep);
                    if (-1 != startIndex)
                    {
                        imei = returnValue.Substring(startIndex + sep.Length);
                    }

                    int endIndex = imei.IndexOf("\n");
                    if (endIndex != -1)
                    {
                        imei = imei.Substring(0, endIndex);
                    }

                    msg = Global.language.msgLan.ReadIMEISucc;
                    return true;
                }

            }
            else
            {
                // A failed port check returns false without setting the IMEI failure text.
                if (!Global.PortNameCheck(ref msg))
                {
                    return false;
                }
                cmd = "at%getcfg=\"debug_imei\"";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                returnValue = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);
                int startIndex = returnValue.IndexOf("OK");

                if (-1 != startIndex)
                {
                    // The serial path expects the echo to be followed by two CRLFs, and it takes
                    // the first echo rather than the last.
                    string sep = "at%getcfg=\"debug_imei\"\r\n\r\n";
                    startIndex = returnValue.IndexOf(sep);
                    if (-1 != startIndex)
                    {
                        imei = returnValue.Substring(startIndex + sep.Length);
                    }

                    int endIndex = imei.IndexOf("\r\n");
                    if (endIndex != -1)
                    {
                        imei = imei.Substring(0, endIndex);
                    }

                    msg = Global.language.msgLan.ReadIMEISucc;
                    return true;
                }
            }

            msg = Global.language.msgLan.ReadIMEIFail;

            return false;
        }

        /// <summary>
        /// AT权限解锁
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public virtual bool CheckATValid(string password, ref string msg)
        {
            msg = "";

            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            // The password goes to the serial line directly, with no shell quoting, since no shell
            // is involved on this path.
            String atCmd = "AT+CHECKATVALID=" + password;

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", false);

            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.ATCmdUnlockFail;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.ATCmdUnlockSucc;
                return true;
            }
        }

        /// <summary>
        /// Stub that reports true and leaves strRes and msg as given.
        /// </summary>
        public virtual bool OpenRealtekwifiOpt(ref string strRes, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// 读取板级SN
        /// </summary>
        /// <returns></returns>
        public virtual bool ReadPCBASN(ref string pcbasn, ref string msg)
        {
            msg = "";

            bool flag = false;
            string returnValue = "";

            if (Global.USBInsert)
            {
                if (!Global.PortNameCheck(ref msg))
                {
                    return false;
                }
                string cmd = "AT%GETACFG=Identification.Device.DeviceSerialNumberPCBA";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                returnValue = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);
                // On serial the key is expected to be followed by two CRLFs. LastIndexOf picks the
                // final occurrence if the key appears more than once.
                string sep = "DeviceSerialNumberPCBA\r\n\r\n";
                int startIndex = returnValue.LastIndexOf(sep);
                if (-1 != startIndex)
                {
                    pcbasn = returnValue.Substring(startIndex + sep.Length);
                    int endIndex = pcbasn.IndexOf("\r\n");
                    if (-1 != endIndex)
                    {
                        pcbasn = pcbasn.Substring(0, endIndex);
                    }
                    msg = Global.language.msgLan.ReadPCBASNSucc;
                    return true;
                }
                else
                {
                    msg = Global.language.msgLan.ReadPCBASNFail + msg;
                    return false;
                }
            }
            else
            {
                string cmd = "/etc/ue_lte/at.sh 'AT%GETACFG=Identification.Device.DeviceSerialNumberPCBA' '1'";
                flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

                // Over SSH a single \n follows the key, unlike the doubled CRLF of the serial
                // path.
                string sep = "DeviceSerialNumberPCBA\n";
                int startIndex = returnValue.LastIndexOf(sep);
                if (-1 != startIndex)
                {
                    pcbasn = returnValue.Substring(startIndex + sep.Length);
                    int endIndex = pcbasn.IndexOf("\n");
                    if (-1 != endIndex)
                    {
                        pcbasn = pcbasn.Substring(0, endIndex);
                    }
                    msg = Global.language.msgLan.ReadPCBASNSucc;
                    return true;
                }

                msg = Global.language.msgLan.ReadPCBASNFail + msg;
                return false;

            }
        }


        /// <summary>
        /// Same layout as ReadPCBASN for DeviceSerialNumber, but both paths require OK. The serial
        /// path searches from the first key followed by two CRLFs, and returns true only if sn ends
        /// up non-empty. The SSH path searches from the last full echoed command plus \n. If the
        /// key is not found, sn keeps the caller's value before the line-break cut.
        /// </summary>
        public virtual bool ReadSN(ref string sn, ref string msg)
        {
            msg = "";

            bool flag = false;
            string returnValue = "";

            if (Global.USBInsert)
            {
                if (!Global.PortNameCheck(ref msg))
                {
                    return false;
                }
                string cmd = "AT%GETACFG=Identification.Device.DeviceSerialNumber";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                returnValue = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);
                int startIndex = returnValue.IndexOf("OK");

                if (-1 != startIndex)
                {
                    // The key followed directly by a line break cannot match
                    // DeviceSerialNumberPCBA, so only the plain serial-number line is found.
                    string sep = "DeviceSerialNumber\r\n\r\n";
                    startIndex = returnValue.IndexOf(sep);
                    if (-1 != startIndex)
                    {
                        sn = returnValue.Substring(startIndex + sep.Length);
                    }

                    int endIndex = sn.IndexOf("\r\n");
                    if (endIndex != -1)
                    {
                        sn = sn.Substring(0, endIndex);
                    }
                    msg = Global.language.msgLan.ReadSNSucc;
                    return !String.IsNullOrEmpty(sn);
                }
            }
            else
            {
                string cmd = "/etc/ue_lte/at.sh 'AT%GETACFG=Identification.Device.DeviceSerialNumber' '1'";

                flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

                if (-1 != returnValue.IndexOf("OK"))
                {
                    // Over SSH the whole echoed command plus \n serves as the anchor, so a PCBA
                    // query line does not match either.
                    string sep = "AT%GETACFG=Identification.Device.DeviceSerialNumber\n";
                    int startIndex = returnValue.LastIndexOf(sep);
                    if (-1 != startIndex)
                    {
                        sn = returnValue.Substring(startIndex + sep.Length);
                    }
                    int endIndex = sn.IndexOf("\n");
                    if (endIndex != -1)
                    {
                        sn = sn.Substring(0, endIndex);
                    }

                    msg = Global.language.msgLan.ReadSNSucc;
                    return true;
                }

            }
            msg = Global.language.msgLan.ReadSNFail + msg;

            return false;
        }

        /// <summary>
        /// Reads the CP version and build time. Over SSH it parses uci show version, taking the
        /// text after version.Config.Ver= and version.Config.BuildTime= up to the next \n. Over
        /// serial it sends AT%VER, requires OK, and takes the text after HLRD Revision: and NP
        /// Build Time: up to the next CRLF, untrimmed. Missing OK on serial returns false with msg
        /// as the send left it.
        /// </summary>
        public virtual bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg)
        {
            msg = "";

            bool flag = false;
            string returnValue = "";

            if (!Global.USBInsert)
            {
                string cmd = "uci show version";

                flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

                // Both fields start as the full output, so when a label is missing the field
                // becomes the first output line rather than staying empty.
                cpVer = returnValue;
                cpTime = returnValue;
                int startIndex1 = cpVer.IndexOf("version.Config.Ver=");
                if (-1 != startIndex1)
                {
                    // The label is 18 characters and the extra 1 skips the equals sign;
                    // version.Config.Ver=1.2.3\n gives 1.2.3.
                    cpVer = cpVer.Substring(startIndex1 + ("version.Config.Ver").Length + 1);
                }

                int endIndex1 = cpVer.IndexOf("\n");
                if (endIndex1 != -1)
                {
                    cpVer = cpVer.Substring(0, endIndex1);
                }

                int startIndex2 = cpTime.IndexOf("version.Config.BuildTime=");
                if (-1 != startIndex2)
                {
                    cpTime = cpTime.Substring(startIndex2 + ("version.Config.BuildTime").Length + 1);
                }

                int endIndex2 = cpTime.IndexOf("\n");
                if (endIndex2 != -1)
                {
                    cpTime = cpTime.Substring(0, endIndex2);
                }

                // The SSH path fails only when the call itself failed, the output is empty, or
                // both fields came out empty; one empty field still passes.
                if (!flag || String.IsNullOrEmpty(returnValue) || (String.IsNullOrEmpty(cpVer) && String.IsNullOrEmpty(cpTime)))
                {
                    msg = Global.language.msgLan.ReadCPVerFail + msg;
                    return false;
                }

            }
            else
            {
                // No PortNameCheck runs before this serial command.
                string cmd = "AT%VER";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                returnValue = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);

                if (-1 == returnValue.IndexOf("OK"))
                {
                    return false;
                }

                cpVer = returnValue;
                cpTime = returnValue;
                // The labels are stripped with their colon only, so a space after the colon stays
                // at the start of each value.
                string sep = "HLRD Revision:";

                int startIndex1 = cpVer.IndexOf(sep);

                if (-1 != startIndex1)
                {
                    cpVer = cpVer.Substring(startIndex1 + sep.Length);
                }

                int endIndex1 = cpVer.IndexOf("\r\n");

                if (endIndex1 != -1)
                {
                    cpVer = cpVer.Substring(0, endIndex1);
                }

                sep = "NP Build Time:";
                int startIndex2 = cpTime.IndexOf(sep);

                if (-1 != startIndex2)
                {
                    cpTime = cpTime.Substring(startIndex2 + sep.Length);
                }

                int endIndex2 = cpTime.IndexOf("\r\n");

                if (endIndex2 != -1)
                {
                    cpTime = cpTime.Substring(0, endIndex2);
                }

                if (String.IsNullOrEmpty(returnValue) || (String.IsNullOrEmpty(cpVer) && String.IsNullOrEmpty(cpTime)))
                {
                    msg = Global.language.msgLan.ReadCPVerFail + msg;
                    return false;
                }
            }
            msg = Global.language.msgLan.ReadCPVerSucc;
            return true;
        }

        /// <summary>
        /// Runs ubus call version get_version through SSHHelperEx and reads JSON whose version_info
        /// member is itself an object. sw_version, build_time, internal_sw_version and
        /// internal_build_time fill the four outputs when present; missing keys leave the caller's
        /// values. Success depends only on apVer ending up at least four characters long.
        /// </summary>
        public virtual bool ReadAPVer(ref string apVer, ref string apVerYime, ref string apVerOwn, ref string apVerYimeOwn, ref string msg)
        {
            string cmd = "ubus call version get_version";
            string returnValue = "";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            if (flag && !String.IsNullOrEmpty(returnValue))
            {
                // Newtonsoft keeps a nested object as a JObject, whose ToString gives its JSON
                // text. That is why version_info is deserialized a second time into a dictionary.
                Dictionary<string, object> resultDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(returnValue);

                if (resultDict.ContainsKey("version_info"))
                {
                    resultDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(resultDict["version_info"].ToString());

                    if (resultDict.ContainsKey("sw_version"))
                    {
                        apVer = resultDict["sw_version"].ToString();
                    }

                    if (resultDict.ContainsKey("build_time"))
                    {
                        apVerYime = resultDict["build_time"].ToString();
                    }

                    if (resultDict.ContainsKey("internal_sw_version"))
                    {
                        apVerOwn = resultDict["internal_sw_version"].ToString();
                    }

                    if (resultDict.ContainsKey("internal_build_time"))
                    {
                        apVerYimeOwn = resultDict["internal_build_time"].ToString();
                    }
                }
            }
            // The four-character minimum rejects an empty or very short sw_version; the other
            // three outputs play no part in the result.
            if (String.IsNullOrEmpty(apVer) || apVer.Length < 4)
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

        /// <summary>
        /// Asks whether AT+FLASHBP is supported: over serial directly, otherwise by passing the AT
        /// string to ubus project_config set_at_command as JSON with an atcmd member. OK anywhere
        /// in the reply means supported. msg is cleared first and is never set to a result text
        /// here.
        /// </summary>
        public virtual bool CheckBPSupport(ref string msg)
        {

            msg = "";

            if (Global.USBInsert)
            {
                if (!Global.PortNameCheck(ref msg))
                {
                    return false;
                }

                String atCmd = "AT+FLASHBP?";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

                //检查是否包含OK返回值
                if (-1 != res.IndexOf("OK"))
                {


                    return true;
                }
            }
            else
            {
                // The JSON sits in single quotes for the remote shell, and its inner quotes are
                // the C# escaped double quotes, so the command text itself needs no further
                // escaping.
                string cmd = "ubus call project_config set_at_command '{\"atcmd\":\"AT+FLASHBP?\"}'";
                string returnValue = "";
                bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
                if (-1 != returnValue.IndexOf("OK"))
                {

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends AT+FLASHBP=0 by the same two routes as CheckBPSupport and fails only when the
        /// reply lacks OK. Unlike CheckBPSupport it does not clear msg first. FlashbpAfterWrite is
        /// the =2 counterpart.
        /// </summary>
        public virtual bool FlashbpBeforeWrite(ref string msg)
        {

            if (Global.USBInsert)
            {
                if (!Global.PortNameCheck(ref msg))
                {
                    return false;
                }

                String atCmd = "AT+FLASHBP=0";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

                //检查是否包含默认的返回值
                if (-1 == res.IndexOf("OK"))
                {

                    return false;
                }
            }
            else
            {
                string cmd = "ubus call project_config set_at_command '{\"atcmd\":\"AT+FLASHBP=0\"}'";
                string returnValue = "";
                bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
                if (-1 == returnValue.IndexOf("OK"))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 写在后
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool FlashbpAfterWrite(ref string msg)
        {

            if (Global.USBInsert)
            {
                if (!Global.PortNameCheck(ref msg))
                {
                    return false;
                }

                String atCmd = "AT+FLASHBP=2";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

                //检查是否包含默认的返回值
                if (-1 == res.IndexOf("OK"))
                {

                    return false;
                }
            }
            else
            {
                string cmd = "ubus call project_config set_at_command '{\"atcmd\":\"AT+FLASHBP=2\"}'";
                string returnValue = "";
                bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
                if (-1 == returnValue.IndexOf("OK"))
                {
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Unsupported by default: msg becomes NO FUNCTION and false is returned.
        /// </summary>
        public virtual bool SwitchUserMode(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// 设备复位
        /// </summary>
        /// <returns></returns>
        public virtual bool Reset(ref string msg)
        {
            if (Global.USBInsert)
            {
                String atCmd = "at%exe=\"fw_setenv reboot 1\"";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

                //检查是否包含默认的返回值
                if (-1 == res.IndexOf("OK"))
                {
                    return false;
                }

                // The restore-defaults.sh reply is stored but not checked, so only the fw_setenv
                // step decides the serial result.
                atCmd = "AT%exe=\"restore-defaults.sh\"";

                res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);
            }
            else
            {
                string cmdA = "/etc/ue_lte/at.sh 'at%exe=\"fw_setenv reboot 1\"' '1'";
                string cmdB = "/etc/ue_lte/at.sh 'at%exe=\"restore-defaults.sh\"' '1'";

                string[] cmdArray = new string[2] { cmdA, cmdB };

                string returnValue = "";
                bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommands(cmdArray, ref returnValue, ref msg);
            }
            return true;
        }

        /// <summary>
        /// Like Reset, but the second command is reboot instead of restore-defaults.sh. On serial
        /// the port name is checked and both replies must contain OK. On SSH the two commands run
        /// as one batch and the method reports true.
        /// </summary>
        public virtual bool Restart(ref string msg)
        {

            if (Global.USBInsert)
            {
                if (!Global.PortNameCheck(ref msg))
                {
                    return false;
                }

                String atCmd = "at%exe=\"fw_setenv reboot 1\"";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

                //检查是否包含默认的返回值
                if (-1 == res.IndexOf("OK"))
                {

                    return false;
                }

                atCmd = "at%exe=\"reboot\"";

                res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

                //检查是否包含默认的返回值
                if (-1 == res.IndexOf("OK"))
                {

                    return false;
                }
            }
            else
            {
                string cmdA = "/etc/ue_lte/at.sh 'at%exe=\"fw_setenv reboot 1\"' '1'";
                string cmdB = "/etc/ue_lte/at.sh 'at%exe=\"reboot\"' '1'";

                string[] cmdArray = new string[2] { cmdA, cmdB };

                string returnValue = "";
                bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommands(cmdArray, ref returnValue, ref msg);
            }
            return true;
        }

        /// <summary>
        /// Serial-only sequence. It switches the USB gadget to osd, sets and commits
        /// usb-gadget.config.usb_if=osd_algo in the configuration_defaults tree, then sets the
        /// reboot flag and runs restore-defaults.sh. Only the first reply is checked for OK; the
        /// later steps run regardless and the method reports true.
        /// </summary>
        public virtual bool SwitchBank2OSDMode(ref string msg)
        {

            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            string atCmd;

            // If this first step lacks OK, none of the configuration or restore commands are sent.
            atCmd = "AT%exe=\"set_usb_gadget.sh osd\"";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            if (-1 == res.IndexOf("OK"))
            {
                return false;
            }

            // uci -c points uci at the given configuration directory instead of its default one.
            // The set only stages the change, so the commit that follows is needed for it to be
            // written.
            atCmd = "AT%exe=\"uci -c configuration_defaults/PWRT/nvm/etc/config/ set usb-gadget.config.usb_if=osd_algo\"";

            res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            atCmd = "AT%exe=\"uci -c configuration_defaults/PWRT/nvm/etc/config/ commit usb-gadget.config.usb_if\"";

            res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            atCmd = "AT%exe=\"fw_setenv reboot 1\"";

            res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            atCmd = "AT%exe=\"restore-defaults.sh\"";

            res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            return true;
        }

        /// <summary>
        /// Reads boot_number with fw_printenv, over serial or through at.sh. Only 1 or 2 count as
        /// success, the values that SetCalBanks and SetNotCalBanks write. Any other character is
        /// left in banks and false is returned with the failure text. If the label is missing,
        /// banks keeps the caller's value.
        /// </summary>
        public virtual bool ReadBANKS(ref string banks, ref string msg)
        {

            if (Global.USBInsert)
            {
                if (!Global.PortNameCheck(ref msg))
                {
                    return false;
                }
                string atCmd = "AT%exe=\"fw_printenv boot_number\"";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                string res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

                string sep = "boot_number=";
                int startIndex = res.LastIndexOf(sep);

                if (-1 != startIndex)
                {
                    banks = res.Substring(startIndex);

                    if (banks.Length > 1)
                    {
                        // Substring(12, 1) is the single character after the 12-character label
                        // boot_number=, so boot_number=2 gives 2.
                        banks = banks.Substring(12, 1);

                        if (-1 != banks.IndexOf("2") || -1 != banks.IndexOf("1"))
                        {
                            msg = Global.language.msgLan.ReadBANKSSucc;
                            return true;
                        }
                    }
                }
            }
            else
            {
                string readBanksCmd = "/etc/ue_lte/at.sh 'at%exe=\"fw_printenv boot_number\"' '1'";
                string returnValue = "";

                bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(readBanksCmd, ref returnValue, ref msg);

                string sep = "boot_number=";
                int startIndex = returnValue.LastIndexOf(sep);

                if (-1 != startIndex)
                {
                    banks = returnValue.Substring(startIndex);

                    if (banks.Length > 1)
                    {
                        banks = banks.Substring(12, 1);

                        if (-1 != banks.IndexOf("2") || -1 != banks.IndexOf("1"))
                        {
                            msg = Global.language.msgLan.ReadBANKSSucc;
                            return true;
                        }
                    }
                }
            }

            msg = Global.language.msgLan.ReadBANKSFail + msg;
            return false;
        }

        /// <summary>
        /// ICCID, MSISDN, IMSI unlock and WiFi calibration are unsupported here. This one and the
        /// three below set msg to NO FUNCTION and return false.
        /// </summary>
        public virtual bool ReadICCID(ref string iccid, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool ReadMSISDN(ref string msisdn, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool IMSIUnLock(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool OpenWIFICAL(ref String msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// 电池电压检查
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool CheckBatteryPower(ref string strbatteryresult, ref string msg)
        {
            strbatteryresult = "0";
            msg = "NO FUNCTION";
            return false;
        }


        /// <summary>
        /// 开wifi ate模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool OpenATE(ref string msg)
        {

            string cmd = "ubus call wireless wifi_ate_enable";
            string returnValue = "";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            // The pattern fixes the spacing to one space after the colon; compact JSON without
            // that space does not match.
            int startIndex = returnValue.IndexOf("setting_response\": \"OK");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.OpenATESucc;
                return true;

            }
            else
            {
                msg = Global.language.msgLan.OpenATEFail + msg;
                return false;
            }
        }

        /// <summary>
        /// 关wifi ate模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool CloseATE(ref string msg)
        {

            string cmd = "ubus call wireless wifi_ate_disabled";
            string returnValue = "";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            int startIndex = returnValue.IndexOf("setting_response\": \"OK");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.CloseATESucc;
                return true;

            }
            else
            {
                msg = Global.language.msgLan.CloseATEFail + msg;
                return false;
            }
        }

        /// <summary>
        /// 检查WIFI ATE是否关闭了
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool CheckATE(ref string msg)
        {

            string cmd = "fw_printenv wifi_ate";
            string returnValue = "";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommandEx(cmd, ref returnValue, ref msg);

            int startIndex = returnValue.IndexOf("wifi_ate=off");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.CheckATESucc;
                return true;

            }
            else
            {
                msg = Global.language.msgLan.CheckATEFail + msg;
                return false;
            }
        }

        /// <summary>
        /// Sends at+clck="PN",1 with the password through at.sh. The password is escaped because
        /// the whole AT string sits inside a single-quoted shell argument. Any OK in the output
        /// counts as locked.
        /// </summary>
        public virtual bool LockPn(string password, ref string msg)
        {
            string cmdReturn = "";
            string cmd = "/etc/ue_lte/at.sh 'at+clck=\"PN\",1,\"" + EscapeShellQuoted(password) + "\"' '1'";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref cmdReturn, ref msg);

            int startIndex = cmdReturn.IndexOf("OK");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.LockPnSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.LockPnFail;
                return false;
            }
        }

        /// <summary>
        /// Same as LockPn with mode 0, the state ReadLockPn reports as +CLCK: 0.
        /// </summary>
        public virtual bool UnLockPn(string password, ref string msg)
        {
            string cmdReturn = "";
            string cmd = "/etc/ue_lte/at.sh 'at+clck=\"PN\",0,\"" + EscapeShellQuoted(password) + "\"' '1'";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref cmdReturn, ref msg);

            int startIndex = cmdReturn.IndexOf("OK");

            if (-1 != startIndex)
            {
                msg = Global.language.msgLan.UnLockPnSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.UnLockPnFail;
                return false;
            }
        }

        /// <summary>
        /// Mode 2 queries the state. "+CLCK: 0" means unlocked and "+CLCK: 1" means locked, and
        /// "OK" must also be present. Otherwise status is unchanged and msg holds the ReadLockPn
        /// failure text.
        /// </summary>
        public virtual bool ReadLockPn(ref AllEnum.LockPnState status, ref string msg)
        {
            string cmdReturn = "";
            string cmd = "/etc/ue_lte/at.sh 'at+clck=\"PN\",2' '1'";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref cmdReturn, ref msg);

            int startIndex = cmdReturn.IndexOf("OK");

            if (-1 != startIndex)
            {
                // +CLCK: 0 is tested before +CLCK: 1, so output containing both reads as UnLOCK.
                if (-1 != cmdReturn.IndexOf("+CLCK: 0"))
                {
                    status = AllEnum.LockPnState.UnLOCK;
                    msg = Global.language.msgLan.ReadLockPnSucc;
                    return true;
                }

                if (-1 != cmdReturn.IndexOf("+CLCK: 1"))
                {
                    status = AllEnum.LockPnState.LOCKED;
                    msg = Global.language.msgLan.ReadLockPnSucc;
                    return true;
                }

            }
            msg = Global.language.msgLan.ReadLockPnFail;
            return false;
        }

        /// <summary>
        /// Unsupported by default: msg becomes NO FUNCTION and false is returned.
        /// </summary>
        public virtual bool ReadMAC(ref string mac, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// 读取WIFI-MAC
        /// </summary>
        /// <param name="wifimac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            string cmd = "ifconfig";
            string returnValue = "";

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
            String sep = "ra0       Link encap:Ethernet  HWaddr";
            String sep1 = "ra0      Link encap:Ethernet  HWaddr";

            int startIndexOff = returnValue.IndexOf(sep);
            int startIndexOfff = returnValue.IndexOf(sep1);
            // The first header form wins when both appear.
            int startIndex = -1 != startIndexOff ? startIndexOff : startIndexOfff;

            if (-1 != startIndex)
            {
                // sep.Length is used whichever header matched. With the shorter form this also
                // skips the character after HWaddr, and Trim removes any surrounding spaces.
                wifimac = returnValue.Substring(startIndex + sep.Length);
                wifimac = wifimac.Substring(0, wifimac.IndexOf("\n"));
                wifimac = wifimac.Trim().ToUpper();
                msg = Global.language.msgLan.ReadWIFIMACSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.ReadWIFIMACFail + msg;
                return false;
            }
        }

        /// <summary>
        /// 38 is the length of the "rai0" header plus the following space. The next 17 characters
        /// are the address in colon form, for example 00:11:22:33:44:55. Without the header, the
        /// call returns false. msg is never set here.
        /// </summary>
        public virtual bool Read5GWIFIMAC(ref string G5wifiMac, ref string msg)
        {
            string cmd = "ifconfig";
            string returnValue = "";

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
            int startIndex = returnValue.IndexOf("rai0      Link encap:Ethernet  HWaddr");

            if (-1 != startIndex)
            {
                G5wifiMac = returnValue.Substring(startIndex + 38);
                G5wifiMac = G5wifiMac.Substring(0, 17);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 写入板级SN
        /// </summary>
        /// <param name="pcbasn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool WritePCBASN(string pcbasn, ref string msg)
        {
            String returnValue = "";
            string cmd = "/etc/ue_lte/at.sh 'AT%SETACFG=Identification.Device.DeviceSerialNumberPCBA," + EscapeShellQuoted(pcbasn) + "' '1'";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            int start = returnValue.IndexOf("running AT%SETACFG=Identification.Device.DeviceSerialNumberPCBA");
            // The value is searched in the form the caller passed, not the escaped form sent to
            // the shell. An empty value is found at position 0.
            int start1 = returnValue.IndexOf(pcbasn);
            int start2 = returnValue.IndexOf("OK");

            if (-1 != start && -1 != start1 && -1 != start2)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Same check as WritePCBASN for DeviceSerialNumber. The running line it expects is a
        /// leading part of the PCBA one, so that line alone matches either key.
        /// </summary>
        public virtual bool WriteSN(string sn, ref string msg)
        {
            String returnValue = "";
            string cmd = "/etc/ue_lte/at.sh 'AT%SETACFG=Identification.Device.DeviceSerialNumber," + EscapeShellQuoted(sn) + "' '1'";

            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            int start = returnValue.IndexOf("running AT%SETACFG=Identification.Device.DeviceSerialNumber");
            int start1 = returnValue.IndexOf(sn);
            int start2 = returnValue.IndexOf("OK");

            if (-1 != start && -1 != start1 && -1 != start2)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// 写入IMEI
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool WriteIMEI(string imei, ref string msg)
        {

            String returnValue = "";
            string cmd = "/etc/ue_lte/at.sh 'at%setcfg=\"debug_imei\",\"" + EscapeShellQuoted(imei) + "\"' '1'";
            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            // Built from the unescaped imei so that it matches the command as the device echoes
            // it.
            string imeiTestStr = "at%setcfg=\"debug_imei\",\"" + imei + "\"";
            int start1 = returnValue.IndexOf(imeiTestStr);
            int start2 = returnValue.IndexOf("OK");

            if (-1 != start1 && -1 != start2)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Unsupported by default: msg gets the NOFunction text tagged [MAC] and false is returned.
        /// </summary>
        public virtual bool WriteMAC(string mac, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[MAC]";
            return false;
        }

        /// <summary>
        /// Writes a twelve-character MAC to the ra0 interface with three iwpriv e2p commands at 04,
        /// 06 and 08, each carrying one byte-swapped group from SplitWifiMac. For 001122334455 the
        /// three writes carry 1100, 3322 and 5544. Success needs RunSSHCommands to report true and
        /// to return some output; msg gets no result text.
        /// </summary>
        public virtual bool WriteWIFIMAC(string wifimac, ref string msg)
        {
            String returnValue = "";
            String str1 = "";
            String str2 = "";
            String str3 = "";

            SplitWifiMac(wifimac, ref str1, ref str2, ref str3);

            string cmd1 = "iwpriv ra0 e2p 04='" + EscapeShellQuoted(str1) + "'";
            string cmd2 = "iwpriv ra0 e2p 06='" + EscapeShellQuoted(str2) + "'";
            string cmd3 = "iwpriv ra0 e2p 08='" + EscapeShellQuoted(str3) + "'";
            // The wireless config file is deleted after the three writes, in the same batch, so
            // the order is write, write, write, delete.
            string cmdDb = "rm -f /etc/config/wireless";
            string[] cmds = new string[] { cmd1, cmd2, cmd3, cmdDb };

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref returnValue, ref msg);

            if (!flag || String.IsNullOrEmpty(returnValue))
            {
                return false;
            }
            return flag;
        }

        /// <summary>
        /// Same sequence as WriteWIFIMAC on the rai0 interface, the one Read5GWIFIMAC parses.
        /// </summary>
        public virtual bool Write5GWIFIMAC(string g5wifimac, ref string msg)
        {
            String returnValue = "";
            String str1 = "";
            String str2 = "";
            String str3 = "";

            SplitWifiMac(g5wifimac, ref str1, ref str2, ref str3);

            string cmd1 = "iwpriv rai0 e2p 04='" + EscapeShellQuoted(str1) + "'";
            string cmd2 = "iwpriv rai0 e2p 06='" + EscapeShellQuoted(str2) + "'";
            string cmd3 = "iwpriv rai0 e2p 08='" + EscapeShellQuoted(str3) + "'";
            string cmdDb = "rm -f /etc/config/wireless";
            string[] cmds = new string[] { cmd1, cmd2, cmd3, cmdDb };

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref returnValue, ref msg);

            if (!flag || String.IsNullOrEmpty(returnValue))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unsupported by default: msg becomes NO FUNCTION and false is returned.
        /// </summary>
        public virtual bool CalibrationVoltage(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// Delegates to ReadWIFIKEY and discards the key, so the success rule and the chosen entry
        /// are those of ReadWIFIKEY.
        /// </summary>
        public virtual bool ReadSSID(ref string ssid, ref string msg)
        {
            bool flag = false;
            String wifikey = "";
            flag = ReadWIFIKEY(ref wifikey, ref ssid, ref msg);
            return flag;
        }

        /// <summary>
        /// Non-virtual no-ops that report true. Derived classes can only hide them with new, not
        /// override them.
        /// </summary>
        public bool Sendflashflag(ref string msg)
        {
            return true;
        }
        public bool Clearflashflag(ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Pulls an SSID and key from ubus wireless wifi_get_detail by fixed-offset string slicing,
        /// not JSON parsing. It reads the entry count after the first n_ssid and walks up to that
        /// many entries, moving forward each time to the next ssid, disabled and key members. The
        /// loop stops at the first entry whose disabled value is 0; if none is, the outputs hold
        /// the last entry read. It returns true once any disabled value was parsed.
        /// </summary>
        public virtual bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {
            string cmd = "ubus call wireless wifi_get_detail";
            string returnValue = "";

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            string tmp = "";
            int count = -1;
            // Without an n_ssid member the method returns false and leaves both outputs as given.
            int startIndex = returnValue.IndexOf("\"n_ssid\":");
            if (-1 != startIndex)
            {
                tmp = returnValue.Substring(startIndex);
                int endIndex = tmp.IndexOf(",");
                if (-1 != endIndex)
                {
                    // "n_ssid": is 9 characters and one more skips the space. So "n_ssid": 3, with
                    // its comma at 11 yields Substring(10, 1), which is 3.
                    String count1 = tmp.Substring(9 + 1, endIndex - 9 - 1);
                    count = int.Parse(tmp.Substring(9 + 1, endIndex - 9 - 1));
                }

                int disabledFlag1 = -1;
                // If no comma follows n_ssid, count stays -1, the loop body never runs and the
                // method returns false.
                for (int i = 0; i < count; i++)
                {
                    startIndex = tmp.IndexOf("\"ssid\":");
                    // tmp is cut at each member found, so each later search starts there. That
                    // forces the order ssid, disabled, key within every entry.
                    tmp = tmp.Substring(startIndex);
                    endIndex = tmp.IndexOf(",");
                    if (-1 != endIndex)
                    {
                        // Offset 9 skips "ssid": (7 characters), a space and the opening quote,
                        // and the length drops the closing quote. "ssid": "abc", has its comma at
                        // 13 and yields abc.
                        ssid = tmp.Substring(7 + 1 + 1, endIndex - 7 - 1 - 1 - 1);
                    }

                    startIndex = tmp.IndexOf("\"disabled\":");
                    tmp = tmp.Substring(startIndex);
                    endIndex = tmp.IndexOf(",");
                    if (-1 != endIndex)
                    {
                        // Offset 13 skips "disabled": (11 characters), a space and an opening
                        // quote, so the value is expected quoted. "disabled": "0", has its comma
                        // at 15 and yields 0.
                        disabledFlag1 = Convert.ToInt32(tmp.Substring(11 + 1 + 1, endIndex - 11 - 1 - 1 - 1));
                    }

                    startIndex = tmp.IndexOf("\"key\":");
                    tmp = tmp.Substring(startIndex);
                    endIndex = tmp.IndexOf(",");
                    if (-1 != endIndex)
                    {
                        // Offset 8 skips "key": (6 characters), a space and the opening quote.
                        // "key": "pw", has its comma at 11, and the length 11 - 9 = 2 yields pw. A
                        // value containing a comma is cut at that comma.
                        wifikey = tmp.Substring(5 + 1 + 1 + 1, endIndex - 5 - 1 - 1 - 1 - 1);
                    }
                    // The first enabled entry ends the walk, so its SSID and key are the ones
                    // returned.
                    if (disabledFlag1 == 0)
                    {
                        break;
                    }
                }
                // A parsed disabled value of 1 still counts as success; only -1, meaning nothing
                // was parsed, gives false.
                return !(-1 == disabledFlag1);
            }
            else return false;
        }

        /// <summary>
        /// Same offset parsing as ReadWIFIKEY. It requires a "wifi_if_5G" key, and the "n_ssid"
        /// count and the entries are then read from the first "n_ssid" after it.
        /// </summary>
        public virtual bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg)
        {
            string cmd = "ubus call wireless wifi_get_detail";
            string returnValue = "";

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            string tmp = "";
            int count = -1;
            int startIndex = returnValue.IndexOf("\"wifi_if_5G\":");
            if (-1 != startIndex)
            {
                tmp = returnValue.Substring(startIndex);

                // Looking for n_ssid only after wifi_if_5G skips the count of any interface
                // section that precedes it in the output.
                startIndex = tmp.IndexOf("\"n_ssid\":");
                if (-1 != startIndex)
                {
                    tmp = tmp.Substring(startIndex);
                }
                else
                {
                    return false;
                }

                int endIndex = tmp.IndexOf(",");
                if (-1 != endIndex)
                {
                    String count1 = tmp.Substring(9 + 1, endIndex - 9 - 1);
                    count = int.Parse(tmp.Substring(9 + 1, endIndex - 9 - 1));
                }

                int disabledFlag1 = -1;
                // Same walk as ReadWIFIKEY; with count -1 the loop is skipped and false follows.
                for (int i = 0; i < count; i++)
                {

                    startIndex = tmp.IndexOf("\"ssid\":");
                    tmp = tmp.Substring(startIndex);
                    endIndex = tmp.IndexOf(",");
                    if (-1 != endIndex)
                    {
                        g5ssid = tmp.Substring(7 + 1 + 1, endIndex - 7 - 1 - 1 - 1);
                    }

                    startIndex = tmp.IndexOf("\"disabled\":");
                    tmp = tmp.Substring(startIndex);
                    endIndex = tmp.IndexOf(",");
                    if (-1 != endIndex)
                    {
                        disabledFlag1 = Convert.ToInt32(tmp.Substring(11 + 1 + 1, endIndex - 11 - 1 - 1 - 1));
                    }

                    startIndex = tmp.IndexOf("\"key\":");
                    tmp = tmp.Substring(startIndex);
                    endIndex = tmp.IndexOf(",");
                    if (-1 != endIndex)
                    {
                        g5wifikey = tmp.Substring(5 + 1 + 1 + 1, endIndex - 5 - 1 - 1 - 1 - 1);
                    }
                    if (disabledFlag1 == 0)
                    {
                        break;
                    }
                }
                return !(-1 == disabledFlag1);
            }
            else return false;
        }

        /// <summary>
        /// 读取制式
        /// </summary>
        /// <param name="band"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadBAND(ref string band, ref string msg)
        {
            string cmd = "/etc/ue_lte/at.sh 'AT%GETCFG=\"BAND\"' '1'";
            string returnValue = "";
            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            int startIndex = returnValue.IndexOf("Bands:");

            if (-1 != startIndex)
            {
                band = returnValue.Substring(startIndex);
                int endIndex = band.IndexOf("\n");
                // Eight characters are skipped, the six of the label and two more, and then all
                // spaces are removed. Bands:  1, 3, 7\n gives 1,3,7.
                band = band.Substring(8, endIndex - 8);
                band = band.Replace(" ", "");
                msg = Global.language.msgLan.ReadBANDSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.ReadBANDFail;
                return false;
            }
        }

        /// <summary>
        /// 读取SIM状态
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadSIM(ref string sim, ref string msg)
        {

            string cmd = "/etc/ue_lte/at.sh 'AT%STATUS=\"USIM\"' '1'";
            string returnValue = "";
            bool flag = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            //检查是否包含OK返回值
            int startIndex1s = returnValue.IndexOf("USIM: REAL USIM");
            int startIndex2NO = returnValue.IndexOf("USIM: NO USIM");
            int startIndex3OK = returnValue.IndexOf("OK");

            if (-1 != startIndex3OK)
            {
                if (-1 != startIndex1s)
                {
                    sim = "PASS";
                    return true;
                }
                else if (-1 != startIndex2NO)
                {
                    sim = "NO USIM";
                }
                else
                {
                    sim = "UNKNOWN";
                }
            }

            return false;
        }

        /// <summary>
        /// 读取SD状态
        /// </summary>
        /// <param name="sd"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadSD(ref string sd, ref string msg)
        {
            string returnValue = "";
            string atCmd = "AT+SDCARD?";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            returnValue = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            int startIndexOK = returnValue.IndexOf("OK");
            int startIndex = returnValue.IndexOf("+SDCARD:");

            if (-1 != startIndexOK && -1 != startIndex)
            {
                // 8 is the length of +SDCARD:; the code runs to the next CRLF, so +SDCARD: 3\r\n
                // gives 3.
                sd = returnValue.Substring(startIndex + 8);
                int endIndex = sd.IndexOf("\r\n");
                sd = sd.Substring(0, endIndex).Trim();

                if ("0".Equals(sd))
                {
                    sd = "SD inserted";
                    msg = Global.language.msgLan.ReadSDSucc;
                    return true;
                }

                // Codes 1, 2 and 3 only swap in descriptive text before falling through to the
                // failure return; any other code stays as read.
                if ("1".Equals(sd))
                {
                    sd = "SD Filesys is not FAT32";
                }
                else if ("2".Equals(sd))
                {
                    sd = "SD cannot read";
                }
                else if ("3".Equals(sd))
                {
                    sd = "SD not inserted";
                }
            }
            msg = Global.language.msgLan.ReadSDFail + msg;
            return false;
        }

        /// <summary>
        /// 读取WIFI状态
        /// </summary>
        /// <param name="wifi"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadWIFI(ref string wifi, ref string msg)
        {
            // WiFi status reads are unsupported by default: this one and Read5GWIFI set msg to the
            // NOFunction text with their tag and return false.
            msg = Global.language.msgLan.NOFunction + "[WIFI]";
            return false;
        }

        public virtual bool Read5GWIFI(ref string wifi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WIFI5G]";
            return false;
            
        }

        /// <summary>
        /// 读取CHARGER状态
        /// </summary>
        /// <param name="charger"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadCHARGER(ref string charger, ref string msg)
        {
            string cmd = "uci -c /tmp/ get pm_cust.status.chargingSource";
            string returnValue = "";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);

            int startIndex1 = returnValue.IndexOf("\n");

            if (-1 != startIndex1)
            {
                charger = returnValue.Substring(0, startIndex1);
                if (-1 != charger.IndexOf("host") || -1 != charger.IndexOf("charger"))
                {
                    msg = Global.language.msgLan.ReadCHARGERSucc;
                    return true;
                }
            }
            msg = Global.language.msgLan.ReadCHARGERFail + msg;
            return false;
        }

        /// <summary>
        /// Unsupported by default: msg gets the NOFunction text tagged [RF CHECK] and the five
        /// outputs stay as given.
        /// </summary>
        public virtual bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[RF CHECK]";
            return false;
        }

        /// <summary>
        /// Delegates to Read5GWIFIKEY, whose parameters take the key first and the SSID second.
        /// </summary>
        public virtual bool Read5GSSID(ref string wifikey, ref string G5ssid, ref string msg)
        {
            return Read5GWIFIKEY(ref wifikey, ref G5ssid, ref msg);
        }

        /// <summary>
        /// Display and LED controls are not implemented here. The OLED methods report NO FUNCTION
        /// and the LED methods TO DO, all returning false and ignoring contents.
        /// </summary>
        public virtual bool OledOn(ref string oledOn, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool OledOff(ref string oledOff, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool LedOn(ref string ledOn, ref string msg, String[] contents)
        {
            msg = "TO DO";
            return false;
        }

        public virtual bool LedOff(ref string ledOff, ref string msg, String[] contents)
        {
            msg = "TO DO";
            return false;
        }


        /// <summary>
        /// Writes a band list over serial with at%setcfg="band". The at%exe = "sync" command is
        /// sent only after an OK, and its reply must contain OK too. Both failures prefix the
        /// failure text to msg. No PortNameCheck runs first, and bandW must not be null.
        /// </summary>
        public virtual bool WriteBand(string bandW, ref string msg)
        {
            // Only one trailing comma is dropped: 1,3,7, becomes at%setcfg="band",1,3,7.
            if (bandW.EndsWith(","))
                bandW = bandW.Substring(0, bandW.Length - 1);

            string cmd = "at%setcfg=\"band\"," + bandW;

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
            String res = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);
            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteBANDFail + msg;
                return false;
            }

            // The sync step is a separate command and is skipped when the band write fails.
            cmd = "at%exe = \"sync\"";

            res = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);

            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteBANDFail + msg;
                return false;
            }

            msg = Global.language.msgLan.WriteBANDSucc;
            return true;
        }

        /// <summary>
        /// Unsupported by default: msg becomes NO FUNCTION and the three RSSI outputs stay as
        /// given.
        /// </summary>
        public virtual bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// Sets factory_test.Config.keytest to 0 in the /tmp uci tree and commits it as one SSH
        /// batch, with the batch output going into haskey. ReadKeyTest passes only once that value
        /// contains 1, so running KeyTest first clears an earlier 1.
        /// </summary>
        public virtual bool KeyTest(ref string haskey, ref string msg)
        {
            string cmd1 = "uci -c /tmp set factory_test.Config.keytest=0";
            string cmd2 = "uci -c /tmp commit factory_test";
            string[] cmdArray = new string[2] { cmd1, cmd2 };

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmdArray, ref haskey, ref msg);

            if (!flag)
            {
                msg = Global.language.msgLan.KeyTestFail;
                return false;
            }
            return flag;
        }

        /// <summary>
        /// Reads the keytest value into mifikey and passes when the output contains the character 1
        /// anywhere; a failed SSH call or any output without 1 gives the key-test failure text.
        /// </summary>
        public virtual bool ReadKeyTest(string hasKey, ref string mifikey, ref string msg)
        {
            string cmd1 = "uci -c /tmp get factory_test.Config.keytest";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd1, ref mifikey, ref msg);
            if (!flag || -1 == mifikey.IndexOf("1"))
            {
                msg = Global.language.msgLan.KeyTestFail;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.KeyTestSucc;
                return flag;
            }
        }

        /// <summary>
        /// Parses ifconfig for the eth0.1 header, including the space after HWaddr, and takes the
        /// rest of that line trimmed and upper-cased. If the header is missing, msg is appended to
        /// the failure text.
        /// </summary>
        public virtual bool ReadLanMAC(ref string lanMAC, ref string msg)
        {
            string cmd = "ifconfig";
            string returnValue = "";
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
            String sep = "eth0.1    Link encap:Ethernet  HWaddr ";

            int startIndex = returnValue.IndexOf(sep);
            if (-1 != startIndex)
            {
                lanMAC = returnValue.Substring(startIndex + sep.Length);
                lanMAC = lanMAC.Substring(0, lanMAC.IndexOf("\n"));
                lanMAC = lanMAC.Trim().ToUpper();
                msg = Global.language.msgLan.ReadLanMACSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.ReadLanMACFail + msg;
                return false;
            }
        }

        /// <summary>
        /// Uses the same split and byte swap as WriteWIFIMAC, but writes through ra0 at 28, 2a and
        /// 2c, then deletes /etc/config/wireless, all in one SSH batch. A false batch result or
        /// empty output prefixes the failure text to msg. The MAC must be twelve characters without
        /// separators.
        /// </summary>
        public virtual bool WriteLanMAC(string lanMAC, ref string msg)
        {
            String returnValue = "";
            String cmd = "";
            String cmd1 = "";
            String cmd2 = "";
            String cmdDb = "";
            String str1 = "";
            String str2 = "";
            String str3 = "";

            SplitWifiMac(lanMAC, ref str1, ref str2, ref str3);
            cmd = "iwpriv ra0 e2p 28='" + EscapeShellQuoted(str1) + "'";
            cmd1 = "iwpriv ra0 e2p 2a='" + EscapeShellQuoted(str2) + "'";
            cmd2 = "iwpriv ra0 e2p 2c='" + EscapeShellQuoted(str3) + "'";
            cmdDb = "rm -f /etc/config/wireless";
            string[] cmdArray = new string[4] { cmd, cmd1, cmd2, cmdDb };

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmdArray, ref returnValue, ref msg);

            if (!flag || String.IsNullOrEmpty(returnValue))
            {
                msg = Global.language.msgLan.WriteLanMACFail + msg;
                return false;
            }
            else
            {
                msg = Global.language.msgLan.WriteLanMACSucc;
                return true;
            }
        }

        /// <summary>
        /// 切换成Linux模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool LinuxMifiUSBMode(ref string msg)
        {
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            String atCmd = "AT+MIFIUSBMODE=D";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + msg;
                return false;
            }

            // The second step runs only after the first replied OK. If it fails, msg is replaced
            // by the failure text plus [Linux], dropping what the send wrote.
            atCmd = "AT+MIFIUSBMODE=W,4";

            res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + "[Linux]";
                return false;
            }

            msg = Global.language.msgLan.WriteMifiUSBModeSucc + "[Linux]";
            return true;
        }

        /// <summary>
        /// 切换成Windows模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool WindowsMifiUSBMode(ref string msg)
        {
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            String atCmd = "AT+MIFIUSBMODE=D";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + msg;
                return false;
            }

            atCmd = "AT+MIFIUSBMODE=W,5";
            res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + "[Windows]";
                return false;
            }

            msg = Global.language.msgLan.WriteMifiUSBModeSucc + "[Windows]";
            return true;
        }

        /// <summary>
        /// Sends AT+MIFIUSBMODE=R over serial after a port-name check and maps the reply to Linux
        /// mode or Windows mode. Any other reply fails, leaving usbMode unchanged and prefixing the
        /// failure text to msg.
        /// </summary>
        public virtual bool ReadMifiUSBMode(ref string usbMode, ref string msg)
        {
            if (!Global.PortNameCheck(ref msg))
            {
                return false;
            }

            String atCmd = "AT+MIFIUSBMODE=R";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            // Removing every CR and LF turns +MIFIUSBMODE:4\r\n\r\nOK into +MIFIUSBMODE:4OK, so
            // the mode digit must be followed directly by OK.
            res = res.Replace("\r", "").Replace("\n", "");

            if (-1 != res.IndexOf("+MIFIUSBMODE:4OK"))
            {
                usbMode = "Linux mode";
            }
            else if (-1 != res.IndexOf("+MIFIUSBMODE:5OK"))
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

        /// <summary>
        /// 唯一性处理，默认的都不处理
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool AddUser(string user, string password, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction;
            return true;
        }

        public virtual bool DelUser(string user, ref string msg)
        {
            return true;
        }

        public virtual bool ExistKeyTest(ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Calls ubus version del_imsi_info and removes CR and LF from the output. msg is set to
        /// fixed English text rather than a localized one.
        /// </summary>
        public virtual bool DeleteIMSIInfo(ref string msg)
        {
            string returnValue = "";
            string cmd = "ubus call version del_imsi_info";

            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
            returnValue = returnValue.Replace("\r", "").Replace("\n", "");
            // Only the start of a setting_response string member is sought, so any value in it,
            // not just OK, counts as success.
            int startIndex = returnValue.IndexOf("\"setting_response\": \"");
            if (-1 != startIndex)
            {
                msg = "Delete IMSI Info Successful!";
                return true;
            }
            else
            {
                msg = "Delete IMSI Info Failed!";
                return false;
            }
        }

        /// <summary>
        /// SSH control is unsupported by default: SetSSH reports false, and CheckSSH sets status to
        /// UnKnown and reports false.
        /// </summary>
        public virtual bool SetSSH(SSHStatus status, ref string msg)
        {
            return false;
        }

        public virtual bool CheckSSH(ref SSHStatus status, ref string msg)
        {
            status = SSHStatus.UnKnown;
            return false;
        }

        /// <summary>
        /// Sends AT+CIMI over serial without a port-name check. When the reply has OK, it takes the
        /// text between the first CIMI and the first OK and drops CR and LF. msg is not set to a
        /// result text.
        /// </summary>
        public virtual bool ReadCIMI(ref string cimi, ref string msg)
        {
            String atCmd = "AT+CIMI";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            if (-1 != res.IndexOf("OK"))
            {
                // For AT+CIMI\r\n\r\n001010123456789\r\n\r\nOK, CIMI is found in the echo at 3.
                // The slice starts four characters later and, after line breaks are removed,
                // yields 001010123456789.
                int start = res.IndexOf("CIMI");
                int end = res.IndexOf("OK");
                cimi = res.Substring(start + 4, end - start - 4);
                cimi = cimi.Replace("\r", "").Replace("\n", "");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes when the reply to AT+CPIN? contains both OK and READY; otherwise msg is set to a
        /// fixed SIM error text.
        /// </summary>
        public virtual bool CPIN(ref string msg)
        {
            String atCmd = "AT+CPIN?";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            String res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);

            //检查是否包含OK返回值
            if ((-1 != res.IndexOf("OK")) && (-1 != res.IndexOf("READY")))
            {
                return true;
            }
            else
            {
                msg = "SIM Card Exception!";
                return false;
            }
        }

        /// <summary>
        /// Sends at*mepcg="PN" and hands the raw reply back in res without inspecting it; the
        /// method always returns true.
        /// </summary>
        public virtual bool MEPCG(ref string res, ref string msg)
        {
            String atCmd = "at*mepcg=\"PN\"";

            AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

            res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);
            return true;
        }

        /// <summary>
        /// Default no-ops that report true: CFUN and SDIO3 here, and ReadLteBand, WriteLteBand,
        /// SyncBandGki and CheckSlic below.
        /// </summary>
        public virtual bool CFUN(int status, ref string msg)
        {
            return true;
        }

        public virtual bool SDIO3(AllEnum.ProductionModeType mode, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Runs AT*BANDSUPPORT? through ExecuteATCmd, so the value is the first line after
        /// *BANDSUPPORT: and an ERROR reply fails. It reuses the ReadBAND localized texts and
        /// prefixes the failure text to msg.
        /// </summary>
        public virtual bool BandSupport(ref string bandSupport, ref string msg)
        {
            string atcmd = "AT*BANDSUPPORT?";
            bool flag = ExecuteATCmd(ref bandSupport, atcmd, ref msg);
            if (flag)
            {
                msg = Global.language.msgLan.ReadBANDSucc;
            }
            else
            {
                msg = Global.language.msgLan.ReadBANDFail + msg;
            }
            return flag;
        }

        public virtual bool ReadLteBand(ref string lteBand, ref string msg)
        {
            return true;
        }

        public virtual bool WriteLteBand(string lteBand, ref string msg)
        {
            return true;
        }

        public virtual bool SyncBandGki(ref string msg)
        {
            return true;
        }

        public virtual bool CheckSlic(ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Reads the internal CP version and build time, over serial with AT*READOWNVER or over SSH
        /// from the version_info JSON that ReadAPVer also reads. Messages are fixed strings, not
        /// taken from Global.language. The serial path does not run PortNameCheck.
        /// </summary>
        public virtual bool ReadVerInternal(ref string cpVerOwn, ref string cpVerTimeOwn, ref string msg)
        {
            if (Global.USBInsert)
            {
                string cmd = "AT*READOWNVER";

                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);

                string returnValue = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);
                // The last OK, the release_version: label and the release_time: label must appear
                // in that order, checked by the condition below.
                int endOKIndex = returnValue.LastIndexOf("OK");

                int startRelVer = returnValue.IndexOf("release_version:");
                int startRelTime = returnValue.IndexOf("release_time:");

                // The chained comparisons also ensure release_time: was found, since it must lie
                // after a found release_version:.
                if (-1 != startRelVer && endOKIndex > startRelTime && startRelTime > startRelVer)
                {
                    // 16 is the length of release_version:. The value runs to a CRLF, else an
                    // LFCR, and becomes empty when neither follows. release_version:V1.0\r\n gives
                    // V1.0.
                    String realValue = returnValue.Substring(startRelVer + 16);

                    if (realValue.Contains("\r\n"))
                    {
                        cpVerOwn = realValue.Substring(0, realValue.IndexOf("\r\n"));
                    }
                    else if (realValue.Contains("\n\r"))
                    {
                        cpVerOwn = realValue.Substring(0, realValue.IndexOf("\n\r"));
                    }
                    else
                    {
                        cpVerOwn = "";
                    }

                    // 13 is the length of release_time:, and the same line-break rules apply.
                    realValue = returnValue.Substring(startRelTime + 13);
                    if (realValue.Contains("\r\n"))
                    {
                        cpVerTimeOwn = realValue.Substring(0, realValue.IndexOf("\r\n"));
                    }
                    else if (realValue.Contains("\n\r"))
                    {
                        cpVerTimeOwn = realValue.Substring(0, realValue.IndexOf("\n\r"));
                    }
                    else
                    {
                        cpVerTimeOwn = "";
                    }

                    msg = "读取CP内部版本号成功";
                    return true;
                }
            }
            else
            {
                string cmd = "ubus call version get_version";
                string returnValue = "";
                bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref returnValue, ref msg);
                if (flag && !String.IsNullOrEmpty(returnValue))
                {

                    // Same two-step JSON read as ReadAPVer, this time for
                    // internal_baseband_version and internal_baseband_build_time.
                    Dictionary<string, object> resultDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(returnValue);

                    if (resultDict.ContainsKey("version_info"))
                    {
                        resultDict = JsonConvert.DeserializeObject<Dictionary<string, object>>(resultDict["version_info"].ToString());

                        if (resultDict.ContainsKey("internal_baseband_version"))
                        {
                            cpVerOwn = resultDict["internal_baseband_version"].ToString();
                        }

                        if (resultDict.ContainsKey("internal_baseband_build_time"))
                        {
                            cpVerTimeOwn = resultDict["internal_baseband_build_time"].ToString();
                        }
                    }

                }
                // Both values must be non-empty. Missing keys leave the caller's values in place,
                // and those are what this test sees.
                if (!String.IsNullOrEmpty(cpVerOwn) && !String.IsNullOrEmpty(cpVerTimeOwn))
                {
                    msg = msg = "读取CP内部版本号成功";
                    return true;
                }
            }
            msg = "读取CP内部版本号失败";
            return false;
        }

        /// <summary>
        /// SIM switching, virtual card ID, chip ID and current-card queries are no-ops here that
        /// report true and leave their arguments as given.
        /// </summary>
        public virtual bool Switch_card(SimCardType sIM, ref string msg)
        {
            return true;
        }

        public virtual bool ReadVCARDID(ref string vid, ref string msg)
        {
            return true;
        }
        public virtual bool WriteVCARDID(string vid, ref string msg)
        {
            return true;
        }
        public virtual bool ReadChipId(ref string chipId, ref string msg)
        {
            return true;
        }
        public virtual bool GetCurCard(ref string cur, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// From here on each member sets msg to the NOFunction text with its own bracketed tag and
        /// returns false, leaving other arguments untouched.
        /// </summary>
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

        public virtual bool ChangeMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ChangeMode]";
            return false;
        }

        public virtual bool SelectNewwork(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SelectNewwork]";
            return false;
        }

        public virtual bool SetNetworkport(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SetNetworkport]";
            return false;
        }

        public virtual bool SetWifiFastWay(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SetWifiFastWay]";
            return false;
        }

        public virtual bool ReadNal(ref string nal, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadNal]";
            return false;
        }

        public virtual bool WriteNal(string nal, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WriteNal]";
            return false;
        }

        public virtual bool ReadDeviceModel(ref string deviceModel, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadDeviceModel]";
            return false;
        }

        public virtual bool WriteDeviceModel(string deviceModel, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WriteDeviceModel]";
            return false;
        }

        public virtual bool ReadCustomerCode(ref string customerCode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadCustomerCode]";
            return false;
        }

        public virtual bool WriteCustomerCode(string customerCode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WriteCustomerCode]";
            return false;
        }

        public virtual bool ReadShortCode(ref string shortCode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadShortCode]";
            return false;
        }

        public virtual bool WriteShortCode(string shortCode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WriteShortCode]";
            return false;
        }
    }
}
