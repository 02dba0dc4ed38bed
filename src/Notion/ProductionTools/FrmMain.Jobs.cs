/*
 * Fills the main window with one row per device task, grouped under bold headers, by wrapping each
 * PlatService, upgrade or dial-up call in the row job signature: a string parameter in, a bool
 * result and msg out. The helpers A, R, R2 and W adapt the common call shapes (no value, one or
 * two read values, one written value), and every value read is appended to msg in square brackets.
 * AddJobRows needs Global.platformType and Global.language set beforehand, since it creates the
 * PlatService for that platform and takes every title and button text from the current language.
 * Rows with several parameters split them on commas or semicolons inside their lambdas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Function;
using Notion.ProductionTools.Languages;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.Service;

namespace Notion.ProductionTools
{
    /// <summary>
    /// 主窗口的功能行：每个PlatService任务一行，行的参数传给任务的字符串参数
    /// </summary>
    public partial class FrmMain
    {
        /// <summary>
        /// Call shapes the helpers accept; PlatService methods of a matching shape convert to them
        /// directly as method groups.
        /// </summary>
        public delegate bool Act(ref string msg);
        public delegate bool Read1(ref string value, ref string msg);
        public delegate bool Read2(ref string value1, ref string value2, ref string msg);
        public delegate bool Write1(string value, ref string msg);

        /// <summary>
        /// Rows built from method groups bind to the instance current at creation, while lambdas
        /// that name plat read this field when clicked.
        /// </summary>
        public PlatService plat;
        /// <summary>
        /// Button text for ordinary rows, taken from the current language by AddJobRows.
        /// </summary>
        private string btText;

        /// <summary>
        /// The header goes into the same rows panel, so a group is only a visual separator within
        /// the row sequence.
        /// </summary>
        void Group(string title)
        {
            rows.Controls.Add(new Label { Text = title, AutoSize = true, Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold) });
        }

        void A(string title, Act job)
        {
            // The row parameter is ignored for action rows.
            AddRow(title, btText, (string p, ref string m) => job(ref m));
        }

        void R(string title, Read1 job)
        {
            AddRow(title, btText, (string p, ref string m) =>
            {
                string v = "";
                bool r = job(ref v, ref m);
                // The value is appended even on failure; e.g. msg "OK" with value "123" gives "OK
                // [123]".
                m += " [" + v + "]";
                return r;
            });
        }

        void R2(string title, Read2 job)
        {
            AddRow(title, btText, (string p, ref string m) =>
            {
                string v1 = "", v2 = "";
                bool r = job(ref v1, ref v2, ref m);
                // Two values are appended in order, e.g. "OK [v1] [v2]".
                m += " [" + v1 + "] [" + v2 + "]";
                return r;
            });
        }

        void W(string title, Write1 job)
        {
            // The row parameter is passed unchanged as the value to write.
            AddRow(title, btText, (string p, ref string m) => job(p, ref m));
        }

        /// <summary>
        /// A missing field gives an empty string instead of an exception; e.g. Arg("ssid, key", 1)
        /// is "key" and Arg("ssid", 1) is "". A field cannot itself contain a comma.
        /// </summary>
        static string Arg(string p, int i)
        {
            string[] args = p.Split(',');
            return i < args.Length ? args[i].Trim() : "";
        }

        partial void AddJobRows()
        {
            // Each call creates a new PlatService for the platform selected now.
            plat = new PlatService(Global.platformType);
            FuncTestLan f = Global.language.funcLan;
            WriteNumLan w = Global.language.wnLan;
            // Set before any row is added, since every helper reads btText.
            btText = w.btnOK;

            Group(w.OnekeyRead);
            R(f.ReadIMEI, plat.ReadIMEI);
            // Rows with literal titles are not translated and keep the task name.
            R("ReadIMEI1", plat.ReadIMEI1);
            R(f.ReadSN, plat.ReadSN);
            R(f.ReadPCBASN, plat.ReadPCBASN);
            R(f.ReadMAC, plat.ReadMAC);
            R(f.ReadWIFIMAC, plat.ReadWIFIMAC);
            R(f.Read5GWIFIMAC, plat.Read5GWIFIMAC);
            R("ReadLanMAC", plat.ReadLanMAC);
            R2(f.ReadCPVer, plat.ReadCPVer);
            // Shapes without a helper, with four, five or other kinds of values, are written as
            // lambdas that append each value in order.
            AddRow(f.ReadAPVer, btText, (string p, ref string m) =>
            {
                string v1 = "", v2 = "", v3 = "", v4 = "";
                bool r = plat.ReadAPVer(ref v1, ref v2, ref v3, ref v4, ref m);
                m += " [" + v1 + "] [" + v2 + "] [" + v3 + "] [" + v4 + "]";
                return r;
            });
            R2("ReadVerInternal", plat.ReadVerInternal);
            R(f.ReadICCID, plat.ReadICCID);
            R("ReadCIMI", plat.ReadCIMI);
            R("ReadMSISDN", plat.ReadMSISDN);
            R(f.ReadSSID, plat.ReadSSID);
            AddRow(f.ReadWIFIKEY, btText, (string p, ref string m) =>
            {
                string key = "", ssid = "";
                bool r = plat.ReadWIFIKEY(ref key, ref ssid, ref m);
                // The key is appended before the ssid, the reverse of how the title reads.
                m += " [" + key + "] [" + ssid + "]";
                return r;
            });
            R2(f.Read5GWIFIKEY, plat.Read5GWIFIKEY);
            R2(f.Read5GSSID, plat.Read5GSSID);
            R(f.ReadBand, plat.ReadBAND);
            R("ReadBANDLte", plat.ReadBANDLte);
            R(f.ReadBanks, plat.ReadBANKS);
            R(f.ReadSIM, plat.ReadSIM);
            R("ReadSIM2", plat.ReadSIM2);
            R(f.ReadSD, plat.ReadSD);
            R(f.ReadWIFI, plat.ReadWIFI);
            R(f.Read5GWIFI, plat.Read5GWIFI);
            R(f.ReadCharger, plat.ReadCharger);
            R(f.ReadRSSI, plat.ReadRSSI);
            R("ReadChipID", plat.ReadChipID);
            R("ReadVCARDID", plat.ReadVCARDID);
            R("ReadMMI", plat.ReadMMI);
            R("GetCurCard", plat.GetCurCard);
            R("ReadBrLanIP", plat.ReadBrLanIP);
            R("ReadNal", plat.ReadNal);
            R("ReadDeviceModel", plat.ReadDeviceModel);
            R("ReadCustomerCode", plat.ReadCustomerCode);
            R("ReadShortCode", plat.ReadShortCode);
            R("ReadUSBMode", plat.ReadUSBMode);
            R("CheckBatteryPower", plat.CheckBatteryPower);
            R("CheckADC", plat.CheckADC);
            R("Cal_WIFIPower", plat.Cal_WIFIPower);
            R("OpenRealtekwifiOpt", plat.OpenRealtekwifiOpt);
            AddRow(f.RFCheck, btText, (string p, ref string m) =>
            {
                string gsm = "", td = "", lte = "", wcdma = "", nr = "";
                bool r = plat.ReadRFCHECK(ref gsm, ref td, ref lte, ref wcdma, ref nr, ref m);
                m += " [" + gsm + "] [" + td + "] [" + lte + "] [" + wcdma + "] [" + nr + "]";
                return r;
            });
            AddRow(f.RFRSSICheck, btText, (string p, ref string m) =>
            {
                string r2 = "", r3 = "", r4 = "";
                bool r = plat.ReadRFRSSI(ref r2, ref r3, ref r4, ref m);
                m += " [" + r2 + "] [" + r3 + "] [" + r4 + "]";
                return r;
            });
            // The parameter is "ssid,key", split by Arg; the strength number is appended.
            AddRow(f.ReadWIFIRSSI + " (ssid,key)", btText, (string p, ref string m) => WifiStrength(false, p, ref m));
            AddRow(f.Read5GWIFIRSSI + " (ssid,key)", btText, (string p, ref string m) => WifiStrength(true, p, ref m));
            AddRow("get_lock_plmn_info", btText, (string p, ref string m) =>
            {
                string plmn = "";
                ArrayList list = new ArrayList();
                bool r = plat.get_lock_plmn_info(ref plmn, ref list, ref m);
                // The list items are joined with semicolons after the PLMN value.
                m += " [" + plmn + "] [" + string.Join(";", list.ToArray()) + "]";
                return r;
            });
            AddRow("CheckESIM (SIM/ESIM1/ESIM2/ESIM3)", btText, (string p, ref string m) =>
            {
                string iccid = "";
                SimCardType type;
                // Matching ignores case, and a number also parses, e.g. "2" gives ESIM1; unknown
                // or empty text leaves default(SimCardType), which is 0 (SIM).
                Enum.TryParse(p, true, out type);
                bool r = plat.CheckESIM(ref iccid, type, ref m);
                m += " [" + iccid + "]";
                return r;
            });

            Group(w.WriteNum);
            W(w.WriteIMEI, plat.WriteIMEI);
            W(w.WriteSN, plat.WriteSN);
            W(w.WritePCBASN, plat.WritePCBASN);
            W(w.WriteMAC, plat.WriteMAC);
            W(w.WriteWIFIMAC, plat.WriteWIFIMAC);
            W(w.Write5GWIFIMAC, plat.Write5GWIFIMAC);
            W("WriteLanMAC", plat.WriteLanMAC);
            // 频段本身以逗号分隔，两个参数之间用分号
            AddRow("WriteBand (band;lteband)", btText, (string p, ref string m) =>
            {
                // E.g. "1,3,5;7,8" gives band "1,3,5" and lteband "7,8"; without a semicolon
                // lteband is empty.
                string[] bands = p.Split(';');
                return plat.WriteBand(bands[0].Trim(), bands.Length > 1 ? bands[1].Trim() : "", ref m);
            });
            AddRow("WriteVCARDID", btText, (string p, ref string m) => plat.WriteVCARDID(p, ref m));
            W("WriteNal", plat.WriteNal);
            W("WriteDeviceModel", plat.WriteDeviceModel);
            W("WriteCustomerCode", plat.WriteCustomerCode);
            W("WriteShortCode", plat.WriteShortCode);
            // WriteBrLanIP takes the address by ref, so a local copy is passed and anything
            // written back to it is not shown.
            AddRow("WriteBrLanIP", btText, (string p, ref string m) => { string ip = p; return plat.WriteBrLanIP(ref ip, ref m); });

            Group(f.ReadMode);
            A(f.Production, plat.SetProductMode);
            A(f.NonProduction, plat.SetNonProductMode);
            AddRow(f.ReadMode, btText, (string p, ref string m) =>
            {
                // Starts at UnKnown so a read that leaves it unset prints UnKnown.
                ProductionModeType mode = ProductionModeType.UnKnown;
                bool r = plat.ReadMode(ref mode, ref m);
                m += " [" + mode + "]";
                return r;
            });
            AddRow("get_prod_status", btText, (string p, ref string m) =>
            {
                ProductionModeType mode = ProductionModeType.UnKnown;
                bool r = plat.get_prod_status(ref mode, ref m);
                m += " [" + mode + "]";
                return r;
            });
            A("ChangeMode", plat.ChangeMode);
            A("SDIO3", plat.SDIO3);
            A(f.CalBanks, plat.SetCalBanks);
            A(f.NonCalBanks, plat.SetNotCalBanks);
            R(f.ReadCalBanks, plat.ReadCalResult);
            A(f.Signalling, plat.SetSinagleMode);
            A(f.NonSignalling, plat.SetNotSinagleMode);
            AddRow(f.ReadSignalling, btText, (string p, ref string m) =>
            {
                SinagleModeType mode = SinagleModeType.UnKnown;
                bool r = plat.ReadSinagle(ref mode, ref m);
                m += " [" + mode + "]";
                return r;
            });
            A(f.OpenATE, plat.OpenATE);
            A(f.CloseATE, plat.CloseATE);
            A(f.CheckATE, plat.CheckATE);
            A(f.OpenWIFICAL, plat.OpenWIFICAL);
            A("CheckWIFICAL", plat.CheckWIFICAL);
            // Lock and unlock pass the row parameter as their string argument.
            W(f.LockPn, plat.LockPn);
            W(f.UnLockPn, plat.UnLockPn);
            AddRow(f.ReadLockPn, btText, (string p, ref string m) =>
            {
                LockPnState state = LockPnState.UnKnown;
                bool r = plat.ReadLockPn(ref state, ref m);
                m += " [" + state + "]";
                return r;
            });
            W("CheckATValid", plat.CheckATValid);
            A("SwitchUserMode", plat.SwitchUserMode);
            A("SwitchBank2OSDMode", plat.SwitchBank2OSDMode);
            A("IMSIUnLock", plat.IMSIUnLock);
            A("Sendflashflag", plat.Sendflashflag);
            A("Clearflashflag", plat.Clearflashflag);
            A("SetWifiFastWay", plat.SetWifiFastWay);
            A("SetWifiFastWaySSH", plat.SetWifiFastWaySSH);
            A("SetNetworkport", plat.SetNetworkport);
            A("SelectNewwork", plat.SelectNewwork);
            A("LinuxUSBMode", plat.LinuxUSBMode);
            A("WindowsUSBMode", plat.WindowsUSBMode);
            // Text that is not a number leaves status 0; e.g. "1" passes 1, "on" passes 0.
            AddRow("CFUN (0/1)", btText, (string p, ref string m) => { int status; int.TryParse(p, out status); return plat.CFUN(status, ref m); });
            A("OffchangeSIM", plat.OffchangeSIM);
            A("Close1826APPOWERIND", plat.Close1826APPOWERIND);
            // E.g. "admin, 1234" gives user "admin" and password "1234"; a missing password is
            // empty.
            AddRow("AddUser (user,password)", btText, (string p, ref string m) => plat.AddUser(Arg(p, 0), Arg(p, 1), ref m));
            W("DelUser", plat.DelUser);
            A("OpenSSH", plat.OpenSSH);
            A("CloseSSH", plat.CloseSSH);
            AddRow("SetSSH (On/Off)", btText, (string p, ref string m) =>
            {
                SSHStatus status;
                // Matching ignores case; unrecognised text leaves default(SSHStatus), the member
                // whose value is 0.
                Enum.TryParse(p, true, out status);
                return plat.SetSSH(status, ref m);
            });
            AddRow("CheckSSH", btText, (string p, ref string m) =>
            {
                SSHStatus status = SSHStatus.UnKnown;
                bool r = plat.CheckSSH(ref status, ref m);
                m += " [" + status + "]";
                return r;
            });
            AddRow("set_lock_plmn_info (pwd;tries;AT...;AT...)", btText, (string p, ref string m) =>
            {
                // args[0] is the password, args[1] the try count (0 if missing or not a number),
                // and the rest are the AT commands; e.g. "pw;3;AT+A;AT+B" gives 3 tries and two
                // commands, and an empty parameter gives an empty password, 0 tries and no
                // commands.
                string[] args = p.Split(';');
                int tries;
                int.TryParse(args.Length > 1 ? args[1] : "", out tries);
                return plat.set_lock_plmn_info(args.Skip(2).ToList(), args[0], tries, ref m);
            });
            AddRow("del_lock_plmn_info (AT...;AT...)", btText, (string p, ref string m) =>
                plat.del_lock_plmn_info(p == "" ? null : p.Split(';').ToList(), ref m));
            AddRow("MEPCG", btText, (string p, ref string m) =>
            {
                ArrayList list = new ArrayList();
                string num = "";
                bool r = plat.MEPCG(ref list, ref num, ref m);
                m += " [" + num + "] [" + string.Join(";", list.ToArray()) + "]";
                return r;
            });

            Group(f.ReTest);
            R(f.OledOn, plat.OledOn);
            R(f.OledOff, plat.OledOff);
            // LED names are split on commas without trimming, so spaces after the commas stay in
            // the names.
            AddRow(f.ledOn + " (a,b,...)", btText, (string p, ref string m) => { string v = ""; bool r = plat.LedOn(ref v, ref m, p.Split(',')); m += " [" + v + "]"; return r; });
            AddRow(f.ledOff + " (a,b,...)", btText, (string p, ref string m) => { string v = ""; bool r = plat.LedOff(ref v, ref m, p.Split(',')); m += " [" + v + "]"; return r; });
            R(f.KeyTest, plat.KeyTest);
            // The row parameter goes to ReadKeyTest as its first argument, and the value read is
            // appended.
            AddRow(f.ReadkeyTest, btText, (string p, ref string m) => { string v = ""; bool r = plat.ReadKeyTest(p, ref v, ref m); m += " [" + v + "]"; return r; });
            A(f.ExistKeyTest, plat.ExistKeyTest);
            A("BTCheck", plat.BTCheck);
            A("BTClose", plat.BTClose);
            A("CheckTypeA", plat.CheckTypeA);
            A("CheckSlic", plat.CheckSlic);
            A("CheckNetwork", plat.CheckNetwork);
            A("NetworkTest1803", plat.NetworkTest1803);
            A("CPIN", plat.CPIN);
            A("CalibrationVoltage", plat.CalibrationVoltage);
            // The row parameter is passed to CheckAsrFlag first, and the value read is appended.
            AddRow("CheckAsrFlag", btText, (string p, ref string m) => { string v = ""; bool r = plat.CheckAsrFlag(p, ref v, ref m); m += " [" + v + "]"; return r; });

            Group(f.Restart + " / " + f.Reset);
            A(f.Restart, plat.Restart);
            A(f.Reset, plat.Reset);

            Group("Server");
            // The parameter is the scanned value sent to the server; the returned fields are
            // listed as key=value pairs.
            AddRow("ScanGetPCBASN", btText, (string p, ref string m) => ScanGet(plat.ScanGetPCBASN, p, ref m));
            AddRow("ScanGetESIM", btText, (string p, ref string m) => ScanGet(plat.ScanGetESIM, p, ref m));
            W("ReportOperationRecords", plat.ReportOperationRecords);

            // 升级：行的参数为设备上的升级文件路径
            UpgradeLan u = Global.language.upgradeLan;
            // One UpgradeService serves every upgrade row; the MD5 row appends the checksum of the
            // given device file.
            UpgradeService upgrade = new UpgradeService();
            // A trailing ASCII or full-width colon is removed so the label reads as a header.
            Group(u.UpgradeVer.TrimEnd(':', '：'));
            AddRow(u.MD5Check + " (file)", u.btnStart, (string p, ref string m) => { string md5 = ""; bool r = upgrade.GetFileMd5(p, ref md5, ref m); m += " [" + md5 + "]"; return r; });
            // Each upgrade row takes a device file path and puts the localized success or failure
            // text in front of msg.
            Upgrade(u.updateStart, u.updateSucc, u.updateFail, upgrade.SysUpgrade);
            Upgrade(u.FactoryStart, u.FactorySucc, u.FactoryFail, upgrade.FactoryUpgrade);
            Upgrade(u.ApCpStart, u.ApCpSucc, u.ApCpFail, upgrade.UpdateUpgrade);

            DialUp dial = new DialUp();
            Group("DialUp");
            R("DialUp GetStatus", dial.GetStatus);
            // Dial takes apn, user and password from the comma list; missing fields are passed as
            // empty.
            AddRow("DialUp Dial (apn,user,password)", btText, (string p, ref string m) => dial.Dial(Arg(p, 0), Arg(p, 1), Arg(p, 2), ref m));
        }

        void Upgrade(string title, string succ, string fail, Write1 job)
        {
            // Trailing dots are removed from the start text, e.g. "Updating..." becomes
            // "Updating", and " (file)" marks that the row expects a path.
            AddRow(title.TrimEnd('.') + " (file)", Global.language.upgradeLan.btnStart, (string p, ref string m) =>
            {
                bool r = job(p, ref m);
                // msg becomes the localized result text, a space, then the task's own message.
                m = (r ? succ : fail) + " " + m;
                return r;
            });
        }

        /// <summary>
        /// Shape of the server scan calls: a value by ref plus a dictionary of returned fields.
        /// </summary>
        delegate bool ScanJob(ref string value, ref Dictionary<string, string> dic, ref string msg);

        static bool ScanGet(ScanJob job, string p, ref string m)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The row parameter is the starting value; only dic and msg are reported afterwards.
            string value = p;
            bool r = job(ref value, ref dic, ref m);
            // NetDBHelper 出错时把 dic 置为 null
            if (dic != null) m += " [" + string.Join(", ", dic.Select(kv => kv.Key + "=" + kv.Value)) + "]";
            return r;
        }

        bool WifiStrength(bool is5G, string p, ref string m)
        {
            int strength = 0;
            // Arg 0 is the ssid and Arg 1 the key.
            bool r = plat.ReadWifiStrength(is5G, Arg(p, 0), Arg(p, 1), ref strength, ref m);
            m += " [" + strength + "]";
            return r;
        }
    }
}
