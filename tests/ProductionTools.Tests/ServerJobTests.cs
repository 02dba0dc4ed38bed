/*
 * Drives the jobs that reach the production server at Stand.ProdServer, either through the
 * FrmConfig dialog or through PlatService. Results are checked against the server's records, the
 * device state and the operation log. Controlled and NetworkedSettings set the static Global flags
 * and dialog fields that these jobs read. Dispose turns Controlled off after every test so no
 * later test inherits it. Empty replies, unknown batches and refused devices must each fail with
 * the server's message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Notion.ProductionTools;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Service;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// The jobs that reach the production server (stand-in stubs/prodserver, records in its data.json): networked
    /// settings, production data look-ups, the controlled-write check and the operation record.
    /// </summary>
    [Collection("Global state")]
    public class ServerJobTests : IDisposable
    {
        public void Dispose()
        {
            Global.Controlled = false;
        }

        static FrmConfig NetworkedSettings(FrmMain main, string batch)
        {
            // The dialog is shown and DoEvents runs once so its controls exist before they are
            // looked up.
            FrmConfig frm = main.CreateConfig();
            frm.Show();
            Application.DoEvents();
            // radiobutton_yes selects the networked settings, and txtPC takes the batch number.
            UiTests.Find<RadioButton>(frm, "radiobutton_yes").Checked = true;
            UiTests.Find<TextBox>(frm, "txtPC").Text = batch;
            return frm;
        }

        static void Controlled(string customer)
        {
            Global.Controlled = true;
            Global.CustomerID = customer;
            Global.CustomerName = "line1";
        }

        [Fact]
        public void NetworkedSettingsOkFillsProjectNamesFromTheServer()
        {
            Stand.Setup(PlatformType.Type1802);
            using (FrmMain main = new FrmMain())
            using (FrmConfig frm = NetworkedSettings(main, "B20240601"))
            {
                // The server address box already holds the production server before OK is pressed.
                Assert.Equal(Stand.ProdServer, UiTests.Find<ComboBox>(frm, "cbxJKDZ").Text);
                UiTests.Find<Button>(frm, "btnOk").PerformClick();

                Assert.Equal(DialogResult.OK, frm.DialogResult);
                // NetResult 1 marks a successful look-up. The project and sub-project come from
                // the batch's record, and the sub-project is also saved to the settings file.
                Assert.Equal(1, frm.NetResult);
                Assert.Equal("MF800", Global.jointConfig.ProjectName);
                Assert.Equal("MF800-EU", SystemConfig.GetConfigData("SubProjectName", ""));
                Assert.True(Global.funSpotCheck);
            }
        }

        [Theory]
        [InlineData("B404", "批次不存在: B404")]
        [InlineData("EMPTY", "服务器异常：无数据返回.")]
        public void WrongBatchShowsTheServersMsgAndKeepsTheDialogOpen(string batch, string expected)
        {
            Stand.Setup(PlatformType.Type1802);
            using (FrmMain main = new FrmMain())
            using (FrmConfig frm = NetworkedSettings(main, batch))
            using (Timer closer = new Timer { Interval = 100 })
            {
                // UCJointConfig2 shows the msg in a modal MessageBox (under Mono a Form): read its text, then close it
                string shown = null;
                closer.Tick += (s, e) =>
                {
                    // The box is found by its type name; until it opens, each tick does nothing.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    // The timer is stopped before the box is closed, so a later tick cannot act on
                    // another box.
                    closer.Stop();
                    // msgbox_text is a private field, so it is read through reflection.
                    shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                };
                closer.Start();
                UiTests.Find<Button>(frm, "btnOk").PerformClick();

                Assert.Equal(expected, shown);
                // A failed look-up leaves the dialog open with no result and no project name.
                Assert.True(frm.Visible);
                Assert.Equal(DialogResult.None, frm.DialogResult);
                Assert.Equal(0, frm.NetResult);
                Assert.Equal("", Global.jointConfig.ProjectName);
            }
        }

        [Fact]
        public void ScanGetPCBASNReturnsTheRecordOfTheDevicesPcbaSn()
        {
            Stand.Setup(PlatformType.Type1802, "pcbasn=PB240601000105");
            // The project, sub-project and batch choose which server records are searched.
            Global.jointConfig.ProjectName = "MF800";
            Global.jointConfig.SubProjectName = "MF800-EU";
            Global.jointConfig.Batch = "B20240601";
            string pcbasn = "", msg = "";
            Dictionary<string, string> dic = null;

            // The job reads the device's PCBA SN and returns the matching record's fields keyed by
            // column name.
            Assert.True(new PlatService(PlatformType.Type1802).ScanGetPCBASN(ref pcbasn, ref dic, ref msg), msg);
            Assert.Equal("PB240601000105", pcbasn);
            Assert.Equal("866950060001053", dic["IMEI"]);
            Assert.Equal("MF800EU2406000105", dic["SN"]);
            Assert.Equal("00:1E:42:80:01:05", dic["WIFI_MAC"]);
            Assert.Equal("S0105", dic["ShortCode"]);

            Stand.Device("set pcbasn=PB999");
            Assert.False(new PlatService(PlatformType.Type1802).ScanGetPCBASN(ref pcbasn, ref dic, ref msg));
            // For a PCBA SN the server has no record for, msg begins with the not-found text
            // naming that SN.
            Assert.StartsWith("未找到pcbasn=PB999的记录", msg);
        }

        [Fact]
        public void ScanGetESIMReturnsTheRecordOfTheDevicesEsim()
        {
            // the device's card (Type1802 reads the ICCID of the card in use) is in batch B20240715's esim1 range
            Stand.Setup(PlatformType.Type1802,
                "cards={\\\"SIM\\\":{\\\"present\\\":true,\\\"iccid\\\":\\\"89852024071500000203\\\",\\\"imsi\\\":\\\"460001234567890\\\",\\\"msisdn\\\":\\\"13800138000\\\"}}");
            Global.jointConfig.ProjectName = "CPE5G";
            Global.jointConfig.SubProjectName = "CPE5G-国内";
            Global.jointConfig.Batch = "B20240715";
            string esim = "", msg = "";
            Dictionary<string, string> dic = null;

            Assert.True(new PlatService(PlatformType.Type1802).ScanGetESIM(ref esim, ref dic, ref msg), msg);
            Assert.Equal("89852024071500000203", esim);
            Assert.Equal("CPE5G2407000203", dic["SN"]);
            Assert.Equal("CPE5G-0203", dic["SSID"]);
            // A field the record lacks, such as ShortCode, is absent from the dictionary rather
            // than empty.
            Assert.False(dic.ContainsKey("ShortCode"));
        }

        [Fact]
        public void ControlledWriteFirstPassesCusProduceCheck()
        {
            Stand.Setup(PlatformType.Type1802, "chip_id=0A1B2C3D4E5F6071", "pcbasn=PB240601000100");
            Controlled("C1001");
            // ControlWrite starts false, and the passed server check sets it before the SN is
            // written.
            Global.ControlWrite = false;
            string msg = "";

            Assert.True(new PlatService(PlatformType.Type1802).WriteSN("MF800EU2406000100", ref msg), msg);
            Assert.True(Global.ControlWrite);
            Assert.Contains("MF800EU2406000100", Stand.Device("get sn"));
        }

        [Fact]
        public void RefusedDeviceBlocksTheWrite()
        {
            Stand.Setup(PlatformType.Type1802);
            Controlled("C1001");
            string msg = "";

            Assert.False(new PlatService(PlatformType.Type1802).WriteSN("MF800EU2406000100", ref msg));
            // The device's default chip id and PCBA SN are not authorised, so msg names both and
            // the SN stays SN2024000001.
            Assert.Equal("设备未授权生产: chipId=1A2B3C4D5E6F7788, pcbasn=PCBA2024000001", msg);
            Assert.Contains("SN2024000001", Stand.Device("get sn"));
        }

        [Fact]
        public void ReportOperationRecordsPostsTheDevicesValues()
        {
            Stand.Setup(PlatformType.Type1802);
            Controlled("C1001");
            // The line count before the job, 0 when the log is absent, proves that exactly one
            // record is added.
            int before = File.Exists(Stand.OptLog) ? File.ReadAllLines(Stand.OptLog).Length : 0;
            string msg = "";

            Assert.True(new PlatService(PlatformType.Type1802).ReportOperationRecords("WriteSN", ref msg), msg);
            Assert.Equal("保存成功", msg);
            string[] lines = File.ReadAllLines(Stand.OptLog);
            Assert.Equal(before + 1, lines.Length);
            // The last line is the new record as JSON. It holds the device's values plus the
            // customer, operator name and local IP from Global.
            JObject record = JObject.Parse(lines.Last());
            Assert.Equal("867400020316133", (string)record["imei"]);
            Assert.Equal("SN2024000001", (string)record["sn"]);
            Assert.Equal("PCBA2024000001", (string)record["pcbsn"]);
            Assert.Equal("1A2B3C4D5E6F7788", (string)record["chipid"]);
            Assert.Equal("C1001", (string)record["customerCode"]);
            Assert.Equal("line1", (string)record["username"]);
            Assert.Equal(Global.LocalIP, (string)record["ip"]);
            Assert.Equal("WriteSN", (string)record["flag"]);
        }

        [Fact]
        public void EmptyReplyFailsEveryServerJob()
        {
            // the stand-in answers an empty body to any request that carries the value EMPTY (here the device's PCBA SN)
            Stand.Setup(PlatformType.Type1802, "pcbasn=EMPTY");
            Controlled("C1001");
            PlatService plat = new PlatService(PlatformType.Type1802);
            string value = "", msg = "";
            Dictionary<string, string> dic = null;

            // Each job stops on the empty body with the same message.
            Assert.False(plat.ScanGetPCBASN(ref value, ref dic, ref msg));
            Assert.Equal("服务器异常：无数据返回.", msg);
            // With Controlled on, the write fails at the server check before the SN is written.
            Assert.False(plat.WriteSN("MF800EU2406000100", ref msg));
            Assert.Equal("服务器异常：无数据返回.", msg);
            Assert.False(plat.ReportOperationRecords("WriteSN", ref msg));
            Assert.Equal("服务器异常：无数据返回.", msg);
        }
    }
}
