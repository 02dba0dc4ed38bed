/*
 * Talks to a device over a serial port with a write-then-poll loop. SyncSendData opens the port if
 * needed, clears pending input, sends the command, then reads in 50 ms slices and re-decodes
 * everything received so far until IsReplyDone finds the awaited text or ERROR after the echo.
 * ReplyAfterEcho strips the echoed command so a wait string that also appears in the command
 * cannot match early. The port stays open between calls until Close. The overall wait is 3000 ms
 * unless the serial config gives a positive timeout or Timeout sets another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Text;
using NLog;

namespace Notion.ProductionTools.Components
{
    /// <summary>
    /// 同步串口工具：发送 AT 指令后直接读串口（不用 DataReceived 事件），
    /// 直到命令回显之后的应答中出现等待的文字或 ERROR，或超时；整个收到的内容（含回显）放在 msg 中
    /// </summary>
    public class SerialTool
    {
        private SerialPort m_sp = null;
        /// <summary>
        /// Overall reply wait in milliseconds, as opposed to the 50 ms single read.
        /// </summary>
        private int m_timeout = 3000;

        public SerialTool(string portName, int baudRate, Parity parity, int dataBits)
        {
            m_sp = new SerialPort(portName, baudRate, parity, dataBits);
            // Both the command text written and the bytes received are handled as UTF-8.
            m_sp.Encoding = Encoding.UTF8;
            // 单次读取的等待，整体的超时由 m_timeout 控制
            m_sp.ReadTimeout = 50;
            // Read once at construction; later config changes do not affect an existing instance.
            if (Global.serialsConfig != null && Global.serialsConfig.timeout > 0)
            {
                m_timeout = Global.serialsConfig.timeout;
            }
        }

        /// <summary>
        /// 设置等待应答的超时，毫秒
        /// </summary>
        public void Timeout(int milliseconds)
        {
            m_timeout = milliseconds;
            // Also limits how long a single write may block.
            m_sp.WriteTimeout = milliseconds;
        }

        /// <summary>
        /// 发送 cmd + end 并同步等待应答
        /// </summary>
        /// <param name="cmd">AT 指令</param>
        /// <param name="msg">收到的全部内容（含回显）；超时时附加 timeout 说明，异常时为 ERROR 和原因</param>
        /// <param name="wait">等待的文字；null 或空串时等任意一行应答</param>
        /// <param name="end">行结束符</param>
        /// <param name="log">是否记日志</param>
        /// <returns>回显之后的应答中出现了 wait（wait 为空时：收到应答且无 ERROR）</returns>
        public bool SyncSendData(string cmd, ref string msg, string wait = "OK", string end = "\r\n", bool log = true)
        {
            List<byte> received = new List<byte>();
            string text = "";
            try
            {
                // Opened on the first send and kept open for later commands.
                if (!m_sp.IsOpen)
                {
                    m_sp.Open();
                }
                // Drops leftover bytes from earlier traffic so they cannot be taken as part of
                // this reply.
                m_sp.DiscardInBuffer();
                m_sp.Write(cmd + end);
                if (log)
                {
                    Global.logger.Log(LogLevel.Info, cmd);
                }

                byte[] buffer = new byte[1024];
                Stopwatch watch = Stopwatch.StartNew();
                long finish = m_timeout;
                bool matched = false;
                // finish starts at the full timeout and is shortened once a match is seen.
                while (watch.ElapsedMilliseconds < finish)
                {
                    int count = 0;
                    try
                    {
                        // Blocks up to ReadTimeout (50 ms); a TimeoutException only means no data
                        // yet, and the loop checks the clock again.
                        count = m_sp.Read(buffer, 0, buffer.Length);
                    }
                    catch (TimeoutException)
                    {
                    }
                    if (count <= 0)
                    {
                        continue;
                    }
                    for (int i = 0; i < count; i++)
                    {
                        received.Add(buffer[i]);
                    }
                    // The whole buffer is decoded each time rather than the new chunk alone, so a
                    // multi-byte character split across reads decodes correctly once it is
                    // complete.
                    text = m_sp.Encoding.GetString(received.ToArray());
                    if (!matched && IsReplyDone(text, cmd, wait))
                    {
                        // 等待所在行收完整（最多再等 200 毫秒）
                        matched = true;
                        // E.g. timeout 3000 ms and a match at 800 ms: finish becomes 1000, so the
                        // loop ends at a trailing newline or at 1000 ms, whichever comes first.
                        finish = Math.Min(finish, watch.ElapsedMilliseconds + 200);
                    }
                    if (matched && text.EndsWith("\n"))
                    {
                        break;
                    }
                }

                // No match before the deadline: msg keeps the partial text followed by a timeout
                // note.
                if (!matched)
                {
                    msg = text + "\r\ntimeout: no reply to " + cmd + " within " + m_timeout + " ms";
                    if (log)
                    {
                        Global.logger.Log(LogLevel.Warn, msg);
                    }
                    return false;
                }
                msg = text;
                if (log)
                {
                    Global.logger.Log(LogLevel.Info, text);
                }
                // With a wait string, success needs that text after the echo, so a reply that
                // ended early on ERROR returns false; with an empty wait, success means no ERROR
                // in the reply.
                string reply = ReplyAfterEcho(text, cmd);
                return string.IsNullOrEmpty(wait) ? -1 == reply.IndexOf("ERROR") : -1 != reply.IndexOf(wait);
            }
            catch (Exception ex)
            {
                // msg keeps whatever was received so far, followed by ERROR and the exception
                // text.
                msg = text + "ERROR " + ex.Message;
                Global.logger.Log(LogLevel.Error, m_sp.PortName + " " + cmd + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        public void Close()
        {
            if (m_sp.IsOpen)
            {
                m_sp.Close();
            }
        }

        /// <summary>
        /// 回显之后的应答中已有 wait 或 ERROR（wait 为空时：已有一行非空应答）
        /// </summary>
        private static bool IsReplyDone(string text, string cmd, string wait)
        {
            // Null means the echo is still arriving, so nothing counts as done yet.
            string reply = ReplyAfterEcho(text, cmd);
            if (reply == null)
            {
                return false;
            }
            // ERROR ends the wait whatever wait is, so a failing command returns early instead of
            // running to the timeout.
            if (-1 != reply.IndexOf("ERROR"))
            {
                return true;
            }
            if (!string.IsNullOrEmpty(wait))
            {
                return -1 != reply.IndexOf(wait);
            }
            // With no wait text, done means a complete non-blank line before the last newline;
            // e.g. "\r\n" is not done, while "\r\n123\r\n" is.
            int lineEnd = reply.LastIndexOf('\n');
            return lineEnd > 0 && reply.Substring(0, lineEnd).Trim().Length > 0;
        }

        /// <summary>
        /// 回显之后的文字；无回显的设备为全部文字；回显尚未收完时为 null
        /// </summary>
        private static string ReplyAfterEcho(string text, string cmd)
        {
            // The first occurrence of cmd is taken as the echo; everything after it is the reply.
            int index = text.IndexOf(cmd);
            if (-1 != index)
            {
                return text.Substring(index + cmd.Length);
            }
            // With no echo found, text that is a leading part of cmd means the echo is half
            // received; e.g. cmd "AT+X" with text "AT+" returns null, and so does empty text.
            string head = text.TrimStart();
            if (head.Length < cmd.Length && cmd.StartsWith(head))
            {
                return null;
            }
            // Otherwise the device is taken as not echoing, and all text is the reply.
            return text;
        }
    }
}
