/*
 * Edits the WebUI user name and password: Load copies them from Global.appConfig into the two
 * boxes, and Save writes the box contents back to appConfig and then persists each under its own
 * config key.
 */
using System;
using System.Windows.Forms;
using Notion.ProductionTools;

namespace Notion.ProductionTools.UC
{
    /// <summary>
    /// WebUI的账户密码
    /// </summary>
    public partial class UCWebUIAuth : UserControl
    {

        public UCWebUIAuth()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示配置中的账户密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UCWebUIAuth_Load(object sender, EventArgs e)
        {
            txtUser.Text = Global.appConfig.WebUIUser;
            txtPWD.Text = Global.appConfig.WebUIPassWord;
        }

        /// <summary>
        /// 保存到本地文件
        /// </summary>
        public void Save()
        {
            Global.appConfig.WebUIUser = txtUser.Text;
            Global.appConfig.WebUIPassWord = txtPWD.Text;

            // appConfig is updated first, so a later Load shows the new values without re-reading
            // the stored config.
            SystemConfig.WriteConfigData("WebUIUser", Global.appConfig.WebUIUser, true);
            SystemConfig.WriteConfigData("WebUIPassWord", Global.appConfig.WebUIPassWord, true);
        }
    }
}
