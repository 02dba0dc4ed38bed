/*
 * Adapts the IFrameworkFuntion operations for a device reached over HTTP. Nearly every call is
 * forwarded to the object returned by CPEHttpHelper.GetInstance().Connect(), and the caller's ref
 * arguments are passed straight through, so read values and the status text in msg come back
 * exactly as the helper sets them. Each method fetches the helper and calls Connect() again, and
 * the class keeps no fields, so it imposes no call order of its own. A few operations report
 * success without touching the device. A final group of virtual methods only set msg to the
 * localized NOFunction text plus the method name in brackets and return false.
 */
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.Components;
namespace Notion.ProductionTools.Serial.Platform
{
    /// <summary>
    /// Declared abstract, so it is only used through derived types, which can override the members
    /// marked virtual below.
    /// </summary>
    public abstract class AbstractCPEHttp : IFrameworkFuntion
    {

        /// <summary>
        /// The forwarding methods all follow one pattern: the bool result and every ref output are
        /// whatever the helper's matching method produces, and this class adds no checks, retries
        /// or message text of its own.
        /// </summary>
        public bool SetNetworkport(ref string msg)
        {
            // GetInstance() is called on each use, and Connect() is called on what it returns
            // before the operation itself, so every forwarded call goes through Connect() first.
            return CPEHttpHelper.GetInstance().Connect().SetNetworkport(ref msg);
        }

        public bool ChangeMode(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ChangeMode(ref msg);
        }

        public bool SetWifiFastWay(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().SetWifiFastWay(ref msg);
        }

        public bool CheckWIFICAL(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CheckWIFICAL(ref msg);
        }

        /// <summary>
        /// Returns true without contacting the device and leaves msg as the caller passed it, so
        /// this step always counts as passed.
        /// </summary>
        public bool OffchangeSIM(ref string msg)
        {
            return true;
        }

        /// <summary>
        /// Virtual so a derived platform can change how the status value is applied; here status
        /// goes to the helper unchanged.
        /// </summary>
        public virtual bool CFUN(int status, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CFUN(status, ref msg);
        }

        public bool CheckATE(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CheckATE(ref msg);
        }

        public bool CheckBPSupport(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CheckBPSupport(ref msg);
        }

        public bool CheckTypeA(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CheckTypeA(ref msg);
        }

        public bool CheckSlic(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CheckSlic(ref msg);
        }

        /// <summary>
        /// status is passed by ref, so the helper can both read the caller's value and replace it
        /// with the state it reports.
        /// </summary>
        public bool CheckSSH(ref SSHStatus status, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CheckSSH(ref status, ref msg);
        }

        public bool CloseATE(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CloseATE(ref msg);
        }

        /// <summary>
        /// Like OffchangeSIM, this reports success with no device call and no change to msg.
        /// </summary>
        public bool ExistKeyTest(ref string msg)
        {
            return true;
        }

        public bool FlashbpAfterWrite(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().FlashbpAfterWrite(ref msg);
        }

        public bool FlashbpBeforeWrite(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().FlashbpBeforeWrite(ref msg);
 
        }

        /// <summary>
        /// Only msg reaches the helper, through a method named KeyTestStart; haskey keeps whatever
        /// value the caller supplied.
        /// </summary>
        public bool KeyTest(ref string haskey, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().KeyTestStart(ref msg);
        }

        /// <summary>
        /// The contents array is handed on as the same reference, and the ledOff text comes back
        /// through the helper's ref output.
        /// </summary>
        public bool LedOff(ref string ledOff, ref string msg, string[] contents)
        {        
            return CPEHttpHelper.GetInstance().Connect().LedOff(ref ledOff, ref msg, contents);
        }

        /// <summary>
        /// Mirrors LedOff: the ledOn output and msg are filled by the helper, and contents is
        /// passed along unchanged.
        /// </summary>
        public bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            return CPEHttpHelper.GetInstance().Connect().LedOn(ref ledOn, ref msg, contents);

        }

        /// <summary>
        /// The password is passed to the helper as given; success or failure and the message text
        /// are decided entirely there.
        /// </summary>
        public bool LockPn(string password, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().LockPn(password, ref msg);
        }

        public bool OledOff(ref string oledOff, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().OledOff(ref oledOff, ref msg);
        }

        public bool OledOn(ref string oledOn, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().OledOn(ref oledOn, ref msg);

        }

        public bool OpenWIFICAL(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().OpenWIFICAL(ref msg);
        }

        public bool CheckBatteryPower(ref string strbatteryresult, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().CheckBatteryPower(ref strbatteryresult, ref msg);
        }

        public bool OpenATE(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().OpenATE(ref msg);
        }

