/*
 * Holds only public string fields in one class, with no methods, constructors or initializers, so
 * the class is a plain container. Every field stays null until something assigns it. The fields
 * fall into a region block and two later blocks, and the grouping has no effect on behavior.
 */
namespace Notion.ProductionTools.Languages
{
    /// <summary>
    /// Each member is a public instance field, not a property, so it is read and written directly.
    /// A new instance starts with every field null, so reading one before it is assigned gives
    /// null, not an empty string.
    /// </summary>
    public class FuncTestLan
    {
        #region FuncTest.cs
        /*读取版本号*/
        public string ReadAPVer;
        public string ReadCPVer;
        public string ReadIMEI;
        public string ReadSN;
        public string ReadPCBASN;
        public string ReadMAC;
        public string ReadWIFIMAC;
        public string ReadSSID;
        public string ReadWIFIKEY;
        public string ReadWIFIRSSI;
        public string ReadWIFI;
        public string Read5GWIFI;
        public string ReadBand;
        public string ReadBanks;
        public string ReadSIM;
        public string ReadSD;
        public string ReadCharger;
        /*oled 测试开始*/
        public string ReadOLed;

        /*测试指示灯测试*/
        public string ReadLed;

        /*读取按键Key测试*/
        public string ReadkeyTest;
        /// <summary>
        /// Several fields here come in groups, such as OpenATE, CloseATE and CheckATE, or LockPn,
        /// UnLockPn and ReadLockPn. Each is still a separate string that can hold its own value.
        /// </summary>
        public string RFCheck;
        public string RFRSSICheck;
        public string ReadICCID;
        public string OpenATE;
        public string CloseATE;
        public string CheckATE;
        public string OpenWIFICAL;
        public string LockPn;
        public string UnLockPn;
        public string ReadLockPn;
        public string Production;
        public string NonProduction;
        public string ReadMode;
        public string CalBanks;
        public string NonCalBanks;
        public string ReadCalBanks;
        public string Signalling;
        public string NonSignalling;
        public string ReadSignalling;
        public string ReadRSSI;
        public string Read5GWIFIMAC;
        public string Read5GWIFIKEY;
        public string Read5GSSID;
        public string Read5GWIFIRSSI;
        public string Restart;
        public string Reset;

        #endregion



        /// <summary>
        /// These fields sit outside the region, so collapsing the region hides only the block
        /// above. Their order does not matter, since nothing in this class reads them.
        /// </summary>
        public string onekeytesting;
        public string status405;
        public string CheckScanValueFail;
        public string OledOn;
        public string OledOff;
        public string OledPass;
        public string OledFail;
        public string ledOn;
        public string ledOff;
        public string ledPass;
        public string ledFail;
        public string KeyTest;
        public string ExistKeyTest;
        public string ReTest;
        public string FrmText;
        public string lblOnekeyTestResult;
        public string btnOnekeyTest;
        public string lblserialPort;
        public string lblSSH;
        public string lblnetworking;
        public string FrmConfigText;
        public string btnOK;
        public string btnCancel;
        public string chkuseMDB;
        public string ATUnLock;
        public string CombinWorkstations;
        public string FlashBP;
        public string MDBVersionAbove2007;
        public string TabOnekey;
        public string TabSingle;
        public string CheckItem;
        public string ConfirmUserMode;
        public string Bank2Pass;
        public string VoltageCail;

        /// <summary>
        /// A blank line starts this block, but its fields have the same access and type as those
        /// above.
        /// </summary>
        public string NewVerForKeytest;
        public string USBWaitTime;
        public string CPEKeyTestNum;
        public string KeyTestWaitTime;
        public string OledTestWaitTime;
        public string ledTestWaitTime;
        public string LEDSyncCP;
        public string DialogTips;
        public string DialogTipsWaitTime;
        public string MACSplit;
        public string lblCPEP01;
        public string lblCPEP02;
        public string chkLanMAC;
        public string KingKey;
        public string U26cKeyTest;
        public string CP_Restart_SyncAP;
        public string CP_Reset_SyncAP;
        public string lblCPEOpenSSH;

        /// <summary>
        /// The last two fields follow the same pattern. A new entry needs only another public
        /// string declaration, and it stays null until something sets it.
        /// </summary>
        public string ChargingCurrnt;
        public string BatteryCheck;
    }
}
