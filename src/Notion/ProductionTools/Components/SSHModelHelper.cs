/*
 * Supplies the module's connection settings to the shared SSHSession logic; GetSettings is the
 * only part that differs from SSHHelperEx. It has no long reboot-command runner, so only
 * RunSSHCommand and RunSSHCommands are available after Connect.
 */
namespace Notion.ProductionTools.Components
{
    /// <summary>
    /// 模块（第二系统）的 SSH：Global.sshConfig 的 ModuleGateway、port、UserName（空时 root）、ModulePassword
    /// </summary>
    public class SSHModelHelper : SSHSession
    {
        private static SSHModelHelper instance = new SSHModelHelper();

        public static SSHModelHelper GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 按当前设置连接（已连上且设置未变时不重连），返回自身
        /// </summary>
        public SSHModelHelper Connect()
        {
            Open();
            return this;
        }

        /// <summary>
        /// Port and user name are shared with the main system; only host and password differ.
        /// </summary>
        protected override void GetSettings(out string host, out int port, out string user, out string password)
        {
            host = Global.sshConfig.ModuleGateway;
            port = Global.sshConfig.port;
            user = Global.sshConfig.UserName;
            password = Global.sshConfig.ModulePassword;
        }
    }
}
