/*
 * Builds the configuration dialog in code, stacking the joint, SSH and WebUI user controls above a
 * serial-port row. Platform and language choices in the joint control go straight into Global and
 * are passed on through PlatformChanged and LanguageChanged, a language change also reloading all
 * texts. When the joint control raises OKClick, Joint_OKClick saves the SSH, WebUI and serial
 * settings and closes with DialogResult.OK. The OK button's own handler runs after that and uses
 * okRaised to set NetResult to 0 when joint test mode is on but OKClick did not fire.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Notion.ProductionTools.UC;

namespace Notion.ProductionTools
{
    /// <summary>
    /// 配置窗口：联机配置、SSH配置、WebUI账户和串口
    /// </summary>
    public class FrmConfig : Form
    {
        public UCJointConfig2 joint = new UCJointConfig2();
        public UCsshConfig ssh = new UCsshConfig();
        public UCWebUIAuth webUI = new UCWebUIAuth();
        public Label lblserialPort = new Label();
        public ComboBox cboSerialPort = new ComboBox();
        /// <summary>
        /// 最后一次确定的联机结果：1 服务器应答，0 失败，-1 不联机；OkPressed 表示按过确定
        /// </summary>
        public int NetResult = -1;
        public bool OkPressed;
        public event Action<Components.PlatformType> PlatformChanged;
        public event Action LanguageChanged;
        /// <summary>
        /// Set by Joint_OKClick and cleared by the OK button handler, which uses it to tell whether
        /// OKClick fired during the same click.
        /// </summary>
        private bool okRaised;

        public FrmConfig()
        {
            Text = Global.language.configLan.FormText;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            lblserialPort.AutoSize = true;
            lblserialPort.Anchor = AnchorStyles.Left;
            cboSerialPort.Width = 180;
            // Lists the ports present now; the saved name is set as text, so it shows even if that
            // port is absent.
            cboSerialPort.Items.AddRange(SerialPort.GetPortNames());
            cboSerialPort.Text = Global.serialsConfig.portName;
            FlowLayoutPanel serialRow = new FlowLayoutPanel { AutoSize = true };
            serialRow.Controls.AddRange(new Control[] { lblserialPort, cboSerialPort });
            // A top-down flow without wrapping keeps the sections in one column, and the
            // auto-sizing form grows to fit it.
            FlowLayoutPanel flow = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            flow.Controls.AddRange(new Control[] { joint, ssh, webUI, serialRow });
            Controls.Add(flow);

            // 选择变化的事件不判空，必须在任何选择之前订阅
            joint.plateformChanged += type =>
            {
                Global.platformType = type;
                PlatformChanged?.Invoke(type);
            };
            joint.languageChanged += type =>
            {
                Global.languageType = type;
                // Shared language texts are reloaded before this dialog's labels are rebound, so
                // BindText reads the new language.
                FrmMain.LoadTexts(Global.language);
                BindText();
                LanguageChanged?.Invoke();
            };
            // Values are pushed into the joint control when it loads: first the texts from
            // Global.language, then the saved platform, then the selected language type.
            joint.Load += (s, e) =>
            {
                joint.SetLanguage(Global.language);
                joint.SetPlateForm(Global.platformType);
                joint.SetLanguage(Global.languageType);
            };
            joint.OKClick += Joint_OKClick;
            // Cancel closes without saving and without changing NetResult or OkPressed.
            joint.CancelClick += (s, e) => Close();
            // 确定按钮自身的处理先执行：服务器失败时不会触发OKClick
            joint.Controls.Find("btnOk", true)[0].Click += (s, e) =>
            {
                // Runs after OKClick had its chance; e.g. with test mode on and the server
                // failing, OKClick never fires and NetResult becomes 0, then okRaised is reset for
                // the next press.
                OkPressed = true;
                if (!okRaised && Global.jointConfig.JointTestMode) NetResult = 0;
                okRaised = false;
            };
            BindText();
        }

        /// <summary>
        /// Reapplies the window title, the serial label and the SSH section's texts; called at
        /// construction and after each language change.
        /// </summary>
        void BindText()
        {
            Text = Global.language.configLan.FormText;
            lblserialPort.Text = Global.language.workStationLan.lblserialPort;
            ssh.BindText();
        }

        private void Joint_OKClick(object sender, EventArgs e)
        {
            okRaised = OkPressed = true;
            // 1 when joint test mode is on, -1 when it is off.
            NetResult = Global.jointConfig.JointTestMode ? 1 : -1;
            try
            {
                // Saves run in order; if one throws, the later ones are skipped, the dialog stays
                // open and the error is shown.
                ssh.Save();
                webUI.Save();
                Global.serialsConfig.portName = cboSerialPort.Text.Trim();
                // The port name is written to the stored configuration as well as Global, so it
                // persists.
                SystemConfig.WriteConfigData("SerialsConfig.portName", Global.serialsConfig.portName);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
