using System;
using System.Drawing;
using System.Windows.Forms;

namespace Notion.ProductionTools.UC
{
    public class UCJointConfig1 : UserControl
    {
        private System.Windows.Forms.TextBox txtJKDZ;
        private System.Windows.Forms.Label label_operator;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label_deviceid;
        private System.Windows.Forms.Label label_ipaddress;
        private System.Windows.Forms.Label label_workstation;

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        private System.Windows.Forms.Label label_projectname;
        private System.Windows.Forms.Label label_batch;
        private System.Windows.Forms.TextBox txtPC;
        private System.Windows.Forms.Label label_subprojectname;
        private System.Windows.Forms.TextBox txtZXMMC;
        private System.Windows.Forms.TextBox txtCZY;
        private System.Windows.Forms.TextBox txtXMMC;
        private System.Windows.Forms.TextBox txtSBBH;
        private System.Windows.Forms.Label label_login_jointmode;
        private System.Windows.Forms.TextBox txtGW;
        private System.Windows.Forms.RadioButton radiobutton_yes;
        private System.Windows.Forms.RadioButton radiobutton_no;

        private System.Windows.Forms.Label lblPlateform;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ComboBox cboLanguage;
        private System.Windows.Forms.ComboBox cboPlateform;
        private System.Windows.Forms.ComboBox cbxJKDZ;
        
        private System.ComponentModel.IContainer components = null;

        public UCJointConfig1()
        {
            InitializeComponent();
        }

        public delegate void CancelEvent(object sender, EventArgs e);
        public delegate void OKEvent(object sender, EventArgs e);

        public event CancelEvent CancelClick;
        public event OKEvent OKClick;

        private Languages.Language m_Language { get; set; }

        private void JointConfig_Load(object sender, EventArgs e)
        {
            Global.ReadEnumTypeFromXML();
            ReadConfigFromXML();
            InitLanguageList();
            InitPlateFormList();
        }

        public void SetLanguage(Languages.Language lan)
        {
            m_Language = lan;
            m_Language.LoadJoint();

            BindText(m_Language);
            SetLabelPos();
        }

        private void SetLabelPos()
        {
            //平台：
            int rightx = cboPlateform.Left - 2;
            lblPlateform.Location = new System.Drawing.Point((rightx - lblPlateform.Width), (cboPlateform.Top + 4));

            //语言：
            rightx = cboLanguage.Left - 2;
            lblLanguage.Location = new System.Drawing.Point((rightx - lblLanguage.Width), (cboLanguage.Top + 4));

            //操作员：
            rightx = txtCZY.Left - 2;
            label_operator.Location = new System.Drawing.Point((rightx - label_operator.Width), txtCZY.Top + 4);

            //设备编号：
            rightx = txtSBBH.Left - 2;
            label_deviceid.Location = new System.Drawing.Point((rightx - label_deviceid.Width), txtSBBH.Top + 4);

            //联网：
            rightx = txtCZY.Left - 2;
            label_login_jointmode.Location = new System.Drawing.Point((rightx - label_login_jointmode.Width), radiobutton_yes.Top + 0);

            //工位：
            label_workstation.Location = new System.Drawing.Point((rightx - label_workstation.Width), txtGW.Top + 4);
            //接口地址：
            label_ipaddress.Location = new System.Drawing.Point((rightx - label_ipaddress.Width), cbxJKDZ.Top + 4);
            //项目名称：
            label_projectname.Location = new System.Drawing.Point((rightx - label_projectname.Width), txtXMMC.Top + 4);
            //子项目名称：
            label_subprojectname.Location = new System.Drawing.Point((rightx - label_subprojectname.Width), txtZXMMC.Top + 4);
            //批次：
            label_batch.Location = new System.Drawing.Point((rightx - label_batch.Width), txtPC.Top + 4);
        }

        private void BindText(Languages.Language lan)
        {
            this.label_operator.Text = lan.jointConfigLan.label_operator;
            this.label_deviceid.Text = lan.jointConfigLan.label_deviceid;
            this.label_login_jointmode.Text = lan.jointConfigLan.label_login_jointmode;
            this.label_workstation.Text = lan.jointConfigLan.label_workstation;
            this.label_ipaddress.Text = lan.jointConfigLan.label_ipaddress;
            this.label_projectname.Text = lan.jointConfigLan.label_projectname;
            this.label_subprojectname.Text = lan.jointConfigLan.label_subprojectname;
            this.label_batch.Text = lan.jointConfigLan.label_batch;
            this.btnOk.Text = lan.jointConfigLan.button_login_ok;
            this.btnCancel.Text = lan.jointConfigLan.button_login_cancel;
            this.radiobutton_yes.Text = lan.jointConfigLan.radiobutton_yes;
            this.radiobutton_no.Text = lan.jointConfigLan.radiobutton_no;
            this.lblLanguage.Text = lan.jointConfigLan.lblLanguage;
            this.lblPlateform.Text = lan.jointConfigLan.lblPlateform;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            WriteToXML();
            if (this.OKClick != null)
            {
                this.OKClick(sender, e);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this.CancelClick != null)
            {
                this.CancelClick(sender, e);
            }
        }

