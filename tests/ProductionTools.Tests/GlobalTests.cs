/*
 * Checks the static Global helpers with fixed inputs and expected outputs. LoadConfig reads a
 * settings file into the Global config objects, and ReadEnumTypeFromXML builds the platform list.
 * The IMEI, MAC, compare-rule, marker-substring and password helpers are checked the same way. Two
 * tests change shared static state (SystemConfig.ConfigFile and Global.auth) and put it back
 * afterwards. The Global state collection keeps xUnit from running these tests in parallel with
 * the other classes that touch Global.
 */
using System;
using System.IO;
using System.Linq;
using Notion.ProductionTools;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Config;
using Xunit;

namespace ProductionTools.Tests
{
    [Collection("Global state")]
    public class GlobalTests
    {
        [Fact]
        public void LoadConfigFillsGlobalFromTheSettingsFile()
        {
            // The real path is kept so the finally block can restore it; otherwise every later
            // reader of SystemConfig would point at a deleted temp file.
            string configFile = SystemConfig.ConfigFile;
            SystemConfig.ConfigFile = Path.GetTempFileName();
            try
            {
                // A dotted key prefix selects the Global section object, pairing as the asserts
                // below show: CommonCfg with appConfig, SerialsConfig with serialsConfig and so
                // on. Keys absent here, such as CompareItem.CheckSN or SerialsConfig.dataBits,
                // come back as defaults: an empty string and 8.
                File.WriteAllText(SystemConfig.ConfigFile,
                    "<Settings>" +
                    "<add key='PlateForm' value='5'/><add key='Language' value='English'/>" +
                    "<add key='Controlled' value='YES'/><add key='CustomerID' value='C01'/>" +
                    "<add key='Operator' value='op1'/><add key='JointTestMode' value='YES'/>" +
                    "<add key='sshGateway' value='127.0.0.2'/><add key='sshPort' value='2222'/><add key='wifiMode' value='1'/>" +
                    "<add key='WebUIUser' value='admin'/>" +
                    "<add key='CommonCfg.FlashBP' value='YES'/><add key='CommonCfg.MACSplit' value='-'/>" +
                    "<add key='CommonCfg.DBVerForRead' value='V2007'/><add key='CommonCfg.DialogTips' value='YES'/>" +
                    "<add key='SerialsConfig.portName' value='/tmp/ttyDUT'/><add key='SerialsConfig.baudRate' value='9600'/>" +
                    "<add key='SerialsConfig.parity' value='Even'/>" +
                    "<add key='CompareItem.CheckIMEI' value='8612'/><add key='FuncTestCfg.ChipIDigit' value='12'/>" +
                    "<add key='OneKeyRead.ReadMMI' value='YES'/><add key='SingleWrite.wifimac_fast' value='true'/>" +
                    "<add key='RFCheckCfg.NR' value='1'/><add key='WriteNumCfg.OnlyWIMEI14' value='YES'/>" +
                    "</Settings>");

                Global.LoadConfig();

                // The numbers PlateForm 5 and wifiMode 1 come back as Type1826 and G24_5G. YES and
                // true become bools, while FlashBP and OnlyWIMEI14 keep YES as text.
                Assert.Equal(PlatformType.Type1826, Global.platformType);
                Assert.Equal(LanguageType.English, Global.languageType);
                Assert.True(Global.Controlled);
                Assert.Equal("C01", Global.CustomerID);
                Assert.Equal("op1", Global.jointConfig.Operator);
                Assert.True(Global.jointConfig.JointTestMode);
                Assert.Equal("127.0.0.2", Global.sshConfig.Gateway);
                Assert.Equal(2222, Global.sshConfig.port);
                Assert.Equal(WIFIModeType.G24_5G, Global.sshConfig.wifiMode);
                Assert.Equal("admin", Global.appConfig.WebUIUser);
                Assert.Equal("YES", Global.appConfig.FlashBP);
                Assert.Equal("-", Global.appConfig.MACSplit);
                Assert.Equal(MDBType.V2007, Global.appConfig.DBVerForRead);
                Assert.True(Global.appConfig.DialogTips);
                Assert.Equal("/tmp/ttyDUT", Global.serialsConfig.portName);
                Assert.Equal(9600, Global.serialsConfig.baudRate);
                Assert.Equal(8, Global.serialsConfig.dataBits);
                Assert.Equal(System.IO.Ports.Parity.Even, Global.serialsConfig.parity);
                Assert.Equal("8612", Global.compareItem.CheckIMEI);
                Assert.Equal("", Global.compareItem.CheckSN);
                Assert.Equal(12, Global.funcTestCfg.GetChipIDigit());
                Assert.True(Global.oneKeyRead.ReadMMI);
                Assert.True(Global.singleWrite.wifimac_fast);
                Assert.True(Global.rfCheckConfig.NR);
                Assert.Equal("YES", Global.writeNumCfg.OnlyWIMEI14);
                // LoadConfig also fills the language texts and the type lists, so these are only
                // required to be non-empty.
                Assert.NotEmpty(Global.language.msgLan.ReadIMEISucc);
                Assert.NotEmpty(Global.typeHolder.PlatformTypeList);
            }
            finally
            {
                // Deleting comes before restoring, because SystemConfig.ConfigFile still holds the
                // temp path at this point.
                File.Delete(SystemConfig.ConfigFile);
                SystemConfig.ConfigFile = configFile;
            }
        }

