/*
 * Wraps one platform backend (IFrameworkFuntion), chosen from PlatformType in the constructor, and
 * adds the tool's own checks around each device call. Replies are stripped of line breaks and
 * compared with the expected values in Global.compareItem, and a mismatch turns a successful read
 * into a failure with a localized message. Most write operations run in a fixed order:
 * ReportDeviceInfo asks a server for permission when the tool is controlled, FlashbpBeforeWrite
 * prepares BP writing if configured, the platform write runs, and FlashbpAfterWrite finishes the
 * BP step. A few operations bypass the backend and talk to the device directly over a serial port,
 * SSH or ubus, and two post records to an HTTP service. Nearly every method returns success as a
 * bool and reports details through a ref msg string.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO.Ports;
using Notion.ProductionTools.Serial;
using System.Threading;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Serial.Platform;
using Notion.ProductionTools.Serial.Base;
using System.Net;
using Notion.ProductionTools.PyCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Notion.ProductionTools.Service
{
    public class PlatService
    {
        /// <summary>
        /// Backend that the device calls are forwarded to. It is assigned once in the constructor
        /// and stays null when the PlatformType matches none of the branches, so any forwarding
        /// call then throws NullReferenceException.
        /// </summary>
        IFrameworkFuntion func = null;

        /// <summary>
        /// Platform passed to the constructor. Only CheckESIM reads this field; CFUN, the MAC
        /// writes and the other platform tests consult the global Global.platformType instead.
        /// </summary>
        PlatformType platformType1 = PlatformType.UnKnown;

        /// <summary>
        /// Maps each known platform to its backend class, and UnKnown falls back to the Type1802
        /// backend. Every listed branch except Type1826, Type1826MTK, TypeMTK and TypeCPE also
        /// clears the shared Global.appConfig.OpenWrt setting. Constructing a service is therefore
        /// not free of side effects: it changes global configuration for all later readers of
        /// OpenWrt.
        /// </summary>
        public PlatService(PlatformType platformType)
        {
            if (PlatformType.UnKnown == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1802();
            }
            else if (PlatformType.Type3601POC == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type3601POC();
            }
            else if (platformType == PlatformType.Type1802)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1802();
            }
            else if (PlatformType.Type1802MTK == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1802MTK();
            }
            else if (PlatformType.Type1802S == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1802S();
            }
            else if (PlatformType.Type1802SMTK == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1802SMTK();
            }
            else if (PlatformType.Type1826 == platformType)
            {
                func = new Type1826();
            }
            else if (PlatformType.Type1826MTK == platformType)
            {
                func = new Type1826MTK();
            }
            else if (PlatformType.TypeAltair == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new TypeAltair();
            }
            else if (PlatformType.TypeAltairMTK == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new TypeAltairMTK();
            }
            else if (PlatformType.TypeMTK == platformType)
            {
                func = new TypeMTK();
            }
            else if (PlatformType.TypeCPE == platformType)
            {
                func = new TypeCPE();
            }
            else if (PlatformType.Type1803 == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1803();
            }
            else if (PlatformType.Type1803MTK == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1803MTK();
            }
            else if (PlatformType.Type1903L == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1903L();
            }
            else if (PlatformType.Type1903SC == platformType)
            {
                Global.appConfig.OpenWrt = "";
                func = new Type1903SC();
            }
           
            // The argument is recorded after the backend is chosen, so CheckESIM can later pick
            // the CPE-specific ICCID path without looking at the global platform.
            platformType1 = platformType;
        }

        #region 串口指令脚本

        /// <summary>
        /// Only Type3601POC forwards the radio function status to the device, and the test reads
        /// Global.platformType rather than the constructor argument. On every other platform this
        /// returns true without sending anything and leaves msg as the caller passed it.
        /// </summary>
        public bool CFUN(int status, ref string msg)
        {
            if (Global.platformType == PlatformType.Type3601POC)
            {
                return this.func.CFUN(status, ref msg);
            }

            return true;
        }

        /// <summary>
        /// 烧录BP前设置
        /// </summary>
        /// <param name="flashBp">输出，真表示支持BP烧录</param>
        /// <param name="msg"></param>
        /// <returns>true表示配置成功，false表示配置失败</returns>
        private bool FlashbpBeforeWrite(ref bool flashBp, ref string msg)
        {
            msg = "";
            // BP preparation happens only when FlashBP is exactly "YES" and the backend reports BP
            // support. flashBp carries that support answer back so FlashbpAfterWrite can run the
            // matching finish step. When FlashBP is not YES, or the device lacks BP support,
            // nothing is prepared and the method still returns true, so an unsupported device is
            // not treated as an error.
            if ("YES".Equals(Global.appConfig.FlashBP))
            {
                flashBp = this.func.CheckBPSupport(ref msg);
                if (flashBp)
                {
                    return this.func.FlashbpBeforeWrite(ref msg);
                }
            }
            return true;
        }

        /// <summary>
        /// 烧录BP后设置
        /// </summary>
        /// <param name="flashBp"></param>
        /// <returns>true表示配置成功，false表示配置失败</returns>
        private bool FlashbpAfterWrite(bool flashBp, ref string msg)
        {
            msg = "";
            // Runs the finishing BP step only when the earlier FlashbpBeforeWrite found BP support
            // and FlashBP is still YES. Callers invoke it only after their own write step has
            // succeeded, and they pass it a separate message variable.
            if (flashBp && "YES".Equals(Global.appConfig.FlashBP))
            {
                return this.func.FlashbpAfterWrite(ref msg);
            }

            return true;
        }


        /// <summary>
        /// 读IMEI
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadIMEI(ref string imei, ref string msg)
        {
            msg = "";
            bool flag = func.ReadIMEI(ref imei, ref msg);
            // Every CR and LF is removed before any length test, because a 15-digit IMEI followed
            // by "\r\n" would otherwise count as 17 characters and skip the IMEI14 and check-digit
            // rules below.
            imei = imei.Replace("\n", "").Replace("\r", "").Trim();
            // With IMEI14 set to YES the reported value is cut to its first 14 digits, for example
            // 123456789012345 becomes 12345678901234. This shortened form is what gets compared
            // and returned.
            if ("YES".Equals(Global.appConfig.IMEI14) && imei.Length > 14)
            {
                imei = imei.Substring(0, 14);
            }
            if (flag)
            {
                // The expected-value check runs only when the backend read succeeded and CheckIMEI
                // is configured. Global.CheckCompareItem decides the match, and a mismatch turns
                // the successful read into a failure with the CheckIMEIFail message.
                if (!string.IsNullOrEmpty(Global.compareItem.CheckIMEI)
                    && !Global.CheckCompareItem(imei, Global.compareItem.CheckIMEI))
                {
                    msg = Global.language.msgLan.CheckIMEIFail;
                    flag = false;
                }
            }
            // When IMEI14 is not YES, a 14-digit reading is completed with the digit from
            // Global.GetIMEICheckDigit. This happens after the comparison, so CheckIMEI is matched
            // against the 14-digit value while the caller receives 15 digits.
            if (!"YES".Equals(Global.appConfig.IMEI14) && imei.Length == 14)
            {
                imei = imei + Global.GetIMEICheckDigit(imei);
            }

            return flag;
        }

        /// <summary>
        /// 读IMEI
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadIMEI1(ref string imei, ref string msg)
        {
            msg = "";
            // Unlike ReadIMEI, this applies no IMEI14 cut, no check digit and no CheckIMEI
            // comparison. It only cleans line breaks and surrounding spaces from the value.
            bool flag = func.ReadIMEI(ref imei, ref msg);
            imei = imei.Replace("\n", "").Replace("\r", "").Trim();
            // Success needs both a successful backend read and a non-empty value after cleaning,
            // so a backend that reports success with an empty reply still fails here.
            if (flag && !string.IsNullOrEmpty(imei))
            {
                return true;
            }
           
            return false;
        }

        /// <summary>
        /// 选择网络
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SelectNewwork(ref string msg)
        {
            return func.SelectNewwork(ref msg);
        }
        /// <summary>
        /// 打开WIFI优化
        /// </summary>
        /// <returns></returns>
        public bool OpenRealtekwifiOpt(ref string strRes, ref string msg)
        {
            msg = "";
            // msg is cleared first, so it only holds text set by the backend; strRes is filled by
            // the backend and returned unchanged.
            bool flag = func.OpenRealtekwifiOpt(ref strRes,ref msg);
            return flag;
        }

        /// <summary>
        /// Exceptions from the backend are caught and turned into a false result with the exception
        /// text in msg, so they never reach the caller.
        /// </summary>
        public bool CheckTypeA(ref string msg)
        {
            try
            {
                return func.CheckTypeA(ref msg);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 设置wifi转速
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetWifiFastWay(ref string msg)
        {
            return this.func.SetWifiFastWay(ref msg);
        }

        /// <summary>
        /// Runs four shell commands over SSH in a fixed order, and calls Connect() on the
        /// SSHHelperEx singleton before each one.
        /// </summary>
        public bool SetWifiFastWaySSH(ref string msg)
        {
            String stdout = "";
            //1、cp -f /rom/etc/config/wireless /etc/config/wireless
            string cmd = "cp -f /rom/etc/config/wireless /etc/config/wireless";
            // The results of the first three commands are not checked; only the final mwlan
            // restart decides the return value. stdout and msg are overwritten by each command in
            // turn.
            SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref stdout, ref msg);
            //2、sh /etc/uci-defaults/03_wireless-fixup
            cmd = "sh /etc/uci-defaults/03_wireless-fixup";
            SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref stdout, ref msg);           
            //3、/root/wifi/script/wifi_ssid_change.sh
            cmd = "/root/wifi/script/wifi_ssid_change.sh";
            SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref stdout, ref msg);            
            //4、/etc/init.d/mwlan restart
            cmd = "/etc/init.d/mwlan restart";
            return SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref stdout, ref msg); 
        }


        /// <summary>
        /// 设置网口功能
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetNetworkport(ref string msg)
        {
            return this.func.SetNetworkport(ref msg);
        }

        /// <summary>
        /// 检测wifi cal值
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckWIFICAL(ref string msg)
        {
            // As in CheckTypeA, an exception becomes false with its message in msg instead of
            // propagating.
            try
            {
                return this.func.CheckWIFICAL(ref msg);
            }
            catch (Exception ex)
            {

                msg = ex.Message;
                return false;
            }


        }

        /// <summary>
        /// 检测SLIC
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckSlic(ref string msg)
        {
            // Same exception handling as CheckWIFICAL, so a backend failure while probing the SLIC
            // becomes a plain false result.
            try
            {
                return func.CheckSlic(ref msg);
            }
            catch (Exception ex)
            {

                msg = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// 检测网口
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckNetwork(ref string msg)
        {
            // Delegates to the backend's SelectNewwork call, the same one SelectNewwork uses, so
            // both methods return the same result for a given device.
            return func.SelectNewwork(ref msg);
        }

        /// <summary>
        /// 读取固件版本
        /// </summary>
        /// <param name="cpVer"></param>
        /// <param name="cpTime"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg)
        {
            msg = "";
            bool flag = func.ReadCPVer(ref cpVer, ref cpTime, ref msg);
            // The version and the build time are both cleaned of line breaks and surrounding
            // spaces before the checks, so the comparisons below see bare text.
            cpVer = cpVer.Replace("\n", "").Replace("\r", "").Trim();
            cpTime = cpTime.Replace("\n", "").Replace("\r", "").Trim();
            if (flag)
            {
                // CheckCPVer is treated as a containing string: the read version passes when it
                // appears anywhere inside the configured text. A config of V1.0;V1.1 therefore
                // accepts a device reporting V1.1.
                if (!string.IsNullOrEmpty(Global.compareItem.CheckCPVer) && !Global.compareItem.CheckCPVer.Trim().Contains(cpVer.Trim()))
                {
                    msg = Global.language.msgLan.CheckCPVerFail;
                    flag = false;
                }
                // The build-time check is reached only when the version check passed. All spaces
                // are removed from both sides before the containment test, so a device time of "10
                // : 30" matches a configured "10:30".
                if (flag && !string.IsNullOrEmpty(Global.compareItem.CheckCPVerTime))
                {
                    if (!Global.compareItem.CheckCPVerTime.Replace(" ", "").Contains(cpTime.Replace(" ", "")))
                    {
                        msg = Global.language.msgLan.CheckCPVerTimeFail;
                        flag = false;
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// 读PCBASN
        /// </summary>
        /// <param name="pcbasn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadPCBASN(ref string pcbasn, ref string msg)
        {
            msg = "";
            bool flag = func.ReadPCBASN(ref  pcbasn, ref msg);
            // The cleaned value is what callers see. ReportDeviceInfo and ScanGetPCBASN also go
            // through this method, so the CheckPCBASN comparison applies there as well.
            pcbasn = pcbasn.Replace("\n", "").Replace("\r", "").Trim();
            if (flag)
            {
                // The comparison runs only after a successful read and only when a pattern is
                // configured; an empty CheckPCBASN accepts any value.
                if (!string.IsNullOrEmpty(Global.compareItem.CheckPCBASN) && !Global.CheckCompareItem(pcbasn, Global.compareItem.CheckPCBASN))
                {
                    msg = Global.language.msgLan.CheckPCBASNFail;
                    flag = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// 读SN
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadSN(ref string sn, ref string msg)
        {
            msg = "";
            // Same pattern as ReadPCBASN: line breaks and surrounding spaces are removed first,
            // then CheckSN is applied only when the read succeeded and a pattern is set.
            bool flag = func.ReadSN(ref sn, ref msg);
            sn = sn.Replace("\n", "").Replace("\r", "").Trim();
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.CheckSN) && !Global.CheckCompareItem(sn, Global.compareItem.CheckSN))
                {
                    msg = Global.language.msgLan.CheckSNFail;
                    flag = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// 读ICCID
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadICCID(ref string iccid, ref string msg)
        {
            msg = "";
            bool flag = func.ReadICCID(ref iccid, ref msg);
            // Line breaks and surrounding spaces are removed before the optional CheckICCID
            // comparison, which runs only after a successful read.
            iccid = iccid.Replace("\n", "").Replace("\r", "").Trim();
            iccid = iccid.Trim();
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.CheckICCID) && !Global.CheckCompareItem(iccid, Global.compareItem.CheckICCID))
                {
                    msg = Global.language.msgLan.CheckICCIDFail;
                    flag = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// 读MSISDN
        /// </summary>
        /// <param name="msisdn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadMSISDN(ref string msisdn, ref string msg)
        {
            msg = "";
            bool flag = func.ReadMSISDN(ref msisdn, ref msg);
            msisdn = msisdn.Replace("\n", "").Replace("\r", "").Trim();
            msisdn = msisdn.Trim();
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.CheckMSISDN) && !Global.CheckCompareItem(msisdn, Global.compareItem.CheckMSISDN))
                {
                    // The failure text is built here instead of coming from the language table,
                    // and it includes the configured expected value so the operator sees what was
                    // required.
                    msg = string.Format("MSISDN check error,required:{0}", Global.compareItem.CheckMSISDN);
                    flag = false;
                }
            }

            return flag;
        }

        /// <summary>
        /// 读生产模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadMode(ref ProductionModeType mode, ref string msg)
        {
            msg = "";
            bool flag = true;
            // Reading the mode is gated by the R_Mode_Single switch. When the switch is off, the
            // method returns true without touching mode and only fills msg with the OpenConfig
            // hint, so callers see the mode value they passed in.
            if (Global.singleRead.R_Mode_Single)
            {
                flag = func.ReadMode(ref mode, ref msg);
            }
            else
            {
                msg = Global.language.msgLan.OpenConfig + "[ReadMode]";

            }

            return flag;
        }

        /// <summary>
        /// 设置生产模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetProductMode(ref string msg)
        {
            msg = "";
            ProductionModeType type = ProductionModeType.UnKnown;

            // 烧录BP前设置
            bool flashBp = false;
            // BP preparation must come before the mode change; if it fails, the mode is left
            // untouched and the BP message is returned.
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            // msg is cleared again so text from the BP step does not leak into the result of the
            // mode change.
            if (!func.SetProductMode(ref msg))
            {
                return false;
            }


            //判断是否设置成功
            type = ProductionModeType.ProductionMode;

            // The finishing BP step writes into its own exMsg, so a successful finish keeps the
            // mode-change message in msg. msg is replaced only when the finish fails.
            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            // type is set to ProductionMode unconditionally above, so this returns true whenever
            // both the mode change and the BP finish succeeded.
            return type == ProductionModeType.ProductionMode;
        }

        /// <summary>
        /// IMSI读取
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadCIMI(ref string cimi, ref string msg)
        {
            return func.ReadCIMI(ref cimi, ref msg);
        }

        /// <summary>
        /// TYPE1889  USB模式切换
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ChangeMode(ref string msg)
        {
            return func.ChangeMode(ref msg);
        }
        /// <summary>
        /// 新蓝牙检测,目前用于1903
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool BTCheck(ref string msg)
        {
            return func.BTCheck(ref msg);
        }
        /// <summary>
        /// 新蓝牙关闭
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool BTClose(ref string msg)
        {
            return func.BTClose(ref msg);
        }

        /// <summary>
        /// 设置非生产模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetNonProductMode(ref string msg)
        {
            msg = "";
            ProductionModeType type;

            // 烧录BP前设置
            bool flashBp = false;
            // Same bracket as SetProductMode: BP preparation, the mode change, then the BP finish.
            // A failure at any step returns at once.
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            if (!func.SetNonProductMode(ref msg))
            {
                return false;
            }

            //判断是否设置成功
            type = ProductionModeType.NonProductionMode;

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            // As in SetProductMode, type is assigned just above, so the comparison is true
            // whenever both earlier steps succeeded.
            return type == ProductionModeType.NonProductionMode;
        }

        /// <summary>
        /// 检测串口AT能否交互
        /// </summary>
        /// <param name="password"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckATValid(string password, ref string msg)
        {
            // The password is passed to the backend unchanged, and msg is cleared first so it only
            // reflects the backend's reply.
            msg = "";
            bool flag = func.CheckATValid(password, ref msg);
            return flag;
        }

        /// <summary>
        /// 转用户模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SwitchUserMode(ref string msg)
        {
            msg = "";

            // 烧录BP前设置
            bool flashBp = false;
            // Switching to user mode follows the same BP bracket as the write methods. The before
            // step must succeed, then the switch, then the finish, and the first failure returns
            // false.
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            if (!func.SwitchUserMode(ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 读MAC
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadMAC(ref string mac, ref string msg)
        {
            msg = "";
            bool flag = func.ReadMAC(ref mac, ref msg);
            // Line breaks and surrounding spaces are removed before the comparison, but separators
            // are left as the device sent them.
            mac = mac.Replace("\n", "").Replace("\r", "").Trim();
            if (flag)
            {
                // Unlike the other read checks, this calls Global.CheckCompareMAC even when
                // CheckMAC is empty and leaves the empty-pattern decision to that helper. Every
                // MAC comparison in this class passes false as the last argument.
                if (!Global.CheckCompareMAC(mac, Global.compareItem.CheckMAC, false))
                {
                    msg = Global.language.msgLan.CheckMACFail;
                    flag = false;
                }
            }

            // Formatting happens after the comparison, so the check sees the device's own
            // separators while the caller gets them replaced by MACSplit. Spaces are removed and
            // letters upper-cased, for example aa:bb:cc:dd:ee:ff with MACSplit "-" becomes
            // AA-BB-CC-DD-EE-FF.
            mac = mac.Replace(":", Global.appConfig.MACSplit).Replace("-", Global.appConfig.MACSplit).Replace(" ", "").Trim().ToUpper();
            return flag;
        }

        /// <summary>
        /// 读Wifi MAC(苹果）
        /// </summary>
        /// <param name="wifimac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            msg = "";
            bool flag = func.ReadWIFIMAC(ref wifimac, ref msg);
            if (flag)
            {
                // Upper-casing happens only after a successful read and before the optional
                // CheckWifiMAC comparison, which is skipped when that setting is empty.
                wifimac = wifimac.ToUpper();
                if (!string.IsNullOrEmpty(Global.compareItem.CheckWifiMAC) && !Global.CheckCompareMAC(wifimac, Global.compareItem.CheckWifiMAC, false))
                {
                    msg = Global.language.msgLan.CheckWIFIMACFail;
                    flag = false;
                }
            }

            // Global.CovertMac applies the MACSplit format first. The same replace chain as
            // ReadMAC then normalises any remaining ':' or '-', removes spaces and upper-cases the
            // value, whether or not the read passed.
            wifimac = Global.CovertMac(wifimac, Global.appConfig.MACSplit);
            wifimac = wifimac.Replace(":", Global.appConfig.MACSplit).Replace("-", Global.appConfig.MACSplit).Replace(" ", "").Trim().ToUpper();
            return flag;
        }

        /// <summary>
        /// 读SSID
        /// </summary>
        /// <param name="ssid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadSSID(ref string ssid, ref string msg)
        {
            msg = "";
            bool flag = func.ReadSSID(ref ssid, ref msg);
            // Line breaks and surrounding spaces are removed before the optional CheckSSID
            // comparison through Global.CheckCompareItem.
            ssid = ssid.Replace("\n", "").Replace("\r", "").Trim();
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.CheckSSID) && !Global.CheckCompareItem(ssid, Global.compareItem.CheckSSID))
                {
                    msg = Global.language.msgLan.CheckSSIDFail;
                    flag = false;
                }
            }
            return flag;
        }

        public bool Sendflashflag(ref string msg)
        {
            msg = "";
            bool flag = func.Sendflashflag(ref msg);
            return flag;
        }

        public bool Clearflashflag(ref string msg)
        {
            msg = "";
            bool flag = func.Clearflashflag(ref msg);
            return flag;
        }

        /// <summary>
        /// 读WIFIKEY
        /// </summary>
        /// <param name="wifikey"></param>
        /// <param name="ssid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {
            msg = "";
            // The key check runs only after a successful read. The key is HTML-decoded first so
            // entity-encoded characters such as &amp; compare as the plain character, and the
            // decoded key is also what the caller receives.
            bool flag = func.ReadWIFIKEY(ref wifikey, ref ssid, ref msg);
            if (flag)
            {
                wifikey = System.Net.WebUtility.HtmlDecode(wifikey);
                // When Check_WIFIKEY_FromDB is YES, no local check is made here and the backend
                // result is returned as is.
                if (!"YES".Equals(Global.funcTestCfg.Check_WIFIKEY_FromDB))
                {
                    if (!string.IsNullOrEmpty(Global.compareItem.CheckWifiKey))
                    {
                        // CheckWifiKey picks the rule. NO in any letter case disables the check,
                        // and 8 or more characters must equal the key exactly. The keyword IMEI
                        // derives the key from the IMEI, any other shorter value is a pattern for
                        // Global.CheckCompareItem, and an empty value requires the last eight IMEI
                        // digits.
                        if (!("NO".Equals(Global.compareItem.CheckWifiKey.ToUpper())))
                        {
                            // Length is tested before the IMEI keyword, so only values shorter
                            // than 8 characters can reach the IMEI and pattern branches. Both
                            // sides are trimmed for the exact comparison.
                            if (Global.compareItem.CheckWifiKey.Trim().Length >= 8)
                            {
                                if (!Global.compareItem.CheckWifiKey.Trim().Equals(wifikey.Trim()))
                                {
                                    // The failure message carries the length of the expected key,
                                    // in brackets, rather than the key itself.
                                    msg = Global.language.msgLan.CheckWifiKeyFail + "[" + Global.compareItem.CheckWifiKey.Trim().Length + "]";
                                    flag = false;
                                }
                            }
                            else if ("IMEI".Equals(Global.compareItem.CheckWifiKey.ToUpper()))
                            {
                                // flag starts as false here, and only the early return on a match
                                // reports success. A failed IMEI read or a key that differs from
                                // Global.GetWIFIKEY(imei) falls through to the failure message.
                                flag = false;
                                string imei = "";
                                if (func.ReadIMEI(ref imei, ref msg))
                                {
                                    if (wifikey.Equals(Global.GetWIFIKEY(imei)))
                                    {
                                        msg = Global.language.msgLan.ReadWIFIKEYSucc;
                                        return true;
                                    }
                                }

                                msg = Global.language.msgLan.CheckWifiKeyFail + "[IMEI Genarate 8]";
                            }
                            else
                            {
                                if (!Global.CheckCompareItem(wifikey, Global.compareItem.CheckWifiKey))
                                {
                                    msg = Global.language.msgLan.CheckWifiKeyFail + "[perfix]"; //Wifikey与前缀相同
                                    flag = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty CheckWifiKey uses the default rule: the key must equal
                        // characters 8 to 15 of the first 15 IMEI characters. For example, IMEI
                        // 123456789012345 requires key 89012345, and an IMEI shorter than 15
                        // characters always fails.
                        flag = false;
                        string imei = "";
                        if (func.ReadIMEI(ref imei, ref msg))
                        {
                            if (!string.IsNullOrEmpty(imei) && imei.Length >= 15)
                            {
                                if (wifikey.Trim().Equals(imei.Substring(0, 15).Substring(7, 8).Trim()))
                                {
                                    msg = Global.language.msgLan.ReadWIFIKEYSucc;
                                    return true;
                                }
                            }
                        }
                        msg = Global.language.msgLan.CheckWifiKeyFail + "[IMEI Suffix 8]";//IMEL后8位与WiFi key相同
                    }
                }
            }

            return flag;
        }


        /// <summary>
        /// 获取有信号的频段
        /// </summary>
        /// <param name="band"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadBAND(ref string band, ref string msg)
        {
            msg = "";
            bool flag = func.ReadBAND(ref band, ref msg);
            // All whitespace, including tabs and inner spaces, is removed so the band list reads
            // as comma-separated tokens such as 1,3,7.
            band = band.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace(" ", "").Trim();
            if (flag)
            {
                // When no CheckBand is configured, any successful read passes and the cleaned band
                // string is returned.
                if (string.IsNullOrEmpty(Global.compareItem.CheckBand))
                {
                    return true;
                }
                // CheckBand holds alternative requirement groups separated by ';', each a comma
                // list, and the read passes when any one group is fully present. msg and flag are
                // preset to failure, so running out of groups without a match reports the whole
                // requirement.
                string[] bans = Global.compareItem.CheckBand.Split(new char[] { ';' });
                msg = string.Format("check band error,required:{0}", Global.compareItem.CheckBand);
                flag = false;
                foreach (string ban in bans)
                {
                    // A group is considered only if the device reports at least as many
                    // comma-separated bands as the group lists. A reading with fewer bands skips
                    // that group entirely.
                    if (band.Split(new char[] { ',' }).Length >= ban.Split(new char[] { ',' }).Length)
                    {
                        string[] bs = ban.Split(new char[] { ',' });
                        for (int i = 0; i < bs.Length; i++)
                        {
                            // Inside this loop flag means "a band is missing". Letters are
                            // stripped from each required entry, so B3 becomes 3, and the
                            // remainder is tested by substring containment against the whole band
                            // string rather than per token.
                            if (!band.Contains(System.Text.RegularExpressions.Regex.Replace(bs[i], "[a-zA-Z]", "")))
                            {
                                flag = true;
                                break;
                            }
                        }
                        // No band is missing, so the group matches, flag becomes success and msg
                        // names the matching group. For example, CheckBand B1,B3;B5 with reading
                        // 1,3,7 matches the first group and reports check band
                        // pass,required:B1,B3.
                        if (!flag)
                        {
                            flag = true;
                            msg = string.Format("check band pass,required:{0}", ban);
                            break;
                        }
                        else
                        {
                            // A missing band resets flag to failure and the next group is tried.
                            // If this was the last group, the preset error message stays.
                            flag = false;
                            continue;
                        }
                    }
                }
            }
            return flag;
        }

        public bool ReadBANDLte(ref string band, ref string msg)
        {
            msg = "";
            // Only line breaks and surrounding spaces are cleaned here. Unlike ReadBAND, tabs and
            // inner spaces stay in the reading that the groups are matched against.
            bool flag = func.ReadLteBand(ref band, ref msg);
            band = band.Replace("\n", "").Replace("\r", "").Trim();
            // The raw band is appended to the backend's msg so it is visible when no CheckBandLte
            // is configured. When a requirement is set, msg is replaced by the check result below.
            msg = msg + band;
            if (flag)
            {
                if (string.IsNullOrEmpty(Global.compareItem.CheckBandLte))
                {
                    return true;
                }
                // Same group-matching rules as ReadBAND: ';' separates alternatives, letters are
                // stripped from required entries, and a group is tried only when the reading lists
                // at least as many bands.
                string[] bans = Global.compareItem.CheckBandLte.Split(new char[] { ';' });
                msg = string.Format("check bandLte error,required:{0}", Global.compareItem.CheckBandLte);
                flag = false;
                foreach (string ban in bans)
                {
                    if (band.Split(new char[] { ',' }).Length >= ban.Split(new char[] { ',' }).Length)
                    {
                        string[] bs = ban.Split(new char[] { ',' });
                        for (int i = 0; i < bs.Length; i++)
                        {
                            if (!band.Contains(System.Text.RegularExpressions.Regex.Replace(bs[i], "[a-zA-Z]", "")))
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            flag = true;
                            msg = string.Format("check bandLte pass,required:{0}", ban);
                            break;
                        }
                        else
                        {
                            flag = false;
                            continue;
                        }
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// 获取版本信息
        /// </summary>
        /// <param name="banks"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadBANKS(ref string banks, ref string msg)
        {
            msg = "";
            bool flag = func.ReadBANKS(ref banks, ref msg);

            return flag;
        }

        /// <summary>
        /// 读SIM卡
        /// </summary>
        /// <param name="sim"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadSIM(ref string sim, ref string msg)
        {
            msg = "";
            // The slot is switched to the primary SIM before reading, and a failed switch returns
            // at once with the switch message and no read.
            if (!this.func.Switch_card(SimCardType.SIM, ref msg))
            {
                return false;
            }
            bool flag = func.ReadSIM(ref sim, ref msg);
            return flag;
        }

        public bool ReadSIM2(ref string sim, ref string msg)
        {
            msg = "";
            // Same as ReadSIM but the backend switches to the SIM2 slot first. The card is then
            // read through the same ReadSIM call.
            if (!this.func.Switch_card(SimCardType.SIM2, ref msg))
            {
                return false;
            }
            bool flag = func.ReadSIM(ref sim, ref msg);
            return flag;
        }

        /// <summary>
        /// 读SD卡
        /// </summary>
        /// <param name="sd"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadSD(ref string sd, ref string msg)
        {
            msg = "";
            bool flag = func.ReadSD(ref sd, ref msg);
            return flag;
        }

        /// <summary>
        /// 2.4G WIFI射频测试
        /// </summary>
        /// <param name="wifi"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadWIFI(ref string wifi, ref string msg)
        {
            msg = "";
            bool flag = func.ReadWIFI(ref wifi, ref msg);

            return flag;
        }
        /// <summary>
        /// 5GWIFI射频测试
        /// </summary>
        /// <param name="wifi"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Read5GWIFI(ref string wifi, ref string msg)
        {
            msg = "";
            bool flag = func.Read5GWIFI(ref wifi, ref msg);

            return flag;
        }

        public bool ReadCharger(ref string charger, ref string msg)
        {
            msg = "";
            bool flag = func.ReadCHARGER(ref  charger, ref msg);

            return flag;
        }

        /// <summary>
        /// 射频测试
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {
            msg = "";
            bool flag = func.ReadRFCHECK(ref gsm, ref td, ref lte, ref wcdma, ref nr, ref msg);

            return flag;
        }

        /// <summary>
        /// 复位
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Reset(ref string msg)
        {
            msg = "";
            bool flag = func.Reset(ref msg);

            return flag;
        }

        /// <summary>
        /// 重启
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Restart(ref string msg)
        {
            msg = "";
            bool flag = func.Restart(ref msg);

            return flag;
        }

        /// <summary>
        /// 转BANK2 OSD模式,1910使用
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SwitchBank2OSDMode(ref string msg)
        {
            msg = "";
            bool flag = func.SwitchBank2OSDMode(ref msg);
            return flag;
        }
        /// <summary>
        /// IMSI解锁
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool IMSIUnLock(ref string msg)
        {
            msg = "";
            bool flag = func.IMSIUnLock(ref msg);

            return flag;
        }

        /// <summary>
        /// 获取AP版本信息
        /// </summary>
        /// <param name="apVer"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadAPVer(ref string apVer, ref string apVerTime, ref string apVerOwn, ref string apVerYimeOwn, ref string msg)
        {
            msg = "";
            bool flag = func.ReadAPVer(ref apVer, ref apVerTime, ref apVerOwn, ref apVerYimeOwn, ref msg);
            // Only apVer is cleaned of line breaks. The build times and the internal version are
            // compared as the backend returned them, and the time comparisons ignore spaces.
            apVer = apVer.Replace("\n", "").Replace("\r", "").Trim();
            if (flag)
            {
                // The four checks run in order and stop at the first mismatch. Each check is
                // skipped when its setting is empty, and the message suffix names which field
                // failed.
                if (!string.IsNullOrEmpty(Global.compareItem.CheckAPVer) && !Global.compareItem.CheckAPVer.Trim().Contains(apVer))
                {
                    msg = Global.language.msgLan.CheckAPVerFail;
                    return false;
                }

                if (!string.IsNullOrEmpty(Global.compareItem.CheckAPVerTime) && !Global.compareItem.CheckAPVerTime.Replace(" ", "").Contains(apVerTime.Replace(" ", "")))
                {
                    msg = Global.language.msgLan.CheckAPVerFail + "[版本时间]";
                    return false;
                }

                if (!string.IsNullOrEmpty(Global.compareItem.CheckAPVerOwn) && !Global.compareItem.CheckAPVerOwn.Trim().Contains(apVerOwn))
                {
                    msg = Global.language.msgLan.CheckAPVerFail + "[内部版本]";
                    return false;
                }

                if (!string.IsNullOrEmpty(Global.compareItem.CheckAPVerTimeOwn) && !Global.compareItem.CheckAPVerTimeOwn.Replace(" ", "").Contains(apVerYimeOwn.Replace(" ", "")))
                {
                    msg = Global.language.msgLan.CheckAPVerFail + "[内部版本时间]";
                    return false;
                }
            }
            return flag;
        }

        /// <summary>
        /// 锁网
        /// </summary>
        /// <param name="password">解锁密码，为“”时代表用默认算法得到的密码</param>
        /// <returns></returns>
        public bool LockPn(string password, ref string msg)
        {
            msg = "";
            LockPnState status = LockPnState.UnKnown;

            // The current lock state decides the path. An unlocked device gets locked, an already
            // locked one reports success with the state name in msg, and any other state fails
            // with the state name.
            if (!func.ReadLockPn(ref status, ref msg))
            {
                return false;
            }
            if (status == LockPnState.UnLOCK)
            {
                // With CPEKingKey YES, the password comes from the IMEI through
                // Global.PasswordByIMEI: the 16-bit scheme when Global.auth.LockBit is 16,
                // otherwise the 8-bit scheme. The caller's password is used only if this
                // derivation throws, since the empty catch keeps the original value.
                if ("YES".Equals(Global.appConfig.CPEKingKey))
                {
                    string imei = "";
                    if (!func.ReadIMEI(ref imei, ref msg))
                    {
                        return false;
                    }
                    try
                    {
                        // Global.auth is loaded on first use and then cached globally for later
                        // lock and unlock calls.
                        if (Global.auth == null) Global.auth = Global.GetAuth();
                        if (Global.auth.LockBit == 16)
                        {
                            password = Global.PasswordByIMEI(imei, PasswordBit.Bit16, Global.auth.lock16front, Global.auth.lock16back);
                        }
                        else
                        {
                            password = Global.PasswordByIMEI(imei, PasswordBit.Bit8, Global.auth.lock8, null);
                        }
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // Without CPEKingKey, an empty password triggers the default derivation from
                    // the IMEI; a non-empty one is sent as given.
                    if (string.IsNullOrEmpty(password))
                    {
                        string imei = "";
                        if (!func.ReadIMEI(ref imei, ref msg))
                        {
                            return false;
                        }
                        // The last three characters and the five before them are parsed as
                        // integers, for example 123456789012345 gives 345 and 89012. An IMEI
                        // shorter than eight characters, or with non-digits there, throws, and
                        // nothing here catches it.
                        string imeitemp = imei.Substring(imei.Length - 3, 3);
                        string imeitemp2 = imei.Substring(imei.Length - 8, 5);
                        int imeitemp3 = int.Parse(imeitemp);
                        int imeitemp4 = int.Parse(imeitemp2);
                        // The absolute value of the sine expression lies between 0 and 1. Scaling
                        // by 1000000 and truncating to int therefore gives a decimal string of at
                        // most seven digits, usually six or fewer.
                        int imeitemp5 = (int)(Math.Abs(Math.Sin(imeitemp3 + Math.Sin(imeitemp4) +
                            2 * Math.Sin(Math.Sqrt(54) * imeitemp3 + imeitemp4 + 0.2332))) * 1000000);
                        password = Convert.ToString(imeitemp5);
                    }
                }
                try
                {
                    string passwordStr = password;
                    if ("YES".Equals(Global.appConfig.CPEKingKey))
                    {
                        // Under CPEKingKey the password is left-padded with zeros to at least 8
                        // characters, for example 12345 becomes 00012345. Longer passwords are
                        // sent unchanged.
                        if (passwordStr.Length < 8)
                        {
                            passwordStr = passwordStr.PadLeft(8, '0');
                        }
                    }
                    if (func.LockPn(passwordStr, ref msg))
                    {
                        return true;
                    }
                }
                catch
                {
                    // Any exception in the padded attempt, whether from a null password or from
                    // the backend, leads to exactly one more attempt with the unpadded password.
                    if (func.LockPn(password, ref msg))
                    {
                        return true;
                    }
                }

            }
            else
            {
                if (status == LockPnState.LOCKED)
                {
                    msg = status.ToString();
                    return true;
                }
                else
                {
                    msg = status.ToString();
                }

            }
            return false;
        }

        /// <summary>
        /// 解除网络锁定
        /// </summary>
        /// <param name="password">解锁密码，为“”时代表用默认算法得到的密码</param>
        /// <returns></returns>
        public bool UnLockPn(string password, ref string msg)
        {
            msg = "";
            LockPnState status = LockPnState.UnKnown;

            if (!func.ReadLockPn(ref status, ref msg))
            {
                return false;
            }

            // Mirror of LockPn: it acts only when the state is LOCKED and derives the password by
            // the same CPEKingKey, IMEI and padding rules. It reports success directly when the
            // device is already unlocked.
            if (status == LockPnState.LOCKED)
            {
                if ("YES".Equals(Global.appConfig.CPEKingKey))
                {
                    string imei = "";
                    if (!func.ReadIMEI(ref imei, ref msg))
                    {
                        return false;
                    }
                    try
                    {
                        if (Global.auth == null) Global.auth = Global.GetAuth();
                        if (Global.auth.LockBit == 16)
                        {
                            password = Global.PasswordByIMEI(imei, PasswordBit.Bit16, Global.auth.lock16front, Global.auth.lock16back);
                        }
                        else
                        {
                            password = Global.PasswordByIMEI(imei, PasswordBit.Bit8, Global.auth.lock8, null);
                        }
                    }
                    catch
                    {

                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(password))
                    {
                        string imei = "";
                        if (!func.ReadIMEI(ref imei, ref msg))
                        {
                            return false;
                        }
                        string imeitemp = imei.Substring(imei.Length - 3, 3);
                        string imeitemp2 = imei.Substring(imei.Length - 8, 5);
                        int imeitemp3 = int.Parse(imeitemp);
                        int imeitemp4 = int.Parse(imeitemp2);
                        int imeitemp5 = (int)(Math.Abs(Math.Sin(imeitemp3 + Math.Sin(imeitemp4) + 
                            2 * Math.Sin(Math.Sqrt(54) * imeitemp3 + imeitemp4 + 0.2332))) * 1000000);
                        password = Convert.ToString(imeitemp5);
                    }
                }
                try
                {
                    string passwordStr = password;
                    if ("YES".Equals(Global.appConfig.CPEKingKey))
                    {
                        if (passwordStr.Length < 8)
                        {
                            passwordStr = passwordStr.PadLeft(8, '0');
                        }
                    }
                    if (func.UnLockPn(passwordStr, ref msg))
                    {
                        return true;
                    }
                }
                catch
                {
                    if (func.UnLockPn(password, ref msg))
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (status == LockPnState.UnLOCK)
                {
                    msg = status.ToString();
                    return true;
                }
                else
                {
                    msg = status.ToString();
                }

            }
            return false;
        }

        /// <summary>
        /// 读描述模块是否被锁定
        /// </summary>
        /// <param name="lockPnState"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadLockPn(ref LockPnState status, ref string msg)
        {
            msg = "";
            // The backend's return value is ignored, so true means the resulting state is LOCKED,
            // not that the read succeeded. msg gets the state name appended in brackets, for
            // example [UnLOCK].
            func.ReadLockPn(ref status, ref msg);

            msg += "[" + status.ToString() + "]";

            return status == LockPnState.LOCKED;
        }
        public bool ReadLockPn(bool falg, ref LockPnState status, ref string msg)
        {
            msg = "";
            // Same as the other overload, except that falg is passed to the backend, whose
            // matching overload decides what it changes about the read.
            func.ReadLockPn(falg, ref status, ref msg);
            msg += "[" + status.ToString() + "]";

            return status == LockPnState.LOCKED;
        }

        /// <summary>
        /// 外场WIFI校准
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool OpenWIFICAL(ref string msg)
        {
            msg = "";
            bool flag = func.OpenWIFICAL(ref msg);

            return flag;
        }

        /// <summary>
        ///  电池电量返回值转换为电压值
        /// </summary>
        /// <param name="iBatteryPower"></param>
        /// <returns></returns>
        public int GetFactBatteryVoltageFromDianliang(int iBatteryPower)
        {
            // The input is clamped to 0..99 because the table below has exactly 100 entries, one
            // per index. For example, -5 reads entry 0 (3352) and 150 reads entry 99 (4097).
            if (iBatteryPower < 0) iBatteryPower = 0;
            if (iBatteryPower > 99) iBatteryPower = 99;

            // The entries rise steadily with the index, so a larger input never yields a smaller
            // value. CheckBatteryPower uses the entry as the minimum acceptable battery reading.
            int[] m_iArrayVol = new int[] {   3352,3422,3479,3520,3550,3576,3603,3631,3657,	3678,  
			                                  3695,3709,3722,3734,3746,3756,3766,3774,3782,3789,	3796,
			                                  3803,3809,3816,3822,3828,3834,3839,3843,3847,3851,	3855,
			                                  3858,3861,3863,3866,3870,3873,3877,3880,3884,3888,	3892,  
			                                  3895,3898,3902,3905,3908,3911,3914,3918,3922,3926,	3930,
			                                  3934,3937,3941,3944,3947,3951,3954,3958,3962,3966,	3970,
			                                  3974,3977,3980,3984,3987,3990,3993,3997,4001,4005,	4008, 
			                                  4012,4016,4020,4023,4027,4030,4034,4038,4042,4045,	4048,
			                                  4051,4054,4057,4060,4064,4068,4071,4074,4078,4082,	4086,
			                                  4090,4097};
            int vol = m_iArrayVol[iBatteryPower];

            return vol;
        }

        /// <summary>
        /// 电池电量读取
        /// </summary>
        /// <param name="strbatteryresult"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckBatteryPower(ref string strbatteryresult, ref string msg)
        {
            try
            {
                bool flag = false;
                // msg is preset to the failure text before the backend call, which may overwrite
                // it; the success text is set only after the threshold test below.
                msg = Global.language.msgLan.CheckBatteryFail;

                flag = func.CheckBatteryPower(ref strbatteryresult, ref msg);

                if (flag)
                {
                    if (!string.IsNullOrEmpty(Global.compareItem.CheckBatteryPower_Hold))
                    {
                        // With CheckBatteryPower_Hold set, both the device result and the
                        // configured hold must parse as integers. The hold becomes a threshold
                        // through the lookup table: a hold of 50 gives 3918, so a reading of 3900
                        // fails and 3918 or more passes.
                        int iff = int.Parse(strbatteryresult);
                        int hold = GetFactBatteryVoltageFromDianliang(int.Parse(Global.compareItem.CheckBatteryPower_Hold));
                        if (iff < hold)
                        {
                            msg = Global.language.msgLan.CheckBatteryFail;
                            flag = false;
                        }
                        else
                        {
                            msg = Global.language.msgLan.CheckBatterySucc;
                        }
                    }
                    else
                    {
                        msg = Global.language.msgLan.CheckBatterySucc;
                    }
                }
                return flag;
            }
            catch
            {
                // A parse failure or a backend exception ends here as false, and msg keeps
                // whatever was last assigned.
                return false;
            }
        }

        /// <summary>
        /// 打开ANDROID ADB
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool OpenATE(ref string msg)
        {
            msg = "";
            bool flag = func.OpenATE(ref msg);

            return flag;
        }

        /// <summary>
        /// 关闭ANDROID ADB
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CloseATE(ref string msg)
        {
            msg = "";
            bool flag = func.CloseATE(ref msg);

            return flag;
        }

        /// <summary>
        /// 确认ANDROID ADB属性项
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckATE(ref string msg)
        {
            msg = "";
            bool flag = func.CheckATE(ref msg);

            return flag;
        }

        /// <summary>
        /// 设置校准波段
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetCalBanks(ref string msg)
        {
            msg = "";
            bool flag = func.SetCalBanks(ref msg);

            return flag;
        }

        /// <summary>
        /// 取消设置校准波段
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetNotCalBanks(ref string msg)
        {
            msg = "";
            bool flag = func.SetNotCalBanks(ref msg);

            return flag;
        }

        /// <summary>
        /// 读取校准波段
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadCalResult(ref string calResult, ref string msg)
        {
            msg = "";
            bool flag = func.ReadCalResult(ref calResult, ref msg);

            return flag;
        }

        /// <summary>
        /// 设置单独模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetSinagleMode(ref string msg)
        {
            msg = "";
            bool flag = func.SetSinagleMode(ref msg);

            return flag;
        }

        /// <summary>
        /// 恢复非单独模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetNotSinagleMode(ref string msg)
        {
            msg = "";
            bool flag = func.SetNotSinagleMode(ref msg);

            return flag;
        }

        /// <summary>
        /// 读取单板模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadSinagle(ref SinagleModeType mode, ref string msg)
        {
            msg = "";
            bool flag = func.ReadSinagle(ref mode, ref msg);

            return flag;
        }

        /// <summary>
        /// 读5GWIFI MAC
        /// </summary>
        /// <param name="g5wifiMac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Read5GWIFIMAC(ref string g5wifiMac, ref string msg)
        {
            msg = "";
            bool flag = func.Read5GWIFIMAC(ref g5wifiMac, ref msg);
            g5wifiMac = g5wifiMac.Replace("\n", "").Replace("\r", "").Trim().ToUpper();
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.Check5GWifiMac)
                    && !Global.CheckCompareMAC(g5wifiMac, Global.compareItem.Check5GWifiMac, false))
                {
                    msg = Global.language.msgLan.CheckWIFIMACFail + "[5G]";
                    flag = false;
                }
            }
            g5wifiMac = g5wifiMac.Replace(":", Global.appConfig.MACSplit).Replace("-", Global.appConfig.MACSplit).Replace(" ", "").Trim();

            return flag;
        }

        /// <summary>
        /// 读5GWIFI KEY
        /// </summary>
        /// <param name="g5wifikey"></param>
        /// <param name="g5ssid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg)
        {
            msg = "";
            bool flag = func.Read5GWIFIKEY(ref g5wifikey, ref g5ssid, ref msg);
            g5wifikey = g5wifikey.Replace("\n", "").Replace("\r", "").Replace("\t", "").Replace(",", "");
            g5wifikey = System.Net.WebUtility.HtmlDecode(g5wifikey);
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.Check5GWifiKey)
                    && !Global.CheckCompareItem(g5wifikey, Global.compareItem.Check5GWifiKey))
                {
                    msg = Global.language.msgLan.CheckWifiKeyFail + "[5G]";
                    flag = false;
                }
            }
            g5wifikey = g5wifikey.Trim();
            g5ssid = g5ssid.Trim();
            return flag;
        }

        /// <summary>
        /// 读取WIFI信号强度
        /// </summary>
        /// <param name="is5G"></param>
        /// <param name="ssid"></param>
        /// <param name="key"></param>
        /// <param name="iStrength"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadWifiStrength(bool is5G, string ssid, string key, ref int iStrength, ref string msg)
        {
            msg = "";
            bool flag = false;
            try
            {
                // Uses the shared WifiStrengthCheck instance with the given ssid and key. is5G
                // does not affect the read and only selects the threshold later.
                var wifiManage = WifiStrengthCheck.GetInstance();
                flag = wifiManage.ReadWifiStrength(ssid, key, ref iStrength, ref msg);
                if (flag)
                {
                    msg = Global.language.msgLan.ReadWifiStrengthSucc;
                }
                else
                {
                    // One retry is made after a failed first attempt before the read is reported
                    // as failed with the ReadWifiStrengthFail text.
                    flag = wifiManage.ReadWifiStrength(ssid, key, ref iStrength, ref msg);
                    if (flag)
                    {
                        msg = Global.language.msgLan.ReadWifiStrengthSucc;
                    }
                    else
                    {
                        msg = Global.language.msgLan.ReadWifiStrengthFail;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception appends its text to the message from the last attempt instead of
                // replacing it.
                msg = msg + ex.Message;
                flag = false;
            }
            if (flag)
            {
                // The strength must be at least the threshold for the chosen band, so a threshold
                // of 50 rejects 45 and accepts 50. The failure message reports both numbers.
                int iCheckHold = Global.compareItem.GetCheckWIFI_Hold(is5G);
                if (iStrength < iCheckHold)
                {
                    msg = "Check WIFI RSSI Failed!  Strength:" + iStrength + " Hold:" + iCheckHold;
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// 读取5GWIFI KEY
        /// </summary>
        /// <param name="g5wifikey"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Read5GSSID(ref string wifikey, ref string G5ssid, ref string msg)
        {
            msg = "";
            bool flag = func.Read5GSSID(ref wifikey, ref G5ssid, ref msg);
            // Line breaks are removed but surrounding spaces are kept, so the SSID is compared and
            // returned with any leading or trailing spaces.
            G5ssid = G5ssid.Replace("\n", "").Replace("\r", "");
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.Check5GSSID) && !Global.CheckCompareItem(G5ssid, Global.compareItem.Check5GSSID))
                {
                    msg = Global.language.msgLan.CheckSSIDFail + "[5G]";
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// 写入PCBASN
        /// </summary>
        /// <param name="pcbasn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WritePCBASN(string pcbasn, ref string msg)
        {
            // A controlled tool refuses to write the PCBASN at all. WriteSN, WriteIMEI and the MAC
            // writes instead ask the server through ReportDeviceInfo.
            if (Global.Controlled)
            {
                msg = "The tool is under control and cannot be used for this function [WritePCBASN]!";
                return false;
            }

            // The supplied value is checked against CheckPCBASN before anything is sent, so a
            // mismatch never reaches the device or the BP step.
            if (!string.IsNullOrEmpty(Global.compareItem.CheckPCBASN) && !Global.CheckCompareItem(pcbasn, Global.compareItem.CheckPCBASN))
            {
                msg = Global.language.msgLan.CheckPCBASNFail;
                return false;
            }

            msg = "";

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            // Trimming happens after the comparison, so the pattern check sees the value exactly
            // as it was passed in.
            pcbasn = pcbasn.Trim();
            if (!func.WritePCBASN(pcbasn, ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 写入SN
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteSN(string sn, ref string msg)
        {
            // The order here is compare, then ask the server, then prepare BP. A value failing
            // CheckSN returns before any device or network access.
            if (!string.IsNullOrEmpty(Global.compareItem.CheckSN) && !Global.CheckCompareItem(sn, Global.compareItem.CheckSN))
            {
                msg = Global.language.msgLan.CheckSNFail;
                return false;
            }

            msg = "";
            // ReportDeviceInfo reads the chip ID and PCBASN from the device and queries the
            // server, but only when the tool is controlled; otherwise it succeeds at once.
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            sn = sn.Trim();
            msg = "";
            if (!func.WriteSN(sn, ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 写入IMEI
        /// </summary>
        /// <param name="imei"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteIMEI(string imei, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            if ((!string.IsNullOrEmpty(Global.compareItem.CheckIMEI) && !Global.CheckCompareItem(imei, Global.compareItem.CheckIMEI)))
            {
                msg = Global.language.msgLan.CheckIMEIFail;
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            imei = imei.Trim();
            // A 14-digit IMEI is completed with its check digit before writing, so the device
            // receives 15 digits for 14-digit input. Other lengths are written unchanged.
            if (imei.Length == 14)
            {
               imei = imei + Global.GetIMEICheckDigit(imei);
            }
            msg = "";
            if (!func.WriteIMEI(imei, ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 写入MAC
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteMAC(string mac, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            mac = mac.Trim();
            if (!Global.CheckMACValid(mac))
            {
                msg = "MAC Invalid:" + mac;
                return false;
            }

            // Separators and spaces are stripped, for example AA:BB:CC:DD:EE:FF becomes
            // AABBCCDDEEFF, and this bare form is both compared with CheckMAC and written.
            string amac = mac.Replace(":", "").Replace("-", "").Replace(" ", "");
            if (!Global.CheckCompareMAC(amac, Global.compareItem.CheckMAC, false))
            {
                msg = "mac is not Equals config value";
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            if (!func.WriteMAC(amac, ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 写入WIFIMAC
        /// </summary>
        /// <param name="wifimac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteWIFIMAC(string wifimac, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            wifimac = wifimac.Trim();
            if (!Global.CheckMACValid(wifimac))
            {
                msg = "WIFIMAC Invalid:" + wifimac;
                return false;
            }

            string amac = wifimac;
            // On TypeCPE the MAC is written with its separators and no CheckWifiMAC comparison.
            // All other platforms strip separators and must match.
            if (Global.platformType != PlatformType.TypeCPE)
            {
                amac = wifimac.Replace(":", "").Replace("-", "").Replace(" ", "");
                if (!Global.CheckCompareMAC(amac, Global.compareItem.CheckWifiMAC, false))
                {
                    msg = "Wifimac is not Equals config value";
                    return false;
                }
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            if (!func.WriteWIFIMAC(amac, ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 写入5GWIFIMAC
        /// </summary>
        /// <param name="g5wifimac"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Write5GWIFIMAC(string g5wifimac, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            // The value is validated as passed, without trimming. TypeCPE writes it as is, and
            // other platforms strip separators and compare with Check5GWifiMac before writing.
            if (!Global.CheckMACValid(g5wifimac))
            {
                msg = "5GWIFIMAC Invalid:" + g5wifimac;
                return false;
            }
            string amac = g5wifimac;
            if (Global.platformType != PlatformType.TypeCPE)
            {
                amac = g5wifimac.Replace(":", "").Replace("-", "").Replace(" ", "");
                if (!Global.CheckCompareMAC(amac, Global.compareItem.Check5GWifiMac, false))
                {
                    msg = "mac is not Equals config value";
                    return false;
                }
            }

            msg = "";
            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            if (!func.Write5GWIFIMAC(amac, ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 电池标定
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CalibrationVoltage(ref string msg)
        {
            msg = "";
            bool flag = func.CalibrationVoltage(ref msg);

            return flag;
        }

        /// <summary>
        /// Lcd显示信号强度判断
        /// </summary>
        /// <param name="rssi"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadRSSI(ref string rssi, ref string msg)
        {
            msg = "";
            bool flag = func.ReadRSSI(ref rssi, ref msg);
            if (flag)
            {
                // The RSSI is compared only after a successful read and only when CheckRSSI is
                // set. The failure text is fixed English rather than coming from the language
                // table.
                if (!string.IsNullOrEmpty(Global.compareItem.CheckRSSI) && !Global.CheckCompareItem(rssi, Global.compareItem.CheckRSSI))
                {
                    msg = "Check RSSI Fail";
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// OLED 点亮
        /// </summary>
        /// <param name="oledOn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool OledOn(ref string oledOn, ref string msg)
        {
            msg = "";
            bool flag = func.OledOn(ref oledOn, ref msg);

            return flag;
        }

        /// <summary>
        /// OLED 不点亮
        /// </summary>
        /// <param name="oledOff"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool OledOff(ref string oledOff, ref string msg)
        {
            msg = "";
            bool flag = func.OledOff(ref oledOff, ref msg);

            return flag;
        }

        /// <summary>
        /// LED 点亮
        /// </summary>
        /// <param name="ledOn"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            msg = "";
            bool flag = func.LedOn(ref ledOn, ref msg, contents);

            return flag;
        }

        /// <summary>
        /// LED 不点亮
        /// </summary>
        /// <param name="ledOff"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {
            msg = "";
            bool flag = func.LedOff(ref ledOff, ref msg, contents);

            return flag;
        }

        /// <summary>
        /// 写入band和lteband
        /// </summary>
        /// <param name="bandW"></param>
        /// <param name="lteband"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteBand(string bandW, string lteband, ref string msg, bool Is1802 = false)
        {
            msg = "";

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }
            //切换到软件界面
            if (!Is1802)
            {
                // Unless Is1802 is set, the device is switched to production mode before the bands
                // are written. The result of this switch is not checked, and the band write may
                // overwrite its message.
                this.func.SetProductMode(ref msg);
            }

            if (!func.WriteBand(bandW, ref msg))
            {
                return false;
            }
            // The LTE band list is written only when one is supplied, so an empty lteband skips
            // this step without failing.
            if (!string.IsNullOrEmpty(lteband) && !func.WriteLteBand(lteband, ref msg))
            {
                return false;
            }
           
            //Qcn版本才同步，通过路径来判断
            if(!func.SyncBandGki(ref msg))
            {
                return false;
            }
            string exMsg = "";

            // Leaving production mode writes into exMsg, which FlashbpAfterWrite then resets. On
            // success msg still holds the message from the band steps.
            if (!Is1802)
            {
                if (!this.func.SetNonProductMode(ref exMsg))
                {
                    msg = exMsg;
                    return false;
                }
            }


            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// kEY测试
        /// </summary>
        /// <param name="haskey"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool KeyTest(ref string haskey, ref string msg)
        {
            msg = "";
            bool flag = func.KeyTest(ref haskey, ref msg);

            return flag;
        }

        /// <summary>
        /// kEY测试
        /// </summary>
        /// <param name="haskey"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadKeyTest(string hasKey, ref string mifikey, ref string msg)
        {
            bool flag = func.ReadKeyTest(hasKey, ref mifikey, ref msg);

            return flag;
        }

        /// <summary>
        /// 读RFRSSI
        /// </summary>
        /// <param name="rssi2g"></param>
        /// <param name="rssi3g"></param>
        /// <param name="rssi4g"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            // A 4G value of exactly "0" fails even when the backend read succeeded, before any
            // threshold check. With Check4GRSSI set, a missing 4G value fails, and otherwise both
            // strings must parse as integers and the reading must be at least the threshold: -100
            // accepts -95 and rejects -105.
            bool flag = func.ReadRFRSSI(ref rssi2g, ref rssi3g, ref rssi4g, ref msg);

            //bug:062837  排查工具是否有4G集成校准检查。与该bug相关
            if (!string.IsNullOrEmpty(rssi4g) && "0".Equals(rssi4g))
            {
                msg = "4g rsrp error";
                return false;
            }
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.Check4GRSSI))
                {

                    if (string.IsNullOrEmpty(rssi4g) || int.Parse(Global.compareItem.Check4GRSSI) > int.Parse(rssi4g))
                    {
                        msg = "4g hold error";
                        return false;
                    }
                }
            }

            return flag;
        }

        /// <summary>
        /// 特殊平台，判断AsrFlag校验和是否正确
        /// </summary>
        /// <param name="chsumValue"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckAsrFlag(string chsumValue, ref string mode, ref string msg)
        {
            bool flag = func.CheckAsrFlag(chsumValue, ref mode, ref msg);
            return flag;
        }

        /// <summary>
        /// 读取LanMAC(青蛙模块)
        /// </summary>
        /// <param name="lanMAC"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadLanMAC(ref string lanMAC, ref string msg)
        {
            bool flag = func.ReadLanMAC(ref lanMAC, ref msg);
            // Same handling as ReadMAC: line breaks are removed before comparing, and afterwards
            // separators are replaced by MACSplit, spaces dropped and letters upper-cased.
            lanMAC = lanMAC.Replace("\n", "").Replace("\r", "").Trim();
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.Check5GWifiMac) && !Global.CheckCompareMAC(lanMAC, Global.compareItem.Check5GWifiMac, false))
                {
                    msg = Global.language.msgLan.CheckMACFail + "[LanMAC]";
                    flag = false;
                }
            }

            lanMAC = lanMAC.Replace(":", Global.appConfig.MACSplit).Replace("-", Global.appConfig.MACSplit).Replace(" ", "").Trim().ToUpper();
            return flag;
        }

        /// <summary>
        /// 写入LanMAC(青蛙模块)
        /// </summary>
        /// <param name="lanMAC"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteLanMAC(string lanMAC, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            if (!Global.CheckMACValid(lanMAC))
            {
                msg = "LanMAC Invalid:" + lanMAC;
                return false;
            }

            // As in WriteWIFIMAC, TypeCPE writes the MAC unchanged and skips the comparison. Other
            // platforms strip separators before comparing and writing.
            string amac = lanMAC;
            if (Global.platformType != PlatformType.TypeCPE)
            {
                amac = lanMAC.Replace(":", "").Replace("-", "").Replace(" ", "");
                if (!Global.CheckCompareMAC(amac, Global.compareItem.CheckWifiMAC, false))
                {
                    msg = "mac is not Equals config value";
                    return false;
                }
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            if (!func.WriteLanMAC(amac, ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取MifiUSBMode
        /// </summary>
        /// <param name="usbMode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadUSBMode(ref string usbMode, ref string msg)
        {
            ProductionModeType mode = ProductionModeType.UnKnown;
            // ReadMode honours the R_Mode_Single switch, so with that switch off mode stays
            // UnKnown and the production-mode switch below is attempted.
            if (!this.ReadMode(ref mode, ref msg))
            {
                return false;
            }
            msg = "";
            // The device is put into production mode only when it is not already there and
            // Production_Single enables that step; otherwise the USB mode is read directly.
            if (mode != ProductionModeType.ProductionMode && Global.singleRead.Production_Single && !func.SetProductMode(ref msg))
            {
                return false;
            }

            msg = "";
            if (!func.ReadMifiUSBMode(ref usbMode, ref msg))
            {
                return false;
            }

            // Leaving production mode depends only on NonProduction_Single, so it runs even if the
            // device was already in production mode before this call.
            if (Global.singleRead.NonProduction_Single && !func.SetNonProductMode(ref msg))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 设置Mifi USB为 Linux模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool LinuxUSBMode(ref string msg)
        {
            ProductionModeType mode = ProductionModeType.UnKnown;
            // The order is: read the mode, prepare BP, enter production mode if needed, set the
            // Linux USB mode, leave production mode if enabled, finish BP, then restart. A failure
            // at any step returns at once and skips the restart.
            if (!this.ReadMode(ref mode, ref msg))
            {
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            if (mode != ProductionModeType.ProductionMode && Global.singleRead.Production_Single && !func.SetProductMode(ref msg))
            {
                return false;
            }
            msg = "";
            if (!func.LinuxMifiUSBMode(ref msg))
            {
                return false;
            }

            msg = "";
            if (Global.singleRead.NonProduction_Single && !func.SetNonProductMode(ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            // The restart is part of the result, so a successful mode change still reports failure
            // if the restart fails.
            return this.Restart(ref msg);
        }

        /// <summary>
        /// 设置Mifi USB为 Windows模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WindowsUSBMode(ref string msg)
        {
            ProductionModeType mode = ProductionModeType.UnKnown;
            // Same sequence as LinuxUSBMode, including the closing restart, but the backend sets
            // the Windows USB mode instead.
            if (!this.ReadMode(ref mode, ref msg))
            {
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";
            if (mode != ProductionModeType.ProductionMode && Global.singleRead.Production_Single && !func.SetProductMode(ref msg))
            {
                return false;
            }
            msg = "";
            if (!func.WindowsMifiUSBMode(ref msg))
            {
                return false;
            }

            msg = "";
            if (Global.singleRead.NonProduction_Single && !func.SetNonProductMode(ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            return this.Restart(ref msg);
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool AddUser(string user, string password, ref string msg)
        {
            return this.func.AddUser(user, password, ref msg);
        }

        /// <summary>
        /// 判断是否有售后权限
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ExistKeyTest(ref string msg)
        {
            return func.ExistKeyTest(ref msg);
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="user"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool DelUser(string user, ref string msg)
        {
            // Deletion happens only when KingKey is YES; otherwise the method reports success
            // without contacting the device. On failure the backend's message is replaced by one
            // naming the user.
            if ("YES".Equals(Global.appConfig.KingKey))
            {
                if (!func.DelUser(user, ref msg))
                {
                    msg = string.Format("delete user:{0} Failed!", user);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 设置Telnet启停
        /// </summary>
        /// <param name="status"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SetSSH(SSHStatus status, ref string msg)
        {
            return this.func.SetSSH(status, ref msg);
        }

        /// <summary>
        /// 检测SSH是否开启/
        /// </summary>
        /// <param name="status"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckSSH(ref SSHStatus status, ref string msg)
        {
            return this.func.CheckSSH(ref status, ref msg);
        }

        /// <summary>
        /// 获取锁网相关信息
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool get_lock_plmn_info(ref string plmn, ref ArrayList list, ref string msg)
        {
            // A new Ubus instance is used instead of the platform backend, so the result does not
            // depend on which backend the constructor chose.
            Ubus tool = new Ubus();
            return tool.get_lock_plmn_info(ref plmn, ref list, ref msg);

        }

        /// <summary>
        /// 获取生产模式
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool get_prod_status(ref ProductionModeType mode, ref string msg)
        {
            // Like get_lock_plmn_info, this reads through a new Ubus instance rather than the
            // backend and does not apply the R_Mode_Single gate that ReadMode uses.
            Ubus tool = new Ubus();
            return tool.get_prod_status(ref mode, ref msg);
        }

        /// <summary>
        /// 写锁网信息
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool set_lock_plmn_info(IList<string> list, string pwd, int iTryCount, ref string msg)
        {
            //1、先关掉开机提醒
            string setcommand = "AT*APPOWERIND=0";
            // Opens the serial port directly with a new AsyncSerialPort built from
            // Global.serialsConfig, bypassing the platform backend and the BP steps.
            AsyncSerialPort tool = new AsyncSerialPort(Global.serialsConfig);
            // The reply to this first command is not checked, so a failure here does not stop the
            // sequence.
            string recvStr = tool.SyncSendData(setcommand, ref msg, "\r\n", true);
            IList<string> cmds = new List<string>();
            
            //FDEL MEP.nvm删除不可恢复，order固定
            cmds.Add("AT+FDEL=MEP.nvm");
            cmds.Add("AT*MRD_MEP=\"D\"");
            cmds.Add("AT*MRD_CDF=\"D\",\"MEP.nvm\"");
            // Caller-supplied commands are sent in list order, after the three deletion commands
            // and before the two closing configuration commands.
            for (int i = 0; i < list.Count; i++)
            {
                cmds.Add(list[i]);
            }
            cmds.Add("AT*MRD_MEP=\"U\",\"0101\",\"01JUN2012\",\"CP\",0,\"E2\",\"02\"");
            // pwd and iTryCount are embedded in the last command as given, without quoting checks
            // or range validation.
            cmds.Add("AT*MRD_MEP=\"U\",\"0101\",\"01JUN2012\",\"PSW\",0,\"" + pwd + "\",\"123456\",\"123456\",\"123456\",\"123456\",\"123456\",\"" + iTryCount + "\"");
            // Each command must get a reply containing OK. The first one that does not stops the
            // sequence and returns false, and commands already sent stay applied. msg is
            // overwritten by each send and set to the success text only at the end.
            foreach (string cmd in cmds)
            {
                recvStr = tool.SyncSendData(cmd, ref msg, "\r\n", true);
                if (-1 == recvStr.IndexOf("OK"))
                {
                    return false;
                }
            }
            msg = "设置锁网成功!";

            return true;
        }

        /// <summary>
        /// 删除锁网信息,原因：锁网信息写入错误，需删除重新写入
        /// </summary>
        /// <returns></returns>
        public bool del_lock_plmn_info(IList<string> cmds, ref string msg)
        {
            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            msg = "";

            string recvStr = "";
            AsyncSerialPort tool = new AsyncSerialPort(Global.serialsConfig);
            // A null cmds list sends the two default deletion commands and checks each reply for
            // OK. Otherwise exactly the caller's commands are sent, with a 500 ms pause after each
            // one before its reply is checked.
            if (null == cmds)
            {
                string cmd = "AT+FDEL=MEP.nvm";
                string cmd2 = "AT*MRD_MEP=\"D\"";
                recvStr = tool.SyncSendData(cmd, ref msg, "\r\n", true);
                if (-1 == recvStr.IndexOf("OK"))
                {
                    return false;
                }
                recvStr = tool.SyncSendData(cmd2, ref msg, "\r\n", true);
                if (-1 == recvStr.IndexOf("OK"))
                {
                    return false;
                }
            }
            else
            {
                foreach (string cmd in cmds)
                {
                    recvStr = tool.SyncSendData(cmd, ref msg, "\r\n", true);
                    Thread.Sleep(500);
                    if (-1 == recvStr.IndexOf("OK"))
                    {
                        return false;
                    }
                }
            }
            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 关闭1826是射频状态上报
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Close1826APPOWERIND(ref string msg)
        {
            msg = "";
            // Acts only when connected over USB on a 1826 platform, and always returns true
            // because the backend's result is ignored.
            if (Global.USBInsert && (Global.platformType == PlatformType.Type1826 || Global.platformType == PlatformType.Type1826MTK))
            {
                func.CloseAPPOWERIND(ref msg);
            }

            return true;
        }
        /// <summary>
        /// 发送CIN,从flash读取锁网信息
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CPIN(ref string msg)
        {
            msg = "";
            return func.CPIN(ref msg);
        }

        /// <summary>
        /// 读取签名校验
        /// </summary>
        /// <param name="list"></param>
        /// <param name="Num"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool MEPCG(ref ArrayList list, ref string Num, ref string msg)
        {
            msg = "";
            string recvStr = "";
            if (!func.MEPCG(ref recvStr, ref msg))
            {
                return false;
            }
            else
            {
                // list is replaced with a new ArrayList on every successful send, even when the
                // reply then fails to parse.
                list = new ArrayList();
                string temp = "*MEPCG:";
                int ib = recvStr.IndexOf(temp);
                int ie = recvStr.IndexOf("OK");
                if ((-1 != ib) && (-1 != ie))
                { 
                    // The payload between the *MEPCG: prefix and the first OK is cut out, CR/LF
                    // removed, and split on commas. For example, *MEPCG: 2,46000,46001 followed by
                    // OK gives Num 2 and a list of 46000 and 46001.
                    recvStr = recvStr.Substring(ib + temp.Length, ie - ib - temp.Length).Replace("\r", "").Replace("\n", "");
                    string[] values = recvStr.Split(new char[] { ',' });
                    Num = values[0];
                    if (values.Length > 1)
                    {
                        Num = values[0];
                        foreach (var item in values)
                        {
                            // Entries shorter than 5 characters are skipped, so in the example the
                            // first field " 2" stays out of the list. A single-value reply leaves
                            // the list empty.
                            if (item.Length < 5) continue;
                            list.Add(item);
                        }
                    }
                    Num = Num.Trim();
                    return true;
                }       
                return false;
            }
        }

        /// <summary>
        /// 检查SDIO3
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool SDIO3(ref string msg)
        {
            ProductionModeType mode = ProductionModeType.UnKnown;
            // Reads the mode through the backend directly, bypassing the R_Mode_Single gate in
            // ReadMode. A known mode is passed on to the SDIO3 check, and UnKnown fails with the
            // mode name in msg.
            if (!this.func.ReadMode(ref mode, ref msg))
            {
                return false;
            }

            if (mode != ProductionModeType.UnKnown)
            {
                return this.func.SDIO3(mode, ref msg);
            }
            msg = "SDIO3 Error: PROD " + mode.ToString();
            return false;
        }

        public bool OpenSSH(ref string msg)
        {
            return func.SetSSH(SSHStatus.On, ref msg);
        }
        public bool CloseSSH(ref string msg)
        {
            return func.SetSSH(SSHStatus.Off, ref msg);
        }
        public bool ReadVerInternal(ref string cpVerInter, ref string cpVerTimeInter, ref string msg)
        {
            // Both internal checks run independently after a successful read. When both fail, msg
            // ends with the build-time failure because it is assigned last.
            bool flag = func.ReadVerInternal(ref cpVerInter, ref cpVerTimeInter, ref msg);
            if (flag)
            {
                if (!string.IsNullOrEmpty(Global.compareItem.CheckCPVerOwn) && !Global.compareItem.CheckCPVerOwn.Trim().Contains(cpVerInter))
                {
                    msg = Global.language.msgLan.CheckCPVerFail + "[内部版本]";
                    flag = false;
                }
                if (!string.IsNullOrEmpty(Global.compareItem.CheckCPVerTimeOwn) && !Global.compareItem.CheckCPVerTimeOwn.Replace(" ", "").Contains(cpVerTimeInter.Replace(" ", "")))
                {
                    msg = Global.language.msgLan.CheckCPVerFail + "[内部版本时间]";
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// 读取AT+MRD_CID主副卡
        /// </summary>
        /// <param name="cur"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool GetCurCard(ref string cur, ref string msg)
        {
            return func.GetCurCard(ref cur, ref msg);
        }

        /// <summary>
        /// 读取eSIM卡号
        /// </summary>
        /// <param name="iccid"></param>
        /// <param name="on_work"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckESIM(ref string iccid, SimCardType on_work, ref string msg)
        {
            if (on_work == SimCardType.Unknown)
            {
                msg = "args error : SimCardType == SimCardType.Unknown";
                return false;
            }

            string iccidTemp = "";
            // The active card is switched first, and for the eSIM slots the switch's msg is kept
            // as a candidate ICCID. SIM gives no candidate, and any other value, such as SIM2,
            // switches nothing.
            switch (on_work)
            {
                case SimCardType.SIM:
                    if (!func.Switch_card(SimCardType.SIM, ref msg))
                    {
                        return false;
                    }
                    break;
                case SimCardType.ESIM1:
                    if (!func.Switch_card(SimCardType.ESIM1, ref msg))
                    {
                        return false;
                    }
                    iccidTemp = msg.Trim();
                    break;
                case SimCardType.ESIM2:
                    if (!func.Switch_card(SimCardType.ESIM2, ref msg))
                    {
                        return false;
                    }
                    iccidTemp = msg.Trim();
                    break;
                case SimCardType.ESIM3:
                    if (!func.Switch_card(SimCardType.ESIM3, ref msg))
                    {
                        return false;
                    }
                    iccidTemp = msg.Trim();
                    break;
            }
            // On TypeCPE, unless checkSingleChipcpe is YES, the ICCID comes from the switch reply,
            // and iccid keeps the caller's value when that reply was empty.
            if (platformType1 == PlatformType.TypeCPE && !"YES".Equals(Global.appConfig.checkSingleChipcpe))
            {
                if (iccidTemp != "")
                {
                    iccid = iccidTemp;
                }
            }
            else
            {
                // Other platforms read the ICCID with up to six attempts and a 600 ms pause after
                // each failed attempt except the last, about 3 seconds of waiting at most. The
                // sixth failure returns false.
                for (int i = 0; i < 6; i++)//有常见读取卡号失败
                {
                    if (func.ReadICCID(ref iccid, ref msg))
                    {
                        break;
                    }
                    else
                    {
                        if (i == 5) return false;
                    }
                    Thread.Sleep(600);   
                }
            }
            return true;
        }

        /// <summary>
        /// 写VCARD ID
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteVCARDID(string vid, ref string msg, bool IsMD81 = false)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            vid = vid.Trim();
            msg = "";
            // Unless IsMD81 is set, CFUN(1) is sent through the backend before writing, and its
            // result is ignored.
            if (!IsMD81)
            {
                func.CFUN(1, ref msg);
            }
            if (!func.WriteVCARDID(vid, ref msg))
            {
                return false;
            }

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读VCARD ID
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadVCARDID(ref string vid, ref string msg)
        {
            msg = "";

            bool flag= func.ReadVCARDID(ref vid, ref msg);
            vid = vid.Replace("\n", "").Replace("\r", "").Trim();

            return flag;
        }

        /// <summary>
        /// 1855 切换eSIM卡
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool OffchangeSIM(ref string msg)
        {
            msg = "";
            // Always reports success: the backend result is discarded and only its message reaches
            // the caller.
            func.OffchangeSIM(ref msg);
            return true;
        }

        /// <summary>
        /// 读ChipID
        /// </summary>
        /// <param name="chipID"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadChipID(ref string chipID, ref string msg)
        {
            msg = "";
            bool flag = func.ReadChipId(ref chipID, ref msg);
            // Every "0x" is removed along with line breaks, so 0x1A2B becomes 1A2B.
            // ReportDeviceInfo requires this result to be non-empty.
            chipID = chipID.Replace("\n", "").Replace("\r", "").Replace("0x", "").Trim();

            return flag;
        }

        /// <summary>
        /// 写WIFI power
        /// </summary>
        /// <param name="m_WIFIPower"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Cal_WIFIPower(ref string m_WIFIPower, ref string msg)
        {
            //写power值
            string[] cmds = new string[]{
                "iwpriv ra0 e2p 58=C024",
                "iwpriv ra0 e2p 5A=C0C0",
                "iwpriv ra0 e2p 5E=C024",
                "iwpriv ra0 e2p 60=C0C0"
            };
            string sredInfo = "";
            // Writes the four values in one SSH batch, then reads each address back in turn. Each
            // read-back runs only if every earlier step passed.
            bool flag = SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref sredInfo, ref msg);

            //读取power值
            if (flag)
            {
                #region cmd1
                string cmd = "iwpriv ra0 e2p 58";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref sredInfo, ref msg);
                // The regex captures the hex digits after the address tag up to the next newline.
                // No match, or a value different from the one written above, marks the check as
                // failed.
                Regex re = new Regex(@"\[0x0058\]:0x(.*?)\n");
                Match ma = re.Match(sredInfo);
                if (ma.Success)
                {
                    flag = "C024".Equals(ma.Groups[1].Value.Trim());
                }
                else
                {
                    flag = false;
                }
                #endregion
            }
            if (flag)
            {
                #region cmd2
                string cmd = "iwpriv ra0 e2p 5A";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref sredInfo, ref msg);
                Regex re = new Regex(@"\[0x005A\]:0x(.*?)\n");
                Match ma = re.Match(sredInfo);
                if (ma.Success)
                {
                    flag = "C0C0".Equals(ma.Groups[1].Value.Trim());
                }
                else
                {
                    flag = false;
                }
                #endregion
            }
            if (flag)
            {
                #region cmd3
                string cmd = "iwpriv ra0 e2p 5E";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref sredInfo, ref msg);
                Regex re = new Regex(@"\[0x005E\]:0x(.*?)\n");
                Match ma = re.Match(sredInfo);
                if (ma.Success)
                {
                    flag = "C024".Equals(ma.Groups[1].Value.Trim());
                }
                else
                {
                    flag = false;
                }
                #endregion
            }
            if (flag)
            {
                #region cmd4
                string cmd = "iwpriv ra0 e2p 60";
                SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd, ref sredInfo, ref msg);
                Regex re = new Regex(@"\[0x0060\]:0x(.*?)\n");
                Match ma = re.Match(sredInfo);
                if (ma.Success)
                {
                    flag = "C0C0".Equals(ma.Groups[1].Value.Trim());
                }
                else
                {
                    flag = false;
                }
                #endregion
            }

            // m_WIFIPower reports PASS or FAIL in step with the return value.
            m_WIFIPower = flag ? "PASS" : "FAIL";

            return flag;
        }

        /// <summary>
        /// ADC校准
        /// </summary>
        /// <param name="m_adc"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool CheckADC(ref string m_adc, ref string msg)
        {
            if (Global.USBInsert)
            {
                Notion.ProductionTools.Components.SerialTool tool = null;
                try
                {
                    // A dedicated SerialTool is opened for this check and closed in the finally
                    // block on every path, including the early returns.
                    tool = new Notion.ProductionTools.Components.SerialTool(
                        Global.serialsConfig.portName,
                        Global.serialsConfig.baudRate,
                        Global.serialsConfig.parity,
                        Global.serialsConfig.dataBits);
                                        
                    // Type3601POC uses a read command and treats a reply value of 1 as PASS.
                    // Without a matching reply, m_adc keeps its previous value and the result is
                    // whether that value equals PASS.
                    if (Global.platformType == PlatformType.Type3601POC)
                    {

                        string recvStr = "at*mrd_adc=r,1,0";
                        tool.SyncSendData(recvStr, ref msg, "OK", "\r\n", true);

                        #region 解析数据
                        Regex re = new Regex(@"\*MRD_ADC:(.*?)\r");
                        Match ma = re.Match(msg);
                        if (ma.Success)
                        {
                            m_adc = ma.Groups[1].Value.Trim();
                            m_adc = "1".Equals(m_adc) ? "PASS" : "FAIL";
                        }
                        return "PASS".Equals(m_adc);
                        #endregion
                    }

                    string adccmd = "AT*MRD_ADC=C";
                    tool.SyncSendData(adccmd, ref msg, "OK", "\r\n", true);
                    // Whitespace and OK are removed so the reply collapses to *MRD_ADC:<value>,
                    // for example "*MRD_ADC: 512\r\nOK" becomes *MRD_ADC:512.
                    string s = msg.Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "").Replace("OK", "");
                    if (!s.Contains("*MRD_ADC:"))
                    {
                        m_adc = "FAIL";
                        msg = "查询ADC值失败.";
                        return false;
                    }
                    // The text after the first colon must lie within ADCmin..ADCmax inclusive:
                    // with limits 400 and 600, 512 passes and 650 fails with msg still holding the
                    // raw reply. A non-numeric value throws into the catch and reports FAIL.
                    m_adc = s.Split(new char[] { ':' })[1];
                    if (Convert.ToInt32(m_adc) < Convert.ToInt32(Global.funcTestCfg.ADCmin)
                        || Convert.ToInt32(m_adc) > Convert.ToInt32(Global.funcTestCfg.ADCmax))
                    {
                        return false;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    m_adc = "FAIL";
                    msg = ex.Message;
                    return false;
                }
                finally
                {
                    if (tool != null) tool.Close();
                }
            }
            else
            {
                // Without a USB serial connection the check is refused, and m_adc is left as the
                // caller passed it.
                msg = "ADC电压校准检测只支持通过串口测试，请确认!";
                return false;
            }
        }
        /// <summary>
        /// mmi测试
        /// </summary>
        /// <param name="mmi"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadMMI(ref string mmi, ref string msg)
        {
            // Runs only on Type3601POC with ReadMMI enabled in oneKeyRead; on every other setup it
            // returns true without reading.
            if (Global.platformType == PlatformType.Type3601POC && Global.oneKeyRead.ReadMMI)
            {
                mmi = "";                
                string recvStr = "AT+GETPRODRESULT?";
                Notion.ProductionTools.Components.SerialTool tool = new Notion.ProductionTools.Components.SerialTool(
                        Global.serialsConfig.portName,
                        Global.serialsConfig.baudRate,
                        Global.serialsConfig.parity,
                        Global.serialsConfig.dataBits);
                // The send result is not used. Success is decided by whether a +GETPRODRESULT
                // reply is found in msg.
                bool flag = tool.SyncSendData(recvStr, ref msg, "OK", "\r\n", true);
                tool.Close();
                Regex re = new Regex(@"\+GETPRODRESULT:(.*?)\r");
                Match ma = re.Match(msg);
                if (ma.Success)
                {
                    mmi =ma.Groups[1].Value.Trim();
                    if (!string.IsNullOrEmpty(Global.compareItem.CheckMMI_Hold))
                    {
                        string m3 = "0";
                        // CheckMMI_Hold is a per-position mask: wherever the mask has a character
                        // other than 0, the MMI result at the same position must not be 0. With
                        // mask 101 and result 110, the third position is required but 0, so the
                        // check fails.
                        for (int ii = 0; ii < Global.compareItem.CheckMMI_Hold.Length; ii++)
                        {
                            m3 = Global.compareItem.CheckMMI_Hold.Substring(ii, 1);
                            if ("0".Equals(m3))
                            {
                                continue;
                            }
                            if ("0".Equals(mmi.Substring(ii, 1)))
                            {
                                msg = string.Format("MMI check error,required:{0}", Global.compareItem.CheckMMI_Hold);
                                return false;
                            }
                        }
                    }
                }
                return ma.Success;
            }
            else
            {
                return true;
            }
        }

        public bool NetworkTest1803(ref string msg)
        {
            string recvStr = "at+func=4,0";
            Notion.ProductionTools.Components.SerialTool tool = new Notion.ProductionTools.Components.SerialTool(
                Global.serialsConfig.portName,
                Global.serialsConfig.baudRate,
                Global.serialsConfig.parity,
                Global.serialsConfig.dataBits);
            tool.SyncSendData(recvStr, ref msg, "OK", "\r\n", true);
            tool.Close();
            int index = msg.IndexOf("+FUNC PHY:");
            if (index != -1)
            {
                // Takes everything after the 10-character "+FUNC PHY:" tag and strips OK and all
                // whitespace, leaving only the link status characters.
                msg = msg.Substring(index + 10).Replace("OK", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                // A 0 anywhere wins over a 1, so a remainder of 10 reports a failed link. A
                // remainder with neither digit reports an unknown error after it.
                if (msg.Contains("0"))
                {
                    msg = "1803网口检测失败：网口未连接。";
                    return false;
                }
                else if (msg.Contains("1"))
                {
                    msg = "1803网口检测成功：网口连接正常。";
                    return true;
                }
                else
                {
                    msg = msg + "1803网口检测失败，未知错误：";
                    return false;
                }
            }
            else
            {
                msg = "1803网口检测失败：AT指令无效。";
                return false;
            }
        }

        /// <summary>
        /// 扫码操作，返回PCBA对应的应用ID
        /// </summary>
        /// <param name="m_pcbasn"></param>
        /// <param name="dic"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ScanGetPCBASN(ref string m_pcbasn, ref Dictionary<string, string> dic, ref string msg)
        {
            //获取扫码信息            
            bool flag = this.ReadPCBASN(ref m_pcbasn, ref msg);
            // Up to four reads in total, one second apart. ReadPCBASN applies the CheckPCBASN
            // comparison, so a code that does not match also counts as a failed read and is
            // retried.
            int scanCount = 0;
            while (!flag && scanCount < 3)
            {
                Thread.Sleep(1000);
                flag = this.ReadPCBASN(ref m_pcbasn, ref msg);
                scanCount += 1;
            }

            // Only a PCBASN that passed is used as the key for NetDBHelper.ReadNetDB, which fills
            // dic using the joint project, subproject and batch settings.
            if (flag)
            {
                //输入PCBASN后，查询数据库，读取产品id(一码双号)                
                flag = NetDBHelper.ReadNetDB(Global.jointConfig.InterfaceAddress, m_pcbasn,
                    Global.jointConfig.ProjectName, Global.jointConfig.SubProjectName,
                        Global.jointConfig.Batch, ref dic, ref msg, SelectCondition.PCBASN);
            }
            return flag;
        }

        /// <summary>
        /// 扫码操作，返回ESIM对应的应用ID
        /// </summary>
        /// <param name="m_esim"></param>
        /// <param name="dic"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ScanGetESIM(ref string m_esim, ref Dictionary<string, string> dic, ref string msg)
        {
            //获取扫码信息
            bool flag = this.ScanGetESIM(ref m_esim, SimCardType.ESIM1, ref msg);
            // ESIM1, ESIM2 and ESIM3 are tried in that order, moving on when either the card read
            // or the database lookup fails. m_esim, dic and msg reflect the last attempt made.
            if (flag)
            {
                //输入ESIM后，查询数据库，读取产品id(一码双号)                
                flag = NetDBHelper.ReadNetDB(Global.jointConfig.InterfaceAddress, m_esim,
                    Global.jointConfig.ProjectName, Global.jointConfig.SubProjectName,
                        Global.jointConfig.Batch, ref dic, ref msg, SelectCondition.ESIM1);
            }

            if (!flag)
            {
                //获取扫码信息
                flag = this.ScanGetESIM(ref m_esim, SimCardType.ESIM2, ref msg);
                if (flag)
                {
                    //输入ESIM后，查询数据库，读取产品id(一码双号)                
                    flag = NetDBHelper.ReadNetDB(Global.jointConfig.InterfaceAddress, m_esim,
                        Global.jointConfig.ProjectName, Global.jointConfig.SubProjectName,
                            Global.jointConfig.Batch, ref dic, ref msg, SelectCondition.ESIM2);
                }

                if (!flag)
                {
                    //获取扫码信息
                    flag = this.ScanGetESIM(ref m_esim, SimCardType.ESIM3, ref msg);
                    if (flag)
                    {
                        //输入ESIM后，查询数据库，读取产品id(一码双号)                
                        flag = NetDBHelper.ReadNetDB(Global.jointConfig.InterfaceAddress, m_esim,
                            Global.jointConfig.ProjectName, Global.jointConfig.SubProjectName,
                                Global.jointConfig.Batch, ref dic, ref msg, SelectCondition.ESIM3);
                    }

                }
            }

            return flag;
        }

        /// <summary>
        /// 扫码读取指定卡的ESIM号
        /// </summary>
        /// <param name="m_esim"></param>
        /// <param name="simCardType"></param>
        /// <returns></returns>
        private bool ScanGetESIM(ref string m_esim, SimCardType simCardType, ref string msg)
        {
            //获取扫码信息
            bool flag = this.CheckESIM(ref m_esim, simCardType, ref msg);
            // Up to four CheckESIM calls one second apart, each of which may itself retry the
            // ICCID read. An empty ICCID counts as failure even when CheckESIM reports success.
            int scanCount = 0;
            while (!flag && scanCount < 3)
            {
                Thread.Sleep(1000);
                flag = this.CheckESIM(ref m_esim, simCardType, ref msg);
                scanCount += 1;
            }
            return flag && !string.IsNullOrEmpty(m_esim);
        }

        /// <summary>
        /// 写入br-lan IP
        /// </summary>
        /// <param name="brlanip"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteBrLanIP(ref string brlanip, ref string msg)
        {
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }
            // The IP is appended to the command as passed, without format validation, after the
            // server permission check.
            string recvStr = "AT+NETINFO=w,br-lan,ipaddr," + brlanip;
            Notion.ProductionTools.Components.SerialTool tool = new Notion.ProductionTools.Components.SerialTool(
                Global.serialsConfig.portName,
                Global.serialsConfig.baudRate,
                Global.serialsConfig.parity,
                Global.serialsConfig.dataBits);
            tool.SyncSendData(recvStr, ref msg, "OK", "\r\n", true);
            tool.Close();
            // Success only needs OK anywhere in the reply. msg is then replaced by a fixed success
            // or failure text.
            int index = msg.IndexOf("OK");
            if (index != -1)
            {
                msg = "br-lan IP写入成功";
                return true;
            }
            else
            {
                msg = "br-lan IP写入失败";
                return false;
            }
        }

        /// <summary>
        /// 读br-lan IP
        /// </summary>
        /// <param name="brlanip"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadBrLanIP(ref string brlanip, ref string msg)
        {
            string recvStr = "AT+NETINFO=R,br-lan,ipaddr";
            Notion.ProductionTools.Components.SerialTool tool = new Notion.ProductionTools.Components.SerialTool(
                Global.serialsConfig.portName,
                Global.serialsConfig.baudRate,
                Global.serialsConfig.parity,
                Global.serialsConfig.dataBits);
            tool.SyncSendData(recvStr, ref msg, "OK", "\r\n", true);
            tool.Close();

            int index = msg.IndexOf("+NETINFO:");
            if (index != -1)
            {
                // After OK and whitespace are removed, the reply is split on ':' and the third
                // comma field of the second part is taken with single quotes dropped. A reply
                // shaped like +NETINFO:R,br-lan,'value' yields value.
                msg = msg.Replace("OK", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace(" ", "");
                brlanip = msg.Split(new char[] { ':' })[1].Split(new char[] { ',' })[2].Replace("'","");
                if (string.IsNullOrEmpty(brlanip))
                {
                    msg = "br-lan IP读取为空.";
                    return false;
                }
                else
                {
                    msg = "br-lan IP读取成功.";
                    return true;
                }
            }
            else
            {
                msg = "br-lan IP读取失败.";
                return false;
            }
        }

        /// <summary>
        /// 读取入网标
        /// </summary>
        /// <param name="nal"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadNal(ref string nal, ref string msg)
        {
            return this.func.ReadNal(ref nal, ref msg);
        }

        /// <summary>
        /// 写入入网标
        /// </summary>
        /// <param name="nal"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteNal(string nal, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            // The write result is held while the BP finish runs. A failed finish overrides it;
            // otherwise msg becomes a fixed success or failure text. WriteDeviceModel,
            // WriteCustomerCode and WriteShortCode follow the same steps.
            var flag = func.WriteNal(nal, ref msg);

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            if (flag)
            {
                msg = "入网标信息写入成功.";
            }
            else
            {
                msg = "入网标信息写入失败.";
            }
            return flag;
        }

        /// <summary>
        /// 读取deviceModel
        /// </summary>
        /// <param name="deviceModel"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadDeviceModel(ref string deviceModel, ref string msg)
        {
            return this.func.ReadDeviceModel(ref deviceModel, ref msg);
        }

        /// <summary>
        /// 写入deviceModel
        /// </summary>
        /// <param name="deviceModel"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteDeviceModel(string deviceModel, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            // Same sequence as WriteNal: server permission, BP preparation, backend write, BP
            // finish, then a fixed message chosen by the write result.
            var flag = func.WriteDeviceModel(deviceModel, ref msg);

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            if (flag)
            {
                msg = "设备型号信息写入成功.";
            }
            else
            {
                msg = "设备型号信息写入失败.";
            }
            return flag;
        }

        /// <summary>
        /// 读取customerCode
        /// </summary>
        /// <param name="customerCode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadCustomerCode(ref string customerCode, ref string msg)
        {
            return this.func.ReadCustomerCode(ref customerCode, ref msg);
        }

        /// <summary>
        /// 写入customerCode
        /// </summary>
        /// <param name="customerCode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteCustomerCode(string customerCode, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            var flag = func.WriteCustomerCode(customerCode, ref msg);

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            if (flag)
            {
                msg = "客户代码信息写入成功.";
            }
            else
            {
                msg = "客户代码信息写入失败.";
            }
            return flag;
        }

        /// <summary>
        /// 读取shortCode
        /// </summary>
        /// <param name="shortCode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReadShortCode(ref string shortCode, ref string msg)
        {
            return this.func.ReadShortCode(ref shortCode, ref msg);
        }

        /// <summary>
        /// 写入shortCode
        /// </summary>
        /// <param name="shortCode"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool WriteShortCode(string shortCode, ref string msg)
        {
            msg = "";
            if (!ReportDeviceInfo(ref msg))
            {
                return false;
            }

            // 烧录BP前设置
            bool flashBp = false;
            if (!this.FlashbpBeforeWrite(ref flashBp, ref msg))
            {
                return false;
            }

            var flag = func.WriteShortCode(shortCode, ref msg);

            string exMsg = "";
            // 烧录BP后设置 
            if (!this.FlashbpAfterWrite(flashBp, ref exMsg))
            {
                msg = exMsg;
                return false;
            }

            if (flag)
            {
                msg = "短号/设备号信息写入成功.";
            }
            else
            {
                msg = "短号/设备号信息写入失败.";
            }
            return flag;
        }

        /// <summary>
        /// 上传查看是否受控指令
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool ReportDeviceInfo(ref string msg)
        {
            // Only a controlled tool asks the server. An uncontrolled tool returns true at once,
            // so write methods proceed with no network access.
            if (Global.Controlled)
            {
                string chipId = "";
                string pcbasn = "";
                // The chip ID and PCBASN are read from the device to identify the unit. ReadPCBASN
                // also applies the CheckPCBASN comparison, so a configured mismatch blocks the
                // request.
                bool flag = this.ReadChipID(ref chipId, ref msg);
                if (!flag || string.IsNullOrEmpty(chipId))
                {
                    msg = "读取芯片ID失败.";
                    return false;
                }

                flag = this.ReadPCBASN(ref pcbasn, ref msg);
                if (!flag || string.IsNullOrEmpty(pcbasn))
                {
                    msg = "读取PCBASN失败.";
                    return false;
                }

                string url = "";
                // The request goes to the configured InterfaceAddress when set, otherwise to a
                // built-in default host, with the customer ID, chip ID and PCBASN as query
                // parameters.
                if (string.IsNullOrEmpty(Global.jointConfig.InterfaceAddress))
                {
                    url = "http://203.0.113.10:8061/mifiProManager/interface/cusProduceCheck?customerCode=" + Global.CustomerID
                        + "&chipId=" + chipId + "&pcbasn=" + pcbasn;
                }
                else
                {
                    url = Global.jointConfig.InterfaceAddress + "/interface/cusProduceCheck?customerCode=" + Global.CustomerID
                        + "&chipId=" + chipId + "&pcbasn=" + pcbasn;

                }

                // The request URL and the response are both logged at Info level before the
                // response is examined.
                Global.logger.Log(NLog.LogLevel.Info, url);
                HttpWebResponse webRes = HttpRequestHelper.CreateGetHttpResponse(url, 0, null, null);
                string responseStr = HttpRequestHelper.GetResponseString(webRes);
                Global.logger.Log(NLog.LogLevel.Info, responseStr);
                if (string.IsNullOrEmpty(responseStr))
                {
                    msg = "服务器异常：无数据返回.";
                    return false;
                }

                // The response must be a JSON object with code and msg fields. msg is copied to
                // the caller in every case, and only a code of exactly 200 grants permission.
                JObject jObj = (JObject)JsonConvert.DeserializeObject(responseStr);
                string code = jObj["code"].ToString();
                msg = jObj["msg"].ToString();
                //请求成功
                if (code != "200")
                {
                    return false;
                }

                // Global.ControlWrite is set on every granted request and is not cleared here.
                Global.ControlWrite = true;
            }
            return true;
        }

        /// <summary>
        /// 记录操作记录指令
        /// </summary>
        /// <param name="opration"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool ReportOperationRecords(string opration, ref string msg)
        {
            if (Global.Controlled)
            {
                // The endpoint comes from the OptLogAddress setting, with a built-in default when
                // the setting is absent.
                string url = SystemConfig.GetConfigData("OptLogAddress", "http://oa.vendor.example/system/e/api/sw/tools/optlog/save");
                string imei = "";
                string pcbasn = "";
                string sn = "";
                string chipId = "";
                // The four reads run whether or not they succeed, and each applies its own compare
                // check. An unread field is sent as an empty string, and msg is later overwritten
                // by the server reply.
                this.ReadIMEI(ref imei, ref msg);
                this.ReadPCBASN(ref pcbasn, ref msg);
                this.ReadSN(ref sn, ref msg);
                this.ReadChipID(ref chipId, ref msg);
                string uuid = Holder.GetUUID();
                // The JSON body is built by string concatenation. It holds a fixed toolid, the
                // customer name and ID, the four device identifiers, the local IP, a UUID from
                // Holder, the current local time and the operation flag.
                string parma = "{\"username\":\"" + Global.CustomerName + "\",\"toolid\":\"99\",\"customerCode\":\"" + Global.CustomerID
                    + "\",\"pcbsn\":\"" + pcbasn + "\",\"imei\":\"" + imei + "\",\"sn\":\"" + sn + "\",\"chipid\":\"" + chipId
                    + "\",\"ip\":\"" + Global.LocalIP + "\",\"uuid\":\"" + uuid + "\",\"curtime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                    + "\",\"flag\":\"" + opration + "\"}";
                Global.logger.Log(NLog.LogLevel.Info, parma);
                HttpWebResponse webRes = HttpRequestHelper.CreatePostHttpResponse(url, parma, null);
                string responseStr = HttpRequestHelper.GetResponseString(webRes);
                Global.logger.Log(NLog.LogLevel.Info, responseStr);
                if (string.IsNullOrEmpty(responseStr))
                {
                    msg = "服务器异常：无数据返回.";
                    return false;
                }
                // The same code and msg rules as in ReportDeviceInfo decide the result, but no
                // global flag is set on success.
                JObject jObj = (JObject)JsonConvert.DeserializeObject(responseStr);
                string code = jObj["code"].ToString();
                msg = jObj["msg"].ToString();
                //请求成功
                if (code != "200")
                {
                    return false;
                }

            }
            return true;
        }


        #endregion
    }
}
