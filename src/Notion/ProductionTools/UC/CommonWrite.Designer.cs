namespace Notion.ProductionTools.UC
{
    partial class CommonWrite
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
            this.lbtitle = new System.Windows.Forms.Label();
            this.button_cmd = new System.Windows.Forms.Button();
            this.lbsort = new System.Windows.Forms.Label();
            this.tbparam = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lbtitle
            // 
            this.lbtitle.AutoSize = true;
            this.lbtitle.Location = new System.Drawing.Point(26, 8);
            this.lbtitle.Name = "lbtitle";
            this.lbtitle.Size = new System.Drawing.Size(89, 12);
            this.lbtitle.TabIndex = 147;
            this.lbtitle.Text = "PCBASNPCBASN：";
            // 
            // button_cmd
            // 
            this.button_cmd.Location = new System.Drawing.Point(269, 0);
            this.button_cmd.Name = "button_cmd";
            this.button_cmd.Size = new System.Drawing.Size(99, 23);
            this.button_cmd.TabIndex = 159;
            this.button_cmd.Text = "写PCBASN写SSKS";
            this.button_cmd.UseVisualStyleBackColor = true;
            this.button_cmd.Click += new System.EventHandler(this.button_cmd_Click);
            // 
            // lbsort
            // 
            this.lbsort.AutoSize = true;
            this.lbsort.Location = new System.Drawing.Point(-2, 8);
            this.lbsort.Name = "lbsort";
            this.lbsort.Size = new System.Drawing.Size(23, 12);
            this.lbsort.TabIndex = 161;
            this.lbsort.Text = "19.";
            // 
            // tbparam
            // 
            this.tbparam.Location = new System.Drawing.Point(121, 2);
            this.tbparam.Name = "tbparam";
            this.tbparam.Size = new System.Drawing.Size(142, 21);
            this.tbparam.TabIndex = 162;
            this.tbparam.TextChanged += new System.EventHandler(this.tbparam_TextChanged);
            // 
            // CommonWrite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbparam);
            this.Controls.Add(this.lbsort);
            this.Controls.Add(this.button_cmd);
            this.Controls.Add(this.lbtitle);
            this.Name = "CommonWrite";
            this.Size = new System.Drawing.Size(386, 29);
            this.Load += new System.EventHandler(this.CommonRead_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbtitle;
        private System.Windows.Forms.Button button_cmd;
        private System.Windows.Forms.Label lbsort;
        private System.Windows.Forms.TextBox tbparam;
    }
}
