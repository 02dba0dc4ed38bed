/*
 * Test steps for an MTK-based platform built on AbstractMTKBase. Commands go out either through a
 * per-call AsyncSerialPort or SerialTool opened from Global.serialsConfig, or through the
 * inherited ExecCmd with an "OK" terminator argument. ReadMAC is unsupported, LedOn adds an
 * optional command after the base check, and ReadRFCHECK checks calibration files per enabled
 * band. Switch_card sends its sequence without checking replies.
 */
using System;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.AllEnum;
using System.Threading;
using NLog;


namespace Notion.ProductionTools.Serial.Platform
{
    public class Type1803MTK : AbstractMTKBase, IFrameworkFuntion
    {
        public Type1803MTK()
            : base()
        {
        }




        public override bool ReadMAC(ref string mac, ref string msg)
        {
            // Always fails with the localized "no function" text tagged "[ReadMAC]".
            msg = Global.language.msgLan.NOFunction + "[ReadMAC]";
            return false;
        }

        public override bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            // The base LED check must pass first. The extra "AT+FUNC=11,1" step runs only when
            // LedtestCPSyncAP is exactly "YES", and it needs "+FUNC:ALL LED ON" in the reply.
            if (!base.LedOn(ref ledOn, ref msg, contents))
            {
                return false;
            }
            else
            {
                if ("YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
                {
                    string cmd = "AT+FUNC=11,1";
                    AsyncSerialPort mSendPort = new AsyncSerialPort(Global.serialsConfig);
                    string retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
                    if (-1 == retVal.IndexOf("+FUNC:ALL LED ON"))
                    {
                        return false;
                    }

                }
            }
            return true;
        }

        public override bool LockPn(string password, ref string msg)
        {
            string cmd = "AT+clck=PN,1," + password;
            AsyncSerialPort mSendPort = new AsyncSerialPort(Global.serialsConfig);
            string retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
            int indx = retVal.IndexOf("OK");
            // The lock succeeds only when the reply contains "OK" and no "CME ERROR".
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

        /// <summary>
        /// Each enabled band starts as "FAIL" and passes only if the stripped reply has "OK" plus
        /// the echoed "&lt;command&gt;1OK" run. For example, "...GsmCalData.nvm\r\n1\r\nOK" becomes
        /// "...GsmCalData.nvm1OK". Disabled bands count as passed and leave their out values
        /// unchanged; nr is never assigned.
        /// </summary>
        public override bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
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
                retVal = ExecCmd(cmd, ref msg, false, "OK", true);
                retVal = retVal.Replace("\r", "").Replace("\n", "");
                int indx = retVal.IndexOf("OK");
                if (-1 != indx)
                {
                    int sindx = retVal.IndexOf("AT*MRD_CDF=q,GsmCalData.nvm1OK");
                    if (-1 != sindx)
                    {
                        gsm = "PASS";
                        gsmFlag = true;
                    }
                }
                if (!gsmFlag)
                {
                    // Band failure labels are prepended to msg, which later ExecCmd calls also
                    // receive by ref.
                    msg = Global.language.msgLan.GsmCheckFail + msg;
                }
            }
            if (Global.rfCheckConfig.Td)
            {
                tdFlag = false;
                td = "FAIL";
                cmd = "AT*MRD_CDF=q,TdCalData.nvm";
                retVal = ExecCmd(cmd, ref msg, false, "OK", true);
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
                retVal = ExecCmd(cmd, ref msg, false, "OK", true);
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
                cmd = "AT*MRD_CDF=q,aplp_rf_calibration.nvm";
                retVal = ExecCmd(cmd, ref msg, false, "OK", true);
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
            // All four flags must be true, combined without short-circuiting. Success replaces
            // msg; failure prepends the overall failure text.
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

        public override bool SyncBandGki(ref string msg)
        {
            string cmd = "";
            string retVal = "";
            AsyncSerialPort mSendPort = new AsyncSerialPort(Global.serialsConfig);
            // The 5000 timeout covers both steps. The delete reply and the write reply must each
            // contain "OK", or the method stops with a fixed English message.
            mSendPort.Timeout(5000);
            cmd = "AT*MRD_CDF=D,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki";
            retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
            if (-1 == retVal.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail";
                return false;
            }
            cmd = "AT*MRD_CDF=W,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki";
            retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
            if (-1 == retVal.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replies are never checked and the method always returns true. Its order is CFUN=0, then
        /// the slot select (SIM→0, ESIM1→1, ESIM2→2, ESIM3→4), then CFUN=4.
        /// </summary>
        public override bool Switch_card(SimCardType sIM, ref string msg)
        {
            string cmd = "AT+CFUN=0";
            SerialTool mPort = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
            mPort.SyncSendData(cmd, ref msg, "OK", "\r\n", true);
            // If sIM matches none of the four types, cmd is still "AT+CFUN=0" and is sent a second
            // time.
            if (sIM == SimCardType.SIM)
            {
                cmd = "AT+FUNC=19,0";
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
            mPort.SyncSendData(cmd, ref msg, "OK", "\r\n", true);
            cmd = "AT+CFUN=4";
            // The timeout is raised to 5000 only for CFUN=4, whose send waits for "ICCID:" rather
            // than "OK". The port is then closed.
            mPort.Timeout(5000);
            mPort.SyncSendData(cmd, ref msg, "ICCID:", "\r\n", true);
            mPort.Close();
            return true;
        }
    }

}