        [Fact]
        public void PlatformListMatchesTheComboIndexes()
        {
            Global.ReadEnumTypeFromXML();
            var list = Global.typeHolder.PlatformTypeList;
            // 下拉框不列两个 Altair 平台，并把序号当作枚举值
            var offered = list.Where(t => t != PlatformType.TypeAltair && t != PlatformType.TypeAltairMTK).ToList();
            // Example: the third offered entry must have the enum value 2.
            for (int i = 0; i < offered.Count; i++)
            {
                Assert.Equal(i, (int)offered[i]);
            }
            // The full list holds every PlatformType value but one.
            Assert.Equal(Enum.GetValues(typeof(PlatformType)).Length - 1, list.Count);
            // Both Altair values lie at or past the last combo index, so casting a combo index can
            // never yield an Altair type.
            Assert.True((int)PlatformType.TypeAltair >= offered.Count && (int)PlatformType.TypeAltairMTK >= offered.Count);
        }

        [Fact]
        public void ImeiCheckDigitIsLuhn()
        {
            // The helper returns the fifteenth IMEI digit for a fourteen-digit body by the Luhn
            // rule. For 00000000000000 every doubled digit stays 0, so the sum and the check digit
            // are 0.
            Assert.Equal(8, Global.GetIMEICheckDigit("49015420323751"));
            Assert.Equal(1, Global.GetIMEICheckDigit("35209900176148"));
            Assert.Equal(0, Global.GetIMEICheckDigit("00000000000000"));
        }

        [Fact]
        public void MacIsValidatedAndConverted()
        {
            // Case is ignored. Separators must be all colons, all dashes or absent, and exactly
            // twelve hex digits are required.
            Assert.True(Global.CheckMACValid("00:11:22:AA:bb:CC"));
            Assert.True(Global.CheckMACValid("00-11-22-AA-BB-CC"));
            Assert.True(Global.CheckMACValid("001122AABBCC"));
            Assert.False(Global.CheckMACValid("00:11-22:AA:BB:CC"));
            Assert.False(Global.CheckMACValid("001122AABBC"));
            Assert.False(Global.CheckMACValid("GG1122AABBCC"));

            // CovertMac drops the input's separator and rejoins the byte pairs with the given one.
            // An empty separator gives the bare twelve digits, and null input returns null.
            Assert.Equal("00:11:22:AA:BB:CC", Global.CovertMac("001122AABBCC", ":"));
            Assert.Equal("00-11-22-AA-BB-CC", Global.CovertMac("00:11:22:AA:BB:CC", "-"));
            Assert.Equal("001122AABBCC", Global.CovertMac("00:11:22:AA:BB:CC", ""));
            Assert.Null(Global.CovertMac(null, ":"));

            string w1 = "", w2 = "", w3 = "";
            // Each output word swaps the two bytes of a MAC pair: 12:34 becomes 3412, 56:78
            // becomes 7856 and 9A:BC becomes BC9A.
            Global.SplitWifiMac("12:34:56:78:9A:BC", ref w1, ref w2, ref w3);
            Assert.Equal(new[] { "3412", "7856", "BC9A" }, new[] { w1, w2, w3 });
        }