        /// <summary>
        /// wifikey, G5ssid and msg are passed to the helper in this order, so each receives
        /// whatever the helper writes to the matching position.
        /// </summary>
        public bool Read5GSSID(ref string wifikey, ref string G5ssid, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().Read5GSSID(ref  wifikey, ref G5ssid, ref msg);
        }

        public bool Read5GWIFIKEY(ref string g5wifikey, ref string g5ssid, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().Read5GWIFIKEY(ref g5wifikey, ref g5ssid, ref msg);
        }



        public bool Read5GWIFIMAC(ref string G5wifiMac, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().Read5GWIFIMAC(ref G5wifiMac, ref msg);
        }

        /// <summary>
        /// The four version outputs and msg are relayed in declaration order; nothing is parsed or
        /// checked at this level.
        /// </summary>
        public bool ReadAPVer(ref string apVer, ref string apVerTime, ref string apVerOwn, ref string apVerTimeOwn, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadAPVer(ref apVer, ref apVerTime, ref apVerOwn, ref apVerTimeOwn, ref msg);

        }

        public bool ReadBAND(ref string band, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadBAND(ref band, ref msg);
        }

        public bool ReadCPVer(ref string cpVer, ref string cpTime, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadCPVer(ref cpVer, ref cpTime, ref msg);
        }

        public bool ReadICCID(ref string iccid, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadICCID(ref iccid, ref msg);
        }

        public bool ReadIMEI(ref string imei, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadIMEI(ref imei, ref msg);
        }

        /// <summary>
        /// As in KeyTest, only msg is forwarded to the helper; hasKey is not used and mifikey comes
        /// back as the caller supplied it.
        /// </summary>
        public bool ReadKeyTest(string hasKey, ref string mifikey, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadKeyTest(ref msg);
        }

        public bool ReadLanMAC(ref string lanMAC, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadLanMAC(ref lanMAC, ref msg);
        }

        /// <summary>
        /// Reads the lock state without a flag; the overload below passes the caller's flag as the
        /// helper's first argument. Both return the state through the LockPnState ref.
        /// </summary>
        public bool ReadLockPn(ref LockPnState status, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadLockPn(ref status, ref msg);
        }

        public bool ReadLockPn(bool flag, ref LockPnState status, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadLockPn(flag, ref status, ref msg);
        }

        public bool ReadLteBand(ref string lteBand, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadLteBand(ref lteBand, ref msg);
        }

        public bool ReadMode(ref ProductionModeType mode, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadMode(ref mode, ref msg);
        }

        public bool ReadPCBASN(ref string pcbasn, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadPCBASN(ref pcbasn, ref msg);
        }

        /// <summary>
        /// Five check results come back through separate ref strings, in the order gsm, td, lte,
        /// wcdma, nr, followed by msg.
        /// </summary>
        public bool ReadRFCHECK(ref string gsm, ref string td, ref string lte, ref string wcdma, ref string nr, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadRFCHECK(ref gsm,ref td,ref lte,ref wcdma,ref nr,ref msg);
        }

        /// <summary>
        /// The three RSSI outputs are filled in the order 2g, 3g, 4g.
        /// </summary>
        public bool ReadRFRSSI(ref string rssi2g, ref string rssi3g, ref string rssi4g, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadRFRSSI(ref rssi2g, ref rssi3g, ref rssi4g, ref msg);
        }

        public bool ReadCHARGER(ref string charger, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadCHARGER(ref charger, ref msg);
        }

        public bool ReadSD(ref string sd, ref string msg)
        {
             return CPEHttpHelper.GetInstance().Connect().ReadSD(ref sd, ref msg);
        }

        public bool ReadSIM(ref string sim, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadSIM(ref sim, ref msg);
        }

        public bool ReadSN(ref string sn, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadSN(ref sn, ref msg);
        }

        public bool ReadSSID(ref string ssid, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadSSID(ref ssid, ref msg);
        }

        /// <summary>
        /// Sendflashflag and Clearflashflag are both no-ops that return true, so a sequence that
        /// sets and then clears the flag passes here with no device traffic and msg unchanged.
        /// </summary>
        public bool Sendflashflag(ref string msg)
        {
            return true;
        }

        public bool Clearflashflag(ref string msg)
        {
            return true;
        }

        public bool ReadWIFI(ref string wifi, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadWIFI(ref wifi, ref msg);
        }

        public bool Read5GWIFI(ref string wifi, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().Read5GWIFI(ref wifi, ref msg);
        }

        public bool ReadWIFIKEY(ref string wifikey, ref string ssid, ref string msg)
        {
           return CPEHttpHelper.GetInstance().Connect().ReadWIFIKEY(ref wifikey, ref ssid, ref msg);
        }

        public bool ReadWIFIMAC(ref string wifimac, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadWIFIMAC(ref wifimac, ref msg);
        }

