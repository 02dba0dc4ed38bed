/*
 * Covers the remaining parts through their public entry points. These are the firmware upgrade
 * rows driven inside a FrmMain, the encoded DataInfo store, LogEngine's file roll-over, licence
 * loading, and MDBHelper's SQL and error paths. Tests that point a static path or the working
 * directory elsewhere save the old value first and restore it in a finally block, because the
 * Global state collection shares those statics with other test classes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Notion.ProductionTools;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Languages;
using Notion.ProductionTools.PyCall;
using Notion.ProductionTools.UC;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// The other parts: firmware upgrade (main window rows, device stand-in), the DataInfo store, the log files, the
    /// licence data and the Access helpers that run without Access. DialUp ends at its timeout here (Mono raises no
    /// DataReceived) and MessageBoxTimeOut needs user32 to close its box: neither is tested.
    /// </summary>
    [Collection("Global state")]
    public class OtherPartsTests
    {
        static bool RunRow(FrmMain main, string title, string param, ref string msg)
        {
            // Rows are matched by title plus the (file) suffix; First throws when no row matches,
            // which fails the test.
            CommonWrite row = main.rows.Controls.OfType<CommonWrite>().First(r => r._thisclass.Title == title + " (file)");
            // tbparam is found anywhere in the row's control tree and holds the job's file
            // argument.
            row.Controls.Find("tbparam", true)[0].Text = param;
            return row.sendcmd(ref msg);
        }

        [Fact]
        public void UpgradeRowsRunTheUpgradeJobsOnTheDevice()
        {
            Stand.Setup(PlatformType.Type1826);
            // The expected hash is the lowercase hex MD5 of the image text, which msg must end
            // with in brackets.
            string md5 = string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("FIRMWARE-IMAGE-V1.0.9\n")).Select(b => b.ToString("x2")));
            using (FrmMain main = new FrmMain())
            {
                UpgradeLan u = Global.language.upgradeLan;
                string msg = "";
                Assert.True(RunRow(main, u.MD5Check, "/tmp/upgrade.bin", ref msg), msg);
                Assert.EndsWith("[" + md5 + "]", msg);
                // md5sum cannot open the file: its error text is no hash
                Assert.False(RunRow(main, u.MD5Check, "/tmp/missing.bin", ref msg));
                // The brackets stay in msg but are empty when md5sum printed an error instead of a
                // hash.
                Assert.Equal("获取md5失败！ []", msg);

                // each upgrade restarts the device, which drops the SSH link; the next job connects again
                Assert.True(RunRow(main, u.updateStart.TrimEnd('.'), "/tmp/upgrade.bin", ref msg), msg);
                Assert.StartsWith(u.updateSucc + " sysupgrade '/tmp/upgrade.bin' successful", msg);
                Assert.True(RunRow(main, u.FactoryStart.TrimEnd('.'), "/tmp/upgrade.bin", ref msg), msg);
                Assert.Contains("mtd write completed", msg);
                // Two upgrade jobs give two reboots.
                Assert.Contains("\"reboots\": 2", Stand.Device("get reboots"));

                Assert.False(RunRow(main, u.updateStart.TrimEnd('.'), "/tmp/missing.bin", ref msg));
                // A missing image fails the upgrade, and msg carries the device's error text.
                Assert.Contains("Image not found: /tmp/missing.bin", msg);
                // ApCpStart is only required to succeed; its msg is not checked.
                Assert.True(RunRow(main, u.ApCpStart.TrimEnd('.'), "/tmp/upgrade.bin", ref msg));
            }
        }

        [Fact]
        public void DataInfoStoreKeepsTheValueEncoded()
        {
            string dataInfoFile = SystemConfig.DataInfoFile, path = Notion.ProductionTools.Encrypt.Encrypt.path;
            // Both statics point to the same temp file for the test and are restored in finally.
            SystemConfig.DataInfoFile = Notion.ProductionTools.Encrypt.Encrypt.path = Path.GetTempFileName();
            try
            {
                // GetTempFileName creates the file, so it is deleted to check that reading an
                // absent store gives an empty string.
                File.Delete(SystemConfig.DataInfoFile);
                Assert.Equal("", Notion.ProductionTools.Encrypt.Encrypt.ReadFile());

                Notion.ProductionTools.Encrypt.Encrypt.WriteFile("20240305102030");
                Assert.Equal("20240305102030", Notion.ProductionTools.Encrypt.Encrypt.ReadFile());
                string stored = SystemConfig.GetConfigData("DataInfo", "", false);
                // The 14-character value is stored as 28 characters, and never as plain text.
                Assert.Equal(28, stored.Length);
                Assert.DoesNotContain("20240305102030", File.ReadAllText(SystemConfig.DataInfoFile));

                // a changed digit no longer matches its symbol: nothing is read
                SystemConfig.WriteConfigData("DataInfo", (stored[0] == '1' ? "2" : "1") + stored.Substring(1), false);
                Assert.Equal("", Notion.ProductionTools.Encrypt.Encrypt.ReadFile());
            }
            finally
            {
                Notion.ProductionTools.Encrypt.Encrypt.DeleteFile();
                SystemConfig.DataInfoFile = dataInfoFile;
                Notion.ProductionTools.Encrypt.Encrypt.path = path;
            }
        }

        [Fact]
        public void LogEngineRollsOverToTheNextPartWhenAPartIsFull()
        {
            LogEngine log = new LogEngine("pt");
            log.Setting.Home = Path.Combine(Path.GetTempPath(), "pt-log-" + Guid.NewGuid().ToString("N"));
            // MaxSize 1 together with a write of exactly 1024 * 1024 characters fills the first
            // part, so the next line opens part 2.
            log.Setting.MaxSize = 1;
            try
            {
                log.Write(new string('x', 1024 * 1024));
                log.WriteLine("after {0}", 1);

                string dir = log.GetCurrentDirectoryPath();
                // Parts are named prefix_date_P followed by the part number from 1, with a .log
                // extension.
                string name = "pt_" + DateTime.Now.ToString("yyyyMMdd") + "_P";
                Assert.Equal(new[] { name + "1.log", name + "2.log" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal(1024 * 1024, new FileInfo(Path.Combine(dir, name + "1.log")).Length);
                // The second part holds only the formatted line and its newline.
                Assert.Equal("after 1" + Environment.NewLine, File.ReadAllText(Path.Combine(dir, name + "2.log")));
            }
            finally
            {
                // Home is a fresh GUID directory, removed with all its parts.
                Directory.Delete(log.Setting.Home, true);
            }
        }

        [Fact]
        public void LicenceDataIsRefusedWithoutThePrivateKey()
        {
            string cwd = Environment.CurrentDirectory;
            string root = Path.Combine(Path.GetTempPath(), "pt-lic-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "cwd"));
            try
            {
                // The program builds the licence path from the working directory, so the test
                // moves the working directory into a temp folder.
                Environment.CurrentDirectory = Path.Combine(root, "cwd");
                // the path as the program builds it (MONO_IOMAP=all maps its backslashes)
                Directory.CreateDirectory(Environment.CurrentDirectory + @"\data");
                File.WriteAllText(Environment.CurrentDirectory + @"\data\license.bin",
                    RSAHelper.Encrypt("[{\"toolid\":\"PT\",\"uuid\":\"null\",\"indate\":\"2099-12-31\",\"bind\":1}]"));

                // GetLicenseData returns null for this file.
                Assert.Null(Holder.GetLicenseData());
            }
            finally
            {
                // The working directory is restored before root is deleted, because root contains
                // it.
                Environment.CurrentDirectory = cwd;
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AccessHelpersBuildTheirSqlAndReportWhatAccessLacks()
        {
            // Column names are bracketed with ] doubled (a]b becomes [a]]b]). Values are quoted
            // with ' doubled (O'Neil becomes 'O''Neil'), and the SQL starts with a space.
            Assert.Equal(" INSERT INTO Data([IMEI],[a]]b]) VALUES ('867400020316133','O''Neil')",
                MDBHelper.ConstructInsertSql("Data", new Dictionary<string, string> { { "IMEI", "867400020316133" }, { "a]b", "O'Neil" } }));

            string msg = "";
            string mdb = Path.Combine(Path.GetTempPath(), "pt-" + Guid.NewGuid().ToString("N") + ".mdb");
            // Without Access, CreateDB fails and writes its exception text to msg.
            Assert.False(MDBHelper.CreateDB(mdb, ref msg));
            Assert.StartsWith("Create DB Ex:", msg);
            Dictionary<string, string> data = null;
            // ReadDB checks for the file first; the .mdb was never created, so msg names the
            // missing path.
            Assert.False(MDBHelper.ReadDB("867400020316133", "", mdb, "Data", ref data, ref msg));
            Assert.Equal("MDB Not Exist:" + mdb, msg);
            // CreateDBTable opens its connections before its try: the failure reaches the caller, not msg
            Assert.ThrowsAny<Exception>(() => MDBHelper.CreateDBTable(mdb, "Data", new ArrayList { "IMEI" }, ref msg));
        }
    }
}
