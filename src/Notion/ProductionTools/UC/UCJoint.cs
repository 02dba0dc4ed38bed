/*
 * A settings panel for network joint-test login. On load it fills the text boxes and the yes/no
 * radio pair from SystemConfig. OK trims every box, stores the values in Global.jointConfig,
 * writes them back to config, and then raises OKClick; Cancel only raises CancelClick and saves
 * nothing. SetLanguage reloads the captions and then places each label against its input.
 */
using System;
using System.Windows.Forms;

namespace Notion.ProductionTools.UC
{
    public partial class UCJoint : UserControl
    {
        public event CancelEvent CancelClick;
        public delegate void CancelEvent(object sender, EventArgs e);

        public event OKEvent OKClick;
        public delegate void OKEvent(object sender, EventArgs e);

        public event LoadEvent loadEvent;
        public delegate void LoadEvent(object sender, EventArgs e);

        public UCJoint()
        {
            InitializeComponent();
        }

        #region 界面事件

        private void UCJoint_Load(object sender, EventArgs e)
        {
            // The handler runs before ReadConfigFromXML, so any box text it sets is overwritten by
            // the stored values.
            if (loadEvent != null) loadEvent(sender, e);
            ReadConfigFromXML();
        }

        private void ReadConfigFromXML()
        {
            txtCZY.Text = SystemConfig.GetConfigData("Operator", string.Empty, true);
            txtSBBH.Text = SystemConfig.GetConfigData("DeviceID", string.Empty, true);
            txtGW.Text = SystemConfig.GetConfigData("WorkNumber", string.Empty, true);
            txtJKDZ.Text = SystemConfig.GetConfigData("InterfaceAddress", string.Empty, true);
            txtZXMMC.Text = SystemConfig.GetConfigData("SubProjectName", string.Empty, true);
            txtXMMC.Text = SystemConfig.GetConfigData("ProjectName", string.Empty, true);
            txtPC.Text = SystemConfig.GetConfigData("Batch", string.Empty, true);
            // Joint mode is on only when the stored value is exactly "YES", compared
            // case-sensitively; an empty, missing or "yes" value selects No.
            radiobutton_yes.Checked = "YES".Equals(SystemConfig.GetConfigData("JointTestMode", string.Empty, true));
            // Set explicitly because unchecking the yes button does not check its partner, and one
            // of the pair must always be selected.
            radiobutton_no.Checked = !radiobutton_yes.Checked;
        }

        private void WriteToXML()
        {
            // Each value goes into Global.jointConfig and then to config, so memory and the file
            // match. No is stored as an empty string, which ReadConfigFromXML reads back as No.
            Global.jointConfig.JointTestMode = radiobutton_yes.Checked;
            SystemConfig.WriteConfigData("JointTestMode", Global.jointConfig.JointTestMode ? "YES" : "", true);
            // Trimming means a box that holds only spaces is saved as empty in both places.
            Global.jointConfig.Operator = txtCZY.Text.Trim();
            SystemConfig.WriteConfigData("Operator", Global.jointConfig.Operator, true);
            Global.jointConfig.DeviceID = txtSBBH.Text.Trim();
            SystemConfig.WriteConfigData("DeviceID", Global.jointConfig.DeviceID, true);
            Global.jointConfig.WorkNumber = txtGW.Text.Trim();
            SystemConfig.WriteConfigData("WorkNumber", Global.jointConfig.WorkNumber, true);
            Global.jointConfig.InterfaceAddress = txtJKDZ.Text.Trim();
            SystemConfig.WriteConfigData("InterfaceAddress", Global.jointConfig.InterfaceAddress, true);
            Global.jointConfig.SubProjectName = txtZXMMC.Text.Trim();
            SystemConfig.WriteConfigData("SubProjectName", txtZXMMC.Text.Trim(), true);
            Global.jointConfig.ProjectName = txtXMMC.Text.Trim();
            SystemConfig.WriteConfigData("ProjectName", txtXMMC.Text.Trim(), true);
            Global.jointConfig.Batch = txtPC.Text.Trim();
            SystemConfig.WriteConfigData("Batch", txtPC.Text.Trim(), true);
            
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Saving comes first so that OKClick handlers already see the new values in
            // Global.jointConfig.
            WriteToXML();
            if (OKClick != null)
            {
                OKClick(sender, e);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (CancelClick != null)
            {
                CancelClick(sender, e);
            }
        }

        #endregion

        public void SetLanguage(AllEnum.LanguageType lan)
        {
            // LoadJoint must run before BindText so that jointConfigLan holds the current
            // captions. Positioning comes last because AutoSize labels take their new width from
            // the new text.
            Global.language.LoadJoint();
            BindText(Global.language);
            SetLabelPos();
        }

        private void SetLabelPos()
        {
            // Each label's right edge sits 2 px left of its box, and the +4 lines it up with a 21
            // px box. For example, txtCZY.Left 135 and a 53 px label give X = 133 - 53 = 80.
            int centerpos = txtCZY.Left - 2;
            label_operator.Location = new System.Drawing.Point(centerpos - label_operator.Width, txtCZY.Top + 4);
            centerpos = txtSBBH.Left - 2;
            label_deviceid.Location = new System.Drawing.Point(centerpos - label_deviceid.Width, txtSBBH.Top + 4);
            // From this row down, every label uses txtCZY's left edge, since those boxes share X
            // 135 in the designer. The joint-mode label takes the radio button's Top without the
            // +4.
            centerpos = txtCZY.Left - 2;
            label_login_jointmode.Location = new System.Drawing.Point(centerpos - label_login_jointmode.Width, radiobutton_yes.Top);
            label_workstation.Location = new System.Drawing.Point(centerpos - label_workstation.Width, txtGW.Top + 4);
            label_ipaddress.Location = new System.Drawing.Point(centerpos - label_ipaddress.Width, txtJKDZ.Top + 4);
            label_projectname.Location = new System.Drawing.Point(centerpos - label_projectname.Width, txtXMMC.Top + 4);
            label_subprojectname.Location = new System.Drawing.Point(centerpos - label_subprojectname.Width, txtZXMMC.Top + 4);
            label_batch.Location = new System.Drawing.Point(centerpos - label_batch.Width, txtPC.Top + 4);
        }

        /// <summary>
        /// Only sets captions and moves nothing, so labels that change width keep their old
        /// positions until SetLabelPos runs.
        /// </summary>
        private void BindText(Notion.ProductionTools.Languages.Language lan)
        {
            label_operator.Text = lan.jointConfigLan.label_operator;
            label_deviceid.Text = lan.jointConfigLan.label_deviceid;
            label_login_jointmode.Text = lan.jointConfigLan.label_login_jointmode;
            label_workstation.Text = lan.jointConfigLan.label_workstation;
            label_ipaddress.Text = lan.jointConfigLan.label_ipaddress;
            label_projectname.Text = lan.jointConfigLan.label_projectname;
            label_subprojectname.Text = lan.jointConfigLan.label_subprojectname;
            label_batch.Text = lan.jointConfigLan.label_batch;
            btnOk.Text = lan.jointConfigLan.button_login_ok;
            btnCancel.Text = lan.jointConfigLan.button_login_cancel;
            radiobutton_yes.Text = lan.jointConfigLan.radiobutton_yes;
            radiobutton_no.Text = lan.jointConfigLan.radiobutton_no;
        }
    }
}
