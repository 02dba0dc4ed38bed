/*
 * Runs PlatService jobs for the MTK platforms against the device set up by Stand.Setup with the
 * mtk profile. Each result is checked by reading it back through PlatService and by querying the
 * device with Stand.Device. Before each test, the Mtk helper sets the platform type,
 * Global.USBInsert and Global.appConfig.OpenWrt together, so one Theory runs once per route.
 * Results come back through the ref fields msg and v to v4. xUnit builds a new instance for each
 * test, and msg doubles as the assert text so a failing job shows its own message.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Notion.ProductionTools;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.Service;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// The MTK platforms' jobs through PlatService against the device stand-in (profile "mtk"): TypeMTK with
    /// Global.USBInsert on (AT commands on the serial line) and off (ubus over SSH), and Type1826MTK with OpenWrt (the
    /// AT commands go to the module as serial_atcmd over SSH). Jobs on AsyncSerialPort (WriteBand, ReadCIMI, the USB
    /// LED steps) hear nothing under Mono and are not run here.
    /// </summary>
    [Collection("Global state")]
    public class MtkJobTests
    {
        private string msg = "", v = "", v2 = "", v3 = "", v4 = "";

        /// <summary>
        /// route: "serial" (TypeMTK, USBInsert), "ssh" (TypeMTK, no USB) or "openwrt" (Type1826MTK, USBInsert, OpenWrt)
        /// </summary>
        private static PlatService Mtk(string route, params string[] deviceState)
        {
            // Only openwrt uses Type1826MTK; serial and ssh both use TypeMTK and differ in
            // USBInsert alone.
            PlatformType type = route == "openwrt" ? PlatformType.Type1826MTK : PlatformType.TypeMTK;
            // The profile comes first, followed by the test's own key=value device settings such
            // as lte_band=1,3,40.
            Stand.Setup(type, new[] { "profile=mtk" }.Concat(deviceState).ToArray());
            Global.USBInsert = route != "ssh";
            // OpenWrt is written on every call, so a value left by an earlier test cannot carry
            // over into this route.
            Global.appConfig.OpenWrt = route == "openwrt" ? "YES" : "NO";
            return new PlatService(type);
        }

        [Theory]
        [InlineData("serial")]
        [InlineData("ssh")]
        [InlineData("openwrt")]
        public void WritesAndReadsTheIdentity(string route)
        {
            PlatService plat = Mtk(route);
            // With FlashBP on, the writes leave the device's flashbp record at 2, which is checked
            // at the end.
            Global.appConfig.FlashBP = "YES";
            Assert.True(plat.ReadIMEI(ref v, ref msg), msg);
            Assert.Equal("867400020316133", v);
            // a second write on the same device (over SSH its wireless file is already removed)
            Assert.True(plat.WriteIMEI("352099001761499", ref msg), msg);
            // The second write must also succeed, and its IMEI is the one read back below.
            Assert.True(plat.WriteIMEI("352099001761481", ref msg), msg);
            Assert.True(plat.WriteSN("SN2025000777", ref msg), msg);
            Assert.True(plat.WritePCBASN("PCBA2025000777", ref msg), msg);
            // All three reads follow all the writes, so each sees the final state rather than the
            // first IMEI.
            Assert.True(plat.ReadIMEI(ref v, ref msg), msg);
            Assert.True(plat.ReadSN(ref v2, ref msg), msg);
            Assert.True(plat.ReadPCBASN(ref v3, ref msg), msg);
            Assert.Equal(new[] { "352099001761481", "SN2025000777", "PCBA2025000777" }, new[] { v, v2, v3 });
            Assert.Contains("\"flashbp\": 2", Stand.Device("get flashbp"));
        }

        [Theory]
        [InlineData("serial")]
        [InlineData("ssh")]
        [InlineData("openwrt")]
        public void ReadsTheVersions(string route)
        {
            PlatService plat = Mtk(route);
            Assert.True(plat.ReadCPVer(ref v, ref v2, ref msg), msg);
            // ReadCPVer returns the version and its build time as two outputs; joined with a
            // space, they must equal the device's text.
            Assert.Equal("CP_1802_V1.0.3 2024-03-05 10:20:30", v + " " + v2);
            Assert.True(plat.ReadVerInternal(ref v, ref v2, ref msg), msg);
            Assert.Equal("CP_1802_V1.0.3_INT", v);
            // Type1826MTK on USB reads the web UI's appVersion, the others the version ubus
            Assert.True(plat.ReadAPVer(ref v, ref v2, ref v3, ref v4, ref msg), msg);
            // Only the first of the four outputs is checked.
            Assert.Equal("AP_1802_V1.0.8", v);
        }

        [Theory]
        [InlineData("serial")]
        [InlineData("ssh")]
        [InlineData("openwrt")]
        public void SwitchesTheProductionMode(string route)
        {
            PlatService plat = Mtk(route);
            Global.singleRead.R_Mode_Single = true;
            ProductionModeType mode = ProductionModeType.UnKnown;
            // Each switch is followed by a read, so a switch that reports success without changing
            // the device's mode fails the test.
            Assert.True(plat.SetProductMode(ref msg), msg);
            Assert.True(plat.ReadMode(ref mode, ref msg), msg);
            Assert.Equal(ProductionModeType.ProductionMode, mode);
            Assert.True(plat.SetNonProductMode(ref msg), msg);
            Assert.True(plat.ReadMode(ref mode, ref msg), msg);
            Assert.Equal(ProductionModeType.NonProductionMode, mode);
        }

        [Theory]
        [InlineData("serial")]
        [InlineData("openwrt")]
        public void WritesAndReadsTheMacsAndReadsTheWifiKeys(string route)
        {
            // The ssh route is left out of this theory. The 5 GHz SSID and key are given to the
            // device so Read5GWIFIKEY has known values.
            PlatService plat = Mtk(route, "ssid_5g=Cafe-5G", "wifi_key_5g=Key5G-0001");
            Assert.True(plat.WriteWIFIMAC("A0:B1:C2:D3:E4:77", ref msg), msg);
            Assert.True(plat.Write5GWIFIMAC("A0:B1:C2:D3:E4:78", ref msg), msg);
            Assert.True(plat.WriteLanMAC("A0:B1:C2:D3:E4:79", ref msg), msg);
            // The reads come after all three writes, which shows each address is stored apart from
            // the others.
            Assert.True(plat.ReadWIFIMAC(ref v, ref msg), msg);
            Assert.True(plat.Read5GWIFIMAC(ref v2, ref msg), msg);
            Assert.True(plat.ReadLanMAC(ref v3, ref msg), msg);
            Assert.Equal(new[] { "A0:B1:C2:D3:E4:77", "A0:B1:C2:D3:E4:78", "A0:B1:C2:D3:E4:79" }, new[] { v, v2, v3 });
            // only Type1826MTK has a readable device MAC (AT*MRD_WIFIID?); WriteMAC does nothing on MTK
            Assert.Equal(route == "openwrt", plat.ReadMAC(ref v, ref msg));
            Assert.Equal(route == "openwrt" ? "A0:B1:C2:D3:E4:F0" : "NOFUNCTION", v);

            // ReadWIFIKEY returns the key first and the SSID second, and Read5GWIFIKEY returns
            // them in the same order.
            Assert.True(plat.ReadWIFIKEY(ref v, ref v2, ref msg), msg);
            Assert.Equal("20316133 MIFI-E4F1", v + " " + v2);
            Assert.True(plat.Read5GWIFIKEY(ref v, ref v2, ref msg), msg);
            Assert.Equal("Key5G-0001 Cafe-5G", v + " " + v2);
        }

        [Theory]
        [InlineData("serial")]
        [InlineData("ssh")]
        [InlineData("openwrt")]
        public void ReadsTheBandsAndTheSim(string route)
        {
            PlatService plat = Mtk(route, "lte_band=1,3,40");
            Assert.True(plat.ReadBAND(ref v, ref msg), msg);
            // ReadBAND returns the full band list, while ReadBANDLte returns exactly the lte_band
            // value set on the device.
            Assert.Equal("1,3,5,8,34,38,39,40,41", v);
            Assert.True(plat.ReadBANDLte(ref v, ref msg), msg);
            Assert.Equal("1,3,40", v);
            Assert.True(plat.ReadSIM(ref v, ref msg), msg);
            Assert.Equal("SIM inserted", v);
            Assert.True(plat.ReadICCID(ref v, ref msg), msg);
            Assert.Equal("89860012345678901234", v);
        }

        [Fact]
        public void RunsTheKeyAndLedTests()
        {
            PlatService plat = Mtk("ssh");
            // Two keys are expected, and MTK1826led enables the signal LED steps checked below.
            Global.funcTestCfg.CPEkeynum = "2";
            Global.funcTestCfg.MTK1826led = "YES";
            string haskey = "";
            // KeyTest fills haskey, which ReadKeyTest then takes as input.
            Assert.True(plat.KeyTest(ref haskey, ref msg), msg);
            // wps and restore are pressed: the four files read "1 1 0 wps:restore:", counted piece by piece
            Assert.True(plat.ReadKeyTest(haskey, ref v, ref msg), msg);

            // the given LED, then (MTK1826 boards) the three signal LEDs through ubus at%exe, led_module stopped first
            Assert.True(plat.LedOn(ref v, ref msg, new[] { "led_power" }), msg);
            // Four matches means led_power and led_signal1 to led_signal3 are all at 1.
            Assert.Equal(4, Regex.Matches(Stand.Device("get leds"), "\"led_(power|signal[123])\": 1").Count);
            Assert.DoesNotContain("led_module", Stand.Device("get processes"));
            Assert.True(plat.LedOff(ref v, ref msg, new[] { "led_power" }), msg);
            // After LedOff, the same four LEDs must all read 0.
            Assert.Equal(4, Regex.Matches(Stand.Device("get leds"), "\"led_(power|signal[123])\": 0").Count);
        }

        [Fact]
        public void WritesAndReadsTheScreenCastingFields()
        {
            // The screen-casting fields are checked over the serial route only.
            PlatService plat = Mtk("serial");
            Assert.True(plat.WriteNal("NAL2025009", ref msg), msg);
            Assert.True(plat.WriteDeviceModel("MIFI-X9", ref msg), msg);
            Assert.True(plat.WriteCustomerCode("CUST09", ref msg), msg);
            Assert.True(plat.WriteShortCode("SC009", ref msg), msg);
            string nal = "", model = "", customer = "", shortCode = "";
            Assert.True(plat.ReadNal(ref nal, ref msg), msg);
            Assert.True(plat.ReadDeviceModel(ref model, ref msg), msg);
            Assert.True(plat.ReadCustomerCode(ref customer, ref msg), msg);
            Assert.True(plat.ReadShortCode(ref shortCode, ref msg), msg);
            Assert.Equal(new[] { "NAL2025009", "MIFI-X9", "CUST09", "SC009" },
                new[] { nal, model, customer, shortCode });
        }

        [Fact]
        public void SwitchesSshAndResetsAndRestarts()
        {
            PlatService plat = Mtk("serial");
            SSHStatus ssh = SSHStatus.UnKnown;
            Assert.True(plat.SetSSH(SSHStatus.Off, ref msg), msg);
            Assert.True(plat.CheckSSH(ref ssh, ref msg), msg);
            Assert.Equal(SSHStatus.Off, ssh);
            // SSH is switched back on, which leaves the device with SSH enabled for the steps
            // below.
            Assert.True(plat.SetSSH(SSHStatus.On, ref msg), msg);

            Assert.True(plat.Reset(ref msg), msg);
            Assert.True(plat.Restart(ref msg), msg);
            // One Reset and one Restart from a fresh setup leave the device's counters at two
            // reboots and one factory reset.
            Assert.Matches("\"reboots\": 2,\\s*\"factory_resets\": 1", Stand.Device("get reboots factory_resets"));
        }

        [Fact]
        public void Type1826MtkChecksItsWifiSdAndUsbPortOnTheModule()
        {
            PlatService plat = Mtk("openwrt", "usb_stick=0");
            Assert.True(plat.ReadWIFI(ref v, ref msg), msg);
            // ReadWIFI returns two comma-separated states.
            Assert.Equal("1, 1", v);
            Assert.True(plat.ReadSD(ref v, ref msg), msg);
            // With usb_stick=0, CheckTypeA fails; it passes once the device state is set to 1.
            Assert.False(plat.CheckTypeA(ref msg));
            Stand.Device("set usb_stick=1");
            Assert.True(plat.CheckTypeA(ref msg), msg);
        }

        [Fact]
        public void SerialValuesRunFromTheMarkerToTheLineEndBeforeTheLastOk()
        {
            // *BAND: OK1,3 / OK: the value keeps its own "OK"; the final OK and the line end bound it
            PlatService plat = Mtk("serial", "band=OK1,3");
            Assert.True(plat.ReadBAND(ref v, ref msg), msg);
            // The OK inside the value does not end it.
            Assert.Equal("OK1,3", v);
            // any ERROR in the exchange fails the read and empties the value
            Stand.Device("set current_card=NONE");
            // v is preset so the test proves that the failed read clears it.
            v = "old";
            Assert.False(plat.ReadICCID(ref v, ref msg));
            Assert.Equal("", v);
        }

        [Fact]
        public void WifiMacWordsAreStoredByteSwapped()
        {
            PlatService plat = Mtk("ssh");
            Assert.True(plat.WriteWIFIMAC("16:3C:4E:00:84:CD", ref msg), msg);
            // the e2p words hold each pair of MAC bytes swapped: 16:3C -> 0x3C16
            string words = Stand.Device("sh \"iwpriv ra0 e2p 04; iwpriv ra0 e2p 06; iwpriv ra0 e2p 08\"");
            // The regex takes the four hex digits after each ]:0x in the iwpriv output, in the
            // order of offsets 04, 06 and 08.
            Assert.Equal(new[] { "3C16", "004E", "CD84" },
                Regex.Matches(words, @"\]:0x(\w{4})").Cast<Match>().Select(m => m.Groups[1].Value));
            // The device's wifi_mac record holds plain byte order without separators, and
            // ReadWIFIMAC returns the colon form.
            Assert.Contains("\"wifi_mac\": \"163C4E0084CD\"", Stand.Device("get wifi_mac"));
            Assert.True(plat.ReadWIFIMAC(ref v, ref msg), msg);
            Assert.Equal("16:3C:4E:00:84:CD", v);
        }

        [Fact]
        public void AnImeiOutsideTheCompareRuleOrRefusedByTheDeviceIsNotWritten()
        {
            PlatService plat = Mtk("serial");
            Global.compareItem.CheckIMEI = "8674";
            // The rule 8674 is not a prefix of 352099..., so the write is refused before the
            // device is touched. msg is CheckIMEIFail, and the device IMEI stays 867400020316133.
            Assert.False(plat.WriteIMEI("352099001761481", ref msg));
            Assert.Equal(Global.language.msgLan.CheckIMEIFail, msg);
            Assert.Contains("\"imei\": \"867400020316133\"", Stand.Device("get imei"));

            // the AT route: the device answers the write with a plain ERROR
            Global.compareItem.CheckIMEI = "";
            // The rule is cleared first so the write reaches the device, where the AT.MRD_IMEI=W
            // pattern makes it refuse.
            Stand.Device("set 'at_refuse=[\"AT.MRD_IMEI=W.*\"]'");
            Assert.False(plat.WriteIMEI("352099001761481", ref msg));
            // msg begins with WriteIMEIFail; any text after it is not checked.
            Assert.StartsWith(Global.language.msgLan.WriteIMEIFail, msg);
        }

        [Fact]
        public void AddsAndDeletesAUserOverSsh()
        {
            PlatService plat = Mtk("ssh");
            Assert.True(plat.AddUser("tester", "pw123", ref msg), msg);
            // The new user is expected in /etc/passwd with uid and gid 1000 and the ash shell.
            Assert.Contains("tester:x:1000:1000:Linux User,,,:/home/tester:/bin/ash", Stand.Device("sh 'cat /etc/passwd'"));
            // DelUser runs with KingKey set to YES.
            Global.appConfig.KingKey = "YES";
            Assert.True(plat.DelUser("tester", ref msg), msg);
            Assert.DoesNotContain("tester", Stand.Device("sh 'cat /etc/passwd'"));
        }

        [Fact]
        public void OpensTheRealtekWifiTestServer()
        {
            PlatService plat = Mtk("ssh");
            Assert.True(plat.OpenRealtekwifiOpt(ref v, ref msg), msg);
            // A successful run leaves a UDPserver process on the device.
            Assert.Contains("UDPserver", Stand.Device("get processes"));
            Stand.Device("set ifaces_up=[]");
            // With no interface up, the same job fails.
            Assert.False(plat.OpenRealtekwifiOpt(ref v, ref msg));
        }

        [Fact]
        public void SdReadFailsOnAnOkWithoutTheSdcardLine()
        {
            // a board without a card slot answers a bare OK (no echo: "\r\nOK\r\n")
            PlatService plat = Mtk("serial", "sd=-1", "serial_echo=false");
            // A reply without the sdcard line fails the read and leaves v empty.
            Assert.False(plat.ReadSD(ref v, ref msg));
            Assert.Equal("", v);
            Assert.StartsWith(Global.language.msgLan.ReadSDFail, msg);
            Stand.Device("set sd=3");
            Assert.False(plat.ReadSD(ref v, ref msg));
            // With sd=3 the read still fails, but v carries the not-inserted text.
            Assert.Equal("SD not inserted", v);
        }
    }
}
