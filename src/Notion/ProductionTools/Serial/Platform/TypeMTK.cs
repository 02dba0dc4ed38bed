/*
 * Overrides the LED on and off tests for an MTK platform. Each override may first stop the
 * led_module process, then runs the base test. After that it either sends AT+FUNC=11 with 1 or 0
 * when LedtestCPSyncAP is YES, or writes 1 or 0 to the brightness files of led_signal1 to
 * led_signal3. Commands go over SSH through ubus when Global.USBInsert is false, and over the
 * serial port with at%exe when it is true.
 */
using Newtonsoft.Json.Linq;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Serial.Base;
using System;
using System.Linq;

namespace Notion.ProductionTools.Serial.Platform
{
    public class TypeMTK : AbstractMTKBase, IFrameworkFuntion
    {
        public TypeMTK()
        { 
            
        }
        //重写点灯
        public override bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            string rcvmsg = "";
            // Here led_module is stopped only when MTK1826led is YES and LedtestCPSyncAP is not.
            // LedOff stops it whenever LedtestCPSyncAP is not YES.
            if ("YES".Equals(Global.funcTestCfg.MTK1826led))
            {
                if(!"YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
                {
                    // Over SSH the AT command is passed to ubus as JSON, so its inner quotes are
                    // escaped twice. The atcmd field carries at%exe =\"killall led_module\".
                    if (!Global.USBInsert) //ADB
                    {
                        //adb关闭led灯
                        string closeCmd = "ubus call version set_atcmd_info '{\"atcmd\":\"at%exe =\\\"killall led_module\\\"\"}'";
                        //调用SSH
                        Components.SSHHelperEx.GetInstance().Connect().RunSSHCommand(closeCmd, ref rcvmsg, ref msg);
                    }
                    else//USB口 AT指令方式
                    {
                        string closeCmd = "at%exe =\"killall led_module\"";
                        AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
                        serialPort.SyncSendData(closeCmd, ref msg, "\r\n", true);
                    }
                }
            }
            //调用父类方法
            if (!base.LedOn(ref ledOn, ref msg, contents))
            {
                // A failed base test ends the method before any extra LED step runs.
                return false;
            }

            ///*此处为特殊处理
            if ("YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
            {
                string atCmd = "AT+FUNC=11,1";
                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
                //串口发送AT命令
                rcvmsg = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);
                // Success requires the reply text +FUNC:ALL LED ON, not just OK, whereas LedOff
                // only checks for OK.
                if (-1 == rcvmsg.IndexOf("+FUNC:ALL LED ON"))
                {
                    return false;
                }
            }
            else if ("YES".Equals(Global.funcTestCfg.MTK1826led))
            {
                //MTK1826上才会有如下控制，而且需要ssh进去

                //步骤1相关数据
                string cmds = "";
                // The caller's contents reaches only the base test. This step always drives the
                // three fixed signal LEDs.
                contents = new string[] { "led_signal1", "led_signal2", "led_signal3" };
                if (!Global.USBInsert) //ADB方式
                {
                    for (int i = 0; i < contents.Length; i++)
                    {
                        cmds += "ubus call version set_atcmd_info '{\"atcmd\":\"at%exe =\\\"echo 1 > /sys/class/leds/" + contents.ElementAt(i) + "/brightness\\\"\"}'";
                        if (i != contents.Length - 1)
                        {
                            cmds += ";";
                        }
                    }

                    char[] splitChar = { ';' };
                    // The commands are joined with semicolons and split on them again. This yields
                    // exactly three commands because none of them contains a semicolon, and they
                    // run as one SSH batch.
                    string[] cmdArray = cmds.Split(splitChar);
                    Components.SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmdArray, ref rcvmsg, ref msg);
                }
                else//USB方式
                {
                    {
                        // One serial port object is reused for the three writes and their replies
                        // are not checked, so this step never fails the test.
                        AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
                        for (int i = 0; i < contents.Length; i++)
                        {
                            string cmd = "at%exe=\"echo 1 > /sys/class/leds/" + contents[i] + "/brightness\"";
                            rcvmsg = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);
                        }
                    }

                }
            }


            // true is returned whenever the base test and any FUNC check pass. The brightness
            // writes do not affect the result.
            return true;
        }


        //重写关灯
        public override bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {

            string rcvmsg = "";

            //进入工厂模式Ap停止对led灯的控制
            if (!"YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
            {
                if (!Global.USBInsert) //ADB
                {
                    //adb关闭led灯
                    string closeCmd = "ubus call version set_atcmd_info '{\"atcmd\":\"at%exe =\\\"killall led_module\\\"\"}'";
                    //调用SSH
                    Components.SSHHelperEx.GetInstance().Connect().RunSSHCommand(closeCmd, ref rcvmsg, ref msg);
                }
                else
                {
                    string closeCmd = "at%exe =\"killall led_module\"";
                    AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
                    serialPort.SyncSendData(closeCmd, ref msg, "\r\n", true);
                }
            }

            //调用父类方法 只能熄灭小灯
            if (!base.LedOff(ref ledOff, ref msg, contents))
            {
                return false;
            }
            ///*此处为特殊处理
            if ("YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
            {
                string atCmd = "AT+FUNC=11,0";
                //串口发送AT命令
                AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
                rcvmsg = serialPort.SyncSendData(atCmd, ref msg, "\r\n", true);
                if (-1 == rcvmsg.IndexOf("OK"))
                {
                    return false;
                }
            }
            else
            {
                //步骤1相关数据
                string cmds = "";
                // This branch runs whenever LedtestCPSyncAP is not YES, even when MTK1826led is
                // not YES, and writes 0 to the same three LEDs.
                contents = new string[] { "led_signal1", "led_signal2", "led_signal3" };
                if (!Global.USBInsert)  //ADB方式
                {
                    for (int i = 0; i < contents.Length; i++)
                    {
                        // Here the inner command is at%exe= without the space that LedOn uses.
                        cmds += "ubus call version set_atcmd_info '{\"atcmd\":\"at%exe=\\\"echo 0 > /sys/class/leds/" + contents.ElementAt(i) + "/brightness\\\"\"}'";
                        if (i != contents.Length - 1)
                        {
                            cmds += ";";
                        }
                    }

                    char[] splitChar = { ';' };
                    string[] cmdArray = cmds.Split(splitChar);
                    Components.SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmdArray, ref rcvmsg, ref msg);
                }
                else//USB方式
                {
                    {
                        AsyncSerialPort serialPort = new AsyncSerialPort(Global.serialsConfig);
                        for (int i = 0; i < contents.Length; i++)
                        {
                            // As in LedOn the replies are ignored, so only the base test and the
                            // FUNC branch can make LedOff fail.
                            string cmd = "at%exe=\"echo 0 > /sys/class/leds/" + contents[i] + "/brightness\"";
                            rcvmsg = serialPort.SyncSendData(cmd, ref msg, "\r\n", true);
                        }
                    }

                }

            }

            return true;
        }
    }
}
