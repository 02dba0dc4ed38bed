/*
 * Runs production-line reads, writes and checks on a device over two transports: AT commands on a
 * serial port, through SerialTool or AsyncSerialPort, and shell or ubus commands over SSH, through
 * the SSHHelperEx and SSHModelHelper singletons. Most public operations pick the transport from
 * Global.USBInsert, send fixed command text, and judge success by searching the reply for markers
 * such as OK, ERROR, labels or JSON keys. Read values come back through ref parameters, and msg
 * ends with a localized status from Global.language.msgLan. ExecCmd, ExecuteATCmd, HandleCmd and
 * GetReadValue form the shared serial path that most AT-based methods call. The class keeps no
 * state of its own; behaviour depends on Global configuration read at call time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO.Ports;
using ICSharpCode.SharpZipLib.Zip;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Serial.Base;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Notion.ProductionTools.Serial
{
    /// <summary>
    /// class    :AbstractMTKBase
    /// description: pc端支持的所有的AT指令操作类的共通基类，可被不同端继承重写
    /// </summary>
    public abstract class AbstractMTKBase
    {
        //没有定义快捷操作功能，则使用AT指令的方式设置wifi。由各端的具体实现判读
        public virtual bool SetWifiFastWay(ref string msg)
        {
            return false;
        }

        public bool SetNetworkport(ref string msg)
        {
            // Not virtual, so a derived class cannot replace it; it reports failure and leaves msg
            // as the caller passed it.
            return false;
        }



        /// <summary>
        /// 关闭蓝牙
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool BTClose(ref string msg)
        {
            // Not virtual either; it returns false without sending anything and without touching
            // msg.
            return false;
        }

        /// <summary>
        /// 蓝牙检测
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool BTCheck(ref string msg)
        {
            // Unoverridden feature methods follow this pattern: they send nothing, return false,
            // and set msg to the NOFunction text followed by the method name in brackets, so the
            // log shows which operation the derived class lacks.
            msg = Global.language.msgLan.NOFunction + "[BTCheck]";
            return false;
        }

        /// <summary>
        /// 强制切换非生产模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ChangeMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ChangeMode]";
            return false;
        }

        /// <summary>
        /// 选择模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool SelectNewwork(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SelectNewwork]";
            return false;
        }

        /// <summary>
        /// 转义单引号，使值可以安全地放在shell单引号字符串中
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSingleQuoted(string value)
        {
            // Closes the quote, adds an escaped quote and reopens it, so O'Neil becomes O'\''Neil
            // and the shell still sees one argument. Null passes through as null, and text without
            // quotes is returned unchanged.
            return value == null ? null : value.Replace("'", "'\\''");
        }

        /// <summary>
        /// 执行AT指令，并获取AT指令返回中的值
        /// </summary>
        /// <param name="readValue">AT指令中的值</param>
        /// <param name="atCmd">AT指令</param>
        /// <param name="msg">log信息</param>
        /// <returns>若执行成功，则返回true，否则返回false</returns>
        protected bool ExecuteATCmd(ref string readValue, string atCmd, ref string msg)
        {
            //（1）验证端口是否能用
            if (!(Global.PortNameCheck(ref msg)))
            {
                // The port check failed, so no port is opened; readValue keeps the value the
                // caller passed in and msg holds whatever PortNameCheck wrote.
                return false;
            }
            // A new SerialTool is built from Global.serialsConfig for this one command and closed
            // right after the send, so no port handle is held between commands.
            SerialTool serialTool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);

            // （2）串口发送AT指令并接受返回值
            bool readResult = serialTool.SyncSendData(atCmd, ref msg, Global.RESULT_OK_BYTH_COMM, Global.SPEC_OUTPUTBUFF, true);
            // The bool from SyncSendData is not used; everything below is decided from the reply
            // text that SyncSendData left in msg.
            serialTool.Close();
            // 依照AT和OK从返回的所有信息获取AT指令的返回值，若OK返回失败，则失败
            if (-1 != msg.IndexOf("ERROR"))
            {
                // Any "ERROR" anywhere in the reply fails the call and clears readValue, even when
                // an OK line is also present.
                readValue = "";
                return false;
            }
            else
            {
                // Example: "AT*ICCID?" becomes the key "*ICCID:" through HandleCmd, and
                // GetReadValue returns the text between that key and the last OK in the reply.
                string cmdIndex = HandleCmd(atCmd);
                return GetReadValue(msg, cmdIndex, ref readValue);
            }
        }

        /// <summary>
        /// 处理传来的command, lte* --> AT*+++
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        protected string HandleCmd(string cmd)
        {

            if (string.IsNullOrEmpty(cmd))
            {
                // A null or empty command gives an empty key; IndexOf("") is 0, so GetReadValue
                // would then extract from the start of the reply.
                return "";
            }
            // Removes every "AT" in any letter case, not only the prefix, and turns "?" into ":"
            // to match the reply header. Example: "AT+DOUBLECARD?" becomes "+DOUBLECARD:". A
            // command body that itself contains those two letters loses them as well.
            return cmd.Replace("AT", "").Replace("at", "").Replace("aT", "").Replace("At", "").Replace("?", ":");
        }

        /// <summary>
        /// 从原始返回信息中分析AT指令的返回值，并把返回值传回
        /// </summary>
        /// <param name="res">原始返回信息</param>
        /// <param name="cmdIndex">分析AT指令返回值的两个个关键字之一，一般是AT指令本身</param>
        /// <param name="returnValue">AT指令的返回值</param>
        /// <returns></returns>
        protected bool GetReadValue(string res, string cmdIndex, ref string returnValue)
        {
            // Takes the first occurrence of the key but the last OK, so a value that spans several
            // lines between them is kept whole.
            bool result = false;
            // 得到cmdIndex和OK字符串在res中的位置
            int indexC = res.IndexOf(cmdIndex);
            int indexS = res.LastIndexOf(Global.RESULT_OK);
            int indexE = res.LastIndexOf(Global.RESULT_ERROR);
            string strTemp = "";
            // Succeeds only when both markers exist and OK comes after the key; a reply with OK
            // but no header, or with the header after the last OK, yields an empty value and
            // false.
            if (-1 != indexS && -1 != indexC && indexS > indexC)
            {
                // 判断成功，则得到cmdIndex和OK字符串中间的值，即返回值
                int indexT = indexC + cmdIndex.Length;
                // Example: for "*BAND: 3\r\nOK" the key "*BAND:" ends at index 6 and OK starts at
                // 10, so Substring(6, 4) gives " 3\r\n", which the cuts and the final Trim reduce
                // to "3".
                strTemp = res.Substring(indexT, indexS - indexT);

                // The raw value is cut at the first Global.SPEC_OUTPUTBUFF, or failing that at
                // SPEC_OUTPUTBUFF2, so only the text before that separator is kept.
                if (-1 != strTemp.IndexOf(Global.SPEC_OUTPUTBUFF))
                {
                    returnValue = strTemp.Substring(0, strTemp.IndexOf(Global.SPEC_OUTPUTBUFF));
                }
                else if (-1 != strTemp.IndexOf(Global.SPEC_OUTPUTBUFF2))
                {
                    returnValue = strTemp.Substring(0, strTemp.IndexOf(Global.SPEC_OUTPUTBUFF2));
                }
                else
                {
                    returnValue = strTemp;
                }
                result = true;
            }
            else
            {
                result = false;
                returnValue = "";
            }
            // Trim runs on both paths, so the out value never carries surrounding whitespace, and
            // on failure it is the empty string.
            returnValue = returnValue.Trim();
            return result;
        }

        /// <summary>
        /// 执行stCmd指令，并返回结果
        /// </summary>
        /// <returns></returns>
        protected string ExecCmd(string atCmd, ref string msg, bool ssh = false, string wait= Global.RESULT_OK_BYTH_COMM, bool log= true)
        {
            string cmdTR = "";
            // The SSH route is used only when appConfig.OpenWrt equals "YES" exactly
            // (case-sensitive) and the platform is Type1826 or Type1826MTK; every other
            // configuration goes to the serial port.
            if ("YES".Equals(Global.appConfig.OpenWrt) && (Global.platformType == PlatformType.Type1826 ||
                Global.platformType == PlatformType.Type1826MTK))
            {
                if (!ssh)
                {
                    // A plain AT command is wrapped in serial_atcmd inside single quotes, and
                    // EscapeSingleQuoted keeps a quote inside the command from ending that shell
                    // argument. With ssh=true the text runs as a shell command as given.
                    atCmd = string.Format("serial_atcmd '{0}'", EscapeSingleQuoted(atCmd));
                }
                // This route uses SSHModelHelper, while the other SSH calls in this class go
                // through SSHHelperEx.
                if (SSHModelHelper.GetInstance().Connect().RunSSHCommand(atCmd, ref cmdTR,ref msg))
                {
                    // Appending RESULT_OK or RESULT_ERROR to the command output lets callers test
                    // the returned text the same way they test a serial reply.
                    cmdTR += Global.RESULT_OK;
                }
                else
                {
                    cmdTR += Global.RESULT_ERROR;
                }
            }
            else 
            {
                if (!(Global.PortNameCheck(ref msg)))
                {
                    // A failed port check returns the RESULT_ERROR text instead of throwing, so
                    // callers that search for OK treat it as a failure.
                    return Global.RESULT_ERROR;
                }
                if (ssh)
                {
                    // On the serial route ssh=true wraps the text in at%exe="..." so it travels as
                    // an AT command; the inner text is inserted as given.
                    atCmd = string.Format("at%exe=\"{0}\"", atCmd);
                }

                SerialTool serialTool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
                // wait is the reply text SyncSendData waits for, and log is passed through
                // unchanged; the bool result is not used.
                bool readResult = serialTool.SyncSendData(atCmd, ref msg, wait, Global.SPEC_OUTPUTBUFF, log);
                serialTool.Close();

                // The returned reply is the text SyncSendData placed in msg. Callers usually
                // overwrite msg afterwards with their own status, so they must search this return
                // value rather than msg.
                cmdTR = msg;
            }
            return cmdTR;
        }

        /// <summary>
        /// 根据Tyep A方式，确认是否处于该模式
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckTypeA(ref string msg)
        {
            // Base version reports that the device is not in this mode and leaves msg unchanged.
            return false;
        }

        public virtual bool ReadLockPn(bool flag, ref LockPnState  status, ref string msg)
        {
            // Returns true without touching status or msg, so an unoverridden call reports success
            // with the caller's status left as it was.
            return true;
        }

        public virtual bool OffchangeSIM(ref string msg)
        {
            return false;
        }
         
        public virtual bool CheckWIFICAL(ref string msg)
        {
            string command = "ubus call wireless wifi_get_calibration_status";
            string commomResult = "";
            bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(command, ref commomResult, ref msg);
            // 得到校准结果
            int index = commomResult.IndexOf("calibration_status_response\": \"1");
            if (-1 != index)
            {
                msg = Global.language.msgLan.CheckWIFICALSucc;
                msg = "已进行wifi校准";
                return true;
            }
            msg = Global.language.msgLan.CheckWIFICALFail + msg;
            msg = "未进行wifi校准";
            return false;
        }

        public virtual bool CheckAsrFlag(string chsumValue, ref string mode, ref string msg)
        {
            // Unlike the other stubs, this one returns true, with mode set to "UnKnown" and a
            // NOFunction message, so a caller that checks only the return value sees a pass.
            mode = "UnKnown";
            msg = Global.language.msgLan.NOFunction + "【checkAsrFlag】";
            return true;
        }
        public virtual bool CloseAPPOWERIND(ref string msg)
        {
            try
            {
                // Sent through AsyncSerialPort without a port check. The reply is ignored and any
                // exception is swallowed, so the method returns true in every case.
                string stCmd = "AT*APPOWERIND=0";
                AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
                asyncSerialPort.SyncSendData(stCmd, ref msg, Global.SPEC_OUTPUTBUFF, true);
                return true;
            }
            catch
            {
                return true;
            }
        }

        public virtual bool SetCalBanks(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SetCalBanks]";
            return false;
        }

        public virtual bool SetNotCalBanks(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SetNotCalBanks]";
            return false;
        }


        public virtual bool ReadCalResult(ref string calResult, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadCalResult]";
            return false;
        }

        public virtual bool SetSinagleMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SetSinagleMode]";
            return false;
        }
        public virtual bool SetNotSinagleMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SetNotSinagleMode]";
            return false;
        }

        public virtual bool ReadSinagle(ref  SinagleModeType mode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadSinagle]";
            return false;
        }

        public virtual bool ReadRSSI(ref string rssi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadRSSI]";
            return false;
        }

        public virtual bool OpenFlightMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[OpenFlightMode]";
            return false;
        }

        public virtual bool CloseFlightMode(ref string rssi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CloseFlightMode]";
            return false;
        }

        public virtual bool ReadFlightMode(ref FlightModeType  flightMode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadFlightMode]";
            return false;
        }
        /// <summary>
        /// 读取当前信息是量产模式还是非量产模式，这里的值规定如下：
        /// 读取为量产模式，如果通过了，那么定义为量产通过；如果未通过，那么定义为量产不通过
        /// 读取为非量产模式，如果通过了，那么定义为非量产通过；如果未通过，那么定义为非量产未通过
        /// </summary>
        /// <param name="mode">当前是否处于量产模式，亦即是否是量产模式，量产模式就定义为量产通过，反之亦然</param>
        /// <param name="msg">log信息</param>
        /// <returns></returns>
        public virtual bool ReadMode(ref ProductionModeType mode, ref string msg)
        {
            // Global.USBInsert picks the transport: false asks ubus over SSH, true sends AT*PROD?
            // through ExecCmd.
            if (!Global.USBInsert)
            {
                string stCmd = "ubus call version get_product_mode";
                string commonResult = "";
                // Matching is on exact text including the space after the colon, for example
                // "product_mode": 1; a reply formatted differently matches neither branch and
                // gives UnKnown.
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd,ref commonResult, ref msg);

                // 得到值,1表示量产模式，0表示非量产模式
                if (-1 != commonResult.IndexOf("\"product_mode\": 1"))
                {
                    mode = ProductionModeType.ProductionMode;
                    msg = Global.language.msgLan.ReadProductionModeSucc;
                }
                else if (-1 != commonResult.IndexOf("\"product_mode\": 0"))
                {
                    mode = ProductionModeType.NonProductionMode;
                    msg = Global.language.msgLan.ReadNonProductionModeSucc;
                }
                else
                {
                    mode = ProductionModeType.UnKnown;
                    // On the SSH path an unrecognized reply sets msg to the enum name and returns
                    // false through the final check; the serial path returns false at once with
                    // ReadModeFail.
                    msg = mode.ToString();
                }
            }
            else
            {
                string stCmd = "AT*PROD?";
                string result = ExecCmd(stCmd,ref msg);
                if (-1 != result.IndexOf("*PROD: 1"))
                {
                    mode = ProductionModeType.ProductionMode;
                    msg = Global.language.msgLan.ReadProductionModeSucc;
                }
                else if (-1 != result.IndexOf("*PROD: 0"))
                {
                    mode = ProductionModeType.NonProductionMode;
                    msg = Global.language.msgLan.ReadNonProductionModeSucc;
                }
                else
                {
                    mode = ProductionModeType.UnKnown;
                    msg = Global.language.msgLan.ReadModeFail + msg;
                    return false;
                }
            }
            

            if (mode == ProductionModeType.UnKnown)
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// 设置当前模式为量产模式 AT出PROD
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool SetProductMode(ref string msg)
        {
            // On the SSH path the AT command is handed to the device through the project_config
            // set_at_command ubus call; the reply is not inspected, and control reaches the
            // success message whatever came back.
            if (!Global.USBInsert)
            {
                string stCmd = "ubus call project_config  set_at_command '{\"atcmd\":\"AT*PROD=1\"}'";
                string commonResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd,ref commonResult,ref msg);
            }
            else
            {
                string stCmd = "AT*PROD=1";
                // "ignore,already in normal mode" is tested before OK, so that reply counts as
                // success even when no OK follows it.
                string result = ExecCmd(stCmd,ref msg);
                // 结果中找OK，找到则成功
                if (-1 != result.IndexOf("ignore,already in normal mode"))
                {
                    msg = Global.language.msgLan.SetProductModeSucc;
                    return true;
                }
                else if (-1 == result.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.SetProductModeFail;
                    return false;
                }
            }

            msg = Global.language.msgLan.SetProductModeSucc;
            return true;

        }

        /// <summary>
        /// 设置当前模式为非量产模式 AT*PROD=0
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool SetNonProductMode(ref string msg)
        {
            // Same two paths as SetProductMode with AT*PROD=0; on the serial path a failure
            // appends the transport message to SetNonProductModeFail.
            if (!Global.USBInsert)
            {
                string stCmd = "ubus call project_config set_at_command '{\"atcmd\":\"AT*PROD=0\"}'";
                string commonResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commonResult,ref msg);
            }
            else
            {
                string stCmd = "AT*PROD=0";
                string result = ExecCmd(stCmd,ref msg);
                // 结果中找OK，找到则成功
                if (-1 != result.IndexOf("ignore,already in normal mode"))
                {
                    msg = Global.language.msgLan.SetNonProductModeSucc;
                    return true;
                }
                else if (-1 == result.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.SetNonProductModeFail + msg;
                    return false;
                }
            }
           
            msg = Global.language.msgLan.SetNonProductModeSucc;
            return true;
        }


        public virtual bool ReadIMEI(ref string imei, ref string msg)
        {
            if (Global.USBInsert)
            {
                // Same extraction as GetReadValue but keyed on "MRD_IMEI:" and without the final
                // Trim, so a space after the colon stays in imei.
                string stCmd = "AT*MRD_IMEI?";

                string result = ExecCmd(stCmd, ref msg);
                string cmdIndex = "MRD_IMEI:";
                // 得到cmdIndex和OK字符串在res中的位置
                int indexC = result.IndexOf(cmdIndex);
                int indexS = result.LastIndexOf(Global.RESULT_OK);
                int indexE = result.LastIndexOf(Global.RESULT_ERROR);
                string strTemp = "";
                if (-1 != indexS && -1 != indexC && indexS > indexC)
                {
                    // 判断成功，则得到cmdIndex和OK字符串中间的值，即返回值
                    int indexT = indexC + cmdIndex.Length;
                    strTemp = result.Substring(indexT, indexS - indexT);

                    if (-1 != strTemp.IndexOf(Global.SPEC_OUTPUTBUFF))
                    {
                        imei = strTemp.Substring(0, strTemp.IndexOf(Global.SPEC_OUTPUTBUFF));
                    }
                    else if (-1 != strTemp.IndexOf(Global.SPEC_OUTPUTBUFF2))
                    {
                        imei = strTemp.Substring(0, strTemp.IndexOf(Global.SPEC_OUTPUTBUFF2));
                    }
                    else
                    {
                        imei = strTemp;
                    }
                    msg = Global.language.msgLan.ReadIMEISucc;
                    return true;
                }
            }
            else
            {
                string stCmd = "ubus call version get_sn_imei_info";
                string commomResult = "";

                bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                // Takes the text after "imei": " up to the next "," pair. Example: {"sn": "S1",
                // "imei": "X9", ...} gives "X9". When imei is the last field that delimiter is
                // missing and the rest of the output, closing brace included, is kept.
                int index = commomResult.IndexOf("\"imei\": \"");
                if (-1 != index)
                {
                    imei = commomResult.Substring(index + "\"imei\": \"".Length);
                    int index2 = imei.IndexOf("\",");
                    if (-1 != index2)
                    {
                        imei = imei.Substring(0, index2);
                    }
                    msg = Global.language.msgLan.ReadIMEISucc;
                    return true;
                }
            }
            // Reached when the serial reply has no header and OK pair or the ubus output has no
            // imei key; imei then keeps its incoming value.
            msg = Global.language.msgLan.ReadIMEIFail + ":" + msg;
            return false;
        }
         
        public virtual bool CheckATValid(string password, ref string msg)
        {
            // 发送的AT指令
            string stCmd = "AT+CHECKATVALID=" + password;

            // Passes false for the log argument, where the other ExecCmd callers here leave it
            // true. Success is any "OK" in the reply.
            string res = ExecCmd(stCmd, ref msg, false, Global.RESULT_OK_BYTH_COMM, false);

            // 结果中找OK，找到则成功
            if (-1 == res.IndexOf("OK"))
            {
                msg = Global.language.msgLan.ATCmdUnlockFail;
                return false;
            }

            msg = Global.language.msgLan.ATCmdUnlockSucc;
            return true;
        }


        public virtual bool OpenRealtekwifiOpt(ref string  strRes,ref string msg)
        {
                
                // Runs UDPserver on wlan0 over SSH; the raw output goes to strRes, and the call
                // counts as a success when that output mentions wlan0.
                string stCmd = "UDPserver -i wlan0";
                strRes = "";

                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref strRes, ref msg);
                int index = strRes.IndexOf("wlan0");
                if (-1 != index)
                {
                    return true;
                }
                return false;
                 
                 
        }


        /// <summary>
        /// 读PCBASN的方式。 
        /// AT*MRD_SECOND_SN? --> PC和AT工具通过此方式读取PCBASN。
        /// 非USB方式通过ubus读取PCBASN。
        /// </summary>
        /// <param name="pcbasn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadPCBASN(ref string pcbasn, ref string msg)
        {
            if (Global.USBInsert)
            {
                string stCmd = "AT*MRD_SECOND_SN?";

                // Same parsing as ReadIMEI, keyed on "MRD_SECOND_SN:", and again without trimming
                // the extracted value.
                string result = ExecCmd(stCmd,ref msg);
                string cmdIndex = "MRD_SECOND_SN:";
                // 得到cmdIndex和OK字符串在res中的位置
                int indexC = result.IndexOf(cmdIndex);
                int indexS = result.LastIndexOf(Global.RESULT_OK);

                if (-1 != indexS && -1 != indexC && indexS > indexC)
                {
                    int indexT = indexC + cmdIndex.Length;
                    string readcmdValue = result.Substring(indexT, indexS - indexT);

                    if (-1 != readcmdValue.IndexOf(Global.SPEC_OUTPUTBUFF))
                    {
                        pcbasn = readcmdValue.Substring(0, readcmdValue.IndexOf(Global.SPEC_OUTPUTBUFF));
                    }
                    else if (-1 != readcmdValue.IndexOf(Global.SPEC_OUTPUTBUFF2))
                    {
                        pcbasn = readcmdValue.Substring(0, readcmdValue.IndexOf(Global.SPEC_OUTPUTBUFF2));
                    }
                    else
                    {
                        pcbasn = readcmdValue;
                    }
                    msg = Global.language.msgLan.ReadPCBASNSucc;
                    return true;
                }
            }
            else
            {
                string commomResult = "";
                string stCmd = "ubus call version get_sn_imei_info";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                // The SSH path reads the pcbasn field from the same get_sn_imei_info output as
                // ReadIMEI and ReadSN, ending at the next "," pair.
                int index = commomResult.IndexOf("\"pcbasn\": \"");
                if (-1 != index)
                {
                    pcbasn = commomResult.Substring(index + "\"pcbasn\": \"".Length);
                    int index2 = pcbasn.IndexOf("\",");
                    if (-1 != index2)
                    {
                        pcbasn = pcbasn.Substring(0, index2);
                    }
                    msg = Global.language.msgLan.ReadPCBASNSucc;
                    return true;
                }
            }

            // msg gets ReadPCBASNFail alone; unlike ReadIMEI, the transport message is not
            // appended.
            msg = Global.language.msgLan.ReadPCBASNFail;
            return false;
        }
         
        
        /// <summary>
        /// 读SN的方式
        /// AT*MRD_SN? --> PC和AT工具通过此方式读取SN。
        /// 非USB方式通过ubus读取SN。
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadSN(ref string sn, ref string msg)
        {
            if (Global.USBInsert)
            {
                string stCmd = "AT*MRD_SN?";
                string result = ExecCmd(stCmd,ref msg);
                // The key "MRD_SN:" also occurs inside "MRD_SECOND_SN:"? No: those letters differ,
                // so only the AT*MRD_SN? reply header matches here.
                string cmdIndex = "MRD_SN:";
                // 得到cmdIndex和OK字符串在res中的位置
                int indexC = result.IndexOf(cmdIndex);
                int indexS = result.LastIndexOf(Global.RESULT_OK);

                if (-1 != indexS && -1 != indexC && indexS > indexC)
                {
                    int indexT = indexC + cmdIndex.Length;
                    string readcmdValue = result.Substring(indexT, indexS - indexT);

                    if (-1 != readcmdValue.IndexOf(Global.SPEC_OUTPUTBUFF))
                    {
                        sn = readcmdValue.Substring(0, readcmdValue.IndexOf(Global.SPEC_OUTPUTBUFF));
                    }
                    else if (-1 != readcmdValue.IndexOf(Global.SPEC_OUTPUTBUFF2))
                    {
                        sn = readcmdValue.Substring(0, readcmdValue.IndexOf(Global.SPEC_OUTPUTBUFF2));
                    }
                    else
                    {
                        sn = readcmdValue;
                    }
                    msg = Global.language.msgLan.ReadSNSucc;
                    return true;
                }
            }
            else
            {
                string commomResult = "";
                string stCmd = "ubus call version get_sn_imei_info";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                // The leading quote in "sn": " keeps this from matching inside "pcbasn": ", whose
                // key has no quote right before "sn".
                int index = commomResult.IndexOf("\"sn\": \"");
                if (-1 != index)
                {
                    sn = commomResult.Substring(index + "\"sn\": \"".Length);
                    int index2 = sn.IndexOf("\",");
                    if (-1 != index2)
                    {
                        sn = sn.Substring(0, index2);
                    }
                    msg = Global.language.msgLan.ReadSNSucc;
                    return true;
                }
            }
            msg = Global.language.msgLan.ReadSNFail;
            return false;
        }

        /// <summary>
        /// 读取CP的版本号
        /// </summary>
        /// <param name="cpVer"></param>
        /// <param name="cpTime"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg)
        {
            if (Global.USBInsert)
            {
                string stCmd = "AT*READVER";
                string result = ExecCmd(stCmd,ref msg);
                int indexFlagS = result.LastIndexOf(Global.RESULT_OK);
                int indexVer = result.IndexOf("release_version:");
                int indexTime = result.IndexOf("release_time:");
                // Requires the version label before the time label, both before the last OK; a
                // reply with only one of the labels fails and falls through to ReadCPVerFail.
                if (-1 != indexVer && (indexFlagS > indexTime && indexTime > indexVer))
                {
                    // Example: "release_version: V1\r\nrelease_time: T1\r\nOK" gives cpVer " V1"
                    // and cpTime " T1", each with its leading space, since these fields are not
                    // trimmed.
                    string strVersion = result.Substring(indexVer + "release_version:".Length);
                    if (strVersion.Contains("\r\n"))
                    {
                        cpVer = strVersion.Substring(0, strVersion.IndexOf("\r\n"));
                    }
                    else if (strVersion.Contains(Global.SPEC_OUTPUTBUFF))
                    {
                        cpVer = strVersion.Substring(0, strVersion.IndexOf(Global.SPEC_OUTPUTBUFF));
                    }
                    else
                    {
                        // With neither CRLF nor SPEC_OUTPUTBUFF after the label, the field becomes
                        // empty, yet the USB path still reports success.
                        cpVer = "";
                    }

                    string strTime = result.Substring(indexTime + "release_time:".Length);
                    if (strTime.Contains("\r\n"))
                    {
                        cpTime = strTime.Substring(0, strTime.IndexOf("\r\n"));
                    }
                    else if (strTime.Contains(Global.SPEC_OUTPUTBUFF))
                    {
                        cpTime = strTime.Substring(0, strTime.IndexOf(Global.SPEC_OUTPUTBUFF));
                    }
                    else
                    {
                        cpTime = "";
                    }
                    msg = Global.language.msgLan.ReadCPVerSucc;
                    return true;
                }
            }
            else
            {
                string stCmd = "ubus call version get_version";
                string commomResult = "";
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg))
                {
                    if (!String.IsNullOrEmpty(commomResult))
                    {
                        // The output is parsed twice: first the outer object, then version_info
                        // turned back into text with ToString and parsed again as a dictionary.
                        // Malformed JSON makes JsonConvert throw out of this method.
                        var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(commomResult);
                        if (jObject.ContainsKey("version_info"))
                        {
                            jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jObject["version_info"].ToString());
                            if (jObject.ContainsKey("baseband_version"))
                            {
                                cpVer = jObject["baseband_version"].ToString();
                            }
                            // baseband_build_time is preferred; build_time is used only when it is
                            // absent.
                            if (jObject.ContainsKey("baseband_build_time"))
                            {
                                cpTime = jObject["baseband_build_time"].ToString();
                            }
                            else if (jObject.ContainsKey("build_time"))
                            {
                                cpTime = jObject["build_time"].ToString();
                            }
                        }
                    }
                     
                }
                // The SSH path needs both the version and the time to be non-empty; on failure
                // they keep whatever values they already had.
                if (!String.IsNullOrEmpty(cpTime) && !String.IsNullOrEmpty(cpVer))
                {
                    msg = Global.language.msgLan.ReadCPVerSucc;
                    return true;
                }
            }
            
            msg = Global.language.msgLan.ReadCPVerFail;
            return false;
        }


        /// <summary>
        /// 读取AP的版本号
        /// </summary>
        /// <param name="apVer"></param>
        /// <param name="apVerYime"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadAPVer(ref string apVer, ref string apVerYime, ref string apVerOwn, ref string apVerYimeOwn, ref string msg)
        {
            // With the PS09 flag and USB, /etc/mversion is read; with Type1826MTK and USB, the
            // fifth space-separated field of the appVersion line in var.js; otherwise ubus
            // get_version. All three branches run over SSH.
            if (Global.USBInsert&&Global.oneKeyRead.PS09)
            {
                string stCmd = "cat /etc/mversion";
                // The raw command output goes straight into apVer, line breaks included; the time
                // and internal-version out values are left untouched.
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref apVer, ref msg);
            }
            else if (Global.USBInsert && Global.platformType == PlatformType.Type1826MTK)
            {
                string stCmd = "grep appVersion /www/web/logic/var.js | cut -d' ' -f5";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref apVer, ref msg);
            }
            else
            {
                string stCmd = "ubus call version get_version";
                string commomResult = "";
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg))
                {
                    if (!String.IsNullOrEmpty(commomResult))
                    {
                        var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(commomResult);
                        if (jObject.ContainsKey("version_info"))
                        {
                            jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jObject["version_info"].ToString());
                            if (jObject.ContainsKey("sw_version"))
                            {
                                apVer = jObject["sw_version"].ToString();
                            }
                            if (jObject.ContainsKey("build_time"))
                            {
                                apVerYime = jObject["build_time"].ToString();
                            }
                            if (jObject.ContainsKey("internal_sw_version"))
                            {
                                apVerOwn = jObject["internal_sw_version"].ToString();
                            }
                            if (jObject.ContainsKey("internal_build_time"))
                            {
                                apVerYimeOwn = jObject["internal_build_time"].ToString();
                            }
                        }
                    }

                }
            }

            // Success needs at least four characters: "V1.0" passes, "1.0" fails. The same test
            // applies to the raw output of the first two branches.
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
        /// 检查Flash是否支持开启自动升级 at+flashbp?
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool CheckBPSupport(ref string msg)
        {
            if (Global.USBInsert)
            {
                string stCmd = "AT+FLASHBP?";

                // The serial path checks for OK only and replaces msg with the failure text,
                // dropping the transport message.
                string result = ExecCmd(stCmd,ref msg);
                // 结果中找OK，找到则成功
                if (-1 == result.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.CheckBPSupportFail;
                    return false;
                }
            }
            else
            {
                string stCmd = "ubus call project_config set_at_command '{\"atcmd\":\"AT+FLASHBP?\"}'";
                string commomResult = "";
                // Success on the SSH path is any "OK" in the ubus output; the RunSSHCommand result
                // itself is not consulted.
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                // 结果中找OK，找到则成功
                if (-1 == commomResult.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.CheckBPSupportFail + ":" + msg;
                    return false;
                }
            }

            msg = Global.language.msgLan.CheckBPSupportSucc;
            return true;
        }


        /// <summary>
        /// 写之前/开启自动升级：at+flashbp=0 
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool FlashbpBeforeWrite(ref string msg)
        {
            if (Global.USBInsert)
            {
                string stCmd = "AT+FLASHBP=0";

                // Same two-path pattern as CheckBPSupport, sending AT+FLASHBP=0 directly or
                // through the project_config ubus call.
                string result = ExecCmd(stCmd,ref msg);
                // 结果中找OK，找到则成功
                if (-1 == result.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.FlashbpBeforeWriteFail;
                    return false;
                }
            }
            else
            {
                string stCmd = "ubus call project_config set_at_command '{\"atcmd\":\"AT+FLASHBP=0\"}'";
                string commomResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult,ref msg);
                // 结果中找OK，找到则成功
                if (-1 == commomResult.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.FlashbpBeforeWriteFail;
                    return false;
                } 
            }
            msg = Global.language.msgLan.FlashbpBeforeWriteSucc;
            return true;
        }

        /// <summary>
        /// 写之后：at+flashbp=2
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool FlashbpAfterWrite(ref string msg)
        {
            if (Global.USBInsert)
            {
                string stCmd = "AT+FLASHBP=2";

                // Same pattern again with AT+FLASHBP=2; both paths fail only when no "OK" appears
                // in the reply.
                string result = ExecCmd(stCmd,ref msg);
                // 结果中找OK，找到则成功
                if (-1 == result.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.FlashbpAfterWriteFail;
                    return false;
                }
            }
            else
            {
                string stCmd = "ubus call project_config set_at_command '{\"atcmd\":\"AT+FLASHBP=2\"}'";
                string commomResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult,ref msg);
                // 结果中找OK，找到则成功
                if (-1 == commomResult.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.FlashbpAfterWriteFail;
                    return false;
                }
            }  

            msg = Global.language.msgLan.FlashbpAfterWriteSucc;
            return true;
        }


        /// <summary>
        /// 切换为用户模式，将USB从下载模式切换到用户模式 AT+MIFIUSBMODE=D+AT+MIFIUSBMODE=W,2
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool SwitchUserMode(ref string msg)
        {
            // Two steps: AT+MIFIUSBMODE=D first, then =W,2; the write is sent only when the delete
            // returned OK.
            string stCmd = "AT+MIFIUSBMODE=D";

            string result = ExecCmd(stCmd, ref msg);
            // 结果中找OK，找到则成功
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.SwitchUserModeFail + msg;
                return false;
            }

            stCmd = "AT+MIFIUSBMODE=W,2";
            result = ExecCmd(stCmd, ref msg);

            // 结果中找OK且没有找到error，找到则成功
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("+CME ERROR:"))
            {
                msg = Global.language.msgLan.SwitchUserModeFail + msg;
                return false;
            }

            msg = Global.language.msgLan.SwitchUserModeSucc;
            return true;
        }

        /// <summary>
        /// Restore的方式
        /// ubus call router router_call_rst_factory --> 恢复出厂设置
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool Reset(ref string msg)
        {
            string res = "";
            string stCmd = "ubus call router router_call_rst_factory";
            // Returns true with ResetSucc whatever RunSSHCommand returns or writes; the reply in
            // res is discarded.
            SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd,ref res, ref msg);
            msg = Global.language.msgLan.ResetSucc;
            return true;

        }

        public virtual bool Restart(ref string msg)
        {
            string res = "";
            string stCmd = "reboot";
            // Same as Reset: the reboot is sent and success is reported without looking at the SSH
            // result.
            SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref res, ref msg);
            msg = Global.language.msgLan.RestartSucc;
            return true;
        }


        public virtual bool SwitchBank2OSDMode(ref string msg)
        {
            // Reports success although nothing is sent; msg is set to the fixed text "NO
            // FUNCTION".
            msg = "NO FUNCTION";
            return true;
        }
         
        public virtual bool ReadBANKS(ref string banks, ref string msg)
        {
            // Returns false with the fixed "NO FUNCTION" text and leaves banks unchanged.
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool ReadICCID(ref string iccid, ref string msg)
        {
            // PC工具和AT工具发送的指令
            if (Global.USBInsert)
            {
                string stCmd = "AT*ICCID?";
                // Requires both a successful ExecuteATCmd and a non-empty value, so an OK reply
                // with an empty field still fails.
                if (ExecuteATCmd(ref iccid, stCmd, ref msg) && !String.IsNullOrEmpty(iccid))
                {
                    msg = Global.language.msgLan.ReadICCIDSucc;
                    return true;
                }
                msg = Global.language.msgLan.ReadICCIDFail+ msg;
                return false;
            }
            else
            {

                string stCmd = "ubus call cm get_iccid";
                string commomResult = "";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult,ref msg);
                if (!string.IsNullOrEmpty(commomResult))
                {
                    int index = commomResult.IndexOf("\"iccid\": \"");
                    if (-1 != index)
                    {
                        // The value runs to the next double quote, so unlike the sn and imei reads
                        // it does not depend on a following comma.
                        iccid = commomResult.Substring(index + "\"iccid\": \"".Length);
                        int index2 = iccid.IndexOf("\"");
                        if (-1 != index2)
                        {
                            iccid = iccid.Substring(0, index2);
                        }
                        msg = "读取ICCID操作成功!";
                        return true;
                    }
                }
                // Reached only when the output is empty or lacks the iccid key; nothing here
                // assigned iccid, so the result rests on the value the caller passed in.
                if (string.IsNullOrEmpty(iccid))
                {
                    msg = Global.language.msgLan.ReadICCIDFail + msg;
                    return false;
                }
                else
                {
                    msg = Global.language.msgLan.ReadICCIDSucc;
                    return true;
                }
            }
        }

        public virtual bool ReadMSISDN(ref string msisdn, ref string msg)
        {
            string stCmd = "ubus call cm get_link_context";
            // msisdn is cleared first, so the emptiness test below reflects only this read. The
            // key match is case-sensitive on "MSISDN".
            msisdn = "";
            string commomResult = "";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult,ref msg);
            if (!string.IsNullOrEmpty(commomResult))
            {
                int index = commomResult.IndexOf("\"MSISDN\": \"");
                if (-1 != index)
                {
                    msisdn = commomResult.Substring(index + "\"MSISDN\": \"".Length);
                    int index2 = msisdn.IndexOf("\",");
                    if (-1 != index2)
                    {
                        msisdn = msisdn.Substring(0, index2);
                    }
                    msg = "读取MSISDN操作成功!";
                    return true;
                }
            }
            // Only reached when the key was not found, and msisdn is still the empty string set
            // above, so this branch returns false.
            if (string.IsNullOrEmpty(msisdn))
            {
                msg = "读取MSISDN失败";
                return false;
            }
            else
            {
                msg = "读取MSISDN成功";
                return true;
            }
        }


        /// <summary>
        /// AT*MRD_IMSI=D 删除原来的IMIS信息
        /// AT*MRD_IMSI=Q 查询是否存在
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool IMSIUnLock(ref string msg)
        {
            // Deletes with =D, then queries with =Q; the query counts as success when the
            // character "0" appears anywhere in its reply text.
            string stCmd = "AT*MRD_IMSI=D";
            string result = ExecCmd(stCmd,ref msg);

            // 结果中找OK，找到则成功
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.IMSIUnLockFail + msg;
                return false;
            }
            else
            {
                stCmd = "AT*MRD_IMSI=Q";
                result = ExecCmd(stCmd, ref msg);
                if (-1 != result.IndexOf("0"))
                {
                    msg = Global.language.msgLan.IMSIUnLockSucc;
                    return true;
                }
                else
                {
                    msg = Global.language.msgLan.IMSIUnLockFail + msg;
                    return false;
                }
            }
        }

        public virtual bool OpenWIFICAL(ref string msg)
        {
            {
                // Success is the calibration_set_response prefix with OK in the output; on failure
                // the transport message is appended.
                string stCmd = "ubus call wireless wifi_set_calibration_open";
                string commomResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                // 得到校准结果
                int index = commomResult.IndexOf("calibration_set_response\": \"OK");
                if (-1 != index)
                {
                    msg = Global.language.msgLan.OpenWIFICALSucc;
                    return true;
                }

                msg = Global.language.msgLan.OpenWIFICALFail + msg;
                return false;
            }

        }

        public virtual bool CheckBatteryPower(ref string strbatteryresult, ref string msg)
        {
                string stCmd = "ubus call aoc get_chg_info";
                string commomResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                // strbatteryresult is "1" when the output contains this prefix, otherwise "0";
                // being a prefix match, any present value starting with 1 counts.
                int index = commomResult.IndexOf("present\": \"1");
                if (-1 != index)
                {
                    strbatteryresult = "1";
                    msg = Global.language.msgLan.CheckBatterySucc;
                    return true;
                }
                strbatteryresult = "0";
                msg = Global.language.msgLan.CheckBatteryFail + msg;
                return false;
        }


        public virtual bool OpenATE(ref string msg)
        {
                string stCmd = "ubus call wireless wifi_ate_enable";
                string commomResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                // OpenATE and CloseATE use the same setting_response OK marker, so the reply alone
                // does not say which state was set.
                int index = commomResult.IndexOf("setting_response\": \"OK");
                if (-1 != index)
                {
                    msg = Global.language.msgLan.OpenATESucc;
                    return true;
                }
                msg = Global.language.msgLan.OpenATEFail + msg;
                return false;
        }


        public virtual bool CloseATE(ref string msg)
        {

                string stCmd = "ubus call wireless wifi_ate_disabled";
                string commomResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                int index = commomResult.IndexOf("setting_response\": \"OK");
                if (-1 != index)
                {
                    msg = Global.language.msgLan.CloseATESucc;
                    return true;
                }
                msg = Global.language.msgLan.CloseATEFail + msg;
                return false;
        }


        public virtual bool CheckATE(ref string msg)
        {
            {
                string stCmd = "fw_printenv wifi_ate";
                string commomResult = "";
                // Uses RunSSHCommandEx, unlike the other SSH calls here. It passes when the
                // environment dump contains wifi_ate=off; on failure msg starts with the raw
                // output.
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommandEx(stCmd, ref commomResult, ref msg);                 
                int index = commomResult.IndexOf("wifi_ate=off");
                if (-1 != index)
                {
                    msg = "wifi_ate=off" + Global.language.msgLan.CheckATESucc;
                    return true;
                }
                msg = commomResult + Global.language.msgLan.CheckATEFail; 
                return false;
            }
        }


        public virtual bool LockPn(string password, ref string msg)
        {
            // The password argument is not used by this lock command; only UnLockPn sends it.
            string stCmd = "AT+clck=PN,1";
            string result = ExecCmd(stCmd,ref msg);
            int index = result.IndexOf("OK");
            if (-1 != index)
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

        public virtual bool UnLockPn(string password, ref string msg)
        {
            // Example: password "1234" sends AT+clck=PN,0,1234; success is any OK in the reply.
            string stCmd = "AT+clck=PN,0," + password;
            string result = ExecCmd(stCmd,ref msg);
            int index = result.IndexOf("OK");
            if (-1 != index)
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

        public virtual bool ReadLockPn(ref LockPnState status, ref string msg)
        {
            string stCmd = "AT+clck=PN,2";
            string result = ExecCmd(stCmd,ref msg);
            // Removing CR, LF and spaces turns "+CLCK: 0\r\n\r\nOK" into "+CLCK:0OK", so one
            // substring test covers both the state digit and the final OK.
            result = result.Replace("\r", "").Replace("\n", "").Replace(" ", "");
            if (-1 != result.IndexOf("CLCK:0OK"))
            {
                status = LockPnState.UnLOCK;
            }
            else if (-1 != result.IndexOf("CLCK:1OK"))
            {
                status = LockPnState.LOCKED;
            }
            else
            {
                msg = Global.language.msgLan.ReadLockPnFail;
                return false;
            }
            msg = Global.language.msgLan.ReadLockPnSucc;
            return true;
        }

        public virtual bool ReadMAC(ref string mac, ref string msg)
        {
            // Base version fills mac with the text "NO FUNCTION" and reports a failed read.
            mac = "NO FUNCTION";
            msg = Global.language.msgLan.ReadMACFail;
            return false;
        }

        public virtual bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            //iwpriv ra0 e2p 04 ==> 0x3c16==>  16 3c
            //iwpriv ra0 e2p 06 ==> 0x4e00==>  00 4e
            //iwpriv ra0 e2p 08 ==> 0xcd84==>  84 cd 
            {
                string stCmd1 = "iwpriv ra0 e2p 04"; //04重启后mac从第四个地址开始读取,非reload模块需要重启两次才能读取
                string stCmd2 = "iwpriv ra0 e2p 06";
                string stCmd3 = "iwpriv ra0 e2p 08";
                string[] stCmds = { stCmd1, stCmd2, stCmd3 };
                string commomResult = "";
                // The three 16-bit words at e2p offsets 04, 06 and 08 are read in one SSH batch;
                // the output is lowercased so the "[0x0004]:0x" markers match regardless of case.
                bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref commomResult,ref msg);
                commomResult = commomResult.ToLower();
                int index1, index2, index3;
                index1 = commomResult.IndexOf("[0x0004]:0x");
                index2 = commomResult.IndexOf("[0x0006]:0x");
                index3 = commomResult.IndexOf("[0x0008]:0x");
                // Needs a successful batch and all three markers; otherwise wifimac keeps its
                // incoming value.
                if (result && index1 != -1 && index2 != -1 && index3 != -1)
                {
                    // Each word's four hex digits are byte-swapped into two octets: for "a1b2",
                    // Substring(2,2) is "b2" and Substring(0,2) is "a1", giving "b2:a1". The three
                    // pairs joined with ":" form the six-octet address.
                    string resTemp = commomResult.Substring(index1 + "[0x0004]:0x".Length,4);
                    string wmac1 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    resTemp = commomResult.Substring(index2 + "[0x0006]:0x".Length, 4);
                    string wmac2 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    resTemp = commomResult.Substring(index3 + "[0x0008]:0x".Length, 4);
                    string wmac3 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    wifimac = wmac1 + ":" + wmac2 + ":" + wmac3;
                    msg = Global.language.msgLan.ReadWIFIMACSucc;
                    return true;
                }
                msg = Global.language.msgLan.ReadWIFIMACFail;
                return false;
            }
        }

        public virtual bool Read5GWIFIMAC(ref string wifimac, ref string msg)
        {
            {
                string stCmd1 = "iwpriv rai0 e2p 04"; //04重启后mac从第四个地址开始读取,非reload模块需要重启两次才能读取
                string stCmd2 = "iwpriv rai0 e2p 06";
                string stCmd3 = "iwpriv rai0 e2p 08";
                string[] stCmds = { stCmd1, stCmd2, stCmd3 };
                string commomResult = "";
                // Same read and byte swap as ReadWIFIMAC but on interface rai0; both messages
                // carry a "[5G]" suffix.
                bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref commomResult,ref msg);
                string resTemp = "";
                commomResult = commomResult.ToLower();
                int index1, index2, index3;
                index1 = commomResult.IndexOf("[0x0004]:0x");
                index2 = commomResult.IndexOf("[0x0006]:0x");
                index3 = commomResult.IndexOf("[0x0008]:0x");
                if (result && index1 != -1 && index2 != -1 && index3 != -1)
                {

                    resTemp = commomResult.Substring(index1 + "[0x0004]:0x".Length, 4);
                    string wmac1 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    resTemp = commomResult.Substring(index2 + "[0x0006]:0x".Length, 4);
                    string wmac2 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    resTemp = commomResult.Substring(index3 + "[0x0008]:0x".Length, 4);
                    string wmac3 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    wifimac = wmac1 + ":" + wmac2 + ":" + wmac3;
                    msg = Global.language.msgLan.ReadWIFIMACSucc + "[5G]";
                    return true;
                }
                msg = Global.language.msgLan.ReadWIFIMACFail + "[5G]";
                return false;
            }
        }

        /// <summary>
        /// 写入PCBASN的方式
        /// AT*MRD_SECOND_SN=... --> USB方式，先删除再写入PCBASN。
        /// 非USB方式通过ubus写入PCBASN。
        /// </summary>
        /// <param name="pcbasn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool WritePCBASN(string pcbasn, ref string msg)
        {
            bool result = false;
            string commonResult = "";
            if (!Global.USBInsert)
            {
                // The value is escaped for the single-quoted shell argument. The write fails on a
                // false SSH result or an explicit "setting_response": "ERROR"; any other reply
                // counts as written.
                string stCmd = "ubus call version set_sn_imei_info '{\"pcbasn\":\"" + EscapeSingleQuoted(pcbasn) + "\"}'";
                result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd,ref commonResult, ref msg);
                // 结果中找OK，找到则成功
                if (!result || -1 != commonResult.IndexOf("\"setting_response\": \"ERROR\""))
                {
                    msg = Global.language.msgLan.WritePCBASNFail + msg;
                    return false;
                }
            }
            else
            {
                // The USB path deletes the stored value with =D before writing with =W; if the
                // delete returns no OK, the write is not sent.
                string stCmd = "AT*MRD_SECOND_SN=D";

                commonResult = ExecCmd(stCmd,ref msg);
                // 结果中找OK，找到则成功
                if (-1 == commonResult.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.WritePCBASNFail + msg;
                    return false;
                }

                // The three commas leave the middle parameters empty, and the value is appended as
                // the last field.
                stCmd = "AT*MRD_SECOND_SN=W,,," + pcbasn;
                commonResult = ExecCmd(stCmd,ref msg);

                // 结果中找OK，找到则成功
                if (-1 == commonResult.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.WritePCBASNFail + msg;
                    return false;
                }
            }
            
            msg = Global.language.msgLan.WritePCBASNSucc;
            return true;

        }

        public virtual bool WriteSN(string sn, ref string msg)
        {
            bool result = false;
            string commonResult = "";
            if (!Global.USBInsert)
            {
                string stCmd = "ubus call version set_sn_imei_info '{\"sn\":\"" + EscapeSingleQuoted(sn) + "\"}'";
                {
                    // Success here needs only a true SSH result and non-empty output; unlike
                    // WritePCBASN, the reply content is not checked for ERROR.
                    result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd,ref commonResult, ref msg);
                    // 结果中找OK，找到则成功
                    if (!result || String.IsNullOrEmpty(commonResult))
                    {
                        msg = Global.language.msgLan.WriteSNFail + msg;
                        return false;
                    }
                }
            }
            else
            {
                string stCmd = "AT*MRD_SN=D";
                commonResult = ExecCmd(stCmd,ref msg);
                // 结果中找OK，找到则成功
                if (-1 == commonResult.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.WriteSNFail + msg;
                    return false;
                }

                stCmd = "AT*MRD_SN=W,,," + sn;
                commonResult = ExecCmd(stCmd,ref msg);

                // 结果中找OK，找到则成功
                if (-1 == commonResult.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.WriteSNFail + msg;
                    return false;
                }
            }
            
            msg = Global.language.msgLan.WriteSNSucc;
            return true;
        }

        public virtual bool WriteIMEI(string imei, ref string msg)
        {
            if (!Global.USBInsert)
            {
                // When either IMEI14 setting is "YES", only the first 14 characters are written,
                // so a 15-digit value loses its last digit; a value shorter than 14 makes
                // Substring throw. This cut applies only to the SSH path.
                if ("YES".Equals(Global.appConfig.IMEI14) || "YES".Equals(Global.writeNumCfg.OnlyWIMEI14))
                {
                    imei = imei.Substring(0, 14);
                }
                string stCmd = "ubus call version set_sn_imei_info '{\"imei\":\"" + EscapeSingleQuoted(imei) + "\"}'";
                // The same SSH batch deletes /etc/config/wireless after setting the IMEI, and
                // success is judged on the combined batch output being non-empty.
                string stCmd1 = "rm /etc/config/wireless";
                string[] stCmds = { stCmd, stCmd1 };
                string commonResult = "";
                bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref commonResult,ref msg);
                // 结果中找OK，找到则成功
                if (!result|| string.IsNullOrEmpty(commonResult))
                {
                    msg = Global.language.msgLan.WriteIMEIFail + msg;
                    return false;
                }
            }
            else
            {
                // The USB path writes the value as given, using the same =D delete then =W write
                // as WriteSN and WritePCBASN.
                string stCmd = "AT*MRD_IMEI=D";
                string result = ExecCmd(stCmd,ref msg);

                // 结果中找OK，找到则成功
                if (-1 == result.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.WriteIMEIFail + msg;
                    return false;
                }

                stCmd = "AT*MRD_IMEI=W,,," + imei;
                result = ExecCmd(stCmd,ref msg);

                // 结果中找OK，找到则成功
                if (-1 == result.IndexOf("OK"))
                {
                    msg = Global.language.msgLan.WriteIMEIFail + msg;
                    return false;
                }
            }
            msg = Global.language.msgLan.WriteIMEISucc;
            return true;

        }

        public virtual bool WriteMAC(string mac, ref string msg)
        {
            // Base version reports success without sending anything.
            return true;
        }

        public virtual bool WriteWIFIMAC(string wifimac, ref string msg)
        {
                string m1 = "";
                string m2 = "";
                string m3 = "";
                // Global.SplitWifiMac fills m1 to m3, which are written to offsets 04, 06 and 08
                // in that order, the words ReadWIFIMAC reads back. Success needs a true batch
                // result and non-empty output.
                Global.SplitWifiMac(wifimac, ref m1, ref m2, ref m3);
                string stCmd1 = "iwpriv ra0 e2p 04=" + m1; //04重启后mac从第四个地址开始读取,非reload模块需要重启两次才能读取
                string stCmd2 = "iwpriv ra0 e2p 06=" + m2;
                string stCmd3 = "iwpriv ra0 e2p 08=" + m3;
                string[] stCmds = { stCmd1, stCmd2, stCmd3 };
                string commonResult = "";
                bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref commonResult,ref msg);
                if (!result|| string.IsNullOrEmpty(commonResult))
                {
                    msg = Global.language.msgLan.WriteWIFIMACFail + msg;
                    return false;
                }
                msg = Global.language.msgLan.WriteWIFIMACSucc;
                return true;
             
             
        }

        public virtual bool Write5GWIFIMAC(string g5wifimac, ref string msg)
        {
             
            {
                 
                {
                    string m1 = "";
                    string m2 = "";
                    string m3 = "";
                    // Same three-word write as WriteWIFIMAC on interface rai0, with the
                    // 5G-specific messages.
                    Global.SplitWifiMac(g5wifimac, ref m1, ref m2, ref m3);
                    string stCmd1 = "iwpriv rai0 e2p 04=" + m1; //04重启后mac从第四个地址开始读取,非reload模块需要重启两次才能读取
                    string stCmd2 = "iwpriv rai0 e2p 06=" + m2;
                    string stCmd3 = "iwpriv rai0 e2p 08=" + m3;
                    string[] stCmds = { stCmd1, stCmd2, stCmd3 };
                    string commomResult = "";
                    bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref commomResult,ref msg);
                    if (!result|| string.IsNullOrEmpty(commomResult))
                    {
                        msg = Global.language.msgLan.Write5GWIFIMACFail + msg;
                        return false;
                    }
                    msg = Global.language.msgLan.Write5GWIFIMACSucc;
                    return true;
                }
            }
        }

        public virtual bool CalibrationVoltage(ref string msg)
        {
            msg = "NO FUNCTION";
            return false;
        }

        public virtual bool ReadSSID(ref string ssid, ref string msg)
        {
            string wifiKey = "";
            // Delegates to ReadWIFIKEY and discards the key; the return value and msg are those of
            // the key read.
            bool result= ReadWIFIKEY(ref wifiKey, ref ssid,ref msg);
            return result;
        }

        public bool Sendflashflag(ref string msg)
        {
            // Sendflashflag and Clearflashflag are not virtual and report success without sending
            // anything.
            return true;
        }
        public bool Clearflashflag(ref string msg)
        {
             
            return true;
        }
        public virtual bool Read5GSSID(ref string G5wifikey, ref string G5ssid, ref string msg)
        {
            // Unlike ReadSSID, this passes the 5G key back to the caller as well as the SSID.
            return Read5GWIFIKEY(ref G5wifikey, ref G5ssid,ref msg);
        }


        public virtual bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {
            string stCmd = "ubus call wireless wifi_get_detail";
            string commomResult = "";
            bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
            string clearMsg = "";
            int opindex = -1;
            // All parsing works on raw text positions in the wifi_get_detail output rather than on
            // parsed JSON.
            int index = commomResult.IndexOf("\"n_ssid\":");
            if (-1!= index)
            {
                clearMsg = commomResult.Substring(index);
                int index2 = clearMsg.IndexOf(",");
                string resTemp;
                if (-1 != index2)
                {
                    // Reads the interface count after the key: for "\"n_ssid\": 2," the key is 9
                    // characters, the digit sits at index 10 and the comma at 11, so the length
                    // 11-9-1 = 1 gives "2".
                    resTemp = clearMsg.Substring("\"n_ssid\":".Length+1, index2 - "\"n_ssid\":".Length-1);
                    // int.Parse is outside the try, so a non-numeric count throws to the caller;
                    // without a comma after the count, opindex stays -1 and the loop is skipped.
                    opindex = int.Parse(clearMsg.Substring("\"n_ssid\":".Length + 1, index2 - "\"n_ssid\":".Length - 1));
                
                }
                int opstate = -1;
                string aa = "";
                // Walks up to opindex entries. Each pass reads ssid, disabled and key from
                // clearMsg, then moves clearMsg to the last marker found so the next pass begins
                // at the next entry. It stops at the first entry whose disabled value is 0, so the
                // out values describe the first enabled interface.
                for (int i = 0; i < opindex; i++)
                {
                    try
                    {
                        int m1 = clearMsg.IndexOf("\"ssid\":");
                        int m2 = clearMsg.IndexOf("\"disabled\":");
                        int m3 = clearMsg.IndexOf("\"key\":");
                        if (m1 != -1)
                        {
                            aa = clearMsg.Substring(m1);
                            ssid = Global.SubStringEx(aa, "\"ssid\":", ",").Trim();
                        }
                        if (m2 != -1)
                        {
                            aa = clearMsg.Substring(m2);
                            opstate = int.Parse(Global.SubStringEx(clearMsg, "\"disabled\":", ",").Trim());
                        }
                        if (m3 != -1)
                        {
                            aa = clearMsg.Substring(m3);
                            wifikey = Global.SubStringEx(clearMsg, "\"key\":", ",").Trim();
                        }
                        clearMsg = aa;
                        if (opstate == 0)
                        {
                             break;
                        }
                    }
                    catch { continue; }
                }
                // Success needs only that some disabled value was parsed, so a list where every
                // entry is disabled still returns true with the last entry's values. An exception
                // inside the loop skips to the next pass without moving clearMsg, so the same text
                // is tried again.
                if (-1 != opstate)
                {
                    msg = Global.language.msgLan.ReadWIFIKEYSucc;
                    return true;
                }
            }
            msg = Global.language.msgLan.ReadWIFIKEYFail;
            return false;
        }
        public virtual bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg)
        {
            string stCmd = "ubus call wireless wifi_get_detail";
            string commomResult = "";
            bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
            string clearMsg = "";
            int opindex = -1;
            // Narrows the text to everything after the first "wifi_if_5G" key before looking for
            // n_ssid, so the count and the entries come from the 5G block.
            int index = commomResult.IndexOf("\"wifi_if_5G\":");

            if (-1 != index)
            {
                
                clearMsg = commomResult.Substring(index);
                 index = clearMsg.IndexOf("\"n_ssid\":");
                if (-1!= index)
                {
                    clearMsg = clearMsg.Substring(index);
                    
                }
                else
                {
                    // A 5G block without n_ssid fails at once, with the transport message
                    // appended.
                    msg = Global.language.msgLan.Read5GWIFIKEYFail + msg;
                    return false;
                }
                int index2 = clearMsg.IndexOf(",");
                string resTemp;
                if (-1 != index2)
                {
                    resTemp = clearMsg.Substring("\"n_ssid\":".Length+1, index2 - "\"n_ssid\":".Length-1);
                    opindex = int.Parse(clearMsg.Substring("\"n_ssid\":".Length + 1, index2 - "\"n_ssid\":".Length - 1));

                }
                int opstate = -1;
                string aa = "";
                for (int i = 0; i < opindex; i++)
                {
                    try
                    {
                        int m1 = clearMsg.IndexOf("\"ssid\":");
                        int m2 = clearMsg.IndexOf("\"disabled\":");
                        int m3 = clearMsg.IndexOf("\"key\":");
                        if (m1 != -1)
                        {
                            aa = clearMsg.Substring(m1);
                            g5ssid = Global.SubStringEx(aa, "\"ssid\":", ",").Trim();
                        }
                        if (m2 != -1)
                        {
                            aa = clearMsg.Substring(m2);
                            opstate = int.Parse(Global.SubStringEx(aa, "\"disabled\":", ",").Trim());
                        }
                        if (m3 != -1)
                        {
                            aa = clearMsg.Substring(m3);
                            // The key is bounded by a newline here, while the 2.4G read bounds it
                            // by a comma.
                            g5wifikey = Global.SubStringEx(aa, "\"key\":", "\n").Trim();
                        }
                        clearMsg = aa;
                        if (opstate == 0)
                        {
                            break;
                        }
                    }
                    catch { continue; }
                }
                if (-1 != opstate)
                {
                    msg = Global.language.msgLan.Read5GWIFIKEYSucc;
                    return true;
                }
            }
            msg = Global.language.msgLan.Read5GWIFIKEYFail + msg;
            return false;
        }

        public virtual bool ReadBAND(ref string band, ref string msg)
        {
            if (Global.USBInsert)
            {
                string stCmd = "AT*BAND?";

                // The serial path reads the band through ExecuteATCmd with key "*BAND:"; its bool
                // is the result.
                bool result = ExecuteATCmd(ref band, stCmd, ref msg);
                // 结果中找OK，找到则成功
                if (result)
                {
                    msg = Global.language.msgLan.ReadBANDSucc;
                }
                else
                {
                    msg = Global.language.msgLan.ReadBANDFail + msg;
                }

                return result;
            }
            else
            {
                string stCmd = "ubus call version get_band";
                string commomResult = "";

                bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                if (!String.IsNullOrEmpty(commomResult))
                {
                    if (commomResult.Contains("product"))
                    {
                        // Example: for {"product": {"strband": "B1/B3"}} the text after the first
                        // "strband" is ": \"B1/B3\"}}", and stripping colons, braces, quotes and
                        // spaces leaves "B1/B3". If "product" is present but "strband" is not,
                        // index [1] throws.
                        band = commomResult.Split(new string[] { "strband" }, StringSplitOptions.RemoveEmptyEntries)[1].Replace(":", "").Replace("}", "").Replace('"', ' ').Replace(" ", "");    
                    } 
                }

                // The JSON parse runs afterwards and overwrites the split result when
                // product.strband exists, so the text split only survives when the JSON lacks that
                // key.
                if (result && !String.IsNullOrEmpty(commomResult))
                {
                    var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(commomResult);
                    if (jObject.ContainsKey("product"))
                    {
                        jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jObject["product"].ToString());
                        if (jObject.ContainsKey("strband"))
                        {
                            band = jObject["strband"].ToString();
                        }
                    }
                }
                
                if (String.IsNullOrEmpty(band))
                {
                    msg = Global.language.msgLan.ReadBANDFail+ msg;
                    return false;
                }
                else
                {
                    msg = Global.language.msgLan.ReadBANDSucc;
                    return true; 
                } 
            }
        }

        private bool ReadSIMSSH()
        {
            // Runs GetSIM through Global.RunTaskWithTimeout with the argument 3 and returns its
            // result.
            bool rc = Global.RunTaskWithTimeout(() => { return GetSIM(); }, 3);
            return rc;
        }
        private bool GetSIM()
        {
            string msg = "";
            string commomResult = "";
            string stCmd = "ubus call sim get_sim_status";
            try
            {
                // Passes only on the exact text "sim_status": 1; an SSH failure, another status or
                // any exception gives false.
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg))
                {
                    int index = commomResult.IndexOf("\"sim_status\": 1");
                    if (-1 != index)
                    {
                        return true;
                    }
                }
            }
            catch
            { 
                return false;
            }
            return false;
        }
         
        public virtual bool ReadSIM(ref string sim, ref string msg)
        {
            if (Global.USBInsert)
            {
                string stCmd = "AT*SIMDETEC=1";

                {
                    string result = ExecCmd(stCmd, ref msg);
                    // 结果中判断SIM是否插入，插入则成功
                    //	10:55:13.364	CMD：AT*SIMDETEC=1
                    //10:55:13.460	OK	*SIMDETEC: 1,0
                    int index1 = result.IndexOf(Global.RESULT_OK);
                    // An inserted card needs an OK plus "*SIMDETEC: 1,SIM" or "*SIMDETEC: SIM";
                    // "SIM" is matched as a prefix after the colon.
                    int index2 = result.IndexOf("*SIMDETEC: 1,SIM");
                    int index3 = result.IndexOf("*SIMDETEC: SIM");
                    if (-1 != index1 && (-1 != index2 || -1 != index3))
                    {
                        sim = "SIM inserted";
                        msg = Global.language.msgLan.ReadSIMSucc;
                        return true;
                    }


                    // 结果中没有找到SIM卡，则表示没有插入SIM卡
                    int index4 = result.IndexOf("*SIMDETEC: NOS");
                    int index5 = result.IndexOf("*SIMDETEC: 1,NOS");
                    // "NOS" marks a missing card, and any other reply means the state could not be
                    // read; both cases continue to the failure message.
                    if (-1 != index4 || -1 != index5)
                    {
                        sim = "SIM not inserted";
                    }
                    else
                    {
                        sim = "SIM cannot read status";
                    }
                }
            }
            else
            {
                if (ReadSIMSSH())
                {
                    sim = "SIM inserted";
                    msg = Global.language.msgLan.ReadSIMSucc;
                    return true;
                }
                // On the SSH path any false result from the timed check is reported as no card
                // inserted.
                sim = "SIM not inserted";
            }
            msg = Global.language.msgLan.ReadSIMFail+"->"+msg;
            return false;
        }


        public virtual bool ReadSD(ref string sd, ref string msg)
        {
            // Only code "0" returns true; codes 1 to 3 set a descriptive sd text, and any other
            // code leaves the trimmed raw code in sd, all ending in failure.
            string stCmd = "AT+SDCARD?";

            string result = ExecCmd(stCmd,ref msg);
            // 结果中判断SD卡是否插入，插入则成功
            int index1 = result.IndexOf(Global.RESULT_OK);
            int index2 = result.IndexOf("+SDCARD:");

            if (-1 != index1 && -1 != index2)
            {
                
                // This assumes SPEC_OUTPUTBUFF is present after +SDCARD:. Otherwise Substring
                // throws.
                sd = result.Substring(index2 + "+SDCARD:".Length);
                int index3 = sd.IndexOf(Global.SPEC_OUTPUTBUFF);
                sd = sd.Substring(0, index3).Trim();

                //  0 inserted, 1 Filesys is not fat32, 2 cannot Read,3 not inserted
                if ("0".Equals(sd))
                {
                    sd = "SD inserted";
                    msg = Global.language.msgLan.ReadSDSucc;
                    return true;
                }
                else if ("1".Equals(sd))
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


        public virtual bool ReadWIFI(ref string  wifi, ref string msg)
        {
            // wifi starts as "UNKNOWN", so a missing key ends as UNKNOWN; newlines and tabs are
            // removed before parsing.
            wifi = "UNKNOWN";
            string stCmd = "ubus call router router_get_wifi_status";
            string commomResult = "";
            bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
            commomResult = commomResult.Replace("\n","").Replace("\t","");
            if (!String.IsNullOrEmpty(commomResult))
            {
                var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(commomResult);
                if (jObject.ContainsKey("wifi_status"))
                {
                    // The nested wifi_status object is parsed again from its text; STATUS_24G "1"
                    // becomes PASS, "0" FAIL and anything else UNKNOWN.
                    jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jObject["wifi_status"].ToString());
                    if (jObject.ContainsKey("STATUS_24G"))
                    {
                        wifi = jObject["STATUS_24G"].ToString();
                    }
                }
            }

            if ("1".Equals(wifi.Trim()))
            {
                wifi = "PASS";
                msg = Global.language.msgLan.ReadWIFISucc;
                return true;
            } 
            if ("0".Equals(wifi.Trim()))
            {
                wifi = "FAIL";
            }
            else
            {
                wifi = "UNKNOWN";
            }
            msg = Global.language.msgLan.ReadWIFIFail;
            return false;
        }

        public virtual bool Read5GWIFI(ref string wifi, ref string msg)
        {
            // Same parsing as ReadWIFI, reading STATUS_5G from the same router_get_wifi_status
            // output.
            wifi = "UNKNOWN";
            string stCmd = "ubus call router router_get_wifi_status";
            string commomResult = "";
            bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
            commomResult = commomResult.Replace("\n", "").Replace("\t", "");
            if (!String.IsNullOrEmpty(commomResult))
            {
                var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(commomResult);
                if (jObject.ContainsKey("wifi_status"))
                {
                    jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jObject["wifi_status"].ToString());
                    if (jObject.ContainsKey("STATUS_5G"))
                    {
                        wifi = jObject["STATUS_5G"].ToString();
                    }
                }
            }
            if ("1".Equals(wifi.Trim()))
            {
                wifi = "PASS";
                msg = Global.language.msgLan.Read5GWIFISucc;
                return true;
            }
            if ("0".Equals(wifi.Trim()))
            {
                wifi = "FAIL";
            }
            else
            {
                wifi = "UNKNOWN";
            }
            msg = Global.language.msgLan.Read5GWIFIFail;
            return false;
        }

        public virtual bool ReadCHARGER(ref string charger, ref string msg)
        {
            string stCmd = "ubus call version get_battery_info";
            string commomResult = "";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);

            // Codes are matched with the trailing comma, so "status": 0, does not match "status":
            // 01,. Only 0 (Charging) succeeds; 1, 2 and unknown states set a description and
            // return false, overriding the SSH result.
            if (commomResult.IndexOf("\"status\": 2,") != -1)
            {
                charger = "No battery";
                result = false;
            }
            else if (commomResult.IndexOf("\"status\": 0,") != -1)
            {
                charger = "Charging";
                result = true;
                msg = Global.language.msgLan.ReadCHARGERSucc;
            }
            else if (commomResult.IndexOf("\"status\": 1,") != -1)
            {
                charger = "Discharging";
                result = false;
            }
            else
            {
                charger = "UnknownState";
                result = false;
            }
            if (!result)
            {
                msg = Global.language.msgLan.ReadCHARGERFail + msg;
            }
            return result;
        }
         

        public virtual bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {
            // Each technology flag starts true, so one disabled in Global.rfCheckConfig counts as
            // passed and its out string is left as the caller gave it.
            bool gsmRes = true;
            bool tdRes = true;
            bool lteRes = true;
            bool wcdmaRes = true;

            msg = "";
            string stCmd = "";
            string commonResult = "";

            #region gsm
            if (Global.rfCheckConfig.Gsm)
            {
                gsmRes = false;
                gsm = "FAIL";
                stCmd = "AT*MRD_CDF=q,GsmCalData.nvm";
                commonResult = ExecCmd(stCmd, ref msg);
                // After CR and LF are removed, the echo, the value and OK run together; the echoed
                // command followed by "1" and "OK" is the only passing shape, so a query answering
                // 0 fails.
                commonResult = commonResult.Replace("\r", "").Replace("\n", "");
                int index1 = commonResult.IndexOf(Global.RESULT_OK);
                if (-1 != index1)
                {
                    int index2 = commonResult.IndexOf(@"AT*MRD_CDF=q,GsmCalData.nvm1OK");
                    if (-1 != index2)
                    {
                        gsm = "PASS";
                        gsmRes = true;
                    }
                }
                if (!gsmRes)
                {
                    // Each failure text is put in front of msg, so the failure message names the
                    // failing technology.
                    msg = Global.language.msgLan.GsmCheckFail + msg;
                }
            }
            #endregion
            #region TD
            if (Global.rfCheckConfig.Td)
            {
                tdRes = false;
                td = "FAIL";
                stCmd = "AT*MRD_CDF=q,TdCalData.nvm";
                commonResult = ExecCmd(stCmd, ref msg);

                commonResult = commonResult.Replace("\r", "").Replace("\n", "");
                int index1 = commonResult.IndexOf(Global.RESULT_OK);
                if (-1 != index1)
                {
                    int index2 = commonResult.IndexOf(@"AT*MRD_CDF=q,TdCalData.nvm1OK");
                    if (-1 != index2)
                    {
                        td = "PASS";
                        tdRes = true;
                    }
                }
                if (!tdRes)
                {
                    msg = Global.language.msgLan.TdCheckFail + msg;
                }
            }
            #endregion
            #region LTE
            if (Global.rfCheckConfig.Lte)
            {
                lteRes = false;
                lte = "FAIL";
                stCmd = "AT*MRD_CDF=q,LteCalData.nvm";
                commonResult = ExecCmd(stCmd, ref msg);
                commonResult = commonResult.Replace("\r", "").Replace("\n", "");
                int index1 = commonResult.IndexOf(Global.RESULT_OK);
                if (-1 != index1)
                {
                    int index2 = commonResult.IndexOf(@"AT*MRD_CDF=q,LteCalData.nvm1OK");
                    if (-1 != index2)
                    {
                        lte = "PASS";
                        lteRes = true;
                    }
                }
                if (!lteRes)
                {
                    msg = Global.language.msgLan.LteCheckFail + msg;
                }
            }
            #endregion
            #region wcdma
            if (Global.rfCheckConfig.Wcdma)
            {
                wcdma = "FAIL";
                wcdmaRes = false;

                // WCDMA needs two files: aplp_rf_analysis.nvm first, then aplp_rf_calibration.nvm,
                // which is queried only when the first passed; "PASS" is set only after both.
                stCmd = "AT*MRD_CDF=q,aplp_rf_analysis.nvm";
                commonResult = ExecCmd(stCmd, ref msg);
                commonResult = commonResult.Replace("\r", "").Replace("\n", "");
                int indexOK = commonResult.IndexOf(Global.RESULT_OK);
                if (-1 != indexOK)
                {
                    int indexNvm1 = commonResult.IndexOf(@"AT*MRD_CDF=q,aplp_rf_analysis.nvm1OK");
                    if (-1 != indexNvm1)
                    {
                        wcdmaRes = true;
                    }
                }

                if (wcdmaRes)
                {
                    // 读aplp_rf_calibration.nvm
                    stCmd = "AT*MRD_CDF=q,aplp_rf_calibration.nvm";
                    commonResult = ExecCmd(stCmd, ref msg);
                    commonResult = commonResult.Replace("\r", "").Replace("\n", "");
                    indexOK = commonResult.IndexOf(Global.RESULT_OK);
                    if (-1 != indexOK)
                    {
                        int indexNvm1 = commonResult.IndexOf(@"AT*MRD_CDF=q,aplp_rf_calibration.nvm1OK");
                        if (-1 != indexNvm1)
                        {
                            wcdma = "PASS";
                        }
                        else
                        {
                            wcdmaRes = false;
                        }
                    }
                    else
                    {
                        wcdmaRes = false;
                    }

                }

                if (!wcdmaRes)
                {
                    msg = Global.language.msgLan.WcdmaCheckFail + msg;
                }
            }
            #endregion

            // The overall result is true only when every enabled technology passed; on failure
            // RFCheckFail is put before the collected texts.
            if (gsmRes && tdRes && lteRes && wcdmaRes)
            {
                msg = Global.language.msgLan.RFCheckSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.RFCheckFail + msg;
            }
            return false;
        }
         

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

        public virtual bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            // Each name in contents becomes echo 1 > '/sys/class/leds/<name>/brightness', joined
            // with ";" and split back into one command per LED. Example: {"a","b"} gives two
            // commands. An empty array yields one empty command string. Success is the batch's
            // bool alone.
            msg = "";
            string res = "";

            string stLed = "";
            for (int i = 0; i < contents.Length; i++)
            {
                stLed += "echo 1 > '/sys/class/leds/" + EscapeSingleQuoted(contents.ElementAt(i)) + "/brightness'";
                if (i != contents.Length - 1)
                {
                    stLed += ";";
                }
            }
            string[] stCmds = stLed.Split(';');
            bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref res, ref msg);
            if (readResult)
            {
                msg = Global.language.msgLan.LedOnSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.LedOnFail;
                return false;
            }
        }


        public virtual bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {
           
            // Same construction as LedOn but writing 0 to each brightness file.
            msg = "";
            string res = "";
            string stLed = "";
            for (int i = 0; i < contents.Length; i++)
            {
                stLed += "echo 0 > '/sys/class/leds/" + EscapeSingleQuoted(contents.ElementAt(i)) + "/brightness'";
                if (i != contents.Length - 1)
                {
                    stLed += ";";
                }
            }
            string[] stCmds = stLed.Split(';');
            bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref res,ref msg);
            if (readResult)
            {
                msg = Global.language.msgLan.LedOffSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.LedOffFail;
                return false;
            }
        }


        public virtual bool WriteBand(string bandW, ref string msg)
        {
            string commonResult = "";
            string stCmd = "AT*BAND=" + bandW;
            // Three serial steps on one AsyncSerialPort with TIME_OUT_5S, and no port check: set
            // the band with AT*BAND=, then delete and rewrite the gki file. Each step must reply
            // with RESULT_OK before the next is sent.
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            asyncSerialPort.Timeout(Global.TIME_OUT_5S);
            commonResult = asyncSerialPort.SyncSendData(stCmd, ref msg, Global.SPEC_OUTPUTBUFF, true);
            if (-1 == commonResult.IndexOf(Global.RESULT_OK))
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }
            stCmd = "AT*MRD_CDF=D,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
            commonResult = asyncSerialPort.SyncSendData(stCmd, ref msg, Global.SPEC_OUTPUTBUFF, true);
            if (-1 == commonResult.IndexOf(Global.RESULT_OK))
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }

            stCmd = "AT*MRD_CDF=W,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
            commonResult = asyncSerialPort.SyncSendData(stCmd, ref msg, Global.SPEC_OUTPUTBUFF, true);
            if (-1 == commonResult.IndexOf(Global.RESULT_OK))
            {
                msg = Global.language.msgLan.WriteBANDFail;
                return false;
            }
             

            msg = Global.language.msgLan.WriteBANDSucc;
            return true;
        }


        /// <summary>
        /// 3G和4G的RSSI获取方式都是 AT+CESQ，其中，3G从返回结果中+CESQ:99,99,255,255,15,80中的第三个值255得到;
        /// 4G从返回结果中+CESQ:99,99,255,255,15,80中的第六个值80从80-141得到，即-61
        /// </summary>
        /// <param name="rssi2g"></param>
        /// <param name="rssi3g"></param>
        /// <param name="rssi4g"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            string stCmd = "AT+CESQ";
            string result = ExecCmd(stCmd,ref msg);
            // CR and LF are removed, then the fields are taken between "+CESQ:" and the first "OK"
            // after it.
            result = result.Replace("\r", "").Replace("\n", "");
            if (-1 != result.IndexOf(Global.RESULT_OK))
            {
                result = result.Substring(result.IndexOf("+CESQ:") + "+CESQ:".Length);
                result = result.Substring(0, result.IndexOf("OK"));
                // The reply needs at least six comma-separated fields; with fewer, rssis[5]
                // throws.
                string[] rssis = result.Split(',');

                rssi2g = rssis[0];
                rssi3g = rssis[2];
                rssi4g = rssis[5];

                // The value 99 means not known or not detectable.
                // The value 255 means not known or not detectable.
                // The value 255 means not known or not detectable
                if ("99".Equals(rssi2g.Trim()))
                {
                    rssi2g = "";
                }
                if ("255".Equals(rssi3g.Trim()))
                {
                    rssi3g = "";
                }
                if ("255".Equals(rssi4g.Trim()))
                {
                    rssi4g = "";
                }

                // -141dbm ~ -44dbm
                if (!String.IsNullOrEmpty(rssi4g) && !"0".Equals(rssi4g))
                {
                    // Example: "44" becomes 44-141 = -97. A field of "0" is left as "0" rather
                    // than converted, and a non-numeric field makes Convert.ToInt32 throw.
                    rssi4g = (Convert.ToInt32(rssi4g) - 141 ).ToString();
                }

                // Success means only that OK was present; fields emptied by the 99 and 255 checks
                // still return true.
                msg = Global.language.msgLan.RFRSSICheckSucc;
                return true;
            }


            msg = Global.language.msgLan.RFRSSICheckFail;
            return false;

        }


        /// <summary>
        /// 按键测试准备：
        /// 开启查询接口时，读取/proc/has_keys并重建/tmp/keytest；
        /// 否则将/tmp下的wpstest、restoretest、restorekey、keytest置0并确认四个值都为0。
        /// </summary>
        /// <param name="haskey"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool KeyTest(ref string haskey, ref string msg)
        {
            // Only an exact "YES" selects query mode; haskey then receives the /proc/has_keys text
            // with CR and LF removed, and /tmp/keytest is recreated empty for ReadKeyTest to read.
            if ("YES".Equals(Global.funcTestCfg.QueryInterfaceOfKeytest))
            {
                string stCmd1 = "cat /proc/has_keys";
                string stCmd2 = "rm -f /tmp/keytest";
                string stCmd3 = "touch /tmp/keytest";
                string[] stCmds ={stCmd1, stCmd2, stCmd3 };
                SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds, ref haskey, ref msg);
                haskey = haskey.Replace("\r", "").Replace("\n", "");
                // In query mode only an empty combined output fails.
                if (string.IsNullOrEmpty(haskey))
                {
                    msg =  Global.language.msgLan.KeyTestFail + "[QueryInterfaceOfKeytest]";
                    return false;
                }
            }
            else {
             
                string stCmd1 = "echo 0 > /tmp/wpstest";
                string stCmd2 = "echo 0 > /tmp/restoretest";
                string stCmd3 = "echo 0 > /tmp/restorekey";
                string stCmd4 = "echo 0 > /tmp/keytest";
                string stCmd5 = "cat /tmp/wpstest";
                string stCmd6 = "cat /tmp/restoretest";
                string stCmd7 = "cat /tmp/restorekey";
                string stCmd8 = "cat /tmp/keytest";
                string[] stCmds = { stCmd1, stCmd2, stCmd3, stCmd4, stCmd5, stCmd6, stCmd7, stCmd8 };
                haskey = "";
                SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds, ref haskey,ref msg);
                haskey = haskey.Replace("\r", "").Replace("\n", "").Trim();

                // Counts every "0" in the combined output and passes only at exactly four, so a
                // fifth "0" anywhere fails just as a missing one does.
                int count = 0;
                for (int i = 0; i < haskey.Length; i++)
                {
                    if (haskey[i] == '0')
                    {
                        count++;
                    }
                }
                if (count != 4)
                {
                    msg = Global.language.msgLan.KeyTestFail;
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// 返回true代表通过，否则调整
        /// </summary>
        /// <param name="hasKey"></param>
        /// <param name="mifikey"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadKeyTest(string hasKey, ref string mifikey, ref string msg)
        {
            // hasKey is the comma list from KeyTest; each non-empty name must occur in
            // /tmp/keytest, and every missing one is added to msg in brackets. Example: hasKey
            // "wps,reset" with file text "wps" fails with "[reset]".
            bool realKeyTestValue = true;
            string commonResult = "";
            
            if ("YES".Equals(Global.funcTestCfg.QueryInterfaceOfKeytest))
            {
                string stCmd8 = "cat /tmp/keytest";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd8, ref commonResult, ref msg);
                commonResult = commonResult.Replace("\r", "").Replace("\n", "");                 
                string[] haskeys = hasKey.Split(',');
                
                foreach (String key in haskeys)
                {
                    // With the PS09 flag the key list is not compared: the test passes once the
                    // file contains "restore".
                    if (Global.oneKeyRead.PS09)
                    {
                        realKeyTestValue = false;
                        if (-1 != commonResult.IndexOf("restore"))
                        {
                            realKeyTestValue = true;
                            break;
                        }
                    }else  if (!String.IsNullOrEmpty(key) && -1 == commonResult.IndexOf(key))
                    {
                        msg = msg + "[" + key + "]";
                        realKeyTestValue = false;
                    }
                }
                
            }
            else {
                string stCmd5 = "cat /tmp/wpstest";
                string stCmd6 = "cat /tmp/restoretest";
                string stCmd7 = "cat /tmp/restorekey";
                string stCmd8 = "cat /tmp/keytest";
                string[] stCmds = {stCmd5, stCmd6, stCmd7, stCmd8 };
                SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds, ref commonResult,ref msg);
                // CRLF pairs become ";" and the text is split at ":"; each piece containing "1",
                // "restore" or "wps" counts once, and the total must equal funcTestCfg.CPEkeynum,
                // whose non-numeric value makes Convert.ToInt16 throw.
                string[] temp = commonResult.Replace("\r\n",";").Split(':');
                int count = 0;
                for(int i = 0; i < temp.Length; i++)
                {
                    //为1或者restore的计数
                    //非0的都算1
                    if(temp[i].Contains("1") || temp[i].Contains("restore") || temp[i].Contains("wps"))
                    {
                        count++;
                    }
                }
                realKeyTestValue = count == Convert.ToInt16(Global.funcTestCfg.CPEkeynum);
            }

             
            if (!realKeyTestValue)
            {
                msg = Global.language.msgLan.KeyTestFail + msg;
            }
            else
            {
                // On success the text already in msg comes before the success message.
                msg = msg + Global.language.msgLan.KeyTestSucc;
            }
            return realKeyTestValue;
            
        }


        /// <summary>
        /// 读lanMAC
        ///  iwpriv ra0 e2p 28 ==> 0x1816==>  16 18
        ///  iwpriv ra0 e2p 2a ==> 0xa3fc==>  fc a3
        ///  iwpriv ra0 e2p 2c ==> 0x7f00==>  00 7f 
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadLanMAC(ref string wifimac, ref string msg)
        {
            {
                string stCmd1 = "iwpriv ra0 e2p 28";
                string stCmd2 = "iwpriv ra0 e2p 2a";
                string stCmd3 = "iwpriv ra0 e2p 2c";
                string[] stCmds = { stCmd1, stCmd2, stCmd3 };
                string commomResult = "";
                // Same read and byte swap as ReadWIFIMAC but at offsets 28, 2a and 2c; the
                // lowercase "[0x002a]" marker matches because the output is lowercased first.
                bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref commomResult,ref msg);
                string resTemp = "";
                commomResult = commomResult.ToLower();
                int index1, index2, index3;
                index1 = commomResult.IndexOf("[0x0028]:0x");
                index2 = commomResult.IndexOf("[0x002a]:0x");
                index3 = commomResult.IndexOf("[0x002c]:0x");
                if (result && index1 != -1 && index2 != -1 && index3 != -1)
                {

                    resTemp = commomResult.Substring(index1 + "[0x0028]:0x".Length, 4);
                    string wmac1 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    resTemp = commomResult.Substring(index2 + "[0x002a]:0x".Length, 4);
                    string wmac2 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    resTemp = commomResult.Substring(index3 + "[0x002c]:0x".Length, 4);
                    string wmac3 = resTemp.Substring(2, 2) + ":" + resTemp.Substring(0, 2);
                    wifimac = wmac1 + ":" + wmac2 + ":" + wmac3;
                    msg = Global.language.msgLan.ReadLanMACSucc;
                    return true;
                }
                msg = Global.language.msgLan.ReadLanMACFail;
                return false;
            }
        }


        /// <summary>
        /// 写Lan口MAC
        /// </summary>
        /// <param name="lanMAC"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool WriteLanMAC(string lanMAC, ref string msg)
        {
            string stCmd = "";
            string stCmd1 = "";
            string stCmd2 = "";
            string m1 = "";
            string m2 = "";
            string m3 = "";
            // m1 to m3 from Global.SplitWifiMac go to offsets 28, 2a and 2c, the words ReadLanMAC
            // reads back. CR and LF are stripped before the non-empty test, so output of only line
            // breaks counts as failure.
            Global.SplitWifiMac(lanMAC, ref m1, ref m2, ref m3);
            stCmd = "iwpriv ra0 e2p 28=" + m1;
            stCmd1 = "iwpriv ra0 e2p 2a=" + m2;
            stCmd2 = "iwpriv ra0 e2p 2c=" + m3;

            string[] stCmds = { stCmd, stCmd1, stCmd2 };

            string commonResult = "";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref commonResult,ref msg);
            commonResult = commonResult.Replace("\r", "").Replace("\n", "");
            if (!result|| String.IsNullOrEmpty(commonResult) )
            {
                msg = Global.language.msgLan.WriteLanMACFail + msg;
                return false;
            }
            msg = Global.language.msgLan.WriteLanMACSucc;
            return true;
        }


        
        /// <summary>
        /// 设置Mifi USB方式为Linux方式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool LinuxMifiUSBMode(ref string msg)
        {
            // Deletes with =D, then writes mode 4, which ReadMifiUSBMode reports as Linux mode.
            string stCmd = "AT+MIFIUSBMODE=D";

            string result = ExecCmd(stCmd, ref msg);
            // 结果中找OK，找到则成功
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + msg;
                return false;
            }

            
            stCmd = "AT+MIFIUSBMODE=W,4";
            result = ExecCmd(stCmd, ref msg);

            // 结果中找OK，找到则成功
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + "[Linux]";
                return false;
            }
            msg = Global.language.msgLan.WriteMifiUSBModeSucc + "[Linux]";
            return true;
        }

        /// <summary>
        /// 设置Mifi USB方式为Windows方式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool WindowsMifiUSBMode(ref string msg)
        {
            // Same two steps as LinuxMifiUSBMode with mode 5, which ReadMifiUSBMode reports as
            // Windows mode.
            string stCmd = "AT+MIFIUSBMODE=D";

            string result = ExecCmd(stCmd, ref msg);
            // 结果中找OK，找到则成功
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + msg;
                return false;
            }

            stCmd = "AT+MIFIUSBMODE=W,5";
            result = ExecCmd(stCmd, ref msg);

            // 结果中找OK，找到则成功
            if (-1 == result.IndexOf("OK"))
            {
                msg = Global.language.msgLan.WriteMifiUSBModeFail + "[Windows]";
                return false;
            }
            msg = Global.language.msgLan.WriteMifiUSBModeSucc + "[Windows]";
            return true;
        }

        /// <summary>
        /// 读取MifiUSB方式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool ReadMifiUSBMode(ref string usbMode, ref string msg)
        {
            string stCmd = "AT+MIFIUSBMODE=R";
            string result = ExecCmd(stCmd, ref msg);
            // After CR and LF are removed the value and the final OK must touch:
            // "+MIFIUSBMODE:4\r\nOK" becomes "+MIFIUSBMODE:4OK". Spaces are kept, so a space after
            // the colon matches neither mode.
            result = result.Replace("\r", "").Replace("\n", "");
            if (-1 != result.IndexOf("+MIFIUSBMODE:4OK"))
            {
                usbMode = "Linux mode";
            }
            else if (-1 != result.IndexOf("+MIFIUSBMODE:5OK"))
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
        /// 添加用户
        /// mkdir /home
        /// mkdir /home/用户名
        /// (echo 密码;sleep 1; echo 密码)|adduser 用户名>/dev/null
        /// cat /etc/passwd
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public virtual bool AddUser(string user, string password, ref string msg)
        {
            string stCmd1 = "mkdir /home ";
            string stCmd2 = "mkdir '/home/" + EscapeSingleQuoted(user) + "'";
            // The user and password are escaped for single quotes, and the password is echoed
            // twice, one second apart, into adduser's input.
            string stCmd3 = string.Format("(echo '{0}';sleep 1; echo '{1}')|adduser '{2}'>/dev/null", EscapeSingleQuoted(password), EscapeSingleQuoted(password), EscapeSingleQuoted(user));
            string stCmd4 = "cat /etc/passwd";
            string[] stCmds = { stCmd1, stCmd2, stCmd3, stCmd4 };
            string commomResult = "";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommands(stCmds,ref commomResult, ref msg);
            commomResult = commomResult.Replace("\r", "").Replace("\n", "");
            // Success is read from the /etc/passwd dump with line breaks removed, looking for
            // /home/<user>:/bin/ash; the batch's bool is not used.
            if (-1 != commomResult.IndexOf("/home/" + user + ":/bin/ash"))
            {
                msg = Global.language.msgLan.AddUserSucc;
                return true;
            }
            msg = Global.language.msgLan.AddUserFail + msg;
            return false;
        }

        public virtual bool ExistKeyTest(ref string msg)
        {
            // Base version reports success without checking anything.
            return true;
        }

        public virtual bool DeleteIMSIInfo(ref string msg)
        {
            string commonResult = "";
            string stCmd = "ubus call version del_imsi_info";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd,ref commonResult,ref msg);
            commonResult = commonResult.Replace("\r", "").Replace("\n", "");
            // Any setting_response key counts as success, whatever its value.
            int index = commonResult.IndexOf("\"setting_response\": \"");
            if (-1 != index)
            {
                msg = "Delete IMSI Info Successful!";
                return true;
            }
            msg = "Delete IMSI Info Failed!";

            return   false; 
        }

        public virtual bool DelUser(string user, ref string msg)
        {
            string stCmd = "cat /etc/passwd";
            string commomResult = "";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
            string[] ress = commomResult.Split('\n');
            for (int i = 0; i < ress.Length; i++)
            {
                if (-1 != ress[i].IndexOf("/home/" + user + ":/bin/ash"))
                {
                    // The line number is one-based for sed: a match at ress[3] sends sed -i "4d"
                    // /etc/passwd.
                    stCmd = string.Format("sed -i \"{0}d\" /etc/passwd", i + 1);
                    return SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                }
            }
            // Returns true when no line matches, so removing an absent user succeeds; only the
            // first matching line is deleted.
            return true;
        }

        public virtual bool SetSSH(SSHStatus status, ref string msg)
        {
            string stCmd = "ubus call router router_set_ssh_onoff '{\"enable\":\"1\"}'";
            // Any status other than On, UnKnown included, sends enable 0. Success is any "OK" in
            // the reply.
            if (status != SSHStatus.On)
            {
                stCmd = "ubus call router router_set_ssh_onoff '{\"enable\":\"0\"}'";
            }
            string commomResult = "";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
            if (-1 != commomResult.IndexOf("OK"))
            {
                return true;
            }
            return false;
        }

        public virtual bool CheckSSH(ref SSHStatus status, ref string msg)
        {
            // status is reset to UnKnown first, so it stays UnKnown and the result is false when
            // neither exact ssh_on value appears.
            status = SSHStatus.UnKnown;
            string stCmd = "ubus call router router_get_ssh_onoff ";
            string commomResult = "";
            bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
            if (-1 != commomResult.IndexOf("\"ssh_on\": \"0\""))
            {
                status = SSHStatus.Off;
                return true;
            }
            else if (-1 != commomResult.IndexOf("\"ssh_on\": \"1\""))
            {
                status = SSHStatus.On;
                return true;
            }
            return false;
        }


        public virtual bool ReadCIMI(ref string cimi, ref string msg)
        {
            string stCmd = "AT+CIMI";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string commomResult = asyncSerialPort.SyncSendData(stCmd, ref msg, Global.SPEC_OUTPUTBUFF, true);
            if (-1 != commomResult.IndexOf("OK"))
            {
                int index1 = commomResult.IndexOf("CIMI");
                int index2 = commomResult.IndexOf("OK");
                // Example: "AT+CIMI\r\n12345\r\nOK" has "CIMI" at 3 and OK at 16, so Substring(7,
                // 9) gives "\r\n12345\r\n", which the CR/LF removal turns into "12345".
                cimi = commomResult.Substring(index1+4, index2 - index1-4);
                cimi = cimi.Replace("\r", "").Replace("\n", "");
                return true;
            } 
            return false;    
        }

        public virtual bool CPIN(ref string msg)
        {
            string stCmd = "AT+CPIN?";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            string commomResult = asyncSerialPort.SyncSendData(stCmd, ref msg,Global.SPEC_OUTPUTBUFF,true);
            // Needs both OK and READY in the reply; msg is replaced only on failure.
            if (-1 != commomResult.IndexOf("OK") && -1 != commomResult.IndexOf("READY"))
            {
                return true;
            }
            else
            {
                msg = "SIM Card Exception!";
                return false;
            }
        }

        public virtual bool MEPCG(ref string res, ref string msg)
        {

            #region meid
            string stCmd = "at*mepcg=\"PN\"";
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            // The raw reply goes into res, and the method returns true whatever it contains.
            res = asyncSerialPort.SyncSendData(stCmd, ref msg, Global.SPEC_OUTPUTBUFF,true);
            #endregion
            return true;
        }

        public virtual bool CFUN(int status, ref string msg)
        {
            // Example: status 0 sends AT+CFUN=0; the null prefix is not read by SetatCmdInfo.
            string stCmd = string.Format("AT+CFUN={0}",status);
            return SetatCmdInfo(stCmd, null, ref msg);
        }

        public virtual bool SDIO3(ProductionModeType mode, ref string msg)
        {  
            return true;  
        }

        public virtual bool BandSupport(ref string bandSupport, ref string msg)
        {
           {
                string stCmd = "AT*BANDSUPPORT?";

                // Serial only; it uses the same success and failure texts as ReadBAND, with the
                // key "*BANDSUPPORT:".
                bool result = ExecuteATCmd(ref bandSupport, stCmd, ref msg);
                // 结果中找OK，找到则成功
                if (result)
                {
                    msg = Global.language.msgLan.ReadBANDSucc;
                }
                else
                {
                    msg = Global.language.msgLan.ReadBANDFail + msg;
                }

                return result;
            }
        }


        public virtual bool ReadLteBand(ref string lteBand, ref string msg)
        {
           if(Global.USBInsert)
            {
                string stCmd = "AT*LTEBAND?";

                bool result = ExecuteATCmd(ref lteBand, stCmd, ref msg);
                // 结果中找OK，找到则成功
                if (result)
                {
                    msg = Global.language.msgLan.ReadBANDSucc + "[LTE]";
                }
                else
                {
                    msg = Global.language.msgLan.ReadBANDFail + "[LTE]" + msg;
                }
                return result;
            }
            else
            {
                string commonResult = "";
                // The text after the first ":" with quotes removed becomes lteBand, e.g.
                // "lteband": "1,3" gives " 1,3" with its leading space. The method returns true
                // whenever the SSH call succeeds, even when no ":" was found.
                string stCmd = "ubus call version  get_lteband | grep lteband";
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commonResult, ref msg))
                {
                    var tempBand = commonResult.Split(':');
                    if (null != tempBand && tempBand.Length > 1)
                    {
                        lteBand = tempBand[1].Replace("\"", "");
                    }
                    return true;
                }
                return false;
            }
        }

        public virtual bool WriteLteBand(string lteBand, ref string msg)
        {
            return true;
        }


        public virtual bool SyncBandGki(ref string msg)
        {
            string commonResult = "";
            string stCmd = "";
            // Same delete and rewrite of the gki file as WriteBand without setting a band; only
            // the rewrite's reply is checked for OK.
            AsyncSerialPort asyncSerialPort = new AsyncSerialPort(Global.serialsConfig);
            asyncSerialPort.Timeout(Global.TIME_OUT_5S);

            stCmd = "AT*MRD_CDF=D,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
            commonResult = asyncSerialPort.SyncSendData(stCmd, ref msg, Global.SPEC_OUTPUTBUFF, true);

            stCmd = "AT*MRD_CDF=W,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
            commonResult = asyncSerialPort.SyncSendData(stCmd, ref msg, Global.SPEC_OUTPUTBUFF, true);
            if (-1 == commonResult.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail";
                return false;
            }

            return true;
        }

        public virtual bool CheckSlic(ref string msg)
        {
            return true;
        }

        public virtual bool ReadVerInternal(ref string cpVerOwn, ref string cpVerTimeOwn, ref string msg)
        {
            if (Global.USBInsert)
            {
                // Mirrors ReadCPVer with AT*READOWNVER and the internal_* JSON keys; the SSH path
                // needs only the version, not the time.
                string stCmd = "AT*READOWNVER";
                string result = ExecCmd(stCmd,ref msg);
                int indexFlagS = result.LastIndexOf(Global.RESULT_OK);
                int indexVer = result.IndexOf("release_version:");
                int indexTime = result.IndexOf("release_time:");
                if (-1 != indexVer && (indexFlagS > indexTime && indexTime > indexVer))
                {
                    string strVersion = result.Substring(indexVer + "release_version:".Length);
                    if (strVersion.Contains("\r\n"))
                    {
                        cpVerOwn = strVersion.Substring(0, strVersion.IndexOf("\r\n"));
                    }
                    else if (strVersion.Contains(Global.SPEC_OUTPUTBUFF))
                    {
                        cpVerOwn = strVersion.Substring(0, strVersion.IndexOf(Global.SPEC_OUTPUTBUFF));
                    }
                    else
                    {
                        cpVerOwn = "";
                    }

                    string strTime = result.Substring(indexTime + "release_time:".Length);
                    if (strTime.Contains("\r\n"))
                    {
                        cpVerTimeOwn = strTime.Substring(0, strTime.IndexOf("\r\n"));
                    }
                    else if (strTime.Contains(Global.SPEC_OUTPUTBUFF))
                    {
                        cpVerTimeOwn = strTime.Substring(0, strTime.IndexOf(Global.SPEC_OUTPUTBUFF));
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
                string stCmd = "ubus call version get_version";
                string commomResult = "";
                if (SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg))
                {
                    if (!String.IsNullOrEmpty(commomResult))
                    {
                        var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(commomResult);
                        if (jObject.ContainsKey("version_info"))
                        {
                            jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jObject["version_info"].ToString());
                            if (jObject.ContainsKey("internal_baseband_version"))
                            {
                                cpVerOwn = jObject["internal_baseband_version"].ToString();
                            }
                            if (jObject.ContainsKey("internal_baseband_build_time"))
                            {
                                cpVerTimeOwn = jObject["internal_baseband_build_time"].ToString();
                            } 
                        }
                    }
                }
           
                if (!string.IsNullOrEmpty(cpVerOwn))
                {
                    msg = msg = "读取CP内部版本号成功";
                    return true;
                } 
            }
            msg = "读取CP内部版本号失败";
            return false;   
        }
         
        public virtual bool Switch_card(SimCardType sIM, ref string msg)
        { 
            // Base version reports success without switching anything.
            return true;
        }

        public virtual bool ReadVCARDID(ref string vid, ref string msg)
        { 
            if (Global.USBInsert)
            { 
                string stCmd = "AT*VIRTUALICCID?";
                string result = ExecCmd(stCmd, ref msg);
                // Any ERROR in the reply fails before extraction; HandleCmd turns the command into
                // the key "*VIRTUALICCID:".
                if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
                {
                    msg = Global.language.msgLan.ReadVCARDFail + msg;
                    return false;
                }

                string cmdIndex = HandleCmd(stCmd);
                bool resultFlag = GetReadValue(result, cmdIndex, ref vid);
                if (!resultFlag)
                {
                    msg = Global.language.msgLan.ReadVCARDFail + msg;
                    return false;
                }
            }
            else
            {
                string stCmd = "ubus call multi_card get_virtualiccid";
                string commomResult = "";
                // The SSH path reads response.virtualiccid from the multi_card object; vid keeps
                // its incoming value when the key is missing, and only its emptiness decides the
                // result.
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                if (!String.IsNullOrEmpty(commomResult))
                {
                    var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(commomResult);
                    if (jObject.ContainsKey("response"))
                    {
                        jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jObject["response"].ToString());
                        if (jObject.ContainsKey("virtualiccid"))
                        {
                            vid = jObject["virtualiccid"].ToString();
                        }
                    }
                }

                if (String.IsNullOrEmpty(vid))
                {
                    msg = Global.language.msgLan.ReadVCARDFail + msg;
                    return false;
                } 
            }
            msg = Global.language.msgLan.ReadVCARDSucc;
            return true;
        }

        public virtual bool WriteVCARDID(string vid, ref string msg)
        { 
            if (Global.USBInsert)
            {
                // Success on either path is any "OK" in the reply; the SSH path writes through the
                // doublecard ubus object.
                string stCmd = string.Format("AT*VIRTUALICCID=W,{0}", vid);
                string result = ExecCmd(stCmd, ref msg);
                if (-1 == result.IndexOf("OK"))
                {
                    msg = "写虚拟卡号失败";
                    return false;
                }
            }
            else
            {
                string stCmd = "ubus call doublecard set_virtualiccid  '{\"virtualiccid\":\"" + EscapeSingleQuoted(vid) + "\"}'";
                string commonResult = "";
                bool result = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commonResult, ref msg);
                if (-1 == commonResult.IndexOf("OK"))
                {
                    msg = "写虚拟卡号失败";
                    return false;
                } 
            }
            msg = "写虚拟卡号成功";
            return true; 
        }

        public virtual bool ReadChipId(ref string chipId, ref string msg)
        { 
            if (Global.USBInsert)
            {
                string stCmd = "AT+GETCHIPUID?";
                string result = ExecCmd(stCmd, ref msg);
                // Same shape as ReadVCARDID: the serial key becomes "+GETCHIPUID:", and the SSH
                // path reads response.chipuid from doublecard get_chipuid.
                if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
                {
                    msg = Global.language.msgLan.ReadChipIDFail + msg;
                    return false;
                }

                string cmdIndex = HandleCmd(stCmd);
                bool resultFlag = GetReadValue(result, cmdIndex, ref chipId);
                if (!resultFlag)
                {
                    msg = Global.language.msgLan.ReadChipIDFail + msg;
                    return false;
                }
            }
            else
            {
                string stCmd = "ubus call doublecard get_chipuid";
                string commomResult = "";
                bool readResult = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref commomResult, ref msg);
                if (!String.IsNullOrEmpty(commomResult))
                {
                    var jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(commomResult);
                    if (jObject.ContainsKey("response"))
                    {
                        jObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(jObject["response"].ToString());
                        if (jObject.ContainsKey("chipuid"))
                        {
                            chipId = jObject["chipuid"].ToString();
                        }
                    }
                }

                if (String.IsNullOrEmpty(chipId))
                {
                    msg = Global.language.msgLan.ReadChipIDFail + msg;
                    return false;
                } 
            }
            msg = Global.language.msgLan.ReadChipIDSucc;
            return true;
        }


        public virtual bool GetCurCard(ref string cur, ref string msg)
        { 
            string stCmd = "AT+DOUBLECARD?";
            // Serial only, and it reuses the ChipID failure texts. Example: an extracted value
            // "1,0,2" yields "2"; fewer than three fields makes Split(',')[2] throw. On success
            // msg keeps the transport text.
            string result = ExecCmd(stCmd,ref msg);
            if (-1 == result.IndexOf("OK") || -1 != result.IndexOf("ERROR"))
            {
                msg = Global.language.msgLan.ReadChipIDFail + msg;
                return false;
            }

            string cmdIndex = HandleCmd(stCmd); 
            bool resultFlag = GetReadValue(result, cmdIndex, ref cur);
            if (!resultFlag)
            {
                msg = Global.language.msgLan.ReadChipIDFail + msg;
                return false;
            }
            cur = cur.Split(',')[2];
            return true;
             
        }
         


        public virtual bool SetatCmdInfo(string stCmd, string prefix, ref string msg)
        {
            // Unlike ExecuteATCmd there is no port check and no reply parsing; the result is
            // SyncSendData's bool, and the reply stays in msg. The prefix parameter is not read.
            SerialTool serialTool = new SerialTool(Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
            bool readResult = serialTool.SyncSendData(stCmd, ref msg, Global.RESULT_OK_BYTH_COMM, Global.SPEC_OUTPUTBUFF, true);
            serialTool.Close();
            return readResult;
        }

        #region PS05 获取投屏宝信息
        /// <summary>
        /// 读取投屏宝nal信息
        /// </summary>
        /// <param name="nal"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadNal(ref string nal, ref string msg)
        {
            string deviceInfo = "";
            // Each screen-casting read fetches the whole get_screen_casting_info JSON and picks
            // one field under screen_casting_info; a missing field is swallowed by the catch, and
            // the result depends only on whether nal ends non-empty, including a value the caller
            // passed in.
            if (ReadScreenInfo(ref deviceInfo, ref msg) && !string.IsNullOrEmpty(deviceInfo))
            {
                var jData = (JObject)JsonConvert.DeserializeObject(deviceInfo);
                try
                {
                    nal = jData["screen_casting_info"]["nal"].ToString();
                }
                catch (Exception ex)
                {
                }
            }
            if (string.IsNullOrEmpty(nal))
            {
                msg = "读取投屏宝信息失败[Nal].";
                return false;
            }
            else
            {
                msg = "读取投屏宝信息成功[Nal].";
                return true;
            }
        }
        /// <summary>
        /// 写入nal信息
        /// </summary>
        /// <param name="nal"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteNal(string nal, ref string msg)
        {
            // Example: WriteNal("abc") builds the member "nal":"abc", which WriteScreenInfo sends
            // as set_screen_casting_info '{"nal":"abc"}'.
            string tmp = "\"nal\":\"" + nal + "\"";
            if (WriteScreenInfo(tmp, ref msg))
            {
                msg = "投屏宝信息写入成功[Nal].";
                return true;
            }
            else
            {
                msg = "投屏宝信息写入失败[Nal].";
                return false;
            }
        }

        /// <summary>
        /// 读取投屏宝模组名信息
        /// </summary>
        /// <param name="deviceModel"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadDeviceModel(ref string deviceModel, ref string msg)
        {
            string deviceInfo = "";
            // Same pattern as ReadNal for the device_model field.
            if (ReadScreenInfo(ref deviceInfo, ref msg) && !string.IsNullOrEmpty(deviceInfo))
            {
                var jData = (JObject)JsonConvert.DeserializeObject(deviceInfo);
                try
                {
                    deviceModel = jData["screen_casting_info"]["device_model"].ToString();
                }
                catch (Exception ex)
                {
                }
            }
            if (string.IsNullOrEmpty(deviceModel))
            {
                msg = "读取投屏宝信息失败[DeviceModel].";
                return false;
            }
            else
            {
                msg = "读取投屏宝信息成功[DeviceModel].";
                return true;
            }
        }

        /// <summary>
        /// 写入模组名信息
        /// </summary>
        /// <param name="deviceModel"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteDeviceModel(string deviceModel, ref string msg)
        {
            // Same member-fragment pattern as WriteNal, with the key device_model.
            string tmp = "\"device_model\":\"" + deviceModel + "\"";
            if (WriteScreenInfo(tmp, ref msg))
            {
                msg = "投屏宝信息写入成功[DeviceModel].";
                return true;
            }
            else
            {
                msg = "投屏宝信息写入失败[DeviceModel].";
                return false;
            }
        }

        /// <summary>
        /// 读取投屏宝QC号信息
        /// </summary>
        /// <param name="customerCode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadCustomerCode(ref string customerCode, ref string msg)
        {
            string deviceInfo = "";
            // Same pattern as ReadNal for the customer_code field.
            if (ReadScreenInfo(ref deviceInfo, ref msg) && !string.IsNullOrEmpty(deviceInfo))
            {
                var jData = (JObject)JsonConvert.DeserializeObject(deviceInfo);
                try
                {
                    customerCode = jData["screen_casting_info"]["customer_code"].ToString();
                }
                catch (Exception ex)
                {
                }
            }
            if (string.IsNullOrEmpty(customerCode))
            {
                msg = "读取投屏宝信息失败[CustomerCode].";
                return false;
            }
            else
            {
                msg = "读取投屏宝信息成功[CustomerCode].";
                return true;
            }
        }

        /// <summary>
        /// 写入QC号信息
        /// </summary>
        /// <param name="customerCode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteCustomerCode(string customerCode, ref string msg)
        {
            // Same member-fragment pattern as WriteNal, with the key customer_code.
            string tmp = "\"customer_code\":\"" + customerCode + "\"";
            if (WriteScreenInfo(tmp, ref msg))
            {
                msg = "投屏宝信息写入成功[CustomerCode].";
                return true;
            }
            else
            {
                msg = "投屏宝信息写入失败[CustomerCode].";
                return false;
            }
        }

        /// <summary>
        /// 读取投屏宝短码信息
        /// </summary>
        /// <param name="shortCode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadShortCode(ref string shortCode, ref string msg)
        {
            string deviceInfo = "";
            // Same pattern as ReadNal for the short_code field.
            if (ReadScreenInfo(ref deviceInfo, ref msg) && !string.IsNullOrEmpty(deviceInfo))
            {
                var jData = (JObject)JsonConvert.DeserializeObject(deviceInfo);
                try
                {
                    shortCode = jData["screen_casting_info"]["short_code"].ToString();
                }
                catch (Exception ex)
                {
                }
            }
            if (string.IsNullOrEmpty(shortCode))
            {
                msg = "读取投屏宝信息失败[ShortCode].";
                return false;
            }
            else
            {
                msg = "读取投屏宝信息成功[ShortCode].";
                return true;
            }
        }

        /// <summary>
        /// 写入短码信息
        /// </summary>
        /// <param name="shortCode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteShortCode(string shortCode, ref string msg)
        {
            // Same member-fragment pattern as WriteNal, with the key short_code.
            string tmp = "\"short_code\":\"" + shortCode + "\"";
            if (WriteScreenInfo(tmp, ref msg))
            {
                msg = "投屏宝信息写入成功[ShortCode].";
                return true;
            }
            else
            {
                msg = "投屏宝信息写入失败[ShortCode].";
                return false;
            }
        }

        /// <summary>
        /// 投屏宝信息
        /// </summary>
        /// <param name="result"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool ReadScreenInfo(ref string result, ref string msg)
        {
            string stCmd = "ubus call version get_screen_casting_info";
            // Returns RunSSHCommand's bool and puts the raw JSON output in result for the callers
            // to parse.
            return SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref result, ref msg);
        }
        private bool WriteScreenInfo(string param, ref string msg)
        {
            string res = "";
            // param is a single JSON member; it is wrapped in braces inside a single-quoted shell
            // argument, with EscapeSingleQuoted keeping that quoting intact. Success needs a true
            // SSH result and "OK" in the reply.
            string stCmd = "ubus call version set_screen_casting_info '{" + EscapeSingleQuoted(param) +"}'";
            var rc = SSHHelperEx.GetInstance().Connect().RunSSHCommand(stCmd, ref res, ref msg);
            if (rc && res.IndexOf("OK") > -1)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
