/*
 * Carries out production-line test steps for another variant of the platform, entirely over SSH.
 * The calibration-bank and single-mode steps send the same at.sh-wrapped AT commands through
 * SSHModelHelper and apply the same reply checks as TypeAltair. Reboot, factory reset, key tests
 * and LED control run plain shell commands through SSHHelperEx. The key test is a two-call
 * sequence: KeyTest resets flag files on the device, and ReadKeyTest later reads them, with
 * Global.funcTestCfg choosing between two file schemes. LedOn writes to sysfs LED nodes and can
 * also drive an LED script through at.sh. PN lock, MAC, RSSI and user-mode steps report no
 * function and return false.
 */
using System;
using System.Linq;
using System.Management;
using Newtonsoft.Json;
using Notion.ProductionTools.Components;
using Notion.ProductionTools;

namespace Notion.ProductionTools.Serial.Platform
{
    public class TypeAltairMTK : AbstractAltairBase, IFrameworkFuntion
    {
        public TypeAltairMTK()
        {
        }
        /// <summary>
        /// Unsupported here. Unlike the literal "NO FUNCTION" used elsewhere, this text comes from
        /// the language table with the method name appended.
        /// </summary>
        public override bool ReadMAC(ref string mac, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadMAC]";
            return false;
        }
        /// <summary>
        /// SetCalBanks through ReadSinagle repeat TypeAltair's commands and reply checks character
        /// for character. A change to the device's reply format has to be made in both classes.
        /// </summary>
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
            msg = Global.language.msgLan.ReadCalResultFail + msg;
            String cmd_ReadCalResult = string.Format(@"/etc/ue_lte/at.sh 'at%getacfg=Calibration.Status.CalStatus' '1'");
            String resp_cmd_ReadCalResult = "";
            bool r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmd_ReadCalResult, ref resp_cmd_ReadCalResult, ref msg);

            int npos_ful = resp_cmd_ReadCalResult.IndexOf("running at%getacfg=Calibration.Status.CalStatus");
            if (npos_ful != -1)
            {
                // 47 is the length of the "running ..." marker and 29 that of
                // "=Calibration.Status.CalStatus". msg keeps the failure text set above unless
                // PASS is found in the extracted value.
                calResult = resp_cmd_ReadCalResult.Substring(npos_ful + 47);
                int s1 = calResult.IndexOf("=Calibration.Status.CalStatus");
                if (s1 != -1)
                {
                    calResult = calResult.Substring(s1 + 29);
                    s1 = calResult.IndexOf("\n");
                    if (s1 != -1)
                    {
                        calResult = calResult.Substring(0, s1);
                    }
                }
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

            // Each pattern requires the echoed key, the value, a newline and OK in a row. True is
            // checked before false.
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

        public override bool SwitchUserMode(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// Sends reboot through SSHHelperEx and requires OK in its output. The SSH call's own
        /// return value does not decide the result.
        /// </summary>
        public override bool Restart(ref string msg)
        {
            string cmd = "reboot";
            string strlist = "";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref strlist, ref msg);

            if (strlist.IndexOf("OK") == -1)
            {
                return false;
            }

            return true;
        }

        #region 固定的SIM锁定

        /// <summary>
        /// The PN lock steps are unsupported on this variant and always fail with "NO FUNCTION".
        /// </summary>
        public override bool LockPn(String password, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public override bool UnLockPn(String password, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public override bool ReadLockPn(ref AllEnum.LockPnState status, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        #endregion End
        #region [Mifi新增]
        public override bool KeyTest(ref string haskey, ref string msg)
        {
            // When QueryInterfaceOfKeytest is "YES", the device's /proc/has_keys is read and
            // /tmp/keytest is deleted and recreated for ReadKeyTest. Otherwise four /tmp flag
            // files are reset to 0.
            if ("YES".Equals(Global.funcTestCfg.QueryInterfaceOfKeytest))
            {
                string cmdRead = "cat /proc/has_keys";
                string cmdClear = "rm -f /tmp/keytest";
                string cmdCreat = "touch /tmp/keytest";
                string[] cmds = { cmdRead,cmdClear,cmdCreat };

                // The three commands run in order (read, delete, create), and their combined
                // output lands in haskey. After line breaks are removed and the text is trimmed,
                // an empty result fails.
                bool r = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref haskey, ref msg);
                haskey = haskey.Replace("\r", "").Replace("\n", "").Trim();
                if (string.IsNullOrEmpty(haskey))
                {
                    msg = Global.language.msgLan.KeyTestFail;
                    return false;
                }
                return true;
            }
            else
            {
                string cmdClear1 = "echo 0 > /tmp/wpstest";
                string cmdClear2 = "echo 0 > /tmp/restoretest";
                string cmdClear3 = "echo 0 > /tmp/restorekey";
                string cmdClear4 = "echo 0 > /tmp/keytest";
                string cmdRead1 = "cat /tmp/wpstest";
                string cmdRead2 = "cat /tmp/restoretest";
                string cmdRead3 = "cat /tmp/restorekey";
                string cmdRead4 = "cat /tmp/keytest";
                // All four echo commands come before the four cat commands, so the reads see the
                // reset values. Line breaks are stripped and the '0' characters counted. For
                // example, four files each holding "0" give "0000", so num is 4, the only passing
                // count.
                string[] cmds = { cmdClear1, cmdClear2, cmdClear3, cmdClear4, cmdRead1, cmdRead2, cmdRead3, cmdRead4 };

                haskey = "";
                bool r = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref haskey, ref msg);
                haskey = haskey.Replace("\r", "").Replace("\n", "").Trim();

                int num = 0;
                for (int i = 0; i < haskey.Length; i++)
                {
                    if (haskey[i] == '0')
                    {
                        num++;
                    }
                }

                if (num != 4)
                {
                    msg = Global.language.msgLan.KeyTestFail;
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// ReadKeyTest reads the files KeyTest prepared, so it belongs after KeyTest. The final msg
        /// is set from r at the end, replacing anything written to it earlier.
        /// </summary>
        public override bool ReadKeyTest(String hasKey, ref string mifikey, ref string msg)
        {
            bool r = true;
            string cmdRead = "";

            if ("YES".Equals(Global.funcTestCfg.QueryInterfaceOfKeytest))
            {
                string cmdRead2 = "cat /tmp/keytest";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmdRead2, ref cmdRead, ref msg);
                cmdRead = cmdRead.Replace("\r", "").Replace("\n", "");

                // hasKey is a comma-separated list, and each non-empty name must appear as a
                // substring of /tmp/keytest. For example, hasKey "wps,reset" with file content
                // "wps" fails on reset. Empty entries, as in "wps,,", are skipped.
                string[] keys = hasKey.Split(',');
                foreach (string key in keys)
                {
                    if (!string.IsNullOrEmpty(key) && cmdRead.IndexOf(key) == -1)
                    {
                        msg = msg + "[" + key + "]";
                        r = false;
                    }
                }
            }
            else
            {
                string cmdRead1 = "cat /tmp/wpstest";
                string cmdRead2 = "cat /tmp/restoretest";
                string cmdRead3 = "cat /tmp/restorekey";
                string cmdRead4 = "cat /tmp/keytest";
                string[] cmds = { cmdRead1, cmdRead2, cmdRead3, cmdRead4 };
                r = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref cmdRead, ref msg);
                cmdRead = cmdRead.Replace("\r", "").Replace("\n", "");

                // Counts '1' characters across the four files and needs exactly GetKeyTestNum().
                // For example, files holding 1, 1, 0 and 1 read as "1101", giving num 3, so only a
                // configured count of 3 passes.
                int num = 0;
                for (int i = 0; i < cmdRead.Length; i++)
                {
                    if (cmdRead[i] == '1')
                    {
                        num++;
                    }
                }
                r = (num == Global.funcTestCfg.GetKeyTestNum());
            }

            if (r)
            {
                msg = Global.language.msgLan.KeyTestSucc;
            }
            else
            {
                msg = Global.language.msgLan.KeyTestFail;
            }
            return r;
        }

        public override bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        /// <summary>
        /// Triggers a factory reset through a ubus call. Success rests only on the SSH call's
        /// return value, not on any reply text.
        /// </summary>
        public override bool Reset(ref string msg)
        {
            string strlist = "";
            bool result = false;
            string cmd = @"ubus call router router_call_rst_factory";
            result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref strlist, ref msg);

            if (!result)
            {
                msg = Global.language.msgLan.ResetFail + msg;
                return false;
            }

            msg = Global.language.msgLan.ResetSucc;
            return result;
        }

        public override bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            msg = "";
            string strResult = "";

            #region SSH操作
            //write to LED
            string cmd = "";
            // Builds one "echo 1 > /sys/class/leds/<name>/brightness" per entry, joined with ';',
            // then splits on ';' so each becomes its own batch command. For example,
            // {"wifi","lte"} yields two commands. An empty array yields a single empty command.
            for(int i = 0; i < contents.Length; i++)
            {
                cmd += "echo 1 > /sys/class/leds/" + contents.ElementAt(i) + "/brightness";
                if(i != (contents.Length - 1))
                {
                    cmd += ";";
                }
            }
            string[] cmds =  cmd.Split(';');

            bool r = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref strResult, ref msg);

            if (r)
            {
                // 是否进行测试AP侧的LED（在P570项目不用进行AP侧的LED测试）
                if ("YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
                {
                    strResult = "";
                    string cmdcp = "";
                    // AltairCpLedNum is trimmed only for the "33" comparison. That value uses a
                    // fixed script argument; any other value goes untrimmed into "{n}LED_CUST".
                    if ("33".Equals(Global.funcTestCfg.AltairCpLedNum.Trim()))
                    {
                        cmdcp = string.Format(@"/etc/ue_lte/at.sh 'at%exe=""set_sigled.sh 3LED_2BATTLED_CUST on""'");
                    }
                    else 
                    {
                        cmdcp = string.Format(@"/etc/ue_lte/at.sh 'at%exe=""set_sigled.sh {0}LED_CUST on""'", Global.funcTestCfg.AltairCpLedNum);
                    }

                    r = SSHModelHelper.GetInstance().Connect().RunSSHCommand(cmdcp, ref strResult, ref msg);
                    // A failed SSH call or a reply without OK fails the CP LED step.
                    if (!r || strResult.IndexOf("OK") == -1)
                    {
                        msg = Global.language.msgLan.LedOnFail;
                        return false;
                    }
                }

                // The success text is set only after the sysfs batch passes and, when that step is
                // enabled, the CP LED step passes too.
                msg = Global.language.msgLan.LedOnSucc;
                return true;
            }

            msg = Global.language.msgLan.LedOnFail;
            return false;
            #endregion
        }
        #endregion
    }
}
