/*
 * Exercises PlatService jobs for the TypeAltair, TypeAltairMTK and Type3601POC platforms. Each
 * test first calls a helper that seeds Stand with a profile plus optional key=value state, sets
 * the Global switches the jobs read, and builds a fresh PlatService. Results are checked both
 * through each job's ref outputs and by querying Stand.Device for the device state text. The
 * shared collection keeps these tests from running in parallel with others in it, since the
 * helpers and tests overwrite static Global fields.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Notion.ProductionTools;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Service;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// The Altair platforms (the module's /etc/ue_lte/at.sh and the main system over SSH; their serial jobs use
    /// AsyncSerialPort) and Type3601POC (serial: SerialTool for BT, AsyncSerialPort for the rest) through PlatService
    /// against the device stand-in. AsyncSerialPort hears nothing under Mono: those jobs end at the serial timeout.
    /// </summary>
    [Collection("Global state")]
    public class AltairJobTests
    {
        /// <summary>
        /// The caller's state strings follow the altair profile. CheckWifiKey is reset to "NO" on
        /// every call so no value left by an earlier test carries over.
        /// </summary>
        static PlatService Altair(PlatformType type, params string[] state)
        {
            Stand.Setup(type, new[] { "profile=altair" }.Concat(state).ToArray());
            Global.compareItem.CheckWifiKey = "NO";
            return new PlatService(type);
        }

        /// <summary>
        /// The caller's state strings follow the profile and serial_echo=false. Global.USBInsert is
        /// set true before the service is built.
        /// </summary>
        static PlatService Poc(params string[] state)
        {
            Stand.Setup(PlatformType.Type3601POC, new[] { "profile=3601poc", "serial_echo=false" }.Concat(state).ToArray());
            Global.USBInsert = true;
            return new PlatService(PlatformType.Type3601POC);
        }

        [Fact]
        public void IdentityIsWrittenAndReadThroughTheModulesAtSh()
        {
            PlatService p = Altair(PlatformType.TypeAltair);
            string msg = "", imei = "", sn = "", pcbasn = "";
            // All three identities are written before any is read, so each read must return the
            // value just written.
            Assert.True(p.WriteIMEI("867400020316141", ref msg), msg);
            Assert.True(p.WriteSN("SN2024000777", ref msg), msg);
            Assert.True(p.WritePCBASN("PCBA2024000777", ref msg), msg);
            Assert.True(p.ReadIMEI(ref imei, ref msg), msg);
            Assert.True(p.ReadSN(ref sn, ref msg), msg);
            Assert.True(p.ReadPCBASN(ref pcbasn, ref msg), msg);
            Assert.Equal(new[] { "867400020316141", "SN2024000777", "PCBA2024000777" }, new[] { imei, sn, pcbasn });
        }

        [Fact]
        public void VersionsComeFromTheModulesUciAndTheMainSystemsUbus()
        {
            // The internal version and time are seeded apart from the CP ones, so the asserts can
            // tell ReadVerInternal's source from ReadCPVer's.
            PlatService p = Altair(PlatformType.TypeAltair, "cp_version=ALT_CP_2.1", "cp_build_time=06May2024-07:08:09",
                "cp_internal_version=ALT_CP_2.1_INT", "cp_internal_build_time=06May2024-07:09:00");
            string msg = "", cp = "", cpTime = "", own = "", ownTime = "";
            Assert.True(p.ReadCPVer(ref cp, ref cpTime, ref msg), msg);
            Assert.True(p.ReadVerInternal(ref own, ref ownTime, ref msg), msg);
            Assert.Equal(new[] { "ALT_CP_2.1", "06May2024-07:08:09", "ALT_CP_2.1_INT", "06May2024-07:09:00" },
                new[] { cp, cpTime, own, ownTime });
        }

        [Fact]
        public void LockIsSetReadAndClearedWithTheFixedPassword()
        {
            PlatService p = Altair(PlatformType.TypeAltair);
            string msg = "";
            LockPnState status = LockPnState.UnKnown;
            // An empty argument still stores the fixed lock password, which the Stand query
            // checks. After UnLockPn, ReadLockPn returns false but sets status to UnLOCK, so false
            // here means unlocked, not a failed read.
            Assert.True(p.LockPn("", ref msg), msg);
            Assert.True(p.ReadLockPn(ref status, ref msg), msg);
            Assert.Equal(LockPnState.LOCKED, status);
            Assert.Contains("\"lock_password\": \"12345678\"", Stand.Device("get lock_password"));
            Assert.True(p.UnLockPn("", ref msg), msg);
            Assert.False(p.ReadLockPn(ref status, ref msg));
            Assert.Equal(LockPnState.UnLOCK, status);
        }

        [Fact]
        public void WifiNamesKeysAndMacs()
        {
            PlatService p = Altair(PlatformType.TypeAltair, "ssid=ALT-24", "wifi_key=alt24key", "ssid_5g=ALT-5G",
                "wifi_key_5g=alt5gkey", "lan_mac=C0FFEE000003");
            string msg = "", ssid = "", key = "", unused = "", ssid5 = "", key5 = "", lan = "";
            Assert.True(p.ReadSSID(ref ssid, ref msg), msg);
            // ReadWIFIKEY's second output is not checked. Read5GWIFIKEY fills the key first and
            // the SSID second, the reverse of their order in the seed.
            Assert.True(p.ReadWIFIKEY(ref key, ref unused, ref msg), msg);
            Assert.True(p.Read5GWIFIKEY(ref key5, ref ssid5, ref msg), msg);
            Assert.True(p.ReadLanMAC(ref lan, ref msg), msg);
            // The MAC is written with colons and stored without them, as C0FFEE000001. The seeded
            // C0FFEE000003 is read back by ReadLanMAC with a colon after every two digits.
            Assert.True(p.WriteWIFIMAC("C0:FF:EE:00:00:01", ref msg), msg);
            Assert.Equal(new[] { "ALT-24", "alt24key", "ALT-5G", "alt5gkey", "C0:FF:EE:00:00:03" }, new[] { ssid, key, ssid5, key5, lan });
            Assert.Contains("\"wifi_mac\": \"C0FFEE000001\"", Stand.Device("get wifi_mac"));
        }

        [Fact]
        public void SimIsReadThroughAtShAndIccidIsNotThere()
        {
            PlatService p = Altair(PlatformType.TypeAltair);
            string msg = "", sim = "", iccid = "";
            Assert.True(p.ReadSIM(ref sim, ref msg), msg);
            Assert.Equal("PASS", sim);
            // ReadICCID fails with the literal "NO FUNCTION", not the NOFunction message checked
            // in JobsThePlatformsLackAnswerNoFunction.
            Assert.False(p.ReadICCID(ref iccid, ref msg));
            Assert.Equal("NO FUNCTION", msg);

            // With no card, ReadSIM returns false and reports "NO USIM" in its sim output rather
            // than in msg.
            Stand.Device("set current_card=NONE");
            Assert.False(p.ReadSIM(ref sim, ref msg));
            Assert.Equal("NO USIM", sim);
        }

        [Fact]
        public void ResetRestoresDefaultsAndRestartReboots()
        {
            // ssid is seeded as CHANGED so the reset can be seen removing it. The reboot counter
            // is expected at 2 once both Reset and Restart have run.
            PlatService p = Altair(PlatformType.TypeAltair, "ssid=CHANGED");
            string msg = "";
            Assert.True(p.Reset(ref msg), msg);
            string state = Stand.Device("get factory_resets ssid fw_env");
            Assert.Contains("\"factory_resets\": 1", state);
            Assert.Contains("\"reboot\": \"1\"", state);
            Assert.DoesNotContain("CHANGED", state);
            Assert.True(p.Restart(ref msg), msg);
            Assert.Contains("\"reboots\": 2", Stand.Device("get reboots"));
        }

        [Fact]
        public void KeyTestClearsTheKeysThenSeesThePressedOnesAndLedsGoOn()
        {
            // key_autopress=false leaves key presses to the test. The first press comes before
            // KeyTest, which clears it, so ReadKeyTest fails until the second press.
            PlatService p = Altair(PlatformType.TypeAltairMTK, "key_autopress=false");
            Global.funcTestCfg.QueryInterfaceOfKeytest = "YES";
            Global.funcTestCfg.LedtestCPSyncAP = "YES";
            Stand.Device("press");
            string msg = "", keys = "", read = "", led = "";
            Assert.True(p.KeyTest(ref keys, ref msg), msg);
            Assert.Equal("wps,restore", keys);
            Assert.False(p.ReadKeyTest(keys, ref read, ref msg));
            Stand.Device("press");
            Assert.True(p.ReadKeyTest(keys, ref read, ref msg), msg);

            // LedOn must light both the named LED and a CP LED whose name is AltairCpLedNum
            // followed by LED_CUST.
            Assert.True(p.LedOn(ref led, ref msg, new[] { "led_signal1" }), msg);
            string leds = Stand.Device("get leds");
            Assert.Contains("\"led_signal1\": 1", leds);
            Assert.Contains("\"" + Global.funcTestCfg.AltairCpLedNum + "LED_CUST\": 1", leds);

            // the module refuses the CP LED command: the LED step fails
            Stand.Device("set 'at_refuse=[\"at.exe=.*set_sigled.*\"]'");
            Assert.False(p.LedOn(ref led, ref msg, new[] { "led_signal1" }));
            // The refused CP command gives exactly LedOnFail, with no detail appended.
            Assert.Equal(Global.language.msgLan.LedOnFail, msg);
        }

        [Fact]
        public void AltairMtkFlagFileKeyTestSeesTheResetThenThePressedKeys()
        {
            // the four flag files: KeyTest wants them all 0 right after its reset, ReadKeyTest counts the 1s
            PlatService p = Altair(PlatformType.TypeAltairMTK);
            // No press command is sent here, unlike the previous test; the key state comes from
            // the profile left at its defaults.
            Global.funcTestCfg.CPEkeynum = "2";
            string msg = "", keys = "", read = "";
            Assert.True(p.KeyTest(ref keys, ref msg), msg);
            Assert.True(p.ReadKeyTest(keys, ref read, ref msg), msg);
        }

        [Fact]
        public void ReadsTheChargingSource()
        {
            PlatService p = Altair(PlatformType.TypeAltair);
            string msg = "", charger = "";
            // The default profile reports "charger"; setting charging_source=none makes the same
            // read return false.
            Assert.True(p.ReadCharger(ref charger, ref msg), msg);
            Assert.Equal("charger", charger);
            Stand.Device("set charging_source=none");
            Assert.False(p.ReadCharger(ref charger, ref msg));
        }

        [Fact]
        public void ReadsFailWhenTheModuleRefusesOrTheInterfaceIsDown()
        {
            PlatService p = Altair(PlatformType.TypeAltairMTK, "wifi_mac_5g=C0FFEE000005");
            string msg = "", mac = "", pcbasn = "";
            Assert.True(p.Read5GWIFIMAC(ref mac, ref msg), msg);
            Assert.Equal("C0:FF:EE:00:00:05", mac);
            // Emptying ifaces_up makes the same 5G MAC read that just succeeded fail.
            Stand.Device("set ifaces_up=[]");
            Assert.False(p.Read5GWIFIMAC(ref mac, ref msg));

            // A wrong module password fails module reads. The message only starts with
            // ReadPCBASNFail, so detail may follow it.
            Global.sshConfig.ModulePassword = "wrong";
            Assert.False(p.ReadPCBASN(ref pcbasn, ref msg));
            Assert.StartsWith(Global.language.msgLan.ReadPCBASNFail, msg);
        }

        [Fact]
        public void JobsThePlatformsLackAnswerNoFunction()
        {
            string msg = "", ver = "", time = "";
            PlatService altair = Altair(PlatformType.TypeAltair);
            // Unsupported jobs return false with NOFunction followed by the job name in brackets,
            // for example "[MAC]" for WriteMAC.
            Assert.False(altair.WriteMAC("C0:FF:EE:00:00:09", ref msg));
            Assert.Equal(Global.language.msgLan.NOFunction + "[MAC]", msg);
            Assert.False(altair.BTCheck(ref msg));
            Assert.Equal(Global.language.msgLan.NOFunction + "[BTCheck]", msg);

            PlatService poc = Poc();
            Assert.False(poc.ReadVerInternal(ref ver, ref time, ref msg));
            Assert.Equal(Global.language.msgLan.NOFunction + "[ReadVerInternal]", msg);
        }

        [Fact]
        public void PocBluetoothIsOpenedAndClosedOverSerialTool()
        {
            PlatService p = Poc();
            string msg = "";
            // BTCheck leaves bt at 1 and BTClose sets it to 0; after bt_ok=false, BTCheck fails.
            Assert.True(p.BTCheck(ref msg), msg);
            Assert.Contains("\"bt\": 1", Stand.Device("get bt"));
            Assert.True(p.BTClose(ref msg), msg);
            Assert.Contains("\"bt\": 0", Stand.Device("get bt"));

            Stand.Device("set bt_ok=false");
            Assert.False(p.BTCheck(ref msg));
        }

        [Fact]
        public void PocAdcAndMmiResultsAreReadOverSerialTool()
        {
            PlatService p = Poc();
            // ReadMMI is switched on in Global.oneKeyRead before the read; the expected result is
            // a string of ten '1' characters.
            Global.oneKeyRead.ReadMMI = true;
            string msg = "", adc = "", mmi = "";
            Assert.True(p.CheckADC(ref adc, ref msg), msg);
            Assert.Equal("PASS", adc);
            Assert.True(p.ReadMMI(ref mmi, ref msg), msg);
            Assert.Equal("1111111111", mmi);
        }

        [Fact]
        public void PocAsyncSerialJobsReachTheDeviceButEndAtTheTimeout()
        {
            PlatService p = Poc();
            // The serial timeout is cut to 1000 ms. CFUN still returns true after waiting at least
            // that long, and the device state shows cfun 0. ReadIMEI, which needs a reply, fails
            // with ReadIMEIFail.
            Global.serialsConfig.timeout = 1000;
            string msg = "", imei = "";
            Stopwatch watch = Stopwatch.StartNew();
            Assert.True(p.CFUN(0, ref msg));
            // The lower bound proves the job waited for the timeout, and the 10-second upper bound
            // leaves room for slow runs.
            Assert.InRange(watch.ElapsedMilliseconds, 1000, 10000);
            Assert.Contains("\"cfun\": 0", Stand.Device("get cfun"));
            Assert.False(p.ReadIMEI(ref imei, ref msg));
            Assert.Equal(Global.language.msgLan.ReadIMEIFail, msg);
        }
    }
}
