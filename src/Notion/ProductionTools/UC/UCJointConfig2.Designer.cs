namespace Notion.ProductionTools.UC
{
    partial class UCJointConfig2
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.label_operator = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxJKDZ = new System.Windows.Forms.ComboBox();
            this.label_deviceid = new System.Windows.Forms.Label();
            this.label_ipaddress = new System.Windows.Forms.Label();
            this.label_workstation = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label_batch = new System.Windows.Forms.Label();
            this.txtPC = new System.Windows.Forms.TextBox();
            this.txtCZY = new System.Windows.Forms.TextBox();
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
            this.groupBox1.Controls.Add(this.label_operator);
            this.groupBox1.Controls.Add(this.label_deviceid);
            this.groupBox1.Controls.Add(this.label_ipaddress);
            this.groupBox1.Controls.Add(this.label_workstation);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnOk);
            this.groupBox1.Controls.Add(this.label_batch);
            this.groupBox1.Controls.Add(this.txtPC);
            this.groupBox1.Controls.Add(this.txtCZY);
            this.groupBox1.Controls.Add(this.txtSBBH);
            this.groupBox1.Controls.Add(this.label_login_jointmode);
            this.groupBox1.Controls.Add(this.txtGW);
            this.groupBox1.Controls.Add(this.radiobutton_yes);
            this.groupBox1.Controls.Add(this.radiobutton_no);
            this.groupBox1.Location = new System.Drawing.Point(-4, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(565, 263);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            // 
            // cbxJKDZ
            // 
            this.cbxJKDZ.FormattingEnabled = true;
            this.cbxJKDZ.Items.AddRange(new object[] {
            "凯宇内网1：http://192.168.3.125/ky",
            "凯宇内网2：http://172.16.1.125",
            "凯宇外网：http://203.0.113.10/ky",
            "博瑞：http://203.0.113.10/mifiProManager",
            "星禾：http://203.0.113.10/xh",
            "测试：http://203.0.113.20:8061/mifiProManager"});
            this.cbxJKDZ.Location = new System.Drawing.Point(135, 126);
            this.cbxJKDZ.Name = "cbxJKDZ";
            this.cbxJKDZ.Size = new System.Drawing.Size(363, 20);
            this.cbxJKDZ.TabIndex = 10;
            this.cbxJKDZ.DropDown += new System.EventHandler(this.ComboBox_DropDown);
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
            this.btnCancel.Location = new System.Drawing.Point(307, 217);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(183, 217);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(87, 27);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "确定(&Q)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // label_batch
            // 
            this.label_batch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label_batch.AutoSize = true;
            this.label_batch.Location = new System.Drawing.Point(73, 172);
            this.label_batch.Name = "label_batch";
            this.label_batch.Size = new System.Drawing.Size(41, 12);
            this.label_batch.TabIndex = 4;
            this.label_batch.Text = "批次：";
            // 
            // txtPC
            // 
            this.txtPC.Location = new System.Drawing.Point(135, 167);
            this.txtPC.Name = "txtPC";
            this.txtPC.Size = new System.Drawing.Size(363, 21);
            this.txtPC.TabIndex = 8;
            // 
            // txtCZY
            // 
            this.txtCZY.Location = new System.Drawing.Point(135, 22);
            this.txtCZY.Name = "txtCZY";
            this.txtCZY.Size = new System.Drawing.Size(120, 21);
            this.txtCZY.TabIndex = 5;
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
            this.lblPlateform.Location = new System.Drawing.Point(70, 24);
            this.lblPlateform.Name = "lblPlateform";
            this.lblPlateform.Size = new System.Drawing.Size(41, 12);
            this.lblPlateform.TabIndex = 16;
            this.lblPlateform.Text = "平台：";
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(295, 22);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(41, 12);
            this.lblLanguage.TabIndex = 17;
            this.lblLanguage.Text = "语言：";
            // 
            // cboLanguage
            // 
            this.cboLanguage.FormattingEnabled = true;
            this.cboLanguage.Location = new System.Drawing.Point(352, 19);
            this.cboLanguage.Name = "cboLanguage";
            this.cboLanguage.Size = new System.Drawing.Size(120, 20);
            this.cboLanguage.TabIndex = 18;
            this.cboLanguage.SelectedIndexChanged += new System.EventHandler(this.CboLanguage_SelectedIndexChanged);
            // 
            // cboPlateform
            // 
            this.cboPlateform.FormattingEnabled = true;
            this.cboPlateform.Location = new System.Drawing.Point(131, 21);
            this.cboPlateform.Name = "cboPlateform";
            this.cboPlateform.Size = new System.Drawing.Size(120, 20);
            this.cboPlateform.TabIndex = 15;
            this.cboPlateform.SelectedIndexChanged += new System.EventHandler(this.CboPlateform_SelectedIndexChanged);
            // 
            // UCJointConfig2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblPlateform);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cboLanguage);
            this.Controls.Add(this.cboPlateform);
            this.Name = "UCJointConfig2";
            this.Size = new System.Drawing.Size(564, 312);
            this.Load += new System.EventHandler(this.JointConfig_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_operator;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label_deviceid;
        private System.Windows.Forms.Label label_ipaddress;
        private System.Windows.Forms.Label label_workstation;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label_batch;
        private System.Windows.Forms.TextBox txtPC;
        private System.Windows.Forms.TextBox txtCZY;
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
    }
}
