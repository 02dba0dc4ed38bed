/*
 * Sends a text command over a serial port, waits until the reply shows an OK, ERROR or CME ERROR
 * mark after the command echo or a timeout passes, and returns the text read. SyncSendData
 * subscribes Sp_DataReceived, opens the port, discards stale input, writes the command plus
 * terminator and blocks on Manu; the handler, on the port's event thread, appends ReadExisting
 * output to sb and sets Manu. Close runs in finally to detach the handler and close the port, and
 * with log set the command and reply go to Global.logger.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using Notion.ProductionTools.Config;
using System.Threading;
using NLog;
namespace Notion.ProductionTools.Components
{
    public class AsyncSerialPort
    {
        private SerialsConfig m_serialsConfig;
        #region bool
        bool IsGetSignal;
        #endregion   
        #region property
        private string CMD
        {
            get;
            set;
        }
        #endregion
        #region 异步方法
        private ManualResetEvent Manu = null;
        /// <summary>
        /// When true, the handler sleeps 1000 ms instead of 400 ms and any received data releases
        /// the sender.
        /// </summary>
        public bool Flag = false;
        private StringBuilder sb = null;
        private SerialPort m_sp = null;
        #endregion

        public AsyncSerialPort(SerialsConfig serialsData)
        {
            m_serialsConfig = serialsData;
            sb = new StringBuilder();
            m_sp = new SerialPort(m_serialsConfig.portName, m_serialsConfig.baudRate, m_serialsConfig.parity, m_serialsConfig.dataBits);
        }
        #region 超时设置
        /// <summary>
        /// 设置超时
        /// </summary>
        /// <param name="timeout"></param>
        public void Timeout(int timeout)
        {
            m_sp.ReadTimeout = timeout;
            m_sp.WriteTimeout = timeout;
        }
        #endregion
        #region 收到消息返回
        /// <summary>
        /// 收到消息返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {      
            
            // Exceptions are swallowed; if Manu was not yet set the sender waits out its timeout.
            try
            {
                   if (Flag)
                   {
                       Thread.Sleep(1000);
                   }
                   else
                   {
                       Thread.Sleep(400);
                   }
                    // ReadExisting returns what is buffered, decoded with the port's encoding; sb
                    // collects it across events.
                    string temp = m_sp.ReadExisting();
                    sb.Append(temp);
                    string string_receive_data = sb.ToString(); 
                 
                if (Flag)
                {
                    Manu.Set();
                }
                   /* (1)只考虑一个\r\n都是简单的情形。
                    * (2)考虑两个\r\n的情形：
                    * AT
                      OK
                      ES
                      ERROR
                      本次就是AT指令接受到了OK，是一个序列。必须要确定“ERROR”所在的位置是在什么位置。
                      */
                    int IndexCmd = string_receive_data.LastIndexOf(CMD);
                    int IndexOk = string_receive_data.LastIndexOf("OK");
                    int IndexError = string_receive_data.LastIndexOf("ERROR");
                    int IndexCmeError = string_receive_data.LastIndexOf("CME ERROR");
                    // E.g. CMD 'AT' with text 'AT\r\r\nOK\r\n' gives IndexCmd 0 and IndexOk 5, so
                    // Manu is set. As 'ERROR' lies inside 'CME ERROR', IndexError is found
                    // whenever IndexCmeError is.
                    if (-1 != IndexCmd)
                    {
                        if ((-1 != IndexOk || -1 != IndexError) || -1 != IndexCmeError)
                        {
                            if ((IndexOk > IndexCmd) || (IndexError > IndexCmd) || (IndexCmeError > IndexCmd))
                            {
                                Manu.Set();
                            }
                        }
                    }
                    /*
                     * （3）没有输入不带AT寄存器的指令，直接返回 “ERROR”---IndexCmd == -1
                    */ 
                    if ( -1 == IndexCmd)
                    {
                        if ((-1 != IndexError || -1 != IndexOk) || -1 != IndexCmeError)
                        { 
                            Manu.Set();
                        }
                    } 
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 发送方法

        /// <summary>
        /// 不用管返回数据的，自己开线程监听返回
        /// </summary>
        /// <param name="cmd"></param>
        /// <returns></returns>
        public string SyncSendData(string cmd , ref string msg ,string end = "\r\n", bool log = true)
        {
            try
            {
                m_sp.ReadTimeout = m_serialsConfig.timeout;
                m_sp.WriteTimeout = m_serialsConfig.timeout;
                m_sp.DataReceived += new SerialDataReceivedEventHandler(Sp_DataReceived);

                sb.Clear();
                if (!m_sp.IsOpen)
                    m_sp.Open();
                // The command without the terminator is what the handler looks for as the echo.
                CMD = cmd;
                Manu = new ManualResetEvent(false);
                // Dropping buffered input keeps old bytes from matching marks for the new command.
                m_sp.DiscardInBuffer();
                m_sp.Write(cmd + end);
                if(log)
                    Global.logger.Log(LogLevel.Info, cmd);
                // Returns after the event is set or the config timeout in milliseconds passes; the
                // text read so far is returned either way.
                IsGetSignal = Manu.WaitOne(m_serialsConfig.timeout); 
                
            }
            catch (Exception ex)
            {
                Global.logger.Log(LogLevel.Error, ex.StackTrace);
                msg = ":Ex->" + ex.Message;
                // On failure the stack trace is logged, msg gets the message, and the result
                // starts with 'ERROR '.
                return "ERROR " + ex.Message;
            }
            finally
            {
                Close();
            }
            if (log)
                Global.logger.Log(LogLevel.Info, sb.ToString());
            return sb.ToString();
        }
        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <returns></returns>
        private bool Close()
        {
            // An equal delegate for the same method and instance detaches the handler SyncSendData
            // added; without it later sends would run it twice per event.
            m_sp.DataReceived -= new SerialDataReceivedEventHandler(Sp_DataReceived);
            if (m_sp.IsOpen)
            {
                m_sp.Close();
            }
            return true;
        }
        #endregion        
    }
}
