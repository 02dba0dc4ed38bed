/*
 * Runs TypeCPE production jobs through PlatService and checks their results against the device
 * state read with Stand.Device. Each test calls Cpe, which resets the device and closes the
 * session held by the CPEHttpHelper singleton, so the next job logs in again. Global.appConfig
 * values set after Cpe steer that login and the jobs after it. Device replies are matched as JSON
 * text, with Contains or regular expressions. The class is in the "Global state" collection, so
 * xUnit does not run it in parallel with the CP tests.
 */
using System;
using System.Text.RegularExpressions;
using Notion.ProductionTools;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Languages;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.Service;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// TypeCPE's jobs through PlatService, as the main window's rows call them: the device's web API stand-in
    /// (stubs/device/web.py: digest login, then xml_action.cgi) and, for a few jobs, its SSH.
    /// </summary>
    [Collection("Global state")]
    public class CpeJobTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so these shared output values start empty in
        /// every test and are reused across calls within it.
        /// </summary>
        private string msg = "", v = "", v2 = "", v3 = "", v4 = "", v5 = "";

        /// <summary>
        /// Shortcut to the current language's messages, against which the jobs' reports are
        /// compared.
        /// </summary>
        private static MsgLan Msg { get { return Global.language.msgLan; } }

        /// <summary>
        /// A fresh device (state as shipped plus the given values) and the program's settings; the web session of an
        /// earlier device is dropped, as the helper keeps one for the whole run.
        /// </summary>
        private static PlatService Cpe(params string[] deviceState)
        {
            Stand.Setup(PlatformType.TypeCPE, deviceState);
            // Setup resets the device first, and Close drops the session from the previous test,
            // which would otherwise be reused against the new device.
            CPEHttpHelper.GetInstance().Close();
            return new PlatService(PlatformType.TypeCPE);
        }

        [Fact]
        public void LogsInWithTheDigestAndWithThePbkdf2Modes()
        {
            PlatService plat = Cpe();
            Assert.True(plat.ReadIMEI(ref v, ref msg), msg);

            // The test switches the device to pbkdf2 login and sets both P28BRARANIX and pbkdf2 in
            // the config before the first job logs in.
            plat = Cpe("web_login=pbkdf2");
            Global.appConfig.P28BRARANIX = "YES";
            Global.appConfig.pbkdf2 = true;
            Assert.True(plat.ReadIMEI(ref v, ref msg), msg);
            Assert.Equal("867400020316133", v);
        }

        [Fact]
        public void WrongWebUiPasswordFailsTheLogin()
        {
            PlatService plat = Cpe();
            Global.appConfig.WebUIPassWord = "wrong";
            // A refused login throws rather than returning false, and the message ends with two
            // spaces.
            Exception ex = Assert.ThrowsAny<Exception>(() => plat.ReadIMEI(ref v, ref msg));
            Assert.Equal("Login Failed  ", ex.Message);
        }

        [Fact]
        public void ReadsIdentityVersionsAndMacs()
        {
            PlatService plat = Cpe();
            Assert.True(plat.ReadSN(ref v, ref msg), msg);
            Assert.Equal("SN2024000001", v);
            Assert.True(plat.ReadPCBASN(ref v, ref msg), msg);
            Assert.Equal("PCBA2024000001", v);
            Assert.True(plat.ReadCPVer(ref v, ref v2, ref msg), msg);
            Assert.Equal("CP_1802_V1.0.3", v);
            Assert.True(plat.ReadAPVer(ref v, ref v2, ref v3, ref v4, ref msg), msg);
            // ReadAPVer's first and third outputs hold the AP version and its internal version.
            Assert.Equal("AP_1802_V1.0.8 AP_1802_V1.0.8_INT", v + " " + v3);
            Assert.True(plat.ReadVerInternal(ref v, ref v2, ref msg), msg);
            Assert.Equal("CP_1802_V1.0.3_INT", v);
            Assert.True(plat.ReadWIFIMAC(ref v, ref msg), msg);
            Assert.Equal("A0:B1:C2:D3:E4:F1", v);
            Assert.True(plat.Read5GWIFIMAC(ref v, ref msg), msg);
            Assert.Equal("A0:B1:C2:D3:E4:F2", v);
            Assert.True(plat.ReadLanMAC(ref v, ref msg), msg);
            Assert.Equal("A0:B1:C2:D3:E4:F3", v);
        }

        [Fact]
        public void ReadsSsidsAndWifiKeys()
        {
            PlatService plat = Cpe("ssid_5g=Cafe-5G", "wifi_key_5g=Key5G-0001");
            Assert.True(plat.ReadSSID(ref v, ref msg), msg);
            Assert.Equal("MIFI-E4F1", v);
            // The key comes first and the SSID second. The default key 20316133 is the last eight
            // digits of the default IMEI 867400020316133.
            Assert.True(plat.ReadWIFIKEY(ref v, ref v2, ref msg), msg);
            Assert.Equal("20316133 MIFI-E4F1", v + " " + v2);
            Assert.True(plat.Read5GWIFIKEY(ref v, ref v2, ref msg), msg);
            Assert.Equal("Key5G-0001 Cafe-5G", v + " " + v2);
            Assert.True(plat.Read5GSSID(ref v, ref v2, ref msg), msg);
            Assert.Equal("Cafe-5G", v2);
        }

        [Fact]
        public void ReadsBandsSimAndIccid()
        {
            PlatService plat = Cpe("lte_band=1,3,40");
            // ReadBAND reports the full band list regardless of the lte_band override, while
            // ReadBANDLte returns exactly the override.
            Assert.True(plat.ReadBAND(ref v, ref msg), msg);
            Assert.Equal("1,3,5,8,34,38,39,40,41", v);
            Assert.True(plat.ReadBANDLte(ref v, ref msg), msg);
            Assert.Equal("1,3,40", v);
            Assert.True(plat.ReadSIM(ref v, ref msg), msg);
            Assert.Equal("SIM inserted", v);
            Assert.True(plat.ReadICCID(ref v, ref msg), msg);
            Assert.Equal("89860012345678901234", v);
        }

        [Fact]
        public void SwitchesTheCardOnASingleChipUnit()
        {
            PlatService plat = Cpe();
            // With checkSingleChipcpe set, CheckESIM makes ESIM1 the device's current card and
            // returns its ICCID, and the device shows no doublecard process.
            Global.appConfig.checkSingleChipcpe = "YES";
            Assert.True(plat.CheckESIM(ref v, SimCardType.ESIM1, ref msg), msg);
            Assert.Equal("89860112345678900011", v);
            Assert.Contains("\"current_card\": \"ESIM1\"", Stand.Device("get current_card"));
            Assert.DoesNotContain("doublecard", Stand.Device("get processes"));
        }

        [Fact]
        public void LocksAndUnlocksTheNetworkOverSsh()
        {
            PlatService plat = Cpe();
            LockPnState state = LockPnState.UnKnown;
            // A new device starts unlocked, which ReadLockPn reports as false with the state
            // UnLOCK. An empty password is then enough to lock and unlock.
            Assert.False(plat.ReadLockPn(ref state, ref msg));
            Assert.Equal(LockPnState.UnLOCK, state);
            Assert.True(plat.LockPn("", ref msg), msg);
            Assert.True(plat.ReadLockPn(ref state, ref msg), msg);
            Assert.True(plat.UnLockPn("", ref msg), msg);
            Assert.Contains("\"lock_pn\": 0", Stand.Device("get lock_pn"));
        }

        [Fact]
        public void SwitchesProductionModeAndSsh()
        {
            PlatService plat = Cpe();
            Global.singleRead.R_Mode_Single = true;
            ProductionModeType mode = ProductionModeType.UnKnown;
            Assert.True(plat.SetProductMode(ref msg), msg);
            Assert.True(plat.ReadMode(ref mode, ref msg), msg);
            Assert.Equal(ProductionModeType.ProductionMode, mode);
            Assert.True(plat.SetNonProductMode(ref msg), msg);
            Assert.True(plat.ReadMode(ref mode, ref msg), msg);
            Assert.Equal(ProductionModeType.NonProductionMode, mode);

            SSHStatus ssh = SSHStatus.UnKnown;
            // On this platform CloseSSH, OpenSSH and CheckSSH all succeed, and CheckSSH follows
            // each switch.
            Assert.True(plat.CloseSSH(ref msg), msg);
            Assert.True(plat.CheckSSH(ref ssh, ref msg), msg);
            Assert.Equal(SSHStatus.Off, ssh);
            Assert.True(plat.OpenSSH(ref msg), msg);
            Assert.True(plat.CheckSSH(ref ssh, ref msg), msg);
            Assert.Equal(SSHStatus.On, ssh);
        }

        [Fact]
        public void RunsKeyRfLedAndOledTests()
        {
            PlatService plat = Cpe();
            // KeyTest's result is asserted without its message. ReadRFCHECK's third output carries
            // the Pass text.
            Assert.True(plat.KeyTest(ref v, ref msg));
            Assert.True(plat.ReadKeyTest("", ref v, ref msg), msg);
            Assert.True(plat.ReadRFCHECK(ref v, ref v2, ref v3, ref v4, ref v5, ref msg), msg);
            Assert.Equal("Pass", v3);
            // LED names are passed with their led_ prefix, and the regex counts that both named
            // LEDs changed.
            Assert.True(plat.LedOn(ref v, ref msg, new[] { "led_power", "led_ota" }), msg);
            Assert.Equal(2, Regex.Matches(Stand.Device("get leds"), "\"led_(power|ota)\": 1").Count);
            Assert.True(plat.LedOff(ref v, ref msg, new[] { "led_power", "led_ota" }), msg);
            Assert.Equal(2, Regex.Matches(Stand.Device("get leds"), "\"led_(power|ota)\": 0").Count);
            Assert.True(plat.OledOn(ref v, ref msg), msg);
            Assert.Contains("\"lcd\": 1", Stand.Device("get lcd"));
            Assert.True(plat.OledOff(ref v, ref msg), msg);
            Assert.Contains("\"lcd\": 0", Stand.Device("get lcd"));
        }

        [Fact]
        public void WritingTheImeiRecreatesTheWebUiAccount()
        {
            PlatService plat = Cpe();
            Global.appConfig.WebUIpwd = "YES";
            // With WebUIpwd set to YES, writing the IMEI also sets the device's web password to
            // GetWIFIKEY of the new IMEI.
            Assert.True(plat.WriteIMEI("352099001761481", ref msg), msg);
            string password = Global.GetWIFIKEY("352099001761481");
            Assert.Contains("\"web_password\": \"" + password + "\"", Stand.Device("get web_password"));

            // the next start logs in with the password kept in the settings
            CPEHttpHelper.GetInstance().Close();
            // LoadConfig rereads the settings, which shows that the new password was saved and not
            // only held in memory. The next job logs in with it.
            Global.LoadConfig();
            Assert.Equal(password, Global.appConfig.WebUIPassWord);
            Assert.True(plat.ReadIMEI(ref v, ref msg), msg);
            Assert.Equal("352099001761481", v);
        }

        [Fact]
        public void WritesSerialNumbersMacsAndBands()
        {
            PlatService plat = Cpe();
            // The SN, PCBA SN and Wi-Fi MAC each land on the device, and the Wi-Fi MAC is stored
            // as bare hex.
            Assert.True(plat.WriteSN("SN2025000777", ref msg), msg);
            Assert.True(plat.WritePCBASN("PCBA2025000777", ref msg), msg);
            Assert.True(plat.WriteWIFIMAC("A0:B1:C2:D3:E4:77", ref msg), msg);
            Assert.Matches("\"sn\": \"SN2025000777\",\\s*\"pcbasn\": \"PCBA2025000777\",\\s*\"wifi_mac\": \"A0B1C2D3E477\"",
                Stand.Device("get sn pcbasn wifi_mac"));

            // the device MAC and the bands go to the device as AT commands, with no factory reset
            Assert.True(plat.WriteMAC("A0:B1:C2:D3:E4:55", ref msg), msg);
            Assert.Equal(Msg.WriteMACSucc, msg);
            // WriteBand returns false with NOFunction tagged SyncBandGki, yet the regex below
            // expects both band lists to be stored and reboots to still be 0.
            Assert.False(plat.WriteBand("1,3", "1,3,40", ref msg));
            Assert.Equal(Msg.NOFunction + "[SyncBandGki]", msg);
            Assert.Matches("\"mac\": \"A0B1C2D3E455\",\\s*\"band\": \"1,3\",\\s*\"lte_band\": \"1,3,40\",\\s*\"reboots\": 0",
                Stand.Device("get mac band lte_band reboots"));
        }

        [Fact]
        public void WritesAndReadsTheScreenCastingFields()
        {
            PlatService plat = Cpe();
            // All four fields are written before any is read, so the reads show the values held
            // together.
            Assert.True(plat.WriteNal("NAL2025", ref msg), msg);
            Assert.True(plat.WriteDeviceModel("CPE-X1", ref msg), msg);
            Assert.True(plat.WriteCustomerCode("CUST77", ref msg), msg);
            Assert.True(plat.WriteShortCode("SC77", ref msg), msg);
            Assert.True(plat.ReadNal(ref v, ref msg), msg);
            Assert.True(plat.ReadDeviceModel(ref v2, ref msg), msg);
            Assert.True(plat.ReadCustomerCode(ref v3, ref msg), msg);
            Assert.True(plat.ReadShortCode(ref v4, ref msg), msg);
            Assert.Equal("NAL2025 CPE-X1 CUST77 SC77", string.Join(" ", v, v2, v3, v4));
        }

        [Fact]
        public void ResetsAndRestarts()
        {
            PlatService plat = Cpe("wifi_key=changed1");
            // Reset returns the changed Wi-Fi key to 20316133.
            Assert.True(plat.Reset(ref msg), msg);
            Assert.Contains("\"wifi_key\": \"20316133\"", Stand.Device("get wifi_key"));

            // the reboot ended the web session: the helper logs in again only after Close
            CPEHttpHelper.GetInstance().Close();
            // Reset and Restart each count as one reboot, so the counter reads 2.
            Assert.True(plat.Restart(ref msg), msg);
            Assert.Contains("\"reboots\": 2", Stand.Device("get reboots"));
        }

        [Fact]
        public void ReadersReportFailureOnAnEmptyValue()
        {
            // Every listed field is emptied, and each reader must return false with its own
            // failure message. ReadBANDLte adds [Lte], and ReadVerInternal shares ReadCPVerFail.
            PlatService plat = Cpe("sn=", "pcbasn=", "lan_mac=", "wifi_mac=", "band=", "lte_band=", "cp_version=",
                "ap_version=", "cp_internal_version=", "imei=");
            Assert.False(plat.ReadSN(ref v, ref msg));
            Assert.Equal(Msg.ReadSNFail, msg);
            Assert.False(plat.ReadPCBASN(ref v, ref msg));
            Assert.Equal(Msg.ReadPCBASNFail, msg);
            Assert.False(plat.ReadLanMAC(ref v, ref msg));
            Assert.Equal(Msg.ReadLanMACFail, msg);
            Assert.False(plat.ReadWIFIMAC(ref v, ref msg));
            Assert.Equal(Msg.ReadWIFIMACFail, msg);
            Assert.False(plat.ReadBAND(ref v, ref msg));
            Assert.Equal(Msg.ReadBANDFail, msg);
            Assert.False(plat.ReadBANDLte(ref v, ref msg));
            Assert.Equal(Msg.ReadBANDFail + "[Lte]", msg);
            Assert.False(plat.ReadVerInternal(ref v, ref v2, ref msg));
            Assert.Equal(Msg.ReadCPVerFail, msg);
            Assert.False(plat.ReadCPVer(ref v, ref v2, ref msg));
            Assert.Equal(Msg.ReadCPVerFail, msg);
            Assert.False(plat.ReadIMEI(ref v, ref msg));
            Assert.Equal(Msg.ReadIMEIFail, msg);
        }
    }
}
