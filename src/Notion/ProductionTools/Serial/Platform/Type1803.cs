/*
 * Test steps for a platform built on AbstractCPBase. Most commands go through the inherited
 * ExecCmd, and results are judged by substring markers in the reply. LockPn and SyncBandGki write
 * NVM/lock settings, and ReadRFCHECK reports per-band calibration status as "PASS"/"FAIL" strings.
 * Switch_card moves the modem through a CFUN=0, slot select, CFUN=4 sequence. ReadWIFIKEY reads
 * the Wi-Fi security mode first and then asks for the matching key.
 */
using System;
using System.Linq;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.AllEnum;
using System.Threading;
using NLog;

namespace Notion.ProductionTools.Serial.Platform
{
    public class Type1803 : AbstractCPBase, IFrameworkFuntion
    {
        public Type1803()
            : base()
        {
        }


        /// <summary>
        /// Succeeds only when the reply has "OK" and no "CME ERROR". msg is then replaced with the
        /// localized success or failure text.
        /// </summary>
        public override bool LockPn(string password, ref string msg)
        {
            string cmd = "AT+clck=PN,1," + password;
            string retVal = ExecCmd(cmd, ref msg, false, true);
            int indx = retVal.IndexOf("OK");
            if (-1 != indx && -1 == retVal.IndexOf("CME ERROR"))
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

        public override bool SyncBandGki(ref string msg)
        {
            string cmd = "";
            string retVal = "";
            AsyncSerialPort mSendPort = new AsyncSerialPort(Global.serialsConfig);
            mSendPort.Timeout(5000);
            cmd = "AT*MRD_CDF=D,TTPCom_NRAM2_CUSTOMIZATION_DATA.gki";
            // The reply to the delete step is not checked. Only the write step's reply decides the
            // result, and it must contain "OK".
            mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
            cmd = "AT*MRD_CDF=W,TTPCom_NRAM2_CUSTOMIZATION_DATA.gki";
            retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
            if (-1 == retVal.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail";
                return false;
            }
            return true;
        }

        /// <summary>
        /// rfCheckConfig.Flag picks the query style: AT*CALINFO status lines when set, and
        /// AT*MRD_CDF=q file queries when not. Each enabled band starts as "FAIL" with its flag
        /// false. A disabled band keeps its flag true and leaves its out parameter untouched. nr is
        /// never assigned.
        /// </summary>
        public override bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {
            if (Global.rfCheckConfig.Flag)
            {
                bool gsmFlag = true;
                bool tdFlag = true;
                bool lteFlag = true;
                bool wcdmaFlag = true;
                msg = "";
                string cmd;
                string retVal;
                if (Global.rfCheckConfig.Gsm)
                {
                    gsmFlag = false;
                    gsm = "FAIL";
                    cmd = "AT*CALINFO=R,GsmCal";
                    retVal = ExecCmd(cmd, ref msg, false, true);
                    // CR and LF are removed so that a marker split across reply lines can be
                    // matched as one string.
                    retVal = retVal.Replace("\r", "").Replace("\n", "");
                    int indx = retVal.IndexOf("OK");
                    if (-1 != indx)
                    {
                        // A band passes only if "OK" is present and its "*CALINFO: <band>,PASS"
                        // line is found; any other status leaves it "FAIL".
                        int sindx = retVal.IndexOf("*CALINFO: GsmCal,PASS");
                        if (-1 != sindx)
                        {
                            gsm = "PASS";
                            gsmFlag = true;
                        }
                    }
                    if (!gsmFlag)
                    {
                        // Failure labels are prepended to msg. msg is also passed by ref into each
                        // later ExecCmd call, so the final text depends on what ExecCmd leaves
                        // there.
                        msg = Global.language.msgLan.GsmCheckFail + msg;
                    }
                }
                if (Global.rfCheckConfig.Td)
                {
                    tdFlag = false;
                    td = "FAIL";
                    cmd = "AT*CALINFO=R,TdscdmaCal";
                    retVal = ExecCmd(cmd, ref msg, false, true);
                    retVal = retVal.Replace("\r", "").Replace("\n", "");
                    int indx = retVal.IndexOf("OK");
                    if (-1 != indx)
                    {
                        int sindx = retVal.IndexOf("*CALINFO: TdscdmaCal,PASS");
                        if (-1 != sindx)
                        {
                            td = "PASS";
                            tdFlag = true;
                        }
                    }
                    if (!tdFlag)
                    {
                        msg = Global.language.msgLan.TdCheckFail + msg;

                    }
                }
                if (Global.rfCheckConfig.Lte)
                {
                    lteFlag = false;
                    lte = "FAIL";
                    cmd = "AT*CALINFO=R,LteCal";
                    retVal = ExecCmd(cmd, ref msg, false, true);
                    retVal = retVal.Replace("\r", "").Replace("\n", "");
                    int indx = retVal.IndexOf("OK");
                    if (-1 != indx)
                    {
                        int sindx = retVal.IndexOf("*CALINFO: LteCal,PASS");
                        if (-1 != sindx)
                        {
                            lte = "PASS";
                            lteFlag = true;
                        }
                    }
                    if (!lteFlag)
                    {
                        msg = Global.language.msgLan.LteCheckFail + msg;
                    }
                }
                if (Global.rfCheckConfig.Wcdma)
                {
                    wcdma = "FAIL";
                    wcdmaFlag = false;
                    cmd = "AT*CALINFO=R,WcdmaCal";
                    retVal = ExecCmd(cmd, ref msg, false, true);
                    retVal = retVal.Replace("\r", "").Replace("\n", "");
                    int indx = retVal.IndexOf("OK");
                    if (-1 != indx)
                    {
                        int sindx = retVal.IndexOf("*CALINFO: WcdmaCal,PASS");
                        if (-1 != sindx)
                        {
                            wcdma = "PASS";
                            wcdmaFlag = true;
                        }
                    }

                    if (!wcdmaFlag)
                    {
                        msg = Global.language.msgLan.WcdmaCheckFail + msg;
                    }
                }
                // Non-short-circuit & combines all four flags. Every enabled band must pass; on
                // success msg is replaced outright by the success text.
                if (gsmFlag & tdFlag & lteFlag & wcdmaFlag)
                {
                    msg = Global.language.msgLan.RFCheckSucc;
                    return true;
                }
                else
                {
                    msg = Global.language.msgLan.RFCheckFail + msg;
                    return false;
                }
            }
            else
            {
                bool gsmFlag = true;
                bool tdFlag = true;
                bool lteFlag = true;
                bool wcdmaFlag = true;
                msg = "";
                string cmd;
                string retVal;
                if (Global.rfCheckConfig.Gsm)
                {
                    gsmFlag = false;
                    gsm = "FAIL";
                    cmd = "AT*MRD_CDF=q,GsmCalData.nvm";
                    retVal = ExecCmd(cmd, ref msg, false, true);
                    retVal = retVal.Replace("\r", "").Replace("\n", "");
                    int indx = retVal.IndexOf("OK");
                    if (-1 != indx)
                    {
                        // With line breaks removed, the echoed command, the result digit and OK
                        // must form one run. For example, "AT*MRD_CDF=q,GsmCalData.nvm\r\n1\r\nOK"
                        // becomes "...nvm1OK" and passes. Any other digit, or a reply without the
                        // echo, fails.
                        int sindx = retVal.IndexOf("AT*MRD_CDF=q,GsmCalData.nvm1OK");
                        if (-1 != sindx)
                        {
                            gsm = "PASS";
                            gsmFlag = true;
                        }
                    }
                    if (!gsmFlag)
                    {
                        msg = Global.language.msgLan.GsmCheckFail + msg;
                    }
                }
                if (Global.rfCheckConfig.Td)
                {
                    tdFlag = false;
                    td = "FAIL";
                    cmd = "AT*MRD_CDF=q,TdCalData.nvm";
                    retVal = ExecCmd(cmd, ref msg, false, true);
                    retVal = retVal.Replace("\r", "").Replace("\n", "");
                    int indx = retVal.IndexOf("OK");
                    if (-1 != indx)
                    {
                        int sindx = retVal.IndexOf("AT*MRD_CDF=q,TdCalData.nvm1OK");
                        if (-1 != sindx)
                        {
                            td = "PASS";
                            tdFlag = true;
                        }
                    }
                    if (!tdFlag)
                    {
                        msg = Global.language.msgLan.TdCheckFail + msg;
                    }
                }
                if (Global.rfCheckConfig.Lte)
                {
                    lteFlag = false;
                    lte = "FAIL";
                    cmd = "AT*MRD_CDF=q,LteCalData.nvm";
                    retVal = ExecCmd(cmd, ref msg, false, true);
                    retVal = retVal.Replace("\r", "").Replace("\n", "");
                    int indx = retVal.IndexOf("OK");
                    if (-1 != indx)
                    {
                        int sindx = retVal.IndexOf("AT*MRD_CDF=q,LteCalData.nvm1OK");
                        if (-1 != sindx)
                        {
                            lte = "PASS";
                            lteFlag = true;
                        }
                    }
                    if (!lteFlag)
                    {
                        msg = Global.language.msgLan.LteCheckFail + msg;
                    }
                }
                if (Global.rfCheckConfig.Wcdma)
                {
                    wcdma = "FAIL";
                    wcdmaFlag = false;
                    // The WCDMA check queries aplp_rf_calibration.nvm and needs the same echoed
                    // "1OK" run as the other bands.
                    cmd = "AT*MRD_CDF=q,aplp_rf_calibration.nvm";
                    retVal = ExecCmd(cmd, ref msg, false, true);
                    retVal = retVal.Replace("\r", "").Replace("\n", "");
                    int indx = retVal.IndexOf("OK");
                    if (-1 != indx)
                    {
                        int sindx = retVal.IndexOf("AT*MRD_CDF=q,aplp_rf_calibration.nvm1OK");
                        if (-1 != sindx)
                        {
                            wcdma = "PASS";
                            wcdmaFlag = true;
                        }
                    }

                    if (!wcdmaFlag)
                    {
                        msg = Global.language.msgLan.WcdmaCheckFail + msg;
                    }
                }
                // The same rule applies as in the CALINFO branch: all enabled bands must pass, and
                // failure prepends the overall failure text to the collected labels.
                if (gsmFlag & tdFlag & lteFlag & wcdmaFlag)
                {
                    msg = Global.language.msgLan.RFCheckSucc;
                    return true;
                }
                else
                {
                    msg = Global.language.msgLan.RFCheckFail + msg;
                    return false;
                }
            }
        }

        /// <summary>
        /// Three commands run in order: CFUN=0, then the slot select, then CFUN=4. Each waits 500
        /// ms, and the method stops with false on the first reply containing "ERROR". The mapping
        /// is SIM→3, ESIM1→1, ESIM2→2, ESIM3→4.
        /// </summary>
        public override bool Switch_card(SimCardType sIM, ref string msg)
        {
            string cmd = "AT+CFUN=0";
            string retVal = ExecCmd(cmd, ref msg, false, true);
            Thread.Sleep(500);
            if (-1 != retVal.IndexOf("ERROR"))
            {
                return false;
            }
            // If sIM matches none of the four types, cmd is still "AT+CFUN=0", and that command is
            // sent again as the select step.
            if (sIM == SimCardType.SIM)
            {
                cmd = "at+func=19,3";
            }
            else if (sIM == SimCardType.ESIM1)
            {
                cmd = "AT+FUNC=19,1";
            }
            else if (sIM == SimCardType.ESIM2)
            {
                cmd = "AT+FUNC=19,2";
            }
            else if (sIM == SimCardType.ESIM3)
            {
                cmd = "AT+FUNC=19,4";
            }
            retVal = ExecCmd(cmd, ref msg, false, true);
            Thread.Sleep(500);
            if (-1 != retVal.IndexOf("ERROR"))
            {
                return false;
            }
            // CFUN=4 runs only after the slot select succeeded; it is the last step before
            // success.
            cmd = "AT+CFUN=4";
            retVal = ExecCmd(cmd, ref msg, false, true);
            Thread.Sleep(500);
            if (-1 != retVal.IndexOf("ERROR"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The Wi-Fi security mode is read first. A reply containing "WPA2-PSK" leads to a WPA2 key
        /// query; any other mode uses the mixed-key query, each with its own keyword to look for.
        /// </summary>
        public override bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {
            string cmd = "at+mifigetpsm=\"wlan_security\",\"\",\"mode\"";
            string retVal = ExecCmd(cmd, ref msg, false, true);
            if (retVal.Contains("+MIFIGETPSM:"))
            {
                string cmd2 = "AT+WIFIMIXEDKEY?";
                string keywords = "get mixed key";
                if (retVal.Contains("WPA2-PSK"))
                {
                    cmd2 = "AT+WIFIWPA2KEY?";
                    keywords = "get wpa2 key";
                }
                string retVal2 = ExecCmd(cmd2, ref msg, false, true);
                int index2 = retVal2.IndexOf(keywords);
                // Both "OK" and the keyword must appear in the key reply. Otherwise the method
                // falls through to the failure message.
                if (retVal2.IndexOf("OK") != -1 && index2 != -1)
                {
                    // The key is the trimmed text between the keyword and "success". For example,
                    // "get wpa2 key abc123 success" gives "abc123". ssid is not set by this
                    // method.
                    wifikey = retVal2.Substring(index2 + keywords.Length);
                    index2 = wifikey.IndexOf("success");
                    wifikey = wifikey.Substring(0, index2);
                    wifikey = wifikey.Trim();
                    msg = Global.language.msgLan.ReadWIFIKEYSucc;
                    return true;

                }
            }
            msg = Global.language.msgLan.ReadWIFIKEYFail + msg;
            return false;
        }
    }
}