        /// <summary>
        /// Reset and Restart are separate helper operations; this class does not wait or reconnect
        /// after either, so any following call simply runs Connect() again.
        /// </summary>
        public bool Reset(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().Reset(ref msg);
        }

        public bool Restart(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().Restart(ref msg);
        }

        public bool SetNonProductMode(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().SetNonProductMode(ref msg);
        }

        public bool SetProductMode(ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().SetProductMode(ref msg);
        }

        /// <summary>
        /// Unlike CheckSSH, the status here is passed by value: the caller's SSHStatus is only
        /// read.
        /// </summary>
        public bool SetSSH(SSHStatus status, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().SetSSH(status, ref msg);
        }

        public bool UnLockPn(string password, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().UnLockPn(password, ref msg);
        }

        /// <summary>
        /// Each Write method passes its value by value and only msg comes back, so the caller's
        /// input string is never changed.
        /// </summary>
        public bool Write5GWIFIMAC(string g5wifimac, ref string msg)
        {
           return CPEHttpHelper.GetInstance().Connect().Write5GWIFIMAC(g5wifimac, ref msg);
        }

        public bool WriteBand(string bandW, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteBand(bandW, ref msg);
        }

        public bool WriteIMEI(string imei, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteIMEI(imei, ref msg);
        }

        public bool WriteLanMAC(string lanMAC, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteLanMAC(lanMAC, ref msg);
        }

        public bool WriteLteBand(string lteBand, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteLteBand(lteBand, ref msg);
        }

        public bool WriteMAC(string mac, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteMAC(mac, ref msg);
        }

        public bool WritePCBASN(string pcbasn, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WritePCBASN(pcbasn, ref msg);
        }

        public bool WriteSN(string sn, ref string msg)
        {
           return CPEHttpHelper.GetInstance().Connect().WriteSN(sn, ref msg);
        }

        public bool WriteWIFIMAC(string wifimac, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteWIFIMAC(wifimac, ref msg);
        }

        public bool ReadVerInternal(ref string cpVerInter, ref string cpVerTimeInter, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadVerInternal(ref cpVerInter, ref cpVerTimeInter, ref msg);
        }

        /// <summary>
        /// Chooses the helper operation from a global setting: when Global.oneKeyRead.PS09 is true
        /// the request goes to Switch_card2, otherwise to Switch_card. The flag is read on every
        /// call, so a change takes effect on the next switch.
        /// </summary>
        public virtual bool Switch_card(SimCardType sIM, ref string msg)
        {
            if (Global.oneKeyRead.PS09)
            {
                return CPEHttpHelper.GetInstance().Connect().Switch_card2(sIM, ref msg);
            }
            else
            {
                return CPEHttpHelper.GetInstance().Connect().Switch_card(sIM, ref msg);
            }
            
        }

        /// <summary>
        /// This and the following virtual members still forward to the helper, but a derived
        /// platform can replace them while keeping the same signature.
        /// </summary>
        public virtual bool ReadVCARDID(ref string vid, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadVCARDID(ref vid, ref msg);
        }

        public virtual bool WriteVCARDID(string vid, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteVCARDID(vid, ref msg);
        }

        public virtual bool ReadChipId(ref string chipId, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadChipId(ref chipId, ref msg);
        }

        public virtual bool GetCurCard(ref string cur, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().GetCurCard(ref cur, ref msg);
        }

        /// <summary>
        /// stCmd and prefix are passed through unchanged; any reply text the helper produces is
        /// visible to the caller only through msg.
        /// </summary>
        public virtual bool SetatCmdInfo(string stCmd, string prefix, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().SetatCmdInfo(stCmd, prefix, ref msg);
        }

        public virtual bool ReadMSISDN(ref string msisdn, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadMSISDN(ref msisdn, ref msg);
        }

        /// <summary>
        /// All four screen-info fields share one helper pair, ReadScreanInfo and WriteScreanInfo,
        /// chosen by the trailing index: 0 for nal, 1 for device model, 2 for customer code and 3
        /// for short code.
        /// </summary>
        public bool ReadNal(ref string nal, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadScreanInfo(ref nal, ref msg, 0); 
        }

        /// <summary>
        /// nal is a by-value parameter handed to the helper by ref, so any change the helper makes
        /// to it stays local; only the result and msg reach the caller.
        /// </summary>
        public bool WriteNal(string nal, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteScreanInfo(ref nal, ref msg, 0);
        }

        /// <summary>
        /// Same helper pair as ReadNal, with index 1 for the device model.
        /// </summary>
        public bool ReadDeviceModel(ref string deviceModel, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadScreanInfo(ref deviceModel, ref msg, 1);
        }

        public bool WriteDeviceModel(string deviceModel, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteScreanInfo(ref deviceModel, ref msg, 1);
        }

        /// <summary>
        /// Index 2 selects the customer code in the shared screen-info call.
        /// </summary>
        public bool ReadCustomerCode(ref string customerCode, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadScreanInfo(ref customerCode, ref msg, 2);
        }