        private void ReadConfigFromXML()
        {
            txtCZY.Text = SystemConfig.GetConfigData("Operator", string.Empty, true);
            txtSBBH.Text = SystemConfig.GetConfigData("DeviceID", string.Empty, true);
            txtGW.Text = SystemConfig.GetConfigData("WorkNumber", string.Empty, true);
            cbxJKDZ.Text = SystemConfig.GetConfigData("InterfaceAddress", string.Empty, true);
            txtZXMMC.Text = SystemConfig.GetConfigData("SubProjectName", string.Empty, true);
            txtXMMC.Text = SystemConfig.GetConfigData("ProjectName", string.Empty, true);
            txtPC.Text = SystemConfig.GetConfigData("Batch", string.Empty, true);
            radiobutton_yes.Checked = ("YES".Equals(SystemConfig.GetConfigData("JointTestMode", string.Empty, true)));
            radiobutton_no.Checked = !radiobutton_yes.Checked;
        }
        

        private void comboBox_DropDown(object sender, EventArgs e)
        {
            ComboBox senderComboBox = (ComboBox)sender;
            Graphics g = null;
            Font font = null;

            try
            {
                int width = senderComboBox.Width;
                g = senderComboBox.CreateGraphics();
                font = senderComboBox.Font;
                int vertScrollBarWidth =
                    (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                    ? SystemInformation.VerticalScrollBarWidth : 0;

                int newWidth;
                foreach (object s in senderComboBox.Items)
                {
                    if (s != null)
                    {
                        newWidth = (int)g.MeasureString(s.ToString().Trim(), font).Width
                                  + vertScrollBarWidth;
                        if (width < newWidth)
                            width = newWidth;
                    }
                }
                senderComboBox.DropDownWidth = width;
            }
            catch { }  
            finally
            {
                if (g != null) g.Dispose();
            }
        }

        private void WriteToXML()
        {
            //存储系统配置
            Global.jointConfig.JointTestMode = radiobutton_yes.Checked;
            SystemConfig.WriteConfigData("JointTestMode", Global.jointConfig.JointTestMode ? "YES" : "", true);
            Global.jointConfig.Operator = txtCZY.Text.Trim();
            SystemConfig.WriteConfigData("Operator", Global.jointConfig.Operator, true);
            Global.jointConfig.DeviceID = txtSBBH.Text.Trim();
            SystemConfig.WriteConfigData("DeviceID", Global.jointConfig.DeviceID, true);
            Global.jointConfig.WorkNumber = txtGW.Text.Trim();
            SystemConfig.WriteConfigData("WorkNumber", Global.jointConfig.WorkNumber, true);
            if (cbxJKDZ.Text.Contains("："))
            {
                Global.jointConfig.InterfaceAddress = cbxJKDZ.Text.Split('：')[1];
            }
            else
            {
                Global.jointConfig.InterfaceAddress = cbxJKDZ.Text.Trim();
            }
            SystemConfig.WriteConfigData("InterfaceAddress", Global.jointConfig.InterfaceAddress, true);
            Global.jointConfig.SubProjectName = txtZXMMC.Text.Trim();
            SystemConfig.WriteConfigData("SubProjectName", txtZXMMC.Text.Trim(), true);
            Global.jointConfig.ProjectName = txtXMMC.Text.Trim();
            SystemConfig.WriteConfigData("ProjectName", txtXMMC.Text.Trim(), true);
            Global.jointConfig.Batch = txtPC.Text.Trim();
            SystemConfig.WriteConfigData("Batch", txtPC.Text.Trim(), true);
        }

        private void InitPlateFormList()
        {
            //下拉框禁止编辑
            this.cboPlateform.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (Components.PlatformType temptype in Global.typeHolder.PlatformTypeList)
            {
                if (temptype != Components.PlatformType.TypeAltair
                    && temptype != Components.PlatformType.TypeAltairMTK)
                {
                    //子机先不开放
                    cboPlateform.Items.Add(temptype.ToString());
                }
            }
        }

        public void SetPlateForm(Components.PlatformType type)
        {
            if (cboPlateform.Items.Count > 0)
            {
                cboPlateform.SelectedIndex = (int)type;
            }
        }

        public delegate void PlateformChanged(Components.PlatformType changeType);
        public event PlateformChanged plateformChanged;
        private void cboPlateform_SelectedIndexChanged(object sender, EventArgs e)
        {
            Components.PlatformType type = (Components.PlatformType)cboPlateform.SelectedIndex;
            SystemConfig.WriteConfigData("PlateForm", Convert.ToInt32(type).ToString(), true);

            this.plateformChanged(type);
        }


        private void InitLanguageList()
        {
            //下拉框禁止编辑
            this.cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;

            cboLanguage.Items.Add(AllEnum.LanguageType.Chinese.ToString());
            cboLanguage.Items.Add(AllEnum.LanguageType.English.ToString());
        }

        public void SetLanguage(AllEnum.LanguageType type)
        {
            if (cboLanguage.Items.Count > 0)
            {
                cboLanguage.SelectedIndex = (int)type - 1;
            }
        }

        public delegate void LanguageChanged(AllEnum.LanguageType changeType);
        public event LanguageChanged languageChanged;
        private void cboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            AllEnum.LanguageType type = (AllEnum.LanguageType)(cboLanguage.SelectedIndex + 1);
            SystemConfig.WriteConfigData("Language", type.ToString(), true);

            UpdateLanguage(type);

            this.languageChanged(type);
        }

