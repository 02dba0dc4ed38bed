/*
 * Declares plain text holders for the user interface. Each class with members carries only string
 * members, either as public fields or as auto-properties, and has no logic, so every text is null
 * until something assigns it. MeunLan and UCsshLan expose their texts as get/set properties,
 * MsgLan, WorkStationLan and WriteNumLan use fields, and MainLan has no members at all. The using
 * directive lets MsgLan declare two of its members with the String type name, which is the same
 * type as string.
 */
using System;

namespace Notion.ProductionTools.Languages
{
    public class MainLan
    {
        public MainLan()
        {
 
        }
    }

    /// <summary>
    /// Member names are case-sensitive, so menuFile and menuAbout keep their lower-case start and
    /// must be read or set with exactly that spelling, unlike the six capitalized properties.
    /// </summary>
    public class MeunLan
    {
        public MeunLan()
        { }

        public string menuFile { get; set; }
        public string ConfigFile { get; set; }
        public string AsyncConfig { get; set; }
        public string OpenLog { get; set; }
        public string OpenWorkPath { get; set; }
        public string ATCmd { get; set; }
        public string menuAbout { get; set; }
        public string Report { get; set; }
    }

    /// <summary>
    /// Holds status and result message texts, mostly as pairs that share a stem and differ only by
    /// a Succ or Fail suffix, such as ReadIMEISucc and ReadIMEIFail. Within a pair the order of
    /// declaration varies and carries no meaning.
    /// </summary>
    public class MsgLan
    {
        public string AltairModleDisConnect;

        public string ReadCPVerSucc;
        public string ReadCPVerFail;

        public string ReadAPVerSucc;
        public string ReadAPVerFail;

        public string SerialConnect;
        public string SerialDisConnect;

        public string ReadProductionModeSucc;
        public string ReadNonProductionModeSucc;
        public string ReadModeFail;

        public string SetProductModeFail;
        public string SetProductModeSucc;
        public string SetNonProductModeFail;
        public string SetNonProductModeSucc;

        public string ResetFail;
        public string ResetSucc;

        public string ReadIMEIFail;
        public string ReadIMEISucc;

        /// <summary>
        /// Declared with String rather than string; both name System.String, and only the using
        /// System directive at the top lets this spelling compile.
        /// </summary>
        public String ATCmdUnlocking;
        public string ATCmdUnlockFail;
        public string ATCmdUnlockSucc;

        public string ReadPCBASNFail;
        public string ReadPCBASNSucc;

        public string ReadSNFail;
        public string ReadSNSucc;

        public string CheckBPSupportFail;
        public string CheckBPSupportSucc;

        public string FlashbpBeforeWriteFail;
        public string FlashbpBeforeWriteSucc;

        public string FlashbpAfterWriteFail;
        public string FlashbpAfterWriteSucc;

        public string SwitchUserModeFail;
        public string SwitchUserModeSucc;

        public string RestartFail;
        public string RestartSucc;

        public string ReadICCIDSucc;
        public string ReadICCIDFail;
        public string IMSIUnLockFail;
        public string IMSIUnLockSucc;
        public string LockPnSucc;
        public string LockPnFail;
        public string UnLockPnSucc;
        public string UnLockPnFail;

