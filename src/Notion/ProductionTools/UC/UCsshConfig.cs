/*
 * Edits the SSH gateway, module gateway, SSH port and Wi-Fi mode. Load reads each from the stored
 * config into Global.sshConfig and then into the controls; Save parses the port, updates
 * Global.sshConfig and writes the four values back. BindText swaps in the language's label texts,
 * then calls setPos to re-align the labels, whose widths follow the new text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Notion.ProductionTools;
using Notion.ProductionTools.Languages;

namespace Notion.ProductionTools.UC
{
    public partial class UCsshConfig : UserControl
    {
        
        public UCsshConfig()
        {
            InitializeComponent();
        }

        private void UCsshConfig_Load(object sender, EventArgs e)
        {
            ReadFromXML();
        }
        public void BindText()
        {
            Global.language.LoadSSH();
            UCsshLan lan = Global.language.sshLan;

            lblsshIPAddress.Text = lan.lblSSHGateway;
            lblsshPort.Text = lan.lblSSHPort;
            lblCPGateway.Text = lan.lblCPGateway;
            lblWifiMode.Text = lan.lblWifiMode;

            setPos();
        }

        public void setPos()
        {
            // Every label ends 2 pixels left of the IP address box's left edge; e.g. Left 127
            // gives 125, so an 84-pixel label sits at x 41, top 19 + 4 = 23.
            int left=txtsshIPAddress.Left-2;
            lblsshIPAddress.Location = new Point(left - lblsshIPAddress.Width, txtsshIPAddress.Top + 4);
            lblCPGateway.Location = new Point(left - lblCPGateway.Width, txtCpGateway.Top + 4);
            lblsshPort.Location = new Point(left - lblsshPort.Width, txtsshPort.Top + 4);
            lblWifiMode.Location = new Point(left - lblWifiMode.Width, chkwifiMode.Top );
        }

        void ReadFromXML()
        {
            // Global.sshConfig is overwritten here, so loading the control replaces any in-memory
            // SSH settings with the stored ones.
            Global.sshConfig.Gateway = SystemConfig.GetConfigData("sshGateway", string.Empty, true);
            Global.sshConfig.ModuleGateway = SystemConfig.GetConfigData("ModuleGateway", string.Empty, true);
            // A missing port defaults to 22; a stored non-numeric value makes Convert.ToInt32
            // throw and stops the load.
            Global.sshConfig.port = Convert.ToInt32(SystemConfig.GetConfigData("sshPort", "22", true));
            Global.sshConfig.wifiMode = (AllEnum.WIFIModeType)SystemConfig.GetConfigData("wifiMode", 0);
            // The password is only loaded into Global.sshConfig; this control neither displays nor
            // saves it.
            Global.sshConfig.ModulePassword = SystemConfig.GetConfigData("sshPassword", string.Empty, true);

            txtsshIPAddress.Text = Global.sshConfig.Gateway;
            txtCpGateway.Text = Global.sshConfig.ModuleGateway;
            txtsshPort.Text = Global.sshConfig.port.ToString();
            // Only G24 leaves the box unchecked; any other stored mode checks it.
            if (Global.sshConfig.wifiMode == AllEnum.WIFIModeType.G24)//默认2.4G
            {
                chkwifiMode.Checked = false;
                
            }
            else
            {
                chkwifiMode.Checked = true;
            }
        }

        public void Save()
        {
            // Throws on an empty or non-numeric port before any setting changes.
            int port = Convert.ToInt32(txtsshPort.Text);
            Global.sshConfig.Gateway = txtsshIPAddress.Text;
            Global.sshConfig.ModuleGateway = txtCpGateway.Text;
            Global.sshConfig.port = port;
            // Checked maps to 1 and unchecked to 0, stored below as that integer's text.
            Global.sshConfig.wifiMode = (AllEnum.WIFIModeType)(chkwifiMode.Checked ? 1 :0);

            SystemConfig.WriteConfigData("sshGateway", Global.sshConfig.Gateway, true);
            SystemConfig.WriteConfigData("ModuleGateway", Global.sshConfig.ModuleGateway, true);
            SystemConfig.WriteConfigData("sshPort", Global.sshConfig.port.ToString(), true);
            SystemConfig.WriteConfigData("wifiMode", ((int)Global.sshConfig.wifiMode).ToString(), true);
        }
    }
}
