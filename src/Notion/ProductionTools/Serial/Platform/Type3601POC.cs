/*
 * Drives a device with AT commands over its serial link to read and write identity items (IMEI,
 * SN, the CID item and the virtual ICCID). It also queries band, version, RF calibration files,
 * signal, SIM, SD card and production mode. Every method that talks to the device builds its own
 * AsyncSerialPort from Global.serialsConfig, or a SerialTool for the Bluetooth calls. It sends one
 * or more commands and decides success by searching the reply text for markers such as "OK" or
 * "ERROR", then replaces msg with a text from Global.language.msgLan or a fixed string. The IMEI,
 * SN and CID writes share one order: delete the old value, write the new one stamped by GetDate,
 * wait, then flush. Many interface members only return true or false without sending anything.
 */
using Notion.ProductionTools.Components;
using System;
using System.Linq;
using System.Threading;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Serial.Base;

namespace Notion.ProductionTools.Serial.Platform
{
    /// <summary>
    /// Holds no fields, so no call depends on state left by an earlier call on the same instance;
    /// each method opens its own port object.
    /// </summary>
    public class Type3601POC : IFrameworkFuntion
    {
        public Type3601POC() { }

        /// <summary>
        /// Reports success without reading anything; status and msg keep whatever the caller passed
        /// in.
        /// </summary>
        public bool ReadLockPn(bool flag, ref AllEnum.LockPnState status, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Returns true whatever the device answers: the reply is stored in Value but never
        /// examined, and msg holds only what SyncSendData put into it. A status of 1 sends
        /// "AT+CFUN=1".
        /// </summary>
        public bool CFUN(int status, ref string msg)
        {
            string Data = "AT+CFUN=" + status;
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            return true;
        }

        /// <summary>
        /// Returns false without contacting the device and leaves msg unchanged.
        /// </summary>
        public bool OffchangeSIM(ref string msg)
        {
            return false;
        }

        /// <summary>
        /// Builds the stamp used by the IMEI, SN and CID writes: a two-digit day, a three-letter
        /// English month and a four-digit year, all taken from the UTC clock, so around midnight it
        /// can differ from the local calendar day. Day 7 of month 3 gives "07MAR" followed by the
        /// year.
        /// </summary>
        private string GetDate()
        {
            DateTime date = DateTime.UtcNow;
            string m;
            switch (date.Month)
            {
                case 01:
                    m = "JAN"; break;
                case 02:
                    m = "FEB"; break;
                case 03:
                    m = "MAR"; break;
                case 04:
                    m = "APR"; break;
                case 05:
                    m = "MAY"; break;
                case 06:
                    m = "JUN"; break;
                case 07:
                    m = "JUL"; break;
                case 08:
                    m = "AUG"; break;
                case 09:
                    m = "SEP"; break;
                case 10:
                    m = "OCT"; break;
                case 11:
                    m = "NOV"; break;
                case 12:
                    m = "DEC"; break;
                // DateTime.Month is always between 1 and 12, so this branch is never taken.
                default:
                    m = "JAN"; break;
            }
            return string.Format("{0}{1}{2}", date.ToString("dd"), m, date.ToString("yyyy"));
        }

        public bool WriteBand(string bandW, ref string msg)
        {
            return true;
        }

        public bool WriteIMEI(string imei, ref string msg)
        {
            // One AsyncSerialPort instance carries all three commands of this write (delete,
            // write, flush), and the reply to the delete is not checked.
            string Data = "AT*MRD_IMEI=D";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            //如果IMEI已经写入过，则主动去删除一次
            string Value = asyncSerialPort.SyncSendData(Data,ref msg);
            // The write line carries the fixed field 0000, the GetDate stamp and the IMEI exactly
            // as given; nothing here checks its length or digits.
            Data = string.Format("AT* MRD_IMEI = W,0000,{0},{1}", GetDate(), imei);
            Value = asyncSerialPort.SyncSendData(Data, ref msg);
            // The write counts as failed when the reply holds "ERROR" (a "CME ERROR:" included).
            // A reply with no error text at all goes on to the flush step.
            if (-1 != Value.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.WriteIMEIFail;
                return false;
            }
            // Waits two seconds after a write whose reply held no "ERROR", then sends the flush.
            // The flush reply is ignored, so success rests on the write reply alone.
            Thread.Sleep(2000);
            Data = "AT* NVMFLUSH = 1";
            Value = asyncSerialPort.SyncSendData(Data, ref msg);
            msg = Global.language.msgLan.WriteIMEISucc;
            return true;
        }

        public bool WriteMAC(string mac, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Opens Bluetooth for a test and judges the outcome from the text SyncSendData leaves in
        /// msg. The bool it returns is stored but not used.
        /// </summary>
        public bool BTCheck(ref string msg)
        {
            string BTOPEN = "AT+BTTEST=BT,OPEN";
            // A new SerialTool is created on the configured port, baud rate, parity and data bits
            // for this one command and is closed right after the send, before msg is inspected.
            SerialTool serial = new SerialTool(Global.serialsConfig.portName,
                                          (int)Global.serialsConfig.baudRate,
                                          Global.serialsConfig.parity,
                                          Global.serialsConfig.dataBits
                                           );
            serial.Timeout(5000);
            bool bBTOPEN = serial.SyncSendData(BTOPEN, ref msg);
            serial.Close();

            // Success needs "OK" in msg with neither "failed" nor "ERROR" present; a reply of just
            // "OK" passes, while "ERROR ... OK" fails.
            if (msg.Contains("failed") || string.IsNullOrEmpty(msg) || msg.Contains("ERROR") || !msg.Contains("OK"))
            {
                msg = "蓝牙读取失败";
                return false;
            }
            else
            {
                msg = "蓝牙读取成功";
                return true;
            }
        }

        /// <summary>
        /// Writes the board serial into the CID item in the same order as WriteIMEI: delete the
        /// item, write it with the fixed field 0101 and the GetDate stamp, check for "ERROR", wait
        /// and flush. The reply to the delete is ignored.
        /// </summary>
        public bool WritePCBASN(string pcbasn, ref string msg)
        {
            string Data = "AT*MRD_ITEM=D,CID";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);

            // The item takes at most 16 characters: a 20-character input keeps its first 16, and
            // shorter input is sent unchanged.
            if (pcbasn.Length > 16)
            {
                pcbasn = pcbasn.Substring(0, 16);
            }

            //写入Main的产线ID
            Data = string.Format("AT*MRD_ITEM=W,CID,0101,{0},{1}", GetDate(), pcbasn);
            Value = asyncSerialPort.SyncSendData(Data, ref msg);
            // Same rule as the IMEI write: any "ERROR" fails the write.
            if (-1 != Value.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.WritePCBASNFail + "[CID]";
                return false;
            }

            // As in WriteIMEI, the flush reply is ignored. msg then ends as a fixed English text
            // rather than a language entry.
            Thread.Sleep(2000);
            Data = "AT*NVMFLUSH = 1";
            Value = asyncSerialPort.SyncSendData(Data, ref msg);
            msg = "Write (PCBASN)CID Success.";
            return true;
        }

        public bool WriteSN(string sn, ref string msg)
        {
            // Same delete, write, error check, wait and flush order as WriteIMEI, applied to the
            // SN item with the same fixed field and GetDate stamp. The SN is not checked for
            // format.
            string Data = "AT*MRD_SN=D";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            Data = string.Format("AT*MRD_SN=W,0000,{0},{1}", GetDate(), sn);
            Value = asyncSerialPort.SyncSendData(Data, ref msg);
            if (-1 != Value.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.WriteSNFail;
                return false;
            }
            Thread.Sleep(2000);
            Data = "AT*NVMFLUSH = 1"; ;
            Value = asyncSerialPort.SyncSendData(Data, ref msg);
            msg = Global.language.msgLan.WriteSNSucc;
            return true;
        }

        public bool WriteWIFIMAC(string wifimac, ref string msg)
        {
            return true;
        }

        public bool ReadAPVer(ref string apVer, ref string apVerTime, ref string apVerOwn,
            ref string apVerTimeOwn, ref string msg)
        {
            return true;

        }

        public bool OpenRealtekwifiOpt(ref string strRes, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Keeps only the text before the first "OK", then the text after "*BAND:" (six
        /// characters), with CR, LF and NUL removed; spaces after the colon stay in band. If either
        /// marker is missing, band is left as passed in and the method returns false.
        /// </summary>
        public bool ReadBAND(ref string band, ref string msg)
        {
            string Data = "AT*BAND?";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            int index = Value.IndexOf("OK");

            if (-1 != index)
            {
                Value = Value.Substring(0, index);
                index = Value.IndexOf("*BAND:");
                if (-1 != index)
                {
                    Value = Value.Substring(index + 6);
                    band = Value.Replace("\r", "").Replace("\n", "").Replace("\0", "");
                    msg = Global.language.msgLan.ReadBANDSucc;
                    return true;
                }
            }
            msg = Global.language.msgLan.ReadBANDFail;
            return false;
        }

        /// <summary>
        /// cpVer is the text between the opening quote after "*CGMR: " and the first "::" in the
        /// reply; cpTime is never set.
        /// </summary>
        public bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg)
        {
            string Data = "AT*CGMR";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            string keyWord = "*CGMR: \"";
            int index = Value.IndexOf(keyWord);
            if (index != -1)
            {
                // For a reply `*CGMR: "ABC::xyz"` this gives "ABC". If the prefix is present but
                // "::" is absent, the computed length is negative and Substring throws an
                // ArgumentOutOfRangeException.
                cpVer = Value.Substring(index + keyWord.Length, Value.IndexOf("::") - index - keyWord.Length);
                msg = Global.language.msgLan.ReadCPVerSucc;
            }
            else
            {
                msg = Global.language.msgLan.ReadCPVerFail;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts the reply only when it holds "OK", contains no "ERROR" or "error", and splits
        /// into at least three comma fields. On failure the language text is put in front of
        /// whatever SyncSendData left in msg.
        /// </summary>
        public bool ReadIMEI(ref string imei, ref string msg)
        {
            string Data = "AT*MRD_IMEI=R";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            string[] array = Value.Split(new char[] { ',' });
            if (-1 == Value.IndexOf("OK") || -1 != Value.IndexOf("ERROR") || -1 != Value.IndexOf("error") || array.Length < 3)
            {
                msg = Global.language.msgLan.ReadIMEIFail + msg;
                return false;
            }
            string imeiStr = array[2];
            // Takes the third comma field up to the blank line before the final OK: a field
            // "123\r\n\r\nOK\r\n" gives "123". If that exact sequence is not in the field, IndexOf
            // returns -1 and Substring throws.
            imei = imeiStr.Substring(0, imeiStr.IndexOf("\r\n\r\nOK\r\n"));
            msg = Global.language.msgLan.ReadIMEISucc;
            return true;
        }

        public bool ReadMAC(ref string mac, ref string msg)
        {
            return true;
        }

        public bool FlashbpAfterWrite(ref string msg)
        {
            return true;
        }

        public bool FlashbpBeforeWrite(ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Parses the SN reply exactly as ReadIMEI parses the IMEI: third comma field, cut at
        /// "\r\n\r\nOK\r\n", with the same throw when that ending is absent.
        /// </summary>
        public bool ReadSN(ref string sn, ref string msg)
        {
            string Data = "AT*MRD_SN=R";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            string[] array = Value.Split(new char[] { ',' });
            if (-1 == Value.IndexOf("OK") || -1 != Value.IndexOf("ERROR") || -1 != Value.IndexOf("error") || array.Length < 3)
            {
                msg = Global.language.msgLan.ReadSNFail + msg;
                return false;
            }
            string imeiStr = array[2];
            sn = imeiStr.Substring(0, imeiStr.IndexOf("\r\n\r\nOK\r\n"));
            msg = Global.language.msgLan.ReadSNSucc;
            return true;
        }

        /// <summary>
        /// "*PROD: 1" is tested before "*PROD: 0", so a reply holding both counts as production
        /// mode. Any other reply sets UnKnown and returns false; an "OK" line is not required for
        /// either success.
        /// </summary>
        public bool ReadMode(ref AllEnum.ProductionModeType mode, ref string msg)
        {
            string Data = "AT*PROD?";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            if (-1 != Value.IndexOf("*PROD: 1"))
            {
                mode = AllEnum.ProductionModeType.ProductionMode;
                msg = Global.language.msgLan.ReadProductionModeSucc;
            }
            else if (-1 != Value.IndexOf("*PROD: 0"))
            {
                mode = AllEnum.ProductionModeType.NonProductionMode;
                msg = Global.language.msgLan.ReadNonProductionModeSucc;
            }
            else
            {
                mode = AllEnum.ProductionModeType.UnKnown;
                msg = Global.language.msgLan.ReadModeFail + msg;
                return false;
            }
            return true;

        }

        /// <summary>
        /// Needs four comma fields and takes the fourth, cut before the closing blank line and OK,
        /// then strips double quotes: a field "\"XYZ\"\r\n\r\nOK\r\n" gives XYZ. As in ReadIMEI, a
        /// field without that ending makes Substring throw.
        /// </summary>
        public bool ReadPCBASN(ref string pcbasn, ref string msg)
        {
            string Data = "AT*MRD_ITEM=R,CID";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            string[] array = Value.Split(new char[] { ',' });
            if (-1 == Value.IndexOf("OK") || -1 != Value.IndexOf("ERROR") || -1 != Value.IndexOf("error") || array.Length < 4)
            {
                msg = Global.language.msgLan.ReadPCBASNFail + msg;
                return false;
            }
            string read = array[3];
            pcbasn = read.Substring(0, read.IndexOf("\r\n\r\nOK\r\n"));
            pcbasn = pcbasn.Replace("\"", "");
            msg = Global.language.msgLan.ReadPCBASNSucc;
            return true;
        }

        /// <summary>
        /// For each band enabled in Global.rfCheckConfig (GSM and LTE here), queries the named .nvm
        /// file with AT*MRD_CDF=q and sets that band's string to PASS or FAIL. The PL_Cal_info.nvm
        /// query is sent only when every checked band passed, and its "OK" decides the overall
        /// result. td, wcdma and nr are never written.
        /// </summary>
        public bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {

            // Every result starts true so that a band skipped by the configuration cannot block
            // the final query.
            bool gsmResult = true;
            bool tdResult = true;
            bool lteResult = true;
            bool wcdmaResult = true;
            msg = "";
            string Data = "";
            string Value = "";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);

            // gsm is set to FAIL before the query and raised to PASS only on a good reply; when
            // Gsm is off, gsm keeps the caller's value.
            if (Global.rfCheckConfig.Gsm)
            {
                gsmResult = false;
                gsm = "FAIL";
                Data = "AT*MRD_CDF=q,GsmCalData.nvm";
                Value = asyncSerialPort.SyncSendData(Data, ref msg, "\r\n", true);
                Value = Value.Replace("\r", "").Replace("\n", "");
                int index = Value.IndexOf("OK");
                // After CR and LF are removed, a reply passes only if it holds "OK" and lacks "not
                // exist"; a reply with "not exist" followed by OK still fails.
                int index2 = Value.IndexOf("not exist");
                if ((-1 != index) && (-1 == index2))
                {
                    gsm = "PASS";
                    gsmResult = true;
                }
                if (!gsmResult)
                {
                    msg = Global.language.msgLan.GsmCheckFail + msg;
                }
            }

            if (Global.rfCheckConfig.Lte)
            {
                lteResult = false;
                lte = "FAIL";
                Data = "AT*MRD_CDF=q,LteCalData.nvm";
                Value = asyncSerialPort.SyncSendData(Data, ref msg, "\r\n", true);
                Value = Value.Replace("\r", "").Replace("\n", "");
                int index = Value.IndexOf("OK");
                int index2 = Value.IndexOf("not exist");
                if ((-1 != index) && (-1 == index2))
                {
                    lte = "PASS";
                    lteResult = true;
                }
                if (!lteResult)
                {
                    msg = Global.language.msgLan.LteCheckFail + msg;
                }
            }

            // tdResult and wcdmaResult never change from true, so only the GSM and LTE checks can
            // stop this step.
            if ((gsmResult == true) && (tdResult == true) && (lteResult == true) && (wcdmaResult == true))
            {
                Data = "AT*MRD_CDF=q,PL_Cal_info.nvm";
                Value = asyncSerialPort.SyncSendData(Data, ref msg, "\r\n", true);
                Value = Value.Replace("\r", "").Replace("\n", "");
                int index = Value.IndexOf("OK");
                if (-1 != index)
                {
                    msg = Global.language.msgLan.RFCheckSucc;
                    return true;
                }
            }

            // Reached when a band failed or the final query had no "OK". The general failure text
            // is put in front of msg, which may already start with a band failure text.
            msg = Global.language.msgLan.RFCheckFail + msg;
            return false;
        }

        public bool AddUser(string user, string password, ref string msg)
        {
            return true;
        }

        public bool CalibrationVoltage(ref string msg)
        {
            return true;
        }

        public bool CheckAsrFlag(string chsumValue, ref string mode, ref string msg)
        {
            return true;
        }

        public bool CheckATE(ref string msg)
        {
            return true;
        }

        public bool CheckATValid(string password, ref string msg)
        {
            return true;
        }

        public bool CheckBPSupport(ref string msg)
        {
            return true;
        }

        public bool CheckSSH(ref SSHStatus status, ref string msg)
        {
            return true;
        }

        public bool CloseAPPOWERIND(ref string msg)
        {
            return true;
        }

        public bool CloseATE(ref string msg)
        {
            return true;
        }

        public bool CloseFlightMode(ref string rssi, ref string msg)
        {
            return true;
        }

        public bool CPIN(ref string msg)
        {
            return true;
        }

        public bool DeleteIMSIInfo(ref string msg)
        {
            return true;
        }

        public bool DelUser(string user, ref string msg)
        {
            return true;
        }

        public bool ExistKeyTest(ref string msg)
        {
            return true;
        }

        public bool GetMACAddress(ref string address, ref string msg)
        {
            return true;
        }

        public bool IMSIUnLock(ref string msg)
        {
            return true;
        }

        public bool KeyTest(ref string haskey, ref string msg)
        {
            return true;
        }

        public bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {
            return true;

        }

        public bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            return true;
        }

        public bool LinuxMifiUSBMode(ref string msg)
        {
            return true;
        }

        public bool LockPn(string password, ref string msg)
        {
            return true;
        }

        public bool MEPCG(ref string res, ref string msg)
        {
            return true;
        }

        public bool OledOff(ref string oledOff, ref string msg)
        {
            return true;
        }

        public bool OledOn(ref string oledOn, ref string msg)
        {
            return true;
        }

        public bool OpenWIFICAL(ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Reports no support: sets the result to "0" and msg to "NO FUNCTION", then returns false
        /// without contacting the device.
        /// </summary>
        public bool CheckBatteryPower(ref string strbatteryresult, ref string msg)
        {
            strbatteryresult = "0";
            msg = "NO FUNCTION";
            return false;
        }


        public bool OpenATE(ref string msg)
        {
            return true;
        }

        public bool OpenFlightMode(ref string msg)
        {
            return true;
        }

        public bool Read5GSSID(ref string wifikey, ref string G5ssid, ref string msg)
        {
            return true;
        }

        public bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg)
        {
            return true;
        }

        public bool Read5GWIFIMAC(ref string G5wifiMac, ref string msg)
        {
            return true;
        }

        public bool ReadBANKS(ref string banks, ref string msg)
        {
            return true;
        }

        public bool ReadCalResult(ref string calResult, ref string msg)
        {
            return true;
        }

        public bool ReadCHARGER(ref string charger, ref string msg)
        {
            return true;
        }

        public bool ReadCIMI(ref string cimi, ref string msg)
        {
            return true;
        }

        public bool ReadFlightMode(ref AllEnum.FlightModeType flightMode, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Requires "ICCID:" and neither "ERROR" nor "error" in the reply. Everything after the
        /// first "ICCID:" is kept, with every "OK" and every double quote removed and surrounding
        /// whitespace trimmed.
        /// </summary>
        public bool ReadICCID(ref string iccid, ref string msg)
        {
            string Data = "AT*ICCID?";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            if (-1 == Value.IndexOf("ICCID:") || -1 != Value.IndexOf("ERROR") || -1 != Value.IndexOf("error"))
            {
                msg = Global.language.msgLan.ReadICCIDFail + msg;
                return false;
            }
            // `*ICCID: "123"\r\n\r\nOK` becomes ` "123"\r\n\r\n` here, then ` 123\r\n\r\n` once
            // the quotes are removed, and finally "123" after Trim.
            iccid = Value.Substring(Value.IndexOf("ICCID:") + 6).Replace("OK", "");

            iccid = iccid.Replace("\"", "");
            iccid = iccid.Trim().Trim(new char[] { '"' });
            msg = Global.language.msgLan.ReadICCIDSucc;
            return true;
        }

        public bool ReadKeyTest(string hasKey, ref string mifikey, ref string msg)
        {
            return true;
        }

        public bool ReadLanMAC(ref string lanMAC, ref string msg)
        {
            return true;
        }

        public bool ReadLockPn(ref AllEnum.LockPnState status, ref string msg)
        {
            return true;
        }

        public bool ReadMifiUSBMode(ref string usbMode, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Reads three of the comma fields after the last "+CESQ:": field 0 as the 2G value, field
        /// 2 as 3G and field 5 as 4G.
        /// </summary>
        public bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            string Data = "AT+CESQ";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg, "\r\n", true);
            // CR and LF are removed first, so the text between the last "+CESQ:" and the last "OK"
            // is the bare field list.
            Value = Value.Replace("\r", "").Replace("\n", "");
            if (-1 != Value.IndexOf("OK"))
            {
                Value = Value.Substring(Value.LastIndexOf("+CESQ:") + 6);  // 99,99,255,255,255,255\r\n\r\nOK\r\n
                Value = Value.Substring(0, Value.LastIndexOf("OK"));
                // For the sample in the comment above, the picked fields are "99", "255" and
                // "255", and the checks below turn each into an empty string. A reply with fewer
                // than six fields makes the indexing throw.
                string[] rssi = Value.Split(',');
                rssi2g = rssi[0];
                rssi3g = rssi[2];
                rssi4g = rssi[5];
                // Trim is used only for the comparison, so a kept value may still begin with the
                // space that follows the colon.
                if (("99").Equals(rssi2g.Trim())) rssi2g = "";
                if (("255").Equals(rssi3g.Trim())) rssi3g = "";
                if (("255").Equals(rssi4g.Trim())) rssi4g = "";
                msg = Global.language.msgLan.RFRSSICheckSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.RFRSSICheckFail;
                return false;
            }
        }

        public bool ReadRSSI(ref string rssi, ref string msg)
        {
            return true;

        }

        /// <summary>
        /// Only "+SDCARD:0" together with "OK" succeeds. Codes 1 to 3 and unknown codes put a
        /// description into sd and fall through to the failure return. Without "OK", sd keeps the
        /// caller's value.
        /// </summary>
        public bool ReadSD(ref string sd, ref string msg)
        {
            string Data = "AT+SDCARD?";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg, "\r\n", true);
            int index = Value.IndexOf("OK");
            if (-1 != index)
            {
                if (-1 != Value.IndexOf("+SDCARD:0"))
                {
                    sd = "SD inserted";
                    msg = Global.language.msgLan.ReadSDSucc;
                    return true;
                }
                else if (-1 != Value.IndexOf("+SDCARD:1"))
                {//unusable SD ：IC card can read the format is not FAT32
                    sd = "SD Filesys is not FAT32";
                }
                else if (-1 != Value.IndexOf("+SDCARD:2"))
                {// IC card read failed
                    sd = "SD cannot read";
                }
                else if (-1 != Value.IndexOf("+SDCARD:3"))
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

        /// <summary>
        /// A present SIM is accepted in three reply forms: the *SIMDETEC:SIM form and the
        /// SIMDETEC:1,SIM form with or without a space. Any of these together with "OK" returns
        /// true.
        /// </summary>
        public bool ReadSIM(ref string sim, ref string msg)
        {
            string Data = "AT*SIMDETEC=1";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg, "\r\n", true);
            int index = Value.IndexOf("OK");
            if (-1 != index)
            {
                int index1 = Value.IndexOf("*SIMDETEC:SIM");//SDIO
                int index2 = Value.IndexOf("SIMDETEC:1,SIM");//SPI无空格
                int index3 = Value.IndexOf("SIMDETEC: 1,SIM");//SPI有空格
                if (-1 != index1 || -1 != index2 || -1 != index3)
                {
                    sim = "SIM inserted";
                    msg = Global.language.msgLan.ReadSIMSucc;
                    return true;
                }
            }

            // Reached when "OK" is missing or no SIM form matched. sim reports an absent card if a
            // NOS form appears and an unreadable status otherwise; both cases return false.
            int index0 = Value.IndexOf("*SIMDETEC:NOS");//SDIO
            int index4 = Value.IndexOf("SIMDETEC:1,NOS");//SPI无空格
            int index5 = Value.IndexOf("SIMDETEC: 1,NOS");//SPI有空格
            if (-1 != index0 || -1 != index4 || -1 != index5)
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

        public bool ReadSinagle(ref AllEnum.SinagleModeType mode, ref string msg)
        {
            return true;
        }

        public bool ReadSSID(ref string ssid, ref string msg)
        {
            return true;
        }

        public bool Sendflashflag(ref string msg)
        {
            return true;
        }

        public bool Clearflashflag(ref string msg)
        {
            return true;
        }

        public bool ReadWIFI(ref string wifi, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Reports no support with the [WIFI5G] tag and returns false. It is virtual, so a subclass
        /// can supply a real read.
        /// </summary>
        public virtual bool Read5GWIFI(ref string wifi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WIFI5G]";
            return false;
        }

        public bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {
            return true;
        }

        public bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            return true;
        }

        public bool ReadWifiStrength(string ssid, ref int iStrength, ref string msg)
        {
            return true;
        }

        public bool Reset(ref string msg)
        {
            return true;
        }

        public bool Restart(ref string msg)
        {
            return true;
        }

        public bool SetCalBanks(ref string msg)
        {
            return true;
        }

        /// <summary>
        /// The already-in-normal-mode notice counts as success even without "OK"; otherwise "OK"
        /// alone decides. msg is cleared first so that only what SyncSendData adds can precede the
        /// final text.
        /// </summary>
        public bool SetNonProductMode(ref string msg)
        {
            msg = "";
            string Data = "AT*PROD=0";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            if (-1 != Value.IndexOf("ignore,already in normal mode"))
            {
                msg = Global.language.msgLan.SetNonProductModeSucc;
                return true;
            }
            else if (-1 == Value.IndexOf("OK"))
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

        public bool SetNotCalBanks(ref string msg)
        {
            return true;
        }

        public bool SetNotSinagleMode(ref string msg)
        {
            return true;

        }

        /// <summary>
        /// Two notices count as success whether or not "OK" follows: the already-in-normal-mode
        /// text and the already-entered-once text. They are tested before "OK", so either one
        /// passes even when the reply has no "OK".
        /// </summary>
        public bool SetProductMode(ref string msg)
        {
            msg = "";
            string Data = "AT*PROD=1";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            //Can try to go to production mode again
            if (-1 != Value.IndexOf("ignore,already in normal mode") || -1 != Value.IndexOf("already entered prod mode once"))
            {
                msg = Global.language.msgLan.SetProductModeSucc;
                return true;
            }
            else if (-1 == Value.IndexOf("OK"))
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

        public bool SetSinagleMode(ref string msg)
        {
            return true;
        }

        public bool SetSSH(SSHStatus status, ref string msg)
        {
            return true;
        }

        public bool SwitchBank2OSDMode(ref string msg)
        {
            return true;
        }

        public bool SwitchUserMode(ref string msg)
        {
            return true;
        }

        public bool UnLockPn(string password, ref string msg)
        {
            return true;
        }

        public bool WindowsMifiUSBMode(ref string msg)
        {
            return true;
        }

        public bool Write5GWIFIMAC(string g5wifimac, ref string msg)
        {
            return true;
        }

        public bool WriteLanMAC(string lanMAC, ref string msg)
        {
            return true;
        }

        public bool SDIO3(AllEnum.ProductionModeType mode, ref string msg)
        {
            return true;

        }

        public bool BandSupport(ref string bandSupport, ref string msg)
        {
            return true;
        }
        /// <summary>
        /// Parses the reply the same way as ReadBAND, using the "*LTEBAND:" tag, which is nine
        /// characters long. On failure, msg from the send is kept after the LTE failure text.
        /// </summary>
        public bool ReadLteBand(ref string lteBand, ref string msg)
        {
            string Data = "AT*LTEBAND?";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            int index = Value.IndexOf("OK");
            if (-1 != index)
            {
                Value = Value.Substring(0, index);
                index = Value.IndexOf("*LTEBAND:");
                if (-1 != index)
                {
                    Value = Value.Substring(index + 9);
                    lteBand = Value.Replace("\r", "").Replace("\n", "").Replace("\0", "");
                    msg = Global.language.msgLan.ReadBANDSucc + "[LTE]";
                    return true;
                }
            }
            msg = Global.language.msgLan.ReadBANDFail + "[LTE]" + msg;
            return false;
        }

        public bool WriteLteBand(string lteBand, ref string msg)
        {
            return true;
        }

        public bool SyncBandGki(ref string msg)
        {
            return true;
        }

        public bool CheckSlic(ref string msg)
        {
            return true;
        }

        public bool CheckUSB(ref string msg)
        {
            return true;
        }

        public bool CheckESIM(ref string esim, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Returns false without sending anything and leaves every ref argument as passed in.
        /// </summary>
        public bool double_card(ref bool esim1, ref bool esim2, ref SimCardType on_work, ref string msg)
        {
            return false;
        }

        public bool Switch_card(SimCardType sIM, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Requires "*VIRTUALICCID" in the reply, then keeps the text between the first and any
        /// second colon and removes CR, LF, spaces and every "OK". The reply "*VIRTUALICCID:
        /// 89AB\r\n\r\nOK" gives "89AB".
        /// </summary>
        public bool ReadVCARDID(ref string vid, ref string msg)
        {
            string Data = "AT*virtualiccid?";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);
            if (-1 == Value.IndexOf("*VIRTUALICCID"))
            {
                msg = "读取虚拟ICCID失败";
                return false;
            }

            vid = Value.Split(':')[1].Replace("\r", "").Replace("\n", "").Replace(" ", "").Replace("OK", "");

            // The success text is appended rather than assigned, so msg keeps whatever
            // SyncSendData left in it.
            msg += "读取虚拟ICCID成功";
            return true;
        }

        /// <summary>
        /// Deletes and then writes the virtual ICCID with no wait and no flush, sending vid exactly
        /// as given. The delete reply is ignored, and success needs "*VIRTUALICCID" in the write
        /// reply.
        /// </summary>
        public bool WriteVCARDID(string vid, ref string msg)
        {
            string Data = "AT*virtualiccid=d";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string Value = asyncSerialPort.SyncSendData(Data, ref msg);

            Data = "AT*virtualiccid=w," + vid;
            Value = asyncSerialPort.SyncSendData(Data, ref msg);
            if (-1 == Value.IndexOf("*VIRTUALICCID"))
            {
                msg = "写入虚拟ICCID失败";
                return false;
            }

            msg += "写入虚拟ICCID成功";
            return true;
        }

        public bool ReadChipId(ref string chipId, ref string msg)
        {
            return true;
        }

        public bool GetCurCard(ref string cur, ref string msg)
        {
            return true;
        }

        /// <summary>
        /// 读取MSISDN [3601P 暂无]
        /// </summary>
        /// <param name="msisdn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadMSISDN(ref string msisdn, ref string msg)
        {
            // Clears both outputs and reports success without sending a command; being virtual, it
            // can be overridden by a subclass.
            msisdn = "";
            msg = "";
            return true;
        }

        /// <summary>
        /// Returns false without sending anything and leaves msg unchanged.
        /// </summary>
        public bool CheckWIFICAL(ref string msg)
        {
            return false;
        }

        /// <summary>
        /// Closes Bluetooth through a fresh SerialTool that uses a 3000 timeout and is closed
        /// before the check. Unlike BTCheck, "OK" in msg is the only test, so a reply holding both
        /// "ERROR" and "OK" still passes.
        /// </summary>
        public bool BTClose(ref string msg)
        {
            string BTCLOSE = "AT+BTTEST=BT,CLOSE";
            SerialTool serial = new SerialTool(Global.serialsConfig.portName,
                                                      (int)Global.serialsConfig.baudRate,
                                                      Global.serialsConfig.parity,
                                                      Global.serialsConfig.dataBits
                                                       );
            serial.Timeout(3000);
            bool bBTCLOSE = serial.SyncSendData(BTCLOSE, ref msg);
            serial.Close();
            if (msg.Contains("OK"))
            {
                msg = "蓝牙关闭成功";
                return true;
            }
            else
            {
                msg = "蓝牙关闭失败";
                return false;
            }
        }

        /// <summary>
        /// This member and the virtual members after it report no support: msg becomes the
        /// NOFunction text tagged with the member's name, and the result is false. Being virtual,
        /// they can be overridden by a subclass for a device that supports them.
        /// </summary>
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

        public virtual bool CheckTypeA(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CheckTypeA]";
            return false;
        }

        public virtual bool ReadVerInternal(ref string cpVerInter, ref string cpVerTimeInter, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadVerInternal]";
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