        public string ReadLockPnFail;
        public string ReadLockPnSucc;
        public string ReadMACSucc;
        public string ReadMACFail;
        public string WritePCBASNFail;
        public string WritePCBASNSucc;
        public string WriteSNFail;
        public string WriteSNSucc;
        public string WriteIMEIFail;
        public string WriteIMEISucc;
        public string WriteMACFail;
        public string WriteMACSucc;
        /// <summary>
        /// These four calibration texts stand alone rather than as Succ/Fail pairs; two carry no
        /// outcome suffix and two are separate failure texts.
        /// </summary>
        public string CalibrationNoNeed;
        public string CalibrationHasOccured;
        public string pp4CalibrationFail;
        public string pp2CalibrationFail;
        public string ReadSSIDSucc;
        public string ReadSSIDFail;
        public string Read5gSSIDSucc;
        public string Read5gSSIDFail;
        public string ReadWIFIKEYSucc;
        public string ReadWIFIKEYFail;
        public string ReadWifiStrengthSucc;
        public string ReadWifiStrengthFail;
        public string ReadBANDSucc;
        public string ReadBANDFail;
        public string ReadSIMSucc;
        public string ReadSIMFail;
        public string ReadSDFail;
        public string ReadSDSucc;
        public string ReadWIFISucc;
        public string ReadWIFIFail;
        public string Read5GWIFISucc;
        public string Read5GWIFIFail;
        public string ReadCHARGERSucc;
        public string ReadCHARGERFail;
        /// <summary>
        /// The four technology Check…Fail texts have no matching Succ member; among these RF texts,
        /// only RFCheck has both outcomes.
        /// </summary>
        public string GsmCheckFail;
        public string TdCheckFail;
        public string LteCheckFail;
        public string WcdmaCheckFail;
        public string RFCheckSucc;
        public string RFCheckFail;
        public string OledOnSucc;
        public string OledOnFail;
        public string OledOffSucc;
        public string OledOffFail;
        public string LedOnSucc;
        public string LedOnFail;
        public string LedCameraTestSucc;
        public string LedCameraTestFail;
        public string LedOffSucc;
        public string LedOffFail;
        public string ReadBANKSSucc;
        public string ReadBANKSFail;
        public string DeviceSupportBP;
        public string DeviceNotSupportBP;
        /// <summary>
        /// None of the Check…Fail texts from here to CheckIMEIFail has a CheckXSucc counterpart in
        /// this class.
        /// </summary>
        public string CheckCPVerFail;
        /// <summary>
        /// Same String spelling as ATCmdUnlocking, and the same type as the surrounding string
        /// fields.
        /// </summary>
        public String CheckCPVerTimeFail;
        public string CheckPCBASNFail;
        public string CheckSNFail;
        public string CheckICCIDFail;
        public string CheckMACFail;
        public string CheckWIFIMACFail;
        public string CheckSSIDFail;
        public string CheckWifiKeyFail;
        public string CheckAPVerFail;
        public string CheckIMEIFail;
        public string SetCalBanksSucc;
        public string SetCalBanksFail;
        public string SetNonCalBanksSucc;
        public string SetNonCalBanksFail;
        public string ReadCalResultFail;
        public string ReadCalResultSucc;
        public string SetSinagleModeSucc;
        public string SetSinagleModeFail;
        public string SetNotSinagleModeSucc;
        public string SetNotSinagleModeFail;
        public string ReadSinagleFail;
        public string ReadSinagleSucc;
        public string OpenFlightModeSucc;
        public string OpenFlightModeFail;
        public string CloseFlightModeFail;
        public string CloseFlightModeSucc;
        /// <summary>
        /// Three state texts, including one for an unknown state, kept separate from the Open and
        /// Close success and failure texts just above.
        /// </summary>
        public string FlightModeOn;
        public string FlightModeClose;
        public string FlightModeUnKnown;
        /// <summary>
        /// Three Scan…First texts and ConfirmUserModeFail stand alone with no success counterpart.
        /// </summary>
        public string ScanPCBASNFirst;
        public string ScanIMEIFirst;
        public string ScanSNFirst;
        public string ConfirmUserModeFail;

        /// <summary>
        /// A run of unpaired texts follows before the WIFI MAC group resumes the Succ/Fail pattern.
        /// </summary>
        public string RecordToDBClose;
        public string ValueNotExist;
        public string WriteDBSuccess;
        public string WriteBANDFail;
        public string WriteBANDSucc;
        public string CheckSerOpen;

        public string Read5GWIFIMACSucc;
        public string Read5GWIFIMACFail;
        public string WriteWIFIMACFail;
        public string WriteWIFIMACSucc;

        public string Write5GWIFIMACFail;
        public string Write5GWIFIMACSucc;

        public string ReadWIFIMACSucc;
        public string ReadWIFIMACFail;

        /// <summary>
        /// Open, Close and Check each get their own pair here, six fields in all.
        /// </summary>
        public string OpenATESucc;
        public string OpenATEFail;
        public string CloseATESucc;
        public string CloseATEFail;
        public string CheckATESucc;
        public string CheckATEFail;

