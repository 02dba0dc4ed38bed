/*
 * Sets and reads the device USB mode by sending AT commands over a serial port built from
 * Global.serialsConfig, with a new AsyncSerialPort for each call. A set sends two commands in
 * order, and each reply must contain OK or the method stops with a localized failure message.
 */
namespace Notion.ProductionTools.Serial.Base
{
    using System;
    using Notion.ProductionTools.AllEnum;
    using Notion.ProductionTools.Components;

    public class UsbMode
    {
        public UsbMode()
        {

        }
        /// <summary>
        /// UnKnown is rejected before any port is opened. The D command must succeed before the W
        /// command sends the mode as its enum's numeric value, for example AT+MIFIUSBMODE=W,5 when
        /// that value is 5.
        /// </summary>
        public bool SetUSBMode(USBModeType mode, ref string msg)
        {
            if (mode == USBModeType.UnKnown)
            {
                msg = "Invalid mode parameter: " + mode.ToString();
                return false;
            }
            //导通USB
            string strCmd = "AT+MIFIUSBMODE=D";
            AsyncSerialPort smart = new AsyncSerialPort(Global.serialsConfig);
            string atRsp = smart.SyncSendData(strCmd, ref msg, "\r\n", true);
            if (-1 == atRsp.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SetUSBModeFail + " [" + mode.ToString() + "]";
                return false;
            }
            //设置USB模式
            strCmd = "AT+MIFIUSBMODE=W," + ((int)mode).ToString();
            atRsp = smart.SyncSendData(strCmd, ref msg, "\r\n", true);
            if (-1 == atRsp.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SetUSBModeFail + " [" + mode.ToString() + "]";
                return false;
            }
            msg = Global.language.msgLan.SetUSBModeSucc + " [" + mode.ToString() + "]";
            return true;
        }
        public bool ReadUSBMode(ref USBModeType usbMode, ref string msg)
        {
            string strCmd = "AT+MIFIUSBMODE=R";
            AsyncSerialPort smart = new AsyncSerialPort(Global.serialsConfig);
            string atRsp = smart.SyncSendData(strCmd, ref msg, "\r\n", true);
            // Line breaks are removed so that a reply of +MIFIUSBMODE:4, a blank line and OK reads
            // as +MIFIUSBMODE:4OK. The digits 4, 5, 0 and 1 map to Linux, Windows, Calibration and
            // Engineering, and anything else gives UnKnown and false.
            atRsp = atRsp.Replace("\r", "").Replace("\n", "");
            if (-1 != atRsp.IndexOf("+MIFIUSBMODE:4OK"))
            {
                usbMode = USBModeType.Linux;
            }
            else if (-1 != atRsp.IndexOf("+MIFIUSBMODE:5OK"))
            {
                usbMode = USBModeType.Windows;
            }
            else if (-1 != atRsp.IndexOf("+MIFIUSBMODE:0OK"))
            {
                usbMode = USBModeType.Calibration;
            }
            else if (-1 != atRsp.IndexOf("+MIFIUSBMODE:1OK"))
            {
                usbMode = USBModeType.Engineering;
            }
            else
            {
                usbMode = USBModeType.UnKnown;
            }
            return (usbMode != USBModeType.UnKnown);
        }
    }
}