        private void UpdateLanguage(AllEnum.LanguageType changeType)
        {
            Notion.ProductionTools.Languages.Language.bRedy = false;
            Global.language = Languages.Language.GetSingleInstance(changeType);
            //改变切换语言组件显示的语言
            SetLanguage(Global.language);
        }

        #region 组件代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtJKDZ = new System.Windows.Forms.TextBox();
            this.label_operator = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxJKDZ = new System.Windows.Forms.ComboBox();
            this.label_deviceid = new System.Windows.Forms.Label();
            this.label_ipaddress = new System.Windows.Forms.Label();
            this.label_workstation = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label_projectname = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.label_batch = new System.Windows.Forms.Label();
            this.txtPC = new System.Windows.Forms.TextBox();
            this.label_subprojectname = new System.Windows.Forms.Label();
            this.txtZXMMC = new System.Windows.Forms.TextBox();
            this.txtCZY = new System.Windows.Forms.TextBox();
            this.txtXMMC = new System.Windows.Forms.TextBox();
            this.txtSBBH = new System.Windows.Forms.TextBox();
            this.label_login_jointmode = new System.Windows.Forms.Label();
            this.txtGW = new System.Windows.Forms.TextBox();
            this.radiobutton_yes = new System.Windows.Forms.RadioButton();
            this.radiobutton_no = new System.Windows.Forms.RadioButton();
            this.lblPlateform = new System.Windows.Forms.Label();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.cboLanguage = new System.Windows.Forms.ComboBox();
            this.cboPlateform = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtJKDZ
            // 
            this.txtJKDZ.Location = new System.Drawing.Point(7, 286);
            this.txtJKDZ.Name = "txtJKDZ";
            this.txtJKDZ.Size = new System.Drawing.Size(363, 21);
            this.txtJKDZ.TabIndex = 8;
            this.txtJKDZ.Visible = false;
            // 
            // label_operator
            // 
            this.label_operator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_operator.AutoSize = true;
            this.label_operator.Location = new System.Drawing.Point(61, 28);
            this.label_operator.Name = "label_operator";
            this.label_operator.Size = new System.Drawing.Size(53, 12);
            this.label_operator.TabIndex = 0;
            this.label_operator.Text = "操作员：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxJKDZ);
            this.groupBox1.Controls.Add(this.txtJKDZ);
            this.groupBox1.Controls.Add(this.label_operator);
            this.groupBox1.Controls.Add(this.label_deviceid);
            this.groupBox1.Controls.Add(this.label_ipaddress);
            this.groupBox1.Controls.Add(this.label_workstation);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.label_projectname);
            this.groupBox1.Controls.Add(this.btnOk);
            this.groupBox1.Controls.Add(this.label_batch);
            this.groupBox1.Controls.Add(this.txtPC);
            this.groupBox1.Controls.Add(this.label_subprojectname);
            this.groupBox1.Controls.Add(this.txtZXMMC);
            this.groupBox1.Controls.Add(this.txtCZY);
            this.groupBox1.Controls.Add(this.txtXMMC);
            this.groupBox1.Controls.Add(this.txtSBBH);
            this.groupBox1.Controls.Add(this.label_login_jointmode);
            this.groupBox1.Controls.Add(this.txtGW);
            this.groupBox1.Controls.Add(this.radiobutton_yes);
            this.groupBox1.Controls.Add(this.radiobutton_no);
            this.groupBox1.Location = new System.Drawing.Point(-4, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(565, 360);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            // 
            // cbxJKDZ
            // 
            this.cbxJKDZ.FormattingEnabled = true;
            this.cbxJKDZ.Items.AddRange(new object[] {
            "赛达信内网1：http://192.168.3.125:8081/mifiProManager",
            "赛达信内网2：http://172.16.1.125:8081/mifiProManager/sys/prodata/home",
            "赛达信外网：http://prod.example:8081/mifiProManager",
            "meldavik：http://203.0.113.10/mifiProManager",
            "talnelia：http://203.0.113.10/cust",
            "测试：http://203.0.113.20:8061/mifiProManager"});
            this.cbxJKDZ.Location = new System.Drawing.Point(135, 126);
            this.cbxJKDZ.Name = "cbxJKDZ";
            this.cbxJKDZ.Size = new System.Drawing.Size(363, 20);
            this.cbxJKDZ.TabIndex = 10;
            this.cbxJKDZ.DropDown += new System.EventHandler(this.comboBox_DropDown);
            // 
            // label_deviceid
            // 
            this.label_deviceid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_deviceid.AutoSize = true;
            this.label_deviceid.Location = new System.Drawing.Point(275, 28);
            this.label_deviceid.Name = "label_deviceid";
            this.label_deviceid.Size = new System.Drawing.Size(65, 12);
            this.label_deviceid.TabIndex = 1;
            this.label_deviceid.Text = "设备编号：";
            // 
            // label_ipaddress
            // 
            this.label_ipaddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_ipaddress.AutoSize = true;
            this.label_ipaddress.Location = new System.Drawing.Point(49, 130);
            this.label_ipaddress.Name = "label_ipaddress";
            this.label_ipaddress.Size = new System.Drawing.Size(65, 12);
            this.label_ipaddress.TabIndex = 1;
            this.label_ipaddress.Text = "接口地址：";
            // 
            // label_workstation
            // 
            this.label_workstation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_workstation.AutoSize = true;
            this.label_workstation.Location = new System.Drawing.Point(73, 94);
            this.label_workstation.Name = "label_workstation";
            this.label_workstation.Size = new System.Drawing.Size(41, 12);
            this.label_workstation.TabIndex = 2;
            this.label_workstation.Text = "工位：";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(306, 270);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label_projectname
            // 
            this.label_projectname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_projectname.AutoSize = true;
            this.label_projectname.Location = new System.Drawing.Point(49, 166);
            this.label_projectname.Name = "label_projectname";
            this.label_projectname.Size = new System.Drawing.Size(65, 12);
            this.label_projectname.TabIndex = 3;
            this.label_projectname.Text = "项目名称：";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(182, 270);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 27);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "确定(&Q)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label_batch
            // 
            this.label_batch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_batch.AutoSize = true;
            this.label_batch.Location = new System.Drawing.Point(73, 238);
            this.label_batch.Name = "label_batch";
            this.label_batch.Size = new System.Drawing.Size(41, 12);
            this.label_batch.TabIndex = 4;
            this.label_batch.Text = "批次：";
            // 
            // txtPC
            // 
            this.txtPC.Location = new System.Drawing.Point(135, 233);
            this.txtPC.Name = "txtPC";
            this.txtPC.Size = new System.Drawing.Size(363, 21);
            this.txtPC.TabIndex = 8;
            // 
            // label_subprojectname
            // 
            this.label_subprojectname.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_subprojectname.AutoSize = true;
            this.label_subprojectname.Location = new System.Drawing.Point(37, 202);
            this.label_subprojectname.Name = "label_subprojectname";
            this.label_subprojectname.Size = new System.Drawing.Size(77, 12);
            this.label_subprojectname.TabIndex = 3;
            this.label_subprojectname.Text = "子项目名称：";
            // 
            // txtZXMMC
            // 
            this.txtZXMMC.Location = new System.Drawing.Point(135, 197);
            this.txtZXMMC.Name = "txtZXMMC";
            this.txtZXMMC.Size = new System.Drawing.Size(363, 21);
            this.txtZXMMC.TabIndex = 8;
            // 
            // txtCZY
            // 
            this.txtCZY.Location = new System.Drawing.Point(135, 22);
            this.txtCZY.Name = "txtCZY";
            this.txtCZY.Size = new System.Drawing.Size(120, 21);
            this.txtCZY.TabIndex = 5;
            // 
            // txtXMMC
            // 
            this.txtXMMC.Location = new System.Drawing.Point(135, 161);
            this.txtXMMC.Name = "txtXMMC";
            this.txtXMMC.Size = new System.Drawing.Size(363, 21);
            this.txtXMMC.TabIndex = 8;
            // 
            // txtSBBH
            // 
            this.txtSBBH.Location = new System.Drawing.Point(356, 24);
            this.txtSBBH.Name = "txtSBBH";
            this.txtSBBH.Size = new System.Drawing.Size(120, 21);
            this.txtSBBH.TabIndex = 5;
            // 
            // label_login_jointmode
            // 
            this.label_login_jointmode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_login_jointmode.AutoSize = true;
            this.label_login_jointmode.Location = new System.Drawing.Point(73, 60);
            this.label_login_jointmode.Name = "label_login_jointmode";
            this.label_login_jointmode.Size = new System.Drawing.Size(41, 12);
            this.label_login_jointmode.TabIndex = 6;
            this.label_login_jointmode.Text = "联网：";
            // 
            // txtGW
            // 
            this.txtGW.Location = new System.Drawing.Point(135, 89);
            this.txtGW.Name = "txtGW";
            this.txtGW.Size = new System.Drawing.Size(363, 21);
            this.txtGW.TabIndex = 8;
            // 
            // radiobutton_yes
            // 
            this.radiobutton_yes.AutoSize = true;
            this.radiobutton_yes.Location = new System.Drawing.Point(141, 58);
            this.radiobutton_yes.Name = "radiobutton_yes";
            this.radiobutton_yes.Size = new System.Drawing.Size(35, 16);
            this.radiobutton_yes.TabIndex = 7;
            this.radiobutton_yes.TabStop = true;
            this.radiobutton_yes.Text = "是";
            this.radiobutton_yes.UseVisualStyleBackColor = true;
            // 
            // radiobutton_no
            // 
            this.radiobutton_no.AutoSize = true;
            this.radiobutton_no.Location = new System.Drawing.Point(292, 58);
            this.radiobutton_no.Name = "radiobutton_no";
            this.radiobutton_no.Size = new System.Drawing.Size(35, 16);
            this.radiobutton_no.TabIndex = 7;
            this.radiobutton_no.TabStop = true;
            this.radiobutton_no.Text = "否";
            this.radiobutton_no.UseVisualStyleBackColor = true;
            // 
            // lblPlateform
            // 
            this.lblPlateform.AutoSize = true;
            this.lblPlateform.Location = new System.Drawing.Point(64, 24);
            this.lblPlateform.Name = "lblPlateform";
            this.lblPlateform.Size = new System.Drawing.Size(41, 12);
            this.lblPlateform.TabIndex = 16;
            this.lblPlateform.Text = "平台：";
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(290, 22);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(41, 12);
            this.lblLanguage.TabIndex = 17;
            this.lblLanguage.Text = "语言：";
            // 
            // cboLanguage
            // 
            this.cboLanguage.FormattingEnabled = true;
            this.cboLanguage.Location = new System.Drawing.Point(343, 19);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(120, 20);
            this.cboLanguage.TabIndex = 18;
            this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.cboLanguage_SelectedIndexChanged);
            // 
            // cboPlateform
            // 
            this.cboPlateform.FormattingEnabled = true;
            this.cboPlateform.Location = new System.Drawing.Point(124, 21);
            this.cboPlateform.Name = "cboPlateform";
            this.cboPlateform.Size = new System.Drawing.Size(120, 20);
            this.cboPlateform.TabIndex = 15;
            this.cboPlateform.SelectedIndexChanged += new System.EventHandler(this.cboPlateform_SelectedIndexChanged);
            // 
            // UCJointConfig1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblPlateform);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cboLanguage);
            this.Controls.Add(this.cboPlateform);
            this.Name = "UCJointConfig1";
            this.Size = new System.Drawing.Size(564, 356);
            this.Load += new System.EventHandler(this.JointConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
