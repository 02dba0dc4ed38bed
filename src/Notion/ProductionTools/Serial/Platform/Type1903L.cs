/*
 * Drives a CP-based platform over the serial link to switch the active SIM slot, read the CP
 * version and baseband version text, and check RF calibration records. Switch_card opens its own
 * SerialTool from Global.serialsConfig, walks a fixed three-command sequence and closes the port
 * on every exit. ReadCPVer and ReadRFCHECK go through the inherited ExecCmd and parse the reply by
 * marker strings. Global.rfCheckConfig decides which calibration checks run, and each method
 * reports through a bool plus text in msg.
 */
using System;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.AllEnum;

namespace Notion.ProductionTools.Serial.Platform
{
    /// <summary>
    /// NORBERIA2000 1903版本平台。
    /// </summary>
    public class Type1903L : AbstractCPBase ,IFrameworkFuntion
    {
        public Type1903L()
        {
        }

        /// <summary>
        /// Switch_a the card.
        /// </summary>
        /// <returns><c>true</c>, if card was switched, <c>false</c> otherwise.</returns>
        /// <param name="SIM">S I.</param>
        public override bool Switch_card(SimCardType sIM, ref string msg)
        {
            // The radio is set to CFUN=0 before the slot change and to CFUN=4 after it. Each step
            // is judged by whether msg, passed by ref to SyncSendData, contains "ERROR".
            string atcmd = "AT+CFUN=0";
            SerialTool serialTool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate,
                                                   Global.serialsConfig.parity, Global.serialsConfig.dataBits);

            serialTool.SyncSendData(atcmd, ref msg, "OK", "\r\n", true);
            if (-1 != msg.IndexOf("ERROR"))
            {
                serialTool.Close();
                return false;
            }

            // Maps the card type to the AT+FUNC=19 argument: SIM 3, ESIM1 1, ESIM2 2, ESIM3 4. For
            // any other value atcmd still holds AT+CFUN=0, and that command is sent again.
            if (sIM == SimCardType.SIM)
            {
                atcmd = "at+func=19,3";
            }
            else if (sIM == SimCardType.ESIM1)
            {
                atcmd = "AT+FUNC=19,1";
            }
            else if (sIM == SimCardType.ESIM2)
            {
                atcmd = "AT+FUNC=19,2";
            }
            else if (sIM == SimCardType.ESIM3)
            {
                atcmd = "AT+FUNC=19,4";
            }

            serialTool.SyncSendData(atcmd, ref msg, "OK", "\r\n", true);
            if (-1 != msg.IndexOf("ERROR"))
            {
                serialTool.Close();
                return false;
            }

