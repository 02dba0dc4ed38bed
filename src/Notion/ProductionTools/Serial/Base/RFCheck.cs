/*
 * Queries the NVM files named in AT*MRD_CDF=q commands over the serial port, one for each band
 * enabled in Global.rfCheckConfig. Each enabled band starts as FAIL and becomes PASS only on the
 * expected reply. Failure texts are prefixed to msg band by band. The overall result is true only
 * when every enabled band passed, and disabled bands count as passing.
 */
using Newtonsoft.Json.Linq;
using Notion.ProductionTools.Components;
using System;
using System.Windows.Forms;

namespace Notion.ProductionTools.Serial.Base
{
    public class RFCheck
    {
        public static bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string msg)
        {
            bool gsmPass = true;
            bool tdPass = true;
            bool ltePass = true;
            bool wcdmaRfAnalysisPass = true;
            msg = "";
            string atCmd = "";
            string atRtnStr = "";
            // gsm, td, lte and wcdma are written only for enabled bands, so a disabled band
            // returns the caller's value unchanged.
            if (Global.rfCheckConfig.Gsm)
            {
                gsmPass = false;
                gsm = "FAIL";
                atCmd = "AT*MRD_CDF=q,GsmCalData.nvm";

                //串口发送AT命令
                AsyncSerialPort serialPortGsm = new AsyncSerialPort(Global.serialsConfig);
                atRtnStr = serialPortGsm.SyncSendData(atCmd, ref msg,"\r\n",true);

                // Removing line breaks joins the echoed command, the answer and OK. The check then
                // needs the exact text <command>1OK, for example AT*MRD_CDF=q,GsmCalData.nvm1OK,
                // so any answer other than 1 fails.
                atRtnStr = atRtnStr.Replace("\r", "").Replace("\n", "");
                int indexOfOK = atRtnStr.IndexOf("OK");
                if (-1 != indexOfOK)
                {
                    int indexOfGsmCalDataNvm = atRtnStr.IndexOf("AT*MRD_CDF=q,GsmCalData.nvm1OK");
                    if (-1 != indexOfGsmCalDataNvm)
                    {
                        gsm = "PASS";
                        gsmPass = true;
                    }
                }

                if (false == gsmPass)
                {
                    // The band failure text is prepended to whatever msg already holds, so later
                    // failures stack in front of earlier ones. If GSM and then LTE fail, the LTE
                    // text comes before the GSM text.
                    msg = Global.language.msgLan.GsmCheckFail + " " + msg;
                }
            }

            if (Global.rfCheckConfig.Td)
            {
                tdPass = false;
                td = "FAIL";
                atCmd = "AT*MRD_CDF=q,TdCalData.nvm";

                //串口发送AT命令
                AsyncSerialPort serialPortTd = new AsyncSerialPort(Global.serialsConfig);
                atRtnStr = serialPortTd.SyncSendData(atCmd, ref msg,"\r\n",true);

                atRtnStr = atRtnStr.Replace("\r", "").Replace("\n", "");
                int indexOfOK = atRtnStr.IndexOf("OK");
                if (-1 != indexOfOK)
                {
                    int indexOfGsmCalDataNvm = atRtnStr.IndexOf("AT*MRD_CDF=q,TdCalData.nvm1OK");
                    if (-1 != indexOfGsmCalDataNvm)
                    {
                        td = "PASS";
                        tdPass = true;
                    }
                }

                if (false == tdPass)
                {
                    msg = Global.language.msgLan.TdCheckFail + " " + msg;
                }
            }

            if (Global.rfCheckConfig.Lte)
            {
                ltePass = false;
                lte = "FAIL";
                atCmd = "AT*MRD_CDF=q,LteCalData.nvm";

                //串口发送AT命令
                AsyncSerialPort serialPortLte = new AsyncSerialPort(Global.serialsConfig);
                atRtnStr = serialPortLte.SyncSendData(atCmd, ref msg, "\r\n", true);

                atRtnStr = atRtnStr.Replace("\r", "").Replace("\n", "");
                int indexOfOK = atRtnStr.IndexOf("OK");
                if (-1 != indexOfOK)
                {
                    int indexOfGsmCalDataNvm = atRtnStr.IndexOf("AT*MRD_CDF=q,LteCalData.nvm1OK");
                    if (-1 != indexOfGsmCalDataNvm)
                    {
                        lte = "PASS";
                        ltePass = true;
                    }
                }

                if (false == ltePass)
                {
                    msg = Global.language.msgLan.LteCheckFail + " " + msg;
                }
            }

            // WCDMA needs two files: aplp_rf_analysis.nvm first, then aplp_rf_calibration.nvm only
            // if the first answered 1OK. wcdma becomes PASS only after the second file.
            // wcdmaRfAnalysisPass is forced false whenever wcdma is not PASS, so in the end it
            // means both files passed.
            if (Global.rfCheckConfig.Wcdma)
            {
                wcdma = "FAIL";
                wcdmaRfAnalysisPass = false;
                atCmd = "AT*MRD_CDF=q,aplp_rf_analysis.nvm";

                //串口发送AT命令
                AsyncSerialPort serialPortWcdma1 = new AsyncSerialPort(Global.serialsConfig);
                atRtnStr = serialPortWcdma1.SyncSendData(atCmd, ref msg, "\r\n",true);

                atRtnStr = atRtnStr.Replace("\r", "").Replace("\n", "");
                int indexOfOK = atRtnStr.IndexOf("OK");
                if (-1 != indexOfOK)
                {
                    int indexOfGsmCalDataNvm = atRtnStr.IndexOf("AT*MRD_CDF=q,aplp_rf_analysis.nvm1OK");
                    if (-1 != indexOfGsmCalDataNvm)
                    {
                        wcdmaRfAnalysisPass = true;
                    }
                }

                if (wcdmaRfAnalysisPass)
                {
                    atCmd = "AT*MRD_CDF=q,aplp_rf_calibration.nvm";

                    //串口发送AT命令
                    AsyncSerialPort serialPortWcdma2 = new AsyncSerialPort(Global.serialsConfig);
                    atRtnStr = serialPortWcdma2.SyncSendData(atCmd, ref msg, "\r\n",true);

                    atRtnStr = atRtnStr.Replace("\r", "").Replace("\n", "");
                    indexOfOK = atRtnStr.IndexOf("OK");
                    if (-1 != indexOfOK)
                    {
                        int indexOfGsmCalDataNvm = atRtnStr.IndexOf("AT*MRD_CDF=q,aplp_rf_calibration.nvm1OK");
                        if (-1 != indexOfGsmCalDataNvm)
                        {
                            wcdma = "PASS";
                        }
                    }
                }

                if (!"PASS".Equals(wcdma))
                {
                    wcdmaRfAnalysisPass = false;
                    msg = Global.language.msgLan.WcdmaCheckFail + " " + msg;
                }

            }

            // On success msg is replaced by the success text, which drops any serial messages
            // collected along the way. On failure the general failure text is placed before the
            // band messages.
            if (gsmPass && tdPass && ltePass && wcdmaRfAnalysisPass)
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
}
