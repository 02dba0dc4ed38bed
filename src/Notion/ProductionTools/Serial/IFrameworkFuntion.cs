/*
 * Declares a contract of operations that an implementing class must supply; it has no behavior of
 * its own. Every member returns a bool and passes a text message back through a ref string named
 * msg. Values a member yields come back through further ref parameters, while values to write,
 * passwords and selectors go in by value. Because C# requires ref arguments to be definitely
 * assigned, callers must give each one a value before the call, for instance an empty string, or
 * SSHStatus.UnKnown for CheckSSH.
 */
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Serial.Base;

namespace Notion.ProductionTools.Serial
{
    /// <summary>
    /// Declared without an access modifier, so the interface is internal and only types in the same
    /// assembly can implement or reference it.
    /// </summary>
    interface IFrameworkFuntion
    {
        bool BTClose(ref string msg);
        bool BTCheck(ref string msg);
        bool SetCalBanks(ref string msg);
        bool ChangeMode(ref string msg);
        bool SetNetworkport(ref string msg);
        bool SetWifiFastWay(ref string msg);
        bool SetNotCalBanks(ref string msg);
        bool SelectNewwork(ref string msg);
        bool ReadCalResult(ref string calResult, ref string msg);
        bool SetSinagleMode(ref string msg);
        bool SetNotSinagleMode(ref string msg);
        /// <summary>
        /// The mode comes back through a ref enum rather than a string, so implementations must
        /// produce a SinagleModeType value.
        /// </summary>
        bool ReadSinagle(ref SinagleModeType mode, ref string msg);
        bool ReadRSSI(ref string rssi, ref string msg);
        bool OpenFlightMode(ref string msg);
        bool CloseFlightMode(ref string rssi, ref string msg);
        bool ReadFlightMode(ref FlightModeType flightMode, ref string msg);
        bool ReadMode(ref ProductionModeType mode, ref string msg);
        bool SetProductMode(ref string msg);
        bool SetNonProductMode(ref string msg);
        bool ReadIMEI(ref string imei, ref string msg);
        /// <summary>
        /// Takes only a password by value and yields nothing besides the bool and msg.
        /// </summary>
        bool CheckATValid(string password,ref string msg);
        bool OpenRealtekwifiOpt(ref string strRes,ref string msg);
        bool ReadPCBASN(ref string pcbasn, ref string msg);
        bool ReadSN(ref string sn, ref string msg);
        bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg);
        /// <summary>
        /// Four outputs are filled by position in the order apVer, apVerYime, apVerOwn,
        /// apVerYimeOwn; because all are strings, swapping arguments at a call site silently swaps
        /// the results.
        /// </summary>
        bool ReadAPVer(ref string apVer,ref string apVerYime,ref string apVerOwn,ref string apVerYimeOwn,ref string msg);
        bool CheckBPSupport(ref string msg);
        bool FlashbpBeforeWrite(ref string msg);
        bool FlashbpAfterWrite(ref string msg);
        bool CheckWIFICAL(ref string msg);
        bool OpenWIFICAL(ref string msg);
        bool CheckBatteryPower(ref string strbatteryresult, ref string msg);
        bool CheckTypeA(ref string msg);
        bool CheckATE(ref string msg);
        bool OpenATE(ref string msg);
        bool CloseATE(ref string msg);
        bool LockPn(string password, ref string msg);
        bool UnLockPn(string password, ref string msg);
        bool ReadLockPn(ref LockPnState status, ref string msg);
        /// <summary>
        /// Overload of the ReadLockPn above with a leading bool flag; the compiler picks this one
        /// whenever a bool is passed first.
        /// </summary>
        bool ReadLockPn(bool flag, ref LockPnState status, ref string msg);
        bool WindowsMifiUSBMode(ref string msg);
        bool LinuxMifiUSBMode(ref string msg);
        bool ReadMifiUSBMode(ref string usbMode, ref string msg);
        bool Reset(ref string msg);
        bool Restart(ref string msg);
        bool SwitchBank2OSDMode(ref string msg);
        bool ReadBANKS(ref string banks, ref string msg);
        bool IMSIUnLock(ref string msg);
        bool ReadMAC(ref string mac, ref string msg);
        bool ReadWIFIMAC(ref string wifimac, ref string msg);
        bool Read5GWIFIMAC(ref string G5wifiMac, ref string msg);
        bool WritePCBASN(string pcbasn, ref string msg);
        bool WriteSN(string sn, ref string msg);
        bool WriteIMEI(string imei, ref string msg);
        bool WriteMAC(string mac, ref string msg);
        bool WriteWIFIMAC(string wifimac, ref string msg);
        bool Write5GWIFIMAC(string g5wifimac, ref string msg);
        bool ReadSSID(ref string ssid, ref string msg);
        bool Sendflashflag(ref string msg);
        bool Clearflashflag(ref string msg);
        bool Read5GSSID(ref string wifikey, ref string G5ssid, ref string msg);
        /// <summary>
        /// The key is the first output and the SSID the second; Read5GWIFIKEY keeps the same
        /// key-then-SSID order.
        /// </summary>
        bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg);
        bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg);
        bool ReadBAND(ref string band, ref string msg);
        bool ReadSIM(ref string sim, ref string msg);
        bool ReadSD(ref string sd, ref string msg);
        bool ReadWIFI(ref string wifi, ref string msg);
        bool Read5GWIFI(ref string wifi, ref string msg);
        bool ReadCHARGER(ref string charger, ref string msg);
        /// <summary>
        /// Five string outputs are filled in the order gsm, td, lte, wcdma, nr; all share one type,
        /// so a misordered call still compiles.
        /// </summary>
        bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma,ref string nr, ref string msg);
        bool OledOn(ref string oledOn, ref string msg);
        bool OledOff(ref string oledOff, ref string msg);
        /// <summary>
        /// Unlike every other member except LedOff, msg is not the last parameter here; the string
        /// array contents follows it.
        /// </summary>
        bool LedOn(ref string ledOn, ref string msg, string[] contents);
        bool LedOff(ref string ledOff, ref string msg, string[] contents);
        bool WriteBand(string bandW, ref string msg);
        bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg);
        bool KeyTest(ref string haskey, ref string msg);
        bool ReadKeyTest(string hasKey, ref string mifikey, ref string msg);
        /// <summary>
        /// The chsumValue input goes in by value, while mode is an output string set alongside msg.
        /// </summary>
        bool CheckAsrFlag(string chsumValue, ref string mode, ref string msg);
        bool ReadLanMAC(ref string lanMAC, ref string msg);
        bool WriteLanMAC(string lanMAC, ref string msg);
        bool ReadICCID(ref string iccid, ref string msg);
        bool ReadMSISDN(ref string msisdn, ref string msg);
        bool CalibrationVoltage(ref string msg);
        bool SwitchUserMode(ref string msg);
        bool AddUser(string user, string password, ref string msg);
        bool DelUser(string user, ref string msg);
        bool ExistKeyTest(ref string msg);
        bool DeleteIMSIInfo(ref string msg);
        bool SetSSH(SSHStatus status, ref string msg);
        /// <summary>
        /// The status comes back by ref; presetting SSHStatus.UnKnown (-1) satisfies the ref
        /// assignment rule and differs from Off (0) and On (1).
        /// </summary>
        bool CheckSSH(ref SSHStatus status, ref string msg);      // 显示ssh 状态              
        bool CloseAPPOWERIND(ref string msg);
        bool ReadCIMI(ref string cimi, ref string msg);
        bool CPIN(ref string msg);//加解锁SIM
        bool MEPCG(ref string res, ref string msg);
        /// <summary>
        /// Takes a plain int, so no enum limits which status values a caller can pass.
        /// </summary>
        bool CFUN(int status, ref string msg);
        /// <summary>
        /// Takes a ProductionModeType by value as input, whereas ReadMode returns one through ref.
        /// </summary>
        bool SDIO3(ProductionModeType mode, ref string msg);
        bool BandSupport(ref string bandSupport, ref string msg);
        bool ReadLteBand(ref string lteBand, ref string msg);
        bool WriteLteBand(string lteBand, ref string msg);
        bool SyncBandGki(ref string msg);
        bool CheckSlic(ref string msg);
        bool ReadVerInternal(ref string cpVerInter, ref string cpVerTimeInter, ref string msg);
        bool OffchangeSIM(ref string msg);
        bool Switch_card(SimCardType sIM, ref string msg);
        bool ReadVCARDID(ref string vid, ref string msg);
        bool WriteVCARDID(string vid, ref string msg);
        bool ReadChipId(ref string chipId, ref string msg);
        bool GetCurCard(ref string cur, ref string msg);
        bool ReadNal(ref string nal, ref string msg);
        bool WriteNal(string nal, ref string msg);
        bool ReadDeviceModel(ref string deviceModel, ref string msg);
        bool WriteDeviceModel(string deviceModel, ref string msg);
        bool ReadCustomerCode(ref string customerCode, ref string msg);
        bool WriteCustomerCode(string customerCode, ref string msg);
        bool ReadShortCode(ref string shortCode, ref string msg);
        bool WriteShortCode(string shortCode, ref string msg);
    }
}