        [Fact]
        public void CompareRulesArePrefixes()
        {
            // An IMEI passes when it starts with the rule text: 8612 matches 861234... but not
            // 871234....
            Assert.True(Global.CheckCompareItem("861234567890123", "8612"));
            Assert.False(Global.CheckCompareItem("871234567890123", "8612"));
            // An empty MAC rule lets any MAC through. The rule 00:11:22 matches 001122aabbcc
            // across separator and case, while 00-11-23 does not.
            Assert.True(Global.CheckCompareMAC("00:11:22:AA:BB:CC", "", false));
            Assert.True(Global.CheckCompareMAC("001122aabbcc", "00:11:22", false));
            Assert.False(Global.CheckCompareMAC("001122AABBCC", "00-11-23", false));
            // With the third argument true, the same prefix that passes with false no longer
            // passes.
            Assert.False(Global.CheckCompareMAC("001122AABBCC", "001122", true));
        }

        [Fact]
        public void SubStringExTakesTheTextBetweenMarkers()
        {
            // The value runs from the end of the start marker up to the end marker. The space and
            // quotes around the ssid value are dropped, giving MyWifi, and without the start
            // marker the result is empty.
            Assert.Equal("861234567890123", Global.SubStringEx("AT*MRD_IMEI?*MRD_IMEI:861234567890123OK", "*MRD_IMEI:", "OK"));
            Assert.Equal("MyWifi", Global.SubStringEx("{\"ssid\": \"MyWifi\",\n\"disabled\": 0,", "\"ssid\":", ","));
            Assert.Equal("", Global.SubStringEx("ERROR", "*MRD_IMEI:", "OK"));
        }

        [Fact]
        public void PasswordByImeiUsesTheAuthCoefficients()
        {
            // Global.auth is static, so it is set here and nulled at the end of the test.
            Global.auth = new Auth
            {
                LockBit = 16,
                lock8 = new Imei2PwdCfg(2, 54, 0.2332),
                lock16front = new Imei2PwdCfg(2, 54, 0.2332),
                lock16back = new Imei2PwdCfg(3, 31, 0.77),
            };
            string imei = "861234567890123";

            // Bit8 uses only the first coefficient set, so the second may be null.
            string pwd8 = Global.PasswordByIMEI(imei, PasswordBit.Bit8, Global.auth.lock8, null);
            // 与 PlatService.LockPn 内联的默认算法（取 6 位）一致
            int a = int.Parse(imei.Substring(12, 3)), b = int.Parse(imei.Substring(7, 5));
            int lockPn = (int)(Math.Abs(Math.Sin(a + Math.Sin(b) + 2 * Math.Sin(Math.Sqrt(54) * a + b + 0.2332))) * 1000000);
            Assert.Equal(8, pwd8.Length);
            Assert.Equal(lockPn.ToString().PadLeft(6, '0'), pwd8.Substring(0, 6));

            string pwd16 = Global.PasswordByIMEI(imei, PasswordBit.Bit16, Global.auth.lock16front, Global.auth.lock16back);
            Assert.Equal(16, pwd16.Length);
            // The front half uses the same coefficients as lock8 and so repeats the eight-digit
            // password. The back half uses lock16back and must differ.
            Assert.StartsWith(pwd8, pwd16);
            Assert.NotEqual(pwd8, pwd16.Substring(8));
            Global.auth = null;
        }
    }
}
