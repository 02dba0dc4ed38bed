/*
 * Runs the CP platforms' production jobs through PlatService once for each row of Routes, and
 * checks both each job's result and the device state that Stand reports back. Each test begins
 * with Plat, which resets the device through Stand.Setup with optional overrides, sets
 * Global.appConfig.OpenWrt for the route and builds a new PlatService. Settings changed in Global,
 * or device fields changed through Stand.Device, take effect on the next job call. Device and
 * AtLog read device fields and the recorded AT commands as JSON, and Read, Write and Ok turn a
 * job's bool result into an assertion that carries the job's message. Jobs and settings share
 * static Global state, so the class sits in the "Global state" collection, and xUnit does not run
 * it in parallel with the other classes there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Notion.ProductionTools;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.Service;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// The CP platforms' jobs through PlatService against the device stand-in: Type1802 on the serial line, Type1826 on
    /// the serial line and on the OpenWrt SSH route (serial_atcmd on the module); then the rules the jobs rest on and
    /// the mended slips of issue 12.
    /// </summary>
    [Collection("Global state")]
    public class CpJobTests
    {
        /// <summary>
        /// Theory data with three rows: Type1802 on serial, Type1826 on serial, and Type1826 with
        /// the bool passed to Plat as openWrt. Every Theory below therefore runs three times.
        /// </summary>
        public static IEnumerable<object[]> Routes
        {
            get
            {
                yield return new object[] { PlatformType.Type1802, false };
                yield return new object[] { PlatformType.Type1826, false };
                yield return new object[] { PlatformType.Type1826, true };
            }
        }

        /// <summary>
        /// The jobs take ref parameters, which Func and Action cannot express. These delegates let
        /// method groups such as plat.ReadSN be passed to the helpers and collected in lists. Their
        /// signatures must match PlatService's methods exactly, or the conversion will not compile.
        /// </summary>
        delegate bool ReadJob(ref string value, ref string msg);
        delegate bool WriteJob(string value, ref string msg);
        delegate bool Act(ref string msg);

        /// <summary>
        /// The service the main window builds for the platform, with the device reset (plus state overrides)
        /// </summary>
        static PlatService Plat(PlatformType type, bool openWrt, params string[] state)
        {
            // Setup runs first, so the device is in its default state, with the overrides applied,
            // before any job runs. Each override is a key=value string.
            Stand.Setup(type, state);
            // The setting is stored as the strings YES or NO, not as a bool, and it is set before
            // the service is built.
            Global.appConfig.OpenWrt = openWrt ? "YES" : "NO";
            return new PlatService(type);
        }

        static JToken Device(string key)
        {
            // Stand.Device answers a get command with a JSON object keyed by field name, and the
            // named field is picked out of it. A key that is not in the reply yields null.
            return JObject.Parse(Stand.Device("get " + key))[key];
        }

        static string[] AtLog()
        {
            // at_log holds, in order, the AT commands the device received, as a JSON array of
            // strings. Tests compare it to show which commands a job sent, or that it sent none.
            return Device("at_log").ToObject<string[]>();
        }

        static string Read(ReadJob job)
        {
            string value = "", msg = "";
            // The job's own message is the assertion text, so a failing test shows why the job
            // refused. The value is returned only after the job succeeds.
            Assert.True(job(ref value, ref msg), msg);
            return value;
        }

        static void Write(WriteJob job, string value)
        {
            string msg = "";
            Assert.True(job(value, ref msg), msg);
        }

        static void Ok(Act job)
        {
            string msg = "";
            Assert.True(job(ref msg), msg);
        }

        [Theory, MemberData(nameof(Routes))]
        public void IdentityIsWrittenAndReadBack(PlatformType type, bool openWrt)
        {
            PlatService plat = Plat(type, openWrt);

            Write(plat.WriteIMEI, "35209900176148");   // 14 digits: the check digit is added
            // The added digit 1 is what the Luhn rule gives for these 14 digits. Doubling every
            // second digit from the left gives 1+0+9+0+5+2+7=24, and the other digits sum to 25.
            // The total of 49 needs 1 to reach a multiple of ten, and the device stores all 15
            // digits.
            Assert.Equal("352099001761481", Read(plat.ReadIMEI));
            Assert.Equal("352099001761481", (string)Device("imei"));
            Write(plat.WriteSN, "SNX0001");
            Assert.Equal("SNX0001", Read(plat.ReadSN));
            Write(plat.WritePCBASN, "PCBAX0001");
            Assert.Equal("PCBAX0001", Read(plat.ReadPCBASN));
            // The MAC is written with dashes and read back with colons. For the 5G MAC below, the
            // device stores bare hex with no separators.
            Write(plat.WriteMAC, "AA-BB-CC-00-11-01");
            Assert.Equal("AA:BB:CC:00:11:01", Read(plat.ReadMAC));
            Write(plat.WriteWIFIMAC, "AA:BB:CC:00:22:02");
            Assert.Equal("AA:BB:CC:00:22:02", Read(plat.ReadWIFIMAC));
            // Only Type1826 has a 5G Wi-Fi MAC here. On Type1802 the same job must report that it
            // is missing, as JobsThePlatformLacksSaySo checks.
            if (type == PlatformType.Type1826)
            {
                Write(plat.Write5GWIFIMAC, "AA:BB:CC:00:33:03");
                Assert.Equal("AA:BB:CC:00:33:03", Read(plat.Read5GWIFIMAC));
                Assert.Equal("AABBCC003303", (string)Device("wifi_mac_5g"));
            }
        }

        [Theory, MemberData(nameof(Routes))]
        public void VersionsAreTheDevicesVersions(PlatformType type, bool openWrt)
        {
            // The three version fields are overridden so that the reads can be told apart from the
            // defaults. The build times and the AP internal version keep the device's own values.
            PlatService plat = Plat(type, openWrt, "cp_version=CP_X9", "cp_internal_version=CP_X9_INT", "ap_version=AP_X7");
            string v1 = "", v2 = "", v3 = "", v4 = "", msg = "";

            // v1 and v2 are reused by the reads that follow, and each read overwrites them.
            Assert.True(plat.ReadCPVer(ref v1, ref v2, ref msg), msg);
            Assert.Equal(new[] { "CP_X9", "2024-03-05 10:20:30" }, new[] { v1, v2 });
            Assert.True(plat.ReadVerInternal(ref v1, ref v2, ref msg), msg);
            Assert.Equal("CP_X9_INT", v1);
            Assert.True(plat.ReadAPVer(ref v1, ref v2, ref v3, ref v4, ref msg), msg);
            Assert.Equal(new[] { "AP_X7", "2024-03-06 09:00:00", "AP_1802_V1.0.8_INT" }, new[] { v1, v2, v3 });
        }

        [Theory, MemberData(nameof(Routes))]
        public void SimCardIsRead(PlatformType type, bool openWrt)
        {
            PlatService plat = Plat(type, openWrt);

            Assert.Equal("89860012345678901234", Read(plat.ReadICCID));
            Assert.Equal("460001234567890", Read(plat.ReadCIMI));
            Assert.Equal("SIM inserted", Read(plat.ReadSIM));

            // Marking the SIM absent changes the device's reply for the next read. ReadSIM then
            // returns false but still fills in the text it read.
            Stand.Device("set 'cards={\"SIM\": {\"present\": false}}'");
            string sim = "", msg = "";
            Assert.False(plat.ReadSIM(ref sim, ref msg));
            Assert.Equal("SIM not inserted", sim);
        }

        [Theory, MemberData(nameof(Routes))]
        public void ProductionModeIsSetAndReadBack(PlatformType type, bool openWrt)
        {
            PlatService plat = Plat(type, openWrt);
            // This is set before the reads. ReadMode and get_prod_status must each report the mode
            // written by the Set job just before them.
            Global.singleRead.R_Mode_Single = true;
            ProductionModeType mode = ProductionModeType.UnKnown;
            string msg = "";

            Ok(plat.SetProductMode);
            Assert.True(plat.ReadMode(ref mode, ref msg), msg);
            Assert.Equal(ProductionModeType.ProductionMode, mode);
            Ok(plat.SetNonProductMode);
            Assert.True(plat.get_prod_status(ref mode, ref msg), msg);
            Assert.Equal(ProductionModeType.NonProductionMode, mode);
            // The device's own prod field is 0, so the change reached the device and is not only
            // reflected in the job's reply.
            Assert.Equal(0, (int)Device("prod"));
        }

        [Theory, MemberData(nameof(Routes))]
        public void PnIsLockedReadAndUnlocked(PlatformType type, bool openWrt)
        {
            PlatService plat = Plat(type, openWrt);
            LockPnState state = LockPnState.UnKnown;
            string msg = "", num = "";
            ArrayList plmns = new ArrayList();

            // The password given to LockPn is the one that UnLockPn must later match.
            Assert.True(plat.LockPn("12345678", ref msg), msg);
            Assert.True(plat.ReadLockPn(ref state, ref msg), msg);   // true means LOCKED
            // MEPCG reads the lock details: the count comes back as the string 1, and the list
            // holds the two codes the device keeps.
            Assert.True(plat.MEPCG(ref plmns, ref num, ref msg), msg);
            Assert.Equal("1", num);
            Assert.Equal(new object[] { "46000", "46002" }, plmns.ToArray());
            Assert.False(plat.UnLockPn("87654321", ref msg));        // the password the lock was given
            Assert.True(plat.UnLockPn("12345678", ref msg), msg);
            // Once unlocked, ReadLockPn returns false but still sets the state to UnLOCK, so false
            // here is a result and not an error.
            Assert.False(plat.ReadLockPn(ref state, ref msg));
            Assert.Equal(LockPnState.UnLOCK, state);
        }

        [Theory, MemberData(nameof(Routes))]
        public void SshIsClosedOnlyWhereThePlatformCan(PlatformType type, bool openWrt)
        {
            PlatService plat = Plat(type, openWrt);
            SSHStatus status = SSHStatus.On;
            string msg = "";

            // CloseSSH succeeds only on Type1826, and on Type1802 ssh_on stays 1. On every route
            // OpenSSH fails, and CheckSSH fails with the status moved from its starting On to
            // UnKnown.
            Assert.Equal(type == PlatformType.Type1826, plat.CloseSSH(ref msg));
            Assert.Equal(type == PlatformType.Type1826 ? 0 : 1, (int)Device("ssh_on"));
            Assert.False(plat.OpenSSH(ref msg));
            Assert.False(plat.CheckSSH(ref status, ref msg));
            Assert.Equal(SSHStatus.UnKnown, status);
        }

        [Theory, MemberData(nameof(Routes))]
        public void UsbModeIsSwitchedThenTheDeviceRestarts(PlatformType type, bool openWrt)
        {
            PlatService plat = Plat(type, openWrt);

            // Each USB mode switch is followed by a restart, which is why the reboot counter reads
            // 2 after the Linux and Windows switches.
            Ok(plat.LinuxUSBMode);
            Assert.Equal("Linux mode", Read(plat.ReadUSBMode));
            Ok(plat.WindowsUSBMode);
            Assert.Equal("Windows mode", Read(plat.ReadUSBMode));
            Assert.Equal(2, (int)Device("reboots"));
            // SwitchUserMode leaves usb_mode on the device as the string 2.
            Ok(plat.SwitchUserMode);
            Assert.Equal("2", (string)Device("usb_mode"));
        }

        [Theory, MemberData(nameof(Routes))]
        public void LedOledAndKeyTestsDriveTheDevice(PlatformType type, bool openWrt)
        {
            // key_autopress=false keeps the key unpressed until the test sends press, so the first
            // key check is expected to fail.
            PlatService plat = Plat(type, openWrt, "key_autopress=false");
            string[] leds = { "power", "signal" };
            string v = "", msg = "";

            Assert.True(plat.LedOn(ref v, ref msg, leds), msg);
            // On Type1826 the device records LEDs by name and the signal entry is checked. On
            // Type1802 it keeps a single all entry, which is checked instead.
            Assert.Equal(1, (int)Device("leds")[type == PlatformType.Type1826 ? "signal" : "all"]);
            Assert.True(plat.LedOff(ref v, ref msg, leds), msg);
            Assert.Equal(0, (int)Device("leds")[type == PlatformType.Type1826 ? "signal" : "all"]);
            Assert.True(plat.OledOn(ref v, ref msg), msg);
            Assert.Equal(1, (int)Device("lcd"));
            Assert.True(plat.OledOff(ref v, ref msg), msg);

            Assert.True(plat.KeyTest(ref v, ref msg), msg);
            // The platforms check the press with different jobs. Type1826's ReadKeyTest takes an
            // extra first argument, passed empty and wrapped in a lambda to fit Act. Type1802 uses
            // ExistKeyTest directly.
            Act pressed = type == PlatformType.Type1826 ? (Act)((ref string m) => plat.ReadKeyTest("", ref v, ref m)) : plat.ExistKeyTest;
            // Before the press the check must return false, and after Stand.Device("press") the
            // same job must succeed.
            Assert.False(pressed(ref msg));
            Stand.Device("press");
            Ok(pressed);
        }

        [Theory, MemberData(nameof(Routes))]
        public void ResetAndRestart(PlatformType type, bool openWrt)
        {
            PlatService plat = Plat(type, openWrt);

            Ok(plat.Restart);
            Assert.Equal(1, (int)Device("reboots"));
            Global.appConfig.PowerBank = null;   // unset: AT+RSTSET
            Ok(plat.Reset);
            Assert.Equal(1, (int)Device("factory_resets"));
            // With PowerBank set to YES, the same Reset job powers the device off, which is
            // counted in power_offs.
            Global.appConfig.PowerBank = "YES";
            Ok(plat.Reset);
            Assert.Equal(1, (int)Device("power_offs"));
        }

        [Theory, MemberData(nameof(Routes))]
        public void JobsThePlatformLacksSaySo(PlatformType type, bool openWrt)
        {
            PlatService plat = Plat(type, openWrt);
            string v = "";
            SinagleModeType mode = SinagleModeType.UnKnown;
            // Each job listed is one that neither CP route supports. Each must return false, start
            // its message with NOFunction and send no AT command, and the empty at_log after the
            // loop confirms the last point.
            List<Act> jobs = new List<Act>
            {
                plat.SetCalBanks, plat.SetNotCalBanks, (ref string m) => plat.ReadCalResult(ref v, ref m),
                plat.SetSinagleMode, plat.SetNotSinagleMode, (ref string m) => plat.ReadSinagle(ref mode, ref m),
                plat.OpenATE, plat.CloseATE, plat.CheckATE, plat.BTCheck,
                (ref string m) => plat.ReadLanMAC(ref v, ref m), (ref string m) => plat.WriteLanMAC("AA:BB:CC:00:44:04", ref m),
            };
            // Read5GWIFIMAC is lacking only on Type1802, since Type1826 reads it in
            // IdentityIsWrittenAndReadBack.
            if (type == PlatformType.Type1802)
            {
                jobs.Add((ref string m) => plat.Read5GWIFIMAC(ref v, ref m));
            }
            foreach (Act job in jobs)
            {
                string msg = "";
                Assert.False(job(ref msg));
                Assert.StartsWith(Global.language.msgLan.NOFunction, msg);
            }
            Assert.Empty(AtLog());
        }

        [Fact]
        public void ReadImeiCutsOrCompletesTheImei()
        {
            // The override quotes the IMEI so that it is stored as a JSON string of 14 digits.
            // ReadIMEI completes it with the same check digit 1 as the write test.
            PlatService plat = Plat(PlatformType.Type1802, false, "imei='\"35209900176148\"'");
            Assert.Equal("352099001761481", Read(plat.ReadIMEI));   // check digit added to a 14-digit IMEI

            plat = Plat(PlatformType.Type1802, false);
            // With IMEI14 set, the device's 15-digit IMEI 867400020316133 is read back as its
            // first 14 digits.
            Global.appConfig.IMEI14 = "YES";
            Assert.Equal("86740002031613", Read(plat.ReadIMEI));
        }

        [Fact]
        public void AnInvalidMacIsRefusedBeforeTheDeviceIsAsked()
        {
            PlatService plat = Plat(PlatformType.Type1802, false);
            string msg = "";

            // Five groups fail the length check, and GG is not hex. The message quotes the
            // rejected value after MAC Invalid:.
            Assert.False(plat.WriteMAC("AA:BB:CC:00:11", ref msg));
            Assert.Equal("MAC Invalid:AA:BB:CC:00:11", msg);
            Assert.False(plat.WriteWIFIMAC("AA:BB:CC:00:11:GG", ref msg));
            // No AT command was sent and the device MAC keeps its default, so validation happens
            // before any device call.
            Assert.Empty(AtLog());
            Assert.Equal("A0B1C2D3E4F0", (string)Device("mac"));
        }

        [Fact]
        public void ACompareRuleTheImeiBreaksFailsTheJob()
        {
            PlatService plat = Plat(PlatformType.Type1802, false);
            // The compare value 35 fits the 352 IMEI but not the device's 867 IMEI or the 867 IMEI
            // the test then tries to write.
            Global.compareItem.CheckIMEI = "35";
            string imei = "", msg = "";

            // The read fails on the compare rule but still returns the IMEI it read.
            Assert.False(plat.ReadIMEI(ref imei, ref msg));
            Assert.Equal(Global.language.msgLan.CheckIMEIFail, msg);
            Assert.Equal("867400020316133", imei);
            // A write that breaks the rule is refused with the same message, and a write that
            // keeps the rule goes through.
            Assert.False(plat.WriteIMEI("867400020316141", ref msg));
            Assert.Equal(Global.language.msgLan.CheckIMEIFail, msg);
            Write(plat.WriteIMEI, "352099001761481");
        }

        [Fact]
        public void FlashBpStepsWrapAWrite()
        {
            PlatService plat = Plat(PlatformType.Type1802, false);
            Global.appConfig.FlashBP = "YES";
            string msg = "";

            Write(plat.WriteSN, "SNBP1");
            // With FlashBP on, the SN write is wrapped: support is queried, FLASHBP=0 is sent, the
            // SN is cleared with D and written, and FLASHBP=2 follows.
            Assert.Equal(new[] { "AT+FLASHBP?", "AT+FLASHBP=0", "AT*MRD_SN=D", "AT*MRD_SN=W,,,SNBP1", "AT+FLASHBP=2" }, AtLog());

            // a device without FLASHBP is written without the steps
            Stand.Device("set flashbp_support=false at_log=[]");
            // The log was emptied by the set command above, so only this write's commands are
            // compared, and FLASHBP=0 and FLASHBP=2 are absent.
            Write(plat.WriteSN, "SNBP2");
            Assert.Equal(new[] { "AT+FLASHBP?", "AT*MRD_SN=D", "AT*MRD_SN=W,,,SNBP2" }, AtLog());

            // a refused FLASHBP=0 stops the write
            Stand.Device("set flashbp_support=true 'at_refuse=[\"AT.FLASHBP=0\"]'");
            // The refusal entry writes the plus as a dot. With FLASHBP=0 refused, the job fails
            // with FlashbpBeforeWriteFail, and sn keeps SNBP2 from the write before.
            Assert.False(plat.WriteSN("SNBP3", ref msg));
            Assert.StartsWith(Global.language.msgLan.FlashbpBeforeWriteFail, msg);
            Assert.Equal("SNBP2", (string)Device("sn"));
        }

        [Fact]
        public void ASilentDeviceFailsTheWriteAtTheTimeout()
        {
            // serial_silent leaves the device without replies, so the write fails with a message
            // that starts with WriteIMEIFail and contains the word timeout.
            PlatService plat = Plat(PlatformType.Type1802, false, "serial_silent=true");
            string msg = "";

            Assert.False(plat.WriteIMEI("352099001761481", ref msg));
            Assert.StartsWith(Global.language.msgLan.WriteIMEIFail, msg);
            Assert.Contains("timeout", msg);
        }

        // ---------------------------------------------------------------- mended slips (issue 12)

        [Fact]
        public void AnEmptyMacIsAFailedRead()
        {
            // An empty mac makes ReadMAC and ReadWIFIMAC both fail, each reporting ReadMACFail
            // rather than returning an empty string with success.
            PlatService plat = Plat(PlatformType.Type1802, false, "mac=");
            string mac = "", msg = "";

            Assert.False(plat.ReadMAC(ref mac, ref msg));
            Assert.StartsWith(Global.language.msgLan.ReadMACFail, msg);
            Assert.False(plat.ReadWIFIMAC(ref mac, ref msg));
            Assert.StartsWith(Global.language.msgLan.ReadMACFail, msg);
        }

        [Fact]
        public void WifiFastWayAndTheFlashFlag()
        {
            PlatService plat = Plat(PlatformType.Type1802, false);

            // SetWifiFastWay is checked only for success. Sendflashflag sets prod_done to 1, and
            // Clearflashflag returns it to 0.
            Ok(plat.SetWifiFastWay);
            Ok(plat.Sendflashflag);
            Assert.Equal(1, (int)Device("prod_done"));
            Ok(plat.Clearflashflag);
            Assert.Equal(0, (int)Device("prod_done"));
        }

        [Fact]
        public void TheDefaultPnPasswordComesFromA14DigitImei()
        {
            PlatService plat = Plat(PlatformType.Type1802, false, "imei='\"35209900176148\"'");
            string msg = "";
            int a = 148, b = 176;   // the last 3 digits and the 5 before them (00176)
            // This is the lock password the device must end up with: the absolute value of the
            // sine expression times one million, truncated to an int and written as decimal text.
            string password = ((int)(Math.Abs(Math.Sin(a + Math.Sin(b) + 2 * Math.Sin(Math.Sqrt(54) * a + b + 0.2332))) * 1000000)).ToString();

            // An empty password is passed to both LockPn and UnLockPn, and both succeed. The
            // device holds the derived password after locking and shows lock_pn at 0 after
            // unlocking.
            Assert.True(plat.LockPn("", ref msg), msg);
            Assert.Equal(password, (string)Device("lock_password"));
            Assert.True(plat.UnLockPn("", ref msg), msg);
            Assert.Equal(0, (int)Device("lock_pn"));
        }

        [Fact]
        public void UbusWritesTheSerialNumbersAsOneJsonObject()
        {
            // Plat is called for its device setup and OpenWrt setting, and its service is not
            // kept, because Ubus is called directly.
            Plat(PlatformType.Type1826, true);
            string msg = "";
            // The PCBA SN and the SN are sent in one call with an empty third value, and the
            // device stores both fields.
            Assert.True(new Ubus().set_sn_imei_info("PCBA2025000321", "SN2025000321", "", ref msg), msg);
            Assert.Equal("PCBA2025000321 SN2025000321", (string)Device("pcbasn") + " " + (string)Device("sn"));
        }

        [Fact]
        public void The5GKeyIsTheFirstEnabledSsids()
        {
            // the main 5G SSID is off, a guest SSID with a short name is on
            PlatService plat = Plat(PlatformType.Type1826, true, "ssid_5g=MIFI-E4F1-5G-OFFICE", "ssid_5g_disabled=1",
                "'guest_ssids_5g=[{\"ssid\": \"G5\", \"key\": \"guest5678\"}]'");
            string key = "", ssid = "", msg = "";

            // The main 5G SSID is disabled, so the key and SSID come from the first enabled one,
            // the guest entry G5.
            Assert.True(plat.Read5GWIFIKEY(ref key, ref ssid, ref msg), msg);
            Assert.Equal(new[] { "guest5678", "G5" }, new[] { key, ssid });
        }

        [Fact]
        public void TheOpenWrtRouteReadsTheReplyOfScreenRecords()
        {
            PlatService plat = Plat(PlatformType.Type1826, true);
            // Each pair holds the write job and the read job for one field. WriteJob and ReadJob
            // let the ref-taking methods go into the tuples.
            var records = new[]
            {
                Tuple.Create<WriteJob, ReadJob>(plat.WriteNal, plat.ReadNal),
                Tuple.Create<WriteJob, ReadJob>(plat.WriteDeviceModel, plat.ReadDeviceModel),
                Tuple.Create<WriteJob, ReadJob>(plat.WriteCustomerCode, plat.ReadCustomerCode),
                Tuple.Create<WriteJob, ReadJob>(plat.WriteShortCode, plat.ReadShortCode),
            };
            for (int i = 0; i < records.Length; i++)
            {
                string msg = "";
                // Each field gets its own value, REC0 to REC3, so a read that returned another
                // field's value would fail.
                Assert.True(records[i].Item1("REC" + i, ref msg), msg);
                Assert.Equal("REC" + i, Read(records[i].Item2));
            }
            // The last pair is the short code, so the device's short_code holds REC3.
            Assert.Equal("REC3", (string)Device("short_code"));
        }

        [Fact]
        public void TheOpenWrtRouteReadsTheNetworkPortReply()
        {
            // diag_switch starts at 0, so SelectNewwork succeeds and SetNetworkport sets it to 1.
            // A second SelectNewwork then fails, and once the device refuses any DIAGSWITCH
            // command, SetNetworkport fails too.
            PlatService plat = Plat(PlatformType.Type1826, true, "diag_switch=0");
            string msg = "";

            Ok(plat.SelectNewwork);
            Ok(plat.SetNetworkport);
            Assert.Equal(1, (int)Device("diag_switch"));
            Assert.False(plat.SelectNewwork(ref msg));
            Stand.Device("set 'at_refuse=[\"AT.DIAGSWITCH=.*\"]'");
            Assert.False(plat.SetNetworkport(ref msg));
        }
    }
}