            atcmd = "AT+CFUN=4";
            // The last command expects no reply text, and the port is closed before its outcome is
            // checked, so no return path leaves it open.
            serialTool.SyncSendData(atcmd, ref msg, null, "\r\n", true);
            serialTool.Close();
            if (-1 != msg.IndexOf("ERROR"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the cp version.
        /// </summary>
        /// <returns><c>true</c>, if cp version was read, <c>false</c> otherwise.</returns>
        /// <param name="cpVer">Cp ver.</param>
        /// <param name="cpTime">Cp time.</param>
        public override bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg)
        {
            string atCmd = "AT*READVER";
            string result = ExecCmd(atCmd, ref msg, false, true);
            // The reply is accepted only when "SW_Version:" comes before "Baseband_Version:" and
            // both come before the last "OK"; otherwise both outputs are cleared.
            int endPos = result.LastIndexOf("OK");
            int start1 = result.IndexOf("SW_Version:");
            int start2 = result.IndexOf("Baseband_Version:");
            if ((-1 != start1) && (endPos > start2) && (start2 > start1))
            {
                // 11 and 17 are the lengths of "SW_Version:" and "Baseband_Version:". Each value
                // runs to the next CRLF or LFCR, so "SW_Version: V1.0\r\n" gives " V1.0", keeping
                // the leading space because no Trim is applied.
                string temp = result.Substring(start1 + 11);
                if (temp.Contains("\r\n"))
                {
                    cpVer = temp.Substring(0, temp.IndexOf("\r\n"));
                }
                else if (temp.Contains("\n\r"))
                {
                    cpVer = temp.Substring(0, temp.IndexOf("\n\r"));
                }
                else
                {
                    // With no line break after the label the value is empty, yet the method still
                    // reports success.
                    cpVer = "";
                }

                temp = result.Substring(start2 + 17);
                if (temp.Contains("\r\n"))
                {
                    cpTime = temp.Substring(0, temp.IndexOf("\r\n"));
                }
                else if (temp.Contains("\n\r"))
                {
                    cpTime = temp.Substring(0, temp.IndexOf("\n\r"));
                }
                else
                {
                    cpTime = "";
                }
                msg = Global.language.msgLan.ReadCPVerSucc;
                return true;
            }

            cpVer = "";
            cpTime = "";
            msg = Global.language.msgLan.ReadCPVerFail + msg;
            return false;
        }
        /// <summary>
        /// Reads the RFCHECK.
        /// </summary>
        /// <returns><c>true</c>, if RFCHECK was read, <c>false</c> otherwise.</returns>
        public override bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr,ref string msg)
        {
            // Flags start true, so a disabled check counts as passed and leaves its ref output
            // unchanged. Enabled checks read a calibration record with AT*CALINFO=R and pass when
            // the reply, with CR and LF stripped, contains "PASS".
            bool bGsm = true;
            bool bTd = true;
            bool bLte = true;
            bool bWcdma = true;
            bool bNR = true;
            msg = "";
            string atCmd = "";

            if (Global.rfCheckConfig.Gsm)
            {
                bGsm = false;
                gsm = "FAIL";
                atCmd = "AT*CALINFO=R,GsmCal";
                string result = ExecCmd(atCmd, ref msg, false, true);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("PASS");
                if (-1 != index)
                {
                    bGsm = true;
                    gsm = "PASS";
                }

                if(!bGsm)
                {
                    // The per-technology failure text is prefixed to whatever msg holds after the
                    // query.
                    msg = Global.language.msgLan.GsmCheckFail + msg;
                }
            }

            if (Global.rfCheckConfig.Td)
            {
                bTd = false;
                td = "FAIL";
                atCmd = "AT*CALINFO=R,TdscdmaCal";
                string result = ExecCmd(atCmd, ref msg,false, true);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("PASS");
                if (-1 != index)
                {
                    bTd = true;
                    td = "PASS";
                }

                if(!bTd)
                {
                    msg = Global.language.msgLan.TdCheckFail + msg;
                }
            }

            if (Global.rfCheckConfig.Lte)
            {
                bLte = false;
                lte = "FAIL";
                atCmd = "AT*CALINFO=R,LteCal";
                string result = ExecCmd(atCmd, ref msg, false, true);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("PASS");
                if (-1 != index)
                {
                    bLte = true;
                    lte = "PASS";
                }
                
                if(!bLte)
                {
                    msg = Global.language.msgLan.LteCheckFail + msg;
                }
            }

            if (Global.rfCheckConfig.Wcdma)
            {
                wcdma = "FAIL";
                bWcdma = false;
                atCmd = "AT*CALINFO=R,WcdmaCal";
                string result = ExecCmd(atCmd, ref msg, false, true);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("PASS");
                if (-1 != index)
                {
                    bWcdma = true;
                    wcdma = "PASS";
                }
                
                if(!bWcdma)
                {
                    msg = Global.language.msgLan.WcdmaCheckFail + msg;
                }
                
            }

            // An NR failure affects the overall result but prefixes no NR-specific text to msg.
            if (Global.rfCheckConfig.NR)
            {
                nr = "FAIL";
                bNR = false;
                atCmd = "AT*CALINFO=R,NRCal";
                string result = ExecCmd(atCmd, ref msg, false, true);
                result = result.Replace("\r", "").Replace("\n", "");
                int index = result.IndexOf("PASS");
                if (-1 != index)
                {
                    bNR = true;
                    nr = "PASS";
                }

            }

            // Success replaces msg with RFCheckSucc; failure prefixes RFCheckFail to whatever msg
            // holds by then.
            if (bGsm && bTd && bLte && bWcdma && bNR)
            {
                msg = Global.language.msgLan.RFCheckSucc;
                return true;
            }

            msg = Global.language.msgLan.RFCheckFail + msg;    
            return false;
        }
    }
}
