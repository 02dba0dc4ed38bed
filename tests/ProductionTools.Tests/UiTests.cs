/*
 * Each test copies the shipped settings file to a temp file, sets the language to Chinese and
 * reloads the global settings, so the forms built here read that copy. Dispose deletes the copy,
 * restores the path and clears Language.bRedy again. The tests open FrmMain, FrmConfig and
 * UCsshConfig, drive their controls directly, then check the globals, the labels and the saved
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Notion.ProductionTools;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Languages;
using Notion.ProductionTools.UC;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// The start, the main window and the settings dialog, on a copy of the shipped settings file.
    /// </summary>
    [Collection("Global state")]
    public class UiTests : IDisposable
    {
        /// <summary>
        /// Read at construction, before the constructor swaps the path, and used both as the source
        /// of the copy and for the restore.
        /// </summary>
        private readonly string configFile = SystemConfig.ConfigFile;

        public UiTests()
        {
            SystemConfig.ConfigFile = Path.GetTempFileName();
            File.Copy(configFile, SystemConfig.ConfigFile, true);
            SystemConfig.WriteConfigData("Language", "Chinese");
            // Cleared before LoadConfig, as in Stand.Setup, so that the Chinese setting just
            // written is the one loaded; the first test expects the Chinese menu text.
            Language.bRedy = false;
            Global.LoadConfig();
        }

        public void Dispose()
        {
            File.Delete(SystemConfig.ConfigFile);
            SystemConfig.ConfigFile = configFile;
            Language.bRedy = false;
        }

        /// <summary>
        /// Searches all nested controls; an absent name throws IndexOutOfRangeException, and a
        /// control of another type throws InvalidCastException.
        /// </summary>
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void StartOpensTheMainWindowWithSettingsAndLanguage()
        {
            using (FrmMain main = new FrmMain())
            {
                main.Show();
                Assert.Equal("文件", main.menuFile.Text);
                Assert.Equal(Global.language.menuLan.ConfigFile, main.menuConfig.Text);
                Assert.Equal(Global.sshConfig.Gateway, Find<TextBox>(main.internetAccess, "txtGateway").Text);
                Assert.Contains(main.rows.Controls.OfType<CommonWrite>(), r => r._thisclass.Title == Global.language.funcLan.ReadIMEI);
            }
        }

        [Fact]
        public void SettingsDialogSavesAndReloadsItsValues()
        {
            using (FrmConfig frm = new FrmConfig())
            {
                frm.Show();
                Application.DoEvents();
                Assert.Equal(Global.sshConfig.Gateway, Find<TextBox>(frm, "txtsshIPAddress").Text);
                // The combo index equals the enum value, and choosing it changes
                // Global.platformType at once, before OK is clicked.
                Find<ComboBox>(frm, "cboPlateform").SelectedIndex = (int)PlatformType.Type1826;
                Assert.Equal(PlatformType.Type1826, Global.platformType);
                Find<TextBox>(frm, "txtCZY").Text = "op9";
                Find<TextBox>(frm, "txtPC").Text = "B9";
                Find<RadioButton>(frm, "radiobutton_no").Checked = true;
                Find<TextBox>(frm, "txtsshIPAddress").Text = "127.0.0.9";
                Find<TextBox>(frm, "txtsshPort").Text = "2200";
                Find<TextBox>(frm, "txtUser").Text = "web9";
                frm.cboSerialPort.Text = "/tmp/ttyX";
                Find<Button>(frm, "btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Equal(-1, frm.NetResult);
            }

            // Reloading from the file shows that OK wrote every edited value to the settings, not
            // only to the globals.
            Global.LoadConfig();
            Assert.Equal(PlatformType.Type1826, Global.platformType);
            Assert.Equal("op9", Global.jointConfig.Operator);
            Assert.Equal("B9", Global.jointConfig.Batch);
            Assert.Equal("127.0.0.9", Global.sshConfig.Gateway);
            Assert.Equal(2200, Global.sshConfig.port);
            Assert.Equal("web9", Global.appConfig.WebUIUser);
            Assert.Equal("/tmp/ttyX", Global.serialsConfig.portName);

            // a port that is no number fails the save before any setting changes
            using (UCsshConfig ssh = new UCsshConfig())
            {
                Find<TextBox>(ssh, "txtsshIPAddress").Text = "127.0.0.8";
                Find<TextBox>(ssh, "txtsshPort").Text = "";
                // An empty port text throws FormatException from Save, and the gateway typed first
                // is left unsaved, as the next assert checks.
                Assert.Throws<FormatException>(() => ssh.Save());
            }
            Assert.Equal("127.0.0.9", Global.sshConfig.Gateway);
        }

        [Fact]
        public void LanguageChangeRelabelsTheOpenWindows()
        {
            using (FrmMain main = new FrmMain())
            using (FrmConfig frm = main.CreateConfig())
            {
                main.Show();
                frm.Show();
                Application.DoEvents();
                // Index 1 selects English; the change relabels both open windows and the rows, and
                // is stored as the Language setting.
                Find<ComboBox>(frm, "cboLanguage").SelectedIndex = 1;

                Assert.Equal(LanguageType.English, Global.languageType);
                Assert.Equal("File", main.menuFile.Text);
                Assert.Equal("Settings", frm.Text);
                Assert.Equal("Serial port", frm.lblserialPort.Text);
                Assert.Contains(main.rows.Controls.OfType<CommonWrite>(), r => r._thisclass.Title == "Read IMEI");
                Assert.Equal("English", SystemConfig.GetConfigData("Language", ""));
            }
        }

        [Theory]
        [InlineData(LanguageType.Chinese)]
        [InlineData(LanguageType.English)]
        public void EveryMessageTextIsLoaded(LanguageType type)
        {
            Language.bRedy = false;
            Language lan = Language.GetSingleInstance(type);
            lan.LoadMsg();
            // Collects every public field and property of MsgLan whose value is not a non-empty
            // string, so a null, empty or non-string member is reported by name.
            var empty = typeof(MsgLan).GetFields().Concat<System.Reflection.MemberInfo>(typeof(MsgLan).GetProperties())
                .Where(m => string.IsNullOrEmpty((m as System.Reflection.FieldInfo)?.GetValue(lan.msgLan) as string
                    ?? (m as System.Reflection.PropertyInfo)?.GetValue(lan.msgLan) as string))
                .Select(m => m.Name);
            Assert.Empty(empty);
        }

        [Fact]
        public void RowRunsItsJobAndShowsTheJobsFailure()
        {
            // A port of "None" is expected to make the ReadIMEI job fail, so the row's click logs
            // errors instead of a value.
            Global.serialsConfig.portName = "None";
            using (FrmMain main = new FrmMain())
            {
                main.Show();
                CommonWrite row = main.rows.Controls.OfType<CommonWrite>().First(r => r._thisclass.Title == Global.language.funcLan.ReadIMEI);
                Find<Button>(row, "button_cmd").PerformClick();

                string[] lines = main.lstMsg.Items.Cast<string>().ToArray();
                Assert.Contains(lines, l => l.Contains("[Error] error"));
                // Besides the generic "[Error] error" line, the row logs a line naming the job,
                // and the length check requires text after its label.
                Assert.Contains(lines, l => l.Contains("[Error] " + Global.language.funcLan.ReadIMEI + ": ") && l.Length > 30);
            }
        }
    }
}
