/*
 * Switches the device into debug mode with a verification value, finds the asr_flag MTD partition,
 * dumps it with hexdump and requires four marker strings in the dump, then switches the device
 * back to commercial mode. ExecCmd picks the transport: SSH when OpenWrt is YES on the Type1826 or
 * Type1826MTK platforms, otherwise the configured serial port. checkAsrFlag runs its commands in a
 * fixed order. Once debug mode is reached, it always tries the return to commercial mode, whatever
 * the dump showed.
 */
using Notion.ProductionTools.Components;
using System;

namespace Notion.ProductionTools.Serial.Base
{
    public class Asrflag
    {
        public Asrflag()
        {

        }


        /// <summary>
        /// The ssh flag marks atCmd as a shell command rather than an AT command. On the SSH path a
        /// plain AT command is wrapped in serial_atcmd, and on the serial path a shell command is
        /// wrapped in at%exe. The SSH path appends OK or ERROR to the output, so callers can search
        /// for OK just as they do with serial replies.
        /// </summary>
        private string ExecCmd(string atCmd, ref string msg, bool ssh = false)
        {
            string res = "";
            if ("YES".Equals(Global.appConfig.OpenWrt) && (Global.platformType == PlatformType.Type1826 || Global.platformType == PlatformType.Type1826MTK))//这两种平台走ssh
            {
                if (false == ssh)
                {
                    atCmd = string.Format("serial_atcmd '{0}'", atCmd);
                }
                if (SSHModelHelper.GetInstance().Connect().RunSSHCommand(atCmd, ref res, ref msg))
                {
                    res += "OK";
                }
                else
                {
                    res += "ERROR";
                }
            }
            else//USB部分用串口方式
            {
                //串口号
                if (!Global.PortNameCheck(ref msg))
                {
                    return "ERROR";
                }
                if (ssh)
                {
                    atCmd = string.Format("at%exe=\"{0}\"", atCmd);
                }
                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
                res = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);
            }
            return res;
        }

        #region asrflag

        public bool checkAsrFlag(string chsumValue, ref string mode, ref string msg)
        {
            msg = "";
            bool asrflagstat = true;

            string cmd = string.Format("at%srvchange=\"debug\",\"{0}\"", chsumValue);
            string res = ExecCmd(cmd, ref msg);

            if (string.IsNullOrEmpty(res))
            {
                msg = Global.language.msgLan.ATCmdSendErr;
                return false;
            }
            if (-1 != res.IndexOf("%SRVCHANGE: Incorrect verification code"))
            {
                msg = Global.language.msgLan.AsrFlagPasswdInValid;
                return false;
            }
            if (-1 == res.IndexOf("%SRVCHANGE: debug mode"))
            {
                msg = Global.language.msgLan.checkAsrFlagFail + "【debug】";
                return false;
            }
            mode = "debug";

            cmd = "cat /proc/mtd | grep asr_flag";
            res = ExecCmd(cmd, ref msg, true);
            // Example: for a line mtd9: 00040000 00020000 "asr_flag", the text from the last mtd
            // is mtd9: ... and the characters from index 3 up to the last ": " give 9. If nothing
            // matches, the default 14 is kept.
            int tmpIdx = res.LastIndexOf("mtd");
            string mtdIndex = "14";//默认14
            if (-1 != tmpIdx)
            {
                res = res.Substring(tmpIdx);
                tmpIdx = res.LastIndexOf(": ");
                if (-1 != tmpIdx)
                {
                    mtdIndex = res.Substring(3, tmpIdx - 3);
                }
            }
            System.Threading.Thread.Sleep(1000);

            cmd = string.Format("cat /dev/mtdblock{0} |hexdump -C", mtdIndex);
            res = ExecCmd(cmd, ref msg, true);
            // The dump passes only if all four markers and OK appear. A failure here still falls
            // through to the switch back to commercial mode, and a failed switch also makes the
            // result false.
            if (!(-1 != res.IndexOf("ATOF") && -1 != res.IndexOf("OBMD") && -1 != res.IndexOf("DLFG") && -1 != res.IndexOf("DLOK")) || -1 == res.IndexOf("OK"))
            {
                asrflagstat = false;
                msg = Global.language.msgLan.AsrFlagInValid;
            }
            else
            {
                msg = Global.language.msgLan.checkAsrFlagSucc;
            }

            cmd = string.Format("at%srvchange=\"comm\",\"{0}\"", chsumValue);
            res = ExecCmd(cmd, ref msg, false);
            if (-1 != res.IndexOf("%SRVCHANGE: comm mode") && -1 != res.IndexOf("OK"))
            {
                mode = "commercial";
            }
            else
            {
                asrflagstat = false;
            }

            return asrflagstat;
        }

        #endregion
    }
}