        public bool WriteCustomerCode(string customerCode, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteScreanInfo(ref customerCode, ref msg, 2);
        }

        /// <summary>
        /// Index 3 selects the short code, the last of the four screen-info slots.
        /// </summary>
        public bool ReadShortCode(ref string shortCode, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().ReadScreanInfo(ref shortCode, ref msg, 3);
        }

        public bool WriteShortCode(string shortCode, ref string msg)
        {
            return CPEHttpHelper.GetInstance().Connect().WriteScreanInfo(ref shortCode, ref msg, 3);
        }

        /// <summary>
        /// Every method from here to the end is a placeholder. It writes the localized NOFunction
        /// text followed by its own name in brackets, e.g. NOFunction + "[BTClose]", into msg and
        /// returns false. An unsupported step therefore fails with a message naming it unless a
        /// derived type overrides it.
        /// </summary>
        public virtual bool BTClose(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[BTClose]";
            return false;
        }

        public virtual bool BTCheck(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[BTCheck]";
            return false;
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

        public virtual bool SelectNewwork(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SelectNewwork]";
            return false;
        }

        /// <summary>
        /// calResult is left as the caller passed it; only msg is written.
        /// </summary>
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

        /// <summary>
        /// The SinagleModeType ref is not assigned, so the caller's value survives the failed call.
        /// </summary>
        public virtual bool ReadSinagle(ref SinagleModeType mode, ref string msg)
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

        /// <summary>
        /// The rssi argument is left unchanged; only msg is set.
        /// </summary>
        public virtual bool CloseFlightMode(ref string rssi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CloseFlightMode]";
            return false;
        }

        /// <summary>
        /// flightMode keeps the caller's value because this placeholder never assigns it.
        /// </summary>
        public virtual bool ReadFlightMode(ref FlightModeType flightMode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadFlightMode]";
            return false;
        }

        /// <summary>
        /// The password is ignored here; the failure text names CheckATValid.
        /// </summary>
        public virtual bool CheckATValid(string password, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CheckATValid]";
            return false;
        }

        public virtual bool OpenRealtekwifiOpt(ref string strRes, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[OpenRealtekwifiOpt]";
            return false;
        }

        public virtual bool WindowsMifiUSBMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[WindowsMifiUSBMode]";
            return false;
        }

        public virtual bool LinuxMifiUSBMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[LinuxMifiUSBMode]";
            return false;
        }

        public virtual bool ReadMifiUSBMode(ref string usbMode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadMifiUSBMode]";
            return false;
        }

        public virtual bool SwitchBank2OSDMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SwitchBank2OSDMode]";
            return false;
        }

        public virtual bool ReadBANKS(ref string banks, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadBANKS]";
            return false;
        }

        public virtual bool IMSIUnLock(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[IMSIUnLock]";
            return false;
        }

        public virtual bool ReadMAC(ref string mac, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadMAC]";
            return false;
        }

        /// <summary>
        /// chsumValue and mode are not used by this placeholder, and mode keeps its incoming value.
        /// </summary>
        public virtual bool CheckAsrFlag(string chsumValue, ref string mode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CheckAsrFlag]";
            return false;
        }

        public virtual bool CalibrationVoltage(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CalibrationVoltage]";
            return false;
        }

        public virtual bool SwitchUserMode(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SwitchUserMode]";
            return false;
        }

        /// <summary>
        /// user and password are not used; msg receives the [AddUser] text.
        /// </summary>
        public virtual bool AddUser(string user, string password, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[AddUser]";
            return false;
        }

        public virtual bool DelUser(string user, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[DelUser]";
            return false;
        }

        public virtual bool DeleteIMSIInfo(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[DeleteIMSIInfo]";
            return false;
        }

        public virtual bool CloseAPPOWERIND(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CloseAPPOWERIND]";
            return false;
        }

        public virtual bool ReadCIMI(ref string cimi, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadCIMI]";
            return false;
        }

        public virtual bool CPIN(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[CPIN]";
            return false;
        }

        public virtual bool MEPCG(ref string res, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[MEPCG]";
            return false;
        }

        /// <summary>
        /// The mode argument is ignored, so every ProductionModeType value gets the same [SDIO3]
        /// failure.
        /// </summary>
        public virtual bool SDIO3(ProductionModeType mode, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SDIO3]";
            return false;
        }

        public virtual bool BandSupport(ref string bandSupport, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[BandSupport]";
            return false;
        }

        /// <summary>
        /// SyncBandGki fails here with [SyncBandGki] in msg; a derived platform has to override it
        /// to run the AT*MRD_CDF sequence.
        /// </summary>
        public virtual bool SyncBandGki(ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[SyncBandGki]";
            return false;
        }
    }

}
