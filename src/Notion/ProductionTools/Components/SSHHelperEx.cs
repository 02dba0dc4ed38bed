/*
 * Keeps one shared SSH session to the device's main system and adds a runner for commands that may
 * reboot it. Callers take the single instance from GetInstance, call Connect to open or reopen the
 * link, then run commands; every command method of the base SSHSession and RunSSHCommandEx holds
 * the same m_lock, so commands on this session never overlap. RunSSHCommandEx starts the command
 * asynchronously and polls both output streams every 100 ms, so text printed before the device
 * drops the link is kept. A lost connection while such a command runs counts as success, while a
 * timeout or a non-zero exit counts as failure.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using NLog;
using Renci.SshNet;

namespace Notion.ProductionTools.Components
{
    /// <summary>
    /// 设备主系统的 SSH：Global.sshConfig 的 Gateway、port、UserName（空时 root）、Password
    /// </summary>
    public class SSHHelperEx : SSHSession
    {
        /// <summary>
        /// 长命令（升级）的超时，秒
        /// </summary>
        private const int LongCommandTimeout = 600;

        /// <summary>
        /// Created when the class loads; all callers share this one connection and its lock.
        /// </summary>
        private static SSHHelperEx instance = new SSHHelperEx();

        public static SSHHelperEx GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 按当前设置连接（已连上且设置未变时不重连），返回自身
        /// </summary>
        public SSHHelperEx Connect()
        {
            Open();
            return this;
        }

        /// <summary>
        /// Read on every Open, so a change to Global.sshConfig makes the next Connect rebuild the
        /// connection.
        /// </summary>
        protected override void GetSettings(out string host, out int port, out string user, out string password)
        {
            host = Global.sshConfig.Gateway;
            port = Global.sshConfig.port;
            user = Global.sshConfig.UserName;
            password = Global.sshConfig.Password;
        }

        /// <summary>
        /// 执行会让设备重启的长命令（sysupgrade、mtd -r write 等）：边执行边收标准输出和错误输出，
        /// 命令结束或连接断开（设备重启）时返回已收到的全部内容
        /// </summary>
        /// <returns>命令以退出码 0 结束，或执行中连接断开</returns>
        public bool RunSSHCommandEx(string cmd, ref string output, ref string msg)
        {
            // The lock is held for the whole command, up to 600 s, so other commands on this
            // session wait until it ends.
            lock (m_lock)
            {
                output = "";
                // Does not connect by itself; Connect must have been called first, otherwise msg
                // gets the stored connect error.
                if (!Ready(ref msg))
                {
                    return false;
                }
                Global.logger.Log(LogLevel.Info, "SSH> " + cmd);
                StringBuilder sb = new StringBuilder();
                bool ok = false;
                // The finally block below disposes this command whether the run ends normally, by
                // disconnect or by exception.
                SshCommand command = m_client.CreateCommand(cmd);
                try
                {
                    command.CommandTimeout = TimeSpan.FromSeconds(LongCommandTimeout);
                    // The asynchronous start lets the loop watch the connection state while the
                    // command runs, which a blocking Execute could not do.
                    IAsyncResult result = command.BeginExecute();
                    Stopwatch watch = Stopwatch.StartNew();
                    // Leaves on whichever comes first: the command finishes, the link drops, or
                    // 600 s pass; e.g. a flash command after which the device reboots at 40 s
                    // exits through IsConnected.
                    while (!result.IsCompleted && m_client.IsConnected && watch.Elapsed < command.CommandTimeout)
                    {
                        Drain(command, sb);
                        Thread.Sleep(100);
                    }
                    // A final drain picks up output that arrived between the last poll and the
                    // loop exit.
                    Drain(command, sb);
                    if (result.IsCompleted)
                    {
                        // EndExecute completes the call so that ExitStatus is available; the drain
                        // after it catches output that arrived at completion.
                        command.EndExecute(result);
                        Drain(command, sb);
                        ok = command.ExitStatus == 0;
                        if (!ok)
                        {
                            msg = cmd + ": exit " + command.ExitStatus;
                        }
                    }
                    else
                    {
                        // 连接断开是重启命令的正常结果；否则是超时
                        ok = !m_client.IsConnected;
                        msg = cmd + (ok ? ": connection closed" : ": timeout after " + LongCommandTimeout + " s");
                        Global.logger.Log(ok ? LogLevel.Info : LogLevel.Error, msg);
                        // The dead or timed-out client is discarded so the next Connect builds a
                        // new one.
                        Drop();
                    }
                }
                catch (Exception ex)
                {
                    Drain(command, sb);
                    msg = cmd + ": " + ex.Message;
                    // Link errors and a client that has disconnected count as success, matching
                    // the reboot case above; any other exception is a failure.
                    ok = SSHHelper.IsLinkError(ex) || !m_client.IsConnected;
                    Global.logger.Log(ok ? LogLevel.Info : LogLevel.Error, msg);
                    Drop();
                }
                finally
                {
                    // Dispose may throw once the connection is gone; that is ignored so the
                    // collected output is still returned.
                    try
                    {
                        command.Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
                // Output is the combined text in arrival order per poll, standard output before
                // error output within each poll.
                output = sb.ToString();
                Global.logger.Log(LogLevel.Info, output);
                return ok;
            }
        }

        /// <summary>
        /// 取出目前已收到的标准输出和错误输出
        /// </summary>
        private static void Drain(SshCommand command, StringBuilder sb)
        {
            foreach (Stream stream in new Stream[] { command.OutputStream, command.ExtendedOutputStream })
            {
                try
                {
                    // Reads only the bytes buffered so far, so a poll never waits for more data
                    // and each call appends only new text.
                    int length = (int)stream.Length;
                    if (length > 0)
                    {
                        byte[] data = new byte[length];
                        int count = stream.Read(data, 0, length);
                        sb.Append(Encoding.UTF8.GetString(data, 0, count));
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
