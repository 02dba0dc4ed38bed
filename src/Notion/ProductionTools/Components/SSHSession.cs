/*
 * Holds one SSH client per subclass and rebuilds it when the subclass's settings change or the
 * link is lost. Open builds a host/port/user/password key, keeps the client if it is still
 * connected with the same key, and otherwise reconnects, storing any connect error in m_error.
 * RunSSHCommand and RunSSHCommands run under m_lock, check Ready first, and go through RunOnce,
 * which reconnects once after a link error and retries the command. Subclasses use Ready and Drop
 * for command runners of their own.
 */
using System;
using System.Text;
using NLog;
using Renci.SshNet;

namespace Notion.ProductionTools.Components
{
    /// <summary>
    /// 保持一条 SSH 连接（SSHHelperEx、SSHModelHelper 的共同部分）：设置变了或连接断了时重连
    /// </summary>
    public abstract class SSHSession
    {
        /// <summary>
        /// Guards m_client, m_settings and m_error; Ready and Drop do not lock and rely on the
        /// caller holding it.
        /// </summary>
        protected readonly object m_lock = new object();
        protected SshClient m_client = null;
        /// <summary>
        /// Key the current client was built from; null forces the next Open to reconnect.
        /// </summary>
        private string m_settings = null;
        /// <summary>
        /// Last connect failure as returned by Ready; cleared after a successful connect.
        /// </summary>
        private string m_error = "";

        /// <summary>
        /// 当前的主机、端口、用户名、密码
        /// </summary>
        protected abstract void GetSettings(out string host, out int port, out string user, out string password);

        /// <summary>
        /// 确保已按当前设置连上；连不上时记下原因，执行命令时返回给 msg
        /// </summary>
        protected void Open()
        {
            string host, user, password;
            int port;
            GetSettings(out host, out port, out user, out password);
            // A newline-joined key such as "host\n22\nuser\npass"; any difference, including the
            // password, counts as a change.
            string settings = host + "\n" + port + "\n" + user + "\n" + password;
            lock (m_lock)
            {
                // Reuses the client only while it is still connected and was built from the same
                // settings.
                if (m_client != null && m_client.IsConnected && settings == m_settings)
                {
                    return;
                }
                // The old client is disposed before a new one is created, so each session has at
                // most one connection.
                Drop();
                // Recorded even if connecting fails; the next Open still retries because m_client
                // is then null.
                m_settings = settings;
                try
                {
                    m_client = SSHHelper.CreateClient(host, port, user, password);
                    m_client.Connect();
                    m_error = "";
                }
                catch (Exception ex)
                {
                    m_error = "SSH " + host + ":" + port + " " + ex.Message;
                    Global.logger.Log(LogLevel.Error, m_error);
                    // A failed connect leaves m_client null, so Ready reports m_error until a
                    // later Open succeeds.
                    Drop();
                }
            }
        }

        /// <summary>
        /// 执行一条命令，output 为其标准输出；连接成功且退出码为 0 时返回 true
        /// </summary>
        public bool RunSSHCommand(string cmd, ref string output, ref string msg)
        {
            lock (m_lock)
            {
                output = "";
                // When not connected, returns at once with the connect error and runs nothing.
                return Ready(ref msg) && RunOnce(cmd, ref output, ref msg);
            }
        }

        /// <summary>
        /// 依次执行多条命令，output 为各条标准输出的连接；各条都在连接上执行了时返回 true
        /// （不看各条的退出码，调用方从读回的输出判断）
        /// </summary>
        public bool RunSSHCommands(string[] cmds, ref string output, ref string msg)
        {
            lock (m_lock)
            {
                StringBuilder sb = new StringBuilder();
                bool ran = true;
                foreach (string cmd in cmds)
                {
                    string one = "";
                    // A command that fails marks the batch as not run only if the connection is
                    // gone afterwards, so a non-zero exit alone leaves ran true; e.g. three
                    // commands where the second exits with 1 still return true with all outputs
                    // joined.
                    if (!Ready(ref msg) || (!RunOnce(cmd, ref one, ref msg) && !Ready(ref msg)))
                    {
                        ran = false;
                    }
                    // Output of a failed or skipped command is still appended, empty if nothing
                    // was read, and the loop goes on with the next command.
                    sb.Append(one);
                }
                output = sb.ToString();
                return ran;
            }
        }

        /// <summary>
        /// 执行一条命令；连接已失效时（设备重启过）重连后再试一次
        /// </summary>
        private bool RunOnce(string cmd, ref string output, ref string msg)
        {
            // At most two tries: attempt 0, then attempt 1 after a reconnect; a second link error
            // returns false.
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return SSHHelper.Execute(m_client, cmd, ref output, ref msg, true);
                }
                catch (Exception ex)
                {
                    msg = cmd + ": " + ex.Message;
                    Global.logger.Log(LogLevel.Error, msg);
                    // Only link errors are retried; other exceptions fail at once with the
                    // command's message.
                    if (!SSHHelper.IsLinkError(ex) || attempt > 0)
                    {
                        return false;
                    }
                    // Clearing the key forces Open to rebuild the client even if the dead one
                    // still reports IsConnected.
                    m_settings = null;
                    Open();
                    // If the reconnect fails, msg becomes the connect error instead of the command
                    // error.
                    if (!Ready(ref msg))
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// 已连接时返回 true，否则 msg 为连接失败的原因
        /// </summary>
        protected bool Ready(ref string msg)
        {
            if (m_client != null && m_client.IsConnected)
            {
                return true;
            }
            // Falls back to a generic text when no connect has failed, e.g. when Open was never
            // called or a working client was later dropped.
            msg = string.IsNullOrEmpty(m_error) ? "SSH not connected" : m_error;
            return false;
        }

        /// <summary>
        /// 断开并丢弃连接，下次 Connect 时重连
        /// </summary>
        protected void Drop()
        {
            // Does nothing when there is no client, so it can be called repeatedly.
            if (m_client != null)
            {
                try
                {
                    // Dispose errors are ignored; the client is discarded either way.
                    m_client.Dispose();
                }
                catch (Exception)
                {
                }
                m_client = null;
            }
        }
    }
}