        public string OpenWIFICALSucc;
        public string OpenWIFICALFail;

        public string Read5GWIFIKEYFail;
        public string Read5GWIFIKEYSucc;

        public string AckNot2;
        public string StatusNot200;
        public string ExecteflagNot1;
        public string KeyTestFail;
        public string KeyTestSucc;
        public string RFRSSICheckFail;
        public string RFRSSICheckSucc;

        /// <summary>
        /// Unpaired texts, with the Asr flag group holding several distinct failure texts but only
        /// one success text.
        /// </summary>
        public string ReadDBDataFail;
        public string OnekeyTestGoing;
        public string checkAsrFlagFail;
        public string AsrFlagPasswdInValid;
        public string AsrFlagToCommFail;
        public string AsrFlagInValid;
        public string checkAsrFlagSucc;
        public string ReadLanMACFail;
        public string ReadLanMACSucc;
        public string WriteLanMACFail;
        public string WriteLanMACSucc;
        public string Reseting;
        public string WriteToAccess;
        public string WriteToAccessFail;

        /// <summary>
        /// Unpaired texts, unlike the Succ/Fail groups on either side.
        /// </summary>
        public string NOFunction;
        public string IMEIRepeated;
        public string CheckNetConfig;

        /// <summary>
        /// Read and Write each have a pair here, but the two pairs list Fail and Succ in opposite
        /// order.
        /// </summary>
        public string ReadMifiUSBModeFail;
        public string ReadMifiUSBModeSucc;
        public string WriteMifiUSBModeSucc;
        public string WriteMifiUSBModeFail;
        public string OpenConfig;
        public string WriteAndReadNotEquals;
        public string ATCmdSendErr;
        public string AddUserFail;
        public string AddUserSucc;

        public string GetMACAddressFail;
        public string GetMACAddressSucc;
        public string OnekeyTestSucc;
        public string CloseApp;
        public string ExistKeyTestSucc;
        public string ExistKeyTestFail;
        public string CPEDeviceRebootMsg;

        public string SetUSBModeFail;
        public string SetUSBModeSucc;

        public string CurrentLessHold;

        public string ReadVCARDFail;
        public string ReadVCARDSucc;

        public string ReadChipIDFail;
        public string ReadChipIDSucc;

        /// <summary>
        /// Unlike every other member here, these six are internal. Only code in the same assembly
        /// can read or set them, so a loader elsewhere, or one that only sets public members,
        /// leaves them null.
        /// </summary>
        internal string WriteVCARDIDFail;
        internal string WriteVCARDIDSucc;
        internal string CheckWIFICALFail;
        internal string CheckWIFICALSucc;
        internal string CheckBatteryFail;
        internal string CheckBatterySucc;
    }

    /// <summary>
    /// Four label texts as get/set properties. Every name starts with a lower-case lbl, and that
    /// exact spelling is needed wherever they are referenced.
    /// </summary>
    public class UCsshLan
    {
        public UCsshLan()
        {

        }
        
        public string lblSSHGateway { get; set; }
        public string lblCPGateway { get; set; }
        public string lblSSHPort { get; set; }
        public string lblWifiMode { get; set; }
    }
    /// <summary>
    /// Field names keep their exact casing: FormText, BtnCheck, KingKey and the three Status…Msg
    /// fields start upper-case, while the rest start lower-case. Code that reads or sets a member
    /// must match that spelling.
    /// </summary>
    public class WorkStationLan
    {
        public string FormText;
        public string BtnCheck;
        public string gbxProject;
        public string lblserialPort;
        public string lblSSH;
        public string lblnetworking;
        public string chkTestToLocalDB;
        public string chkFlashBP;
        public string chkATCmdUnLock;
        public string lblCheckVer;
        public string lblCheckVerTime;
        public string rbtnReset;
        public string rbtnOSDAndReset;
        public string chkBank2PASS;
        public string chkconfirmMode;
        public string chktipRepeate;
        public string chkcompareWithMainBoard;
        public string chkcompareWithIMEI2;
        public string chkimei2CompareWithReadCCID;
        public string chkswitchUserMode;
        public string chksimlockcheck;
        public string chkiMSICheck;
        public string FrmConfigText;
        public string chkMDBVersion;
        public string lblMDBPassword;
        public string TipRepeateMsg;
        public string Status409Msg;
        public string Status406Msg;
        public string Status405Msg;
        public string KingKey;
        public string lblCPECloseSSH;

