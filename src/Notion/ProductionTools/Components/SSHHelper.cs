/*
 * Opens SSH connections through the Renci SSH.NET library and runs single commands, reporting
 * through a bool plus ref output and msg strings. RunSSHCommand is the one-shot path: CreateClient
 * builds an unconnected client, it is connected, Execute runs the command, and the using block
 * disposes the client again. The session classes reuse CreateClient and Execute on a client they
 * keep open, and use IsLinkError to tell a lost connection from other failures. A command timeout
 * becomes a false return, while connection exceptions propagate from Execute to its caller.
 */
using System;
using System.Net.Sockets;
using NLog;
using Notion.ProductionTools.Config;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace Notion.ProductionTools.Components
{
    /// <summary>
    /// SSH 辅助类：用给定的账号连一次、执行一条命令（SSHHelperEx / SSHModelHelper 也用这里的连接和执行）
    /// </summary>
    public static class SSHHelper
    {
        /// <summary>
        /// 普通命令的超时，秒
        /// </summary>
        internal const int CommandTimeout = 60;

        /// <summary>
        /// 用 cfg 的 Gateway、port、UserName、Password 连接，执行 cmd 后断开
        /// </summary>
        /// <param name="cfg">SSH 设置</param>
        /// <param name="cmd">命令</param>
        /// <param name="output">命令的标准输出</param>
        /// <param name="msg">失败原因</param>
        /// <param name="log">是否记日志</param>
        /// <returns>连接成功且命令退出码为 0</returns>
        public static bool RunSSHCommand(SSHConfig cfg, string cmd, ref string output, ref string msg, bool log)
        {
            // Cleared first, so a failed connect or a thrown command never leaves the caller's
            // earlier output in place.
            output = "";
            try
            {
                // Disposing at the end of the using block closes the connection, so nothing stays
                // open between calls.
                using (SshClient client = CreateClient(cfg.Gateway, cfg.port, cfg.UserName, cfg.Password))
                {
                    client.Connect();
                    return Execute(client, cmd, ref output, ref msg, log);
                }
            }
            catch (Exception ex)
            {
                // Any exception from connecting or from Execute, including a dropped link, ends
                // here; the gateway is included so the log shows which host failed.
                msg = "SSH " + cfg.Gateway + ": " + ex.Message;
                Global.logger.Log(LogLevel.Error, msg);
                return false;
            }
        }

        /// <summary>
        /// 建立（未连接的）客户端；用户名为空时用 root，gateway 中的 ":端口" 不用（端口取 port）
        /// </summary>
        internal static SshClient CreateClient(string gateway, int port, string user, string password)
        {
            // A null gateway becomes empty so the colon search below cannot throw.
            string host = gateway ?? "";
            int colon = host.LastIndexOf(':');
            // Only a single colon after the first character counts as a port suffix, so a host
            // with several colons is kept whole; e.g. "gw:2222" becomes "gw", and the port still
            // comes from the port argument.
            if (colon > 0 && host.IndexOf(':') == colon)
            {
                host = host.Substring(0, colon);
            }
            // A port of zero or less falls back to 22; a null password is sent as empty.
            ConnectionInfo info = new PasswordConnectionInfo(host, port > 0 ? port : 22,
                string.IsNullOrEmpty(user) ? "root" : user, password ?? "");
            // Caps the connect attempt at 5 seconds; how long a command may run is limited
            // separately by CommandTimeout.
            info.Timeout = TimeSpan.FromSeconds(5);
            SshClient client = new SshClient(info);
            // Keep-alive messages every 10 seconds while connected, which matters for the sessions
            // that hold one client across many commands.
            client.KeepAliveInterval = TimeSpan.FromSeconds(10);
            return client;
        }

        /// <summary>
        /// 在已连接的客户端上执行一条命令：output 为标准输出，退出码非 0 或超时时 msg 为原因；
        /// 连接层的异常（断线）向上抛出
        /// </summary>
        internal static bool Execute(SshClient client, string cmd, ref string output, ref string msg, bool log)
        {
            if (log)
            {
                Global.logger.Log(LogLevel.Info, "SSH> " + cmd);
            }
            using (SshCommand command = client.CreateCommand(cmd))
            {
                // Exceeding this 60-second limit raises SshOperationTimeoutException, handled
                // below.
                command.CommandTimeout = TimeSpan.FromSeconds(CommandTimeout);
                try
                {
                    // Blocks until the command ends and returns its standard output; standard
                    // error is read from command.Error only when the exit code is non-zero.
                    output = command.Execute();
                }
                catch (SshOperationTimeoutException)
                {
                    output = "";
                    msg = cmd + ": timeout after " + CommandTimeout + " s";
                    Global.logger.Log(LogLevel.Error, msg);
                    return false;
                }
                if (log)
                {
                    Global.logger.Log(LogLevel.Info, output);
                }
                // A non-zero exit is a failure even if output was produced; e.g. cmd "cat f"
                // exiting with 1 gives msg "cat f: exit 1 " followed by its error text.
                if (command.ExitStatus != 0)
                {
                    msg = cmd + ": exit " + command.ExitStatus + " " + command.Error;
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 连接已断的异常
        /// </summary>
        internal static bool IsLinkError(Exception ex)
        {
            // Lets callers decide whether the connection itself is gone, so reconnecting may help,
            // as opposed to a command that simply failed.
            return ex is SshConnectionException || ex is SocketException || ex is ObjectDisposedException
                || ex is System.IO.IOException;
        }
    }
}
