namespace Notion.ProductionTools.UC
{
    partial class UCsshConfig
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        this.txtsshPort = new System.Windows.Forms.TextBox();
        this.lblsshPort = new System.Windows.Forms.Label();
        this.txtsshIPAddress = new System.Windows.Forms.TextBox();
        this.lblsshIPAddress = new System.Windows.Forms.Label();
        this.lblCPGateway = new System.Windows.Forms.Label();
        this.txtCpGateway = new System.Windows.Forms.TextBox();
        this.chkwifiMode = new System.Windows.Forms.CheckBox();
        this.lblWifiMode = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // txtsshPort
        // 
        this.txtsshPort.Location = new System.Drawing.Point(127, 95);
        this.txtsshPort.Name = "txtsshPort";
        this.txtsshPort.Size = new System.Drawing.Size(112, 23);
        this.txtsshPort.TabIndex = 6;
        // 
        // lblsshPort
        // 
        this.lblsshPort.AutoSize = true;
        this.lblsshPort.Location = new System.Drawing.Point(62, 99);
        this.lblsshPort.Name = "lblsshPort";
        this.lblsshPort.Size = new System.Drawing.Size(63, 14);
        this.lblsshPort.TabIndex = 5;
        this.lblsshPort.Text = "sshPort:";
        // 
        // txtsshIPAddress
        // 
        this.txtsshIPAddress.Location = new System.Drawing.Point(127, 19);
        this.txtsshIPAddress.Name = "txtsshIPAddress";
        this.txtsshIPAddress.Size = new System.Drawing.Size(112, 23);
        this.txtsshIPAddress.TabIndex = 7;
        // 
        // lblsshIPAddress
        // 
        this.lblsshIPAddress.AutoSize = true;
        this.lblsshIPAddress.Location = new System.Drawing.Point(41, 23);
        this.lblsshIPAddress.Name = "lblsshIPAddress";
        this.lblsshIPAddress.Size = new System.Drawing.Size(84, 14);
        this.lblsshIPAddress.TabIndex = 2;
        this.lblsshIPAddress.Text = "sshGateWay:";
        // 
        // lblCPGateway
        // 
        this.lblCPGateway.AutoSize = true;
        this.lblCPGateway.Location = new System.Drawing.Point(48, 60);
        this.lblCPGateway.Name = "lblCPGateway";
        this.lblCPGateway.Size = new System.Drawing.Size(77, 14);
        this.lblCPGateway.TabIndex = 10;
        this.lblCPGateway.Text = "CPGateWay:";
        // 
        // txtCpGateway
        // 
        this.txtCpGateway.Location = new System.Drawing.Point(127, 56);
        this.txtCpGateway.Name = "txtCpGateway";
        this.txtCpGateway.Size = new System.Drawing.Size(112, 23);
        this.txtCpGateway.TabIndex = 11;
        // 
        // chkwifiMode
        // 
        this.chkwifiMode.AutoSize = true;
        this.chkwifiMode.Location = new System.Drawing.Point(127, 133);
        this.chkwifiMode.Name = "chkwifiMode";
        this.chkwifiMode.Size = new System.Drawing.Size(89, 18);
        this.chkwifiMode.TabIndex = 13;
        this.chkwifiMode.Text = "2.4G + 5G";
        this.chkwifiMode.UseVisualStyleBackColor = true;
        // 
        // lblWifiMode
        // 
        this.lblWifiMode.AutoSize = true;
        this.lblWifiMode.Location = new System.Drawing.Point(55, 134);
        this.lblWifiMode.Name = "lblWifiMode";
        this.lblWifiMode.Size = new System.Drawing.Size(70, 14);
        this.lblWifiMode.TabIndex = 14;
        this.lblWifiMode.Text = "wifi模式:";
        // 
        // UCsshConfig
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.lblWifiMode);
        this.Controls.Add(this.chkwifiMode);
        this.Controls.Add(this.txtCpGateway);
        this.Controls.Add(this.lblCPGateway);
        this.Controls.Add(this.txtsshPort);
        this.Controls.Add(this.lblsshPort);
        this.Controls.Add(this.txtsshIPAddress);
        this.Controls.Add(this.lblsshIPAddress);
        this.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.Name = "UCsshConfig";
        this.Size = new System.Drawing.Size(251, 159);
        this.Load += new System.EventHandler(this.UCsshConfig_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtsshPort;
        private System.Windows.Forms.Label lblsshPort;
        private System.Windows.Forms.TextBox txtsshIPAddress;
        private System.Windows.Forms.Label lblsshIPAddress;
        private System.Windows.Forms.Label lblCPGateway;
        private System.Windows.Forms.TextBox txtCpGateway;
        private System.Windows.Forms.CheckBox chkwifiMode;
        private System.Windows.Forms.Label lblWifiMode;
    }
}