        /// <summary>
        /// Declared apart from the other 31 fields but just as plain; the empty constructor below
        /// sets none of the 32.
        /// </summary>
        public string chkCombinWorkstations;
        public WorkStationLan()
        { }
    }
    /// <summary>
    /// Shares several field names with WorkStationLan, including lblserialPort, lblSSH,
    /// lblnetworking, lblCheckVer, lblCheckVerTime and KingKey. They are separate fields on a
    /// separate class, so each holder must be filled on its own.
    /// </summary>
    public class WriteNumLan
    {
        public string lblserialPort;
        public string lblSSH;
        public string lblnetworking;
        public string FrmText;
        
        /// <summary>
        /// The write group and the read group below list the same six items in the same order
        /// (PCBASN, SN, MAC, IMEI, WIFIMAC, 5GWIFIMAC), each led by a Onekey entry.
        /// </summary>
        public string OnekeyWrite;
        public string WritePCBASN;
        public string WriteSN;
        public string WriteMAC;
        public string WriteIMEI;
        public string WriteWIFIMAC;
        public string Write5GWIFIMAC;

        public string OnekeyRead;
        public string ReadPCBASN;
        public string ReadSN;
        public string ReadMAC;
        public string ReadIMEI;
        public string ReadWIFIMAC;
        public string Read5GWIFIMAC;
        public string CPVersion;
        public string CPVerTime;
        public string APVersion;
        public string ReadVersion;
        public string ReadAPVersion;

        /// <summary>
        /// Four button texts keep the btn prefix, while ReadMode in the same group does not.
        /// </summary>
        public string btnRestart;
        public string btnReset;
        public string btnProduction;
        public string btnNonProduction;
        public string ReadMode;

        public string lblWriteType;
        public string btnOK;
        public string btnCancel;
        public string ATUnLock;
        public string FlashBP;
        public string MDBVersionAbove2007;
        public string RecordToMDB;
        public string WriteNum;
        public string Other;
        /// <summary>
        /// The underscores are part of these field names, so they must be written with them
        /// wherever the fields are referenced.
        /// </summary>
        public string W_SN_after_PCBASN;
        public string W_MAC_after_PCBASN;
        public string W_WIFIMAC_after_PCBASN;
        public string W_MAC_after_SN;
        public string defaut_mac_prefix;
        public string Read_DB_fileName;
        public string Read_DB_tableName;
        public string gbxCheck;
        public string CalibrateAfterOnekeyW;
        public string Check_CpVer_Before_Onekey_W;
        public string Check_ApVer_Before_Onekey_W;
        public string ReadIMEI_Before_Onekey_W;
        public string Restart_After_Onekey_W;
        public string Reset_After_Onekey_W;

        public string CP_Restart_SyncAP;
        public string CP_Reset_SyncAP;
        public string ProductionMode_After_Onekey_W;

        public string DialogTips;
        public string DialogTipsWaitTime;

        public string MACSplit;
        public string CosurFocus;
        public string ResetWaitTime;

        public string chkLanMAC;
        public string platForm;
        public string Version;
        /// <summary>
        /// Check, read, restart and reset labels, with separate CP and AP variants for restart and
        /// reset.
        /// </summary>
        public string lblCheckVer;
        public string lblCheckVerTime;
        public string lblCheckAPVer;
        public string lblReadVer;
        public string lblRestartCP;
        public string lblRestartAP;
        public string lblReadAPVer;
        public string lblResetCP;
        public string lblResetAP;

        /// <summary>
        /// Starts with an upper-case Chk, unlike chkLanMAC above, and must be referenced with that
        /// casing.
        /// </summary>
        public string ChkClearUI;

        public string KingKey;

        /// <summary>
        /// Matches WorkStationLan.lblCPECloseSSH only by naming pattern; the two are independent
        /// fields on different classes.
        /// </summary>
        public string lblCPEOpenSSH;

    }
}
