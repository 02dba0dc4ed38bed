namespace Notion.ProductionTools.UC
{
    partial class UCInternetAccess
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
            this.picture_netstate = new System.Windows.Forms.PictureBox();
            this.gbxMsg = new System.Windows.Forms.GroupBox();
            this.pBox = new System.Windows.Forms.PictureBox();
            this.txtGateway = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picture_netstate)).BeginInit();
            this.gbxMsg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBox)).BeginInit();
            this.SuspendLayout();
            // 
            // picture_netstate
            // 
            this.picture_netstate.Location = new System.Drawing.Point(80, 12);
            this.picture_netstate.Name = "picture_netstate";
            this.picture_netstate.Size = new System.Drawing.Size(44, 41);
            this.picture_netstate.TabIndex = 117;
            this.picture_netstate.TabStop = false;
            // 
            // gbxMsg
            // 
            this.gbxMsg.Controls.Add(this.pBox);
            this.gbxMsg.Controls.Add(this.txtGateway);
            this.gbxMsg.Controls.Add(this.picture_netstate);
            this.gbxMsg.Location = new System.Drawing.Point(2, 3);
            this.gbxMsg.Name = "gbxMsg";
            this.gbxMsg.Size = new System.Drawing.Size(131, 90);
            this.gbxMsg.TabIndex = 118;
            this.gbxMsg.TabStop = false;
            // 
            // pBox
            // 
            this.pBox.Location = new System.Drawing.Point(23, 57);
            this.pBox.Name = "pBox";
            this.pBox.Size = new System.Drawing.Size(71, 28);
            this.pBox.TabIndex = 119;
            this.pBox.TabStop = false;
            // 
            // txtGateway
            // 
            this.txtGateway.Location = new System.Drawing.Point(3, 21);
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.ReadOnly = true;
            this.txtGateway.Size = new System.Drawing.Size(69, 21);
            this.txtGateway.TabIndex = 118;
            // 
            // UCInternetAccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxMsg);
            this.Name = "UCInternetAccess";
            this.Size = new System.Drawing.Size(152, 105);
            this.Load += new System.EventHandler(this.UCInternetAccess_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picture_netstate)).EndInit();
            this.gbxMsg.ResumeLayout(false);
            this.gbxMsg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picture_netstate;
        private System.Windows.Forms.GroupBox gbxMsg;
        private System.Windows.Forms.TextBox txtGateway;
        private System.Windows.Forms.PictureBox pBox;
    }
}
