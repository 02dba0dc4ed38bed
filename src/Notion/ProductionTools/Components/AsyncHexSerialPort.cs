/*
 * Sends raw byte commands over a serial port and collects the reply as spaced hex text, returning
 * once a reply mark is seen or a timeout passes. A send method subscribes Sp_DataReceived, opens
 * the port, stores the command's hex form in CMD and a fresh ManualResetEvent in Manu, writes, and
 * blocks on that event. Sp_DataReceived runs on the port's event thread, appends each chunk to the
 * shared builder sb, and sets Manu when the text holds an OK, ERROR or CME ERROR mark after the
 * command echo. Close runs afterwards in finally, removing the handler and closing the port.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Text;
using Notion.ProductionTools.Config;
using System.Threading;
namespace Notion.ProductionTools.Components
{
    public class AsyncHexSerialPort  
    {
        /// <summary>
        /// Lookup table for ToHexString: index 0 to 15 gives the upper-case hex digit for one
        /// nibble.
        /// </summary>
        public static char[] hexDigits = {
                                             '0', '1', '2', '3', '4', '5', '6', '7',
                                             '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'
                                         }; 
        private SerialsConfig m_serialsConfig;
        #region bool
        /// <summary>
        /// Result of the last Manu.WaitOne: true if the handler set the event, false on timeout.
        /// </summary>
        bool IsGetSignal;
        #endregion   
        #region property
        /// <summary>
        /// Hex form of the command last written, with trailing space; Sp_DataReceived looks for it
        /// to find the device's echo.
        /// </summary>
        private string CMD
        {
            get;
            set;
        }
        #endregion
        #region 异步方法
        private ManualResetEvent Manu = null;
        /// <summary>
        /// When true, any incoming data ends the wait at once, and the handler first sleeps 500 ms
        /// instead of 10 ms.
        /// </summary>
        public bool Flag = false;
        /// <summary>
        /// Reply text shared by the handler thread and the sending thread; cleared at the start of
        /// each send.
        /// </summary>
        private StringBuilder sb = null;
        private SerialPort m_sp = null;
        #endregion

        public AsyncHexSerialPort(SerialsConfig serialsData)
        {
            m_serialsConfig = serialsData;
            sb = new StringBuilder();
            // Only port name, baud rate, parity and data bits come from the config; the port is
            // not opened until a send.
            m_sp = new SerialPort(m_serialsConfig.portName, m_serialsConfig.baudRate, m_serialsConfig.parity, m_serialsConfig.dataBits);
        }
        #region 超时设置
        /// <summary>
        /// 设置超时
        /// </summary>
        /// <param name="timeout"></param>
        public void Timeout(int timeout)
        {
            // These values are overwritten with the config timeout at the start of each send.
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
            // Exceptions are swallowed; one raised before Manu is set leaves the sender waiting
            // until its timeout.
            try
            {
                   
                   // The sleep lets more bytes arrive before reading, so a reply split across
                   // events is more often read as one chunk.
                   if (Flag)
                   {
                       Thread.Sleep(500);
                   }
                   else
                   {
                       Thread.Sleep(10);
                   }
                   #region 采用hex接收
                   int n = m_sp.BytesToRead;//先记录下来，避免某种原因，人为的原因，操作几次之间时间长，缓存不一致 
                    byte[] buf = new byte[n];//声明一个临时数组存储当前来的串口数据 
                    for (int i=0;i<n;i++)
                    {
                        buf[i] =(byte)m_sp.ReadByte();
                    }
                    // Hex text is built with a trailing space after every byte, e.g. bytes 0x4F
                    // 0x4B give "4F 4B "; CMD and the OK/ERROR marks below are put in the same form.
                    String str = ToHexString(buf);
                    sb.Append(str);
                    string temp = sb.ToString(); 
                #endregion
                 
                // In Flag mode the first received chunk releases the waiting sender, whatever it
                // contains.
                if (Flag)
                {
                    Manu.Set();
                }
                    // Each byte takes three characters and every pattern ends in a space, so
                    // matches start on byte boundaries. The hex for ERROR lies inside the hex for
                    // CME ERROR, so IndexError is found whenever IndexCmeError is.
                    int IndexCmd = temp.LastIndexOf(CMD);
                    int IndexOk = temp.LastIndexOf(ToHexString(Encoding.ASCII.GetBytes("OK")));
                    int IndexError = temp.LastIndexOf(ToHexString(Encoding.ASCII.GetBytes("ERROR")));
                    int IndexCmeError = temp.LastIndexOf(ToHexString(Encoding.ASCII.GetBytes("CME ERROR")));
                    // Echo found: release only when a mark comes after it, e.g. CMD '41 54 0D ' in
                    // text '41 54 0D 0D 0A 4F 4B 0D 0A ' gives IndexCmd 0 and IndexOk 15, so Manu
                    // is set.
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
                    // No echo in the text: any mark releases the sender.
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
        /// <param name="buffer"></param>
        /// <returns></returns>
        public string SyncSendDataHex(byte[] buffer, ref string msg ,string end = "\r\n")
        {
            try
            {
                m_sp.ReadTimeout = m_serialsConfig.timeout;
                m_sp.WriteTimeout = m_serialsConfig.timeout;
                // The handler is added on every send and removed in Close, so it stays attached
                // only while a send runs.
                m_sp.DataReceived += new SerialDataReceivedEventHandler(Sp_DataReceived);

                sb.Clear();
                if (!m_sp.IsOpen)
                    m_sp.Open();
                CMD =ToHexString(buffer);
                // Created before writing so a reply arriving at once finds an event to set.
                Manu = new ManualResetEvent(false);
                
                
                m_sp.Write(buffer,0, buffer.Length);
                
                // Blocks up to the config timeout in milliseconds; on timeout the method still
                // returns whatever hex text has arrived.
                IsGetSignal = Manu.WaitOne(m_serialsConfig.timeout); 
                
            }
            catch (Exception ex)
            {
                // On failure msg gets the message and the result starts with 'ERROR ', while Close
                // still runs in finally.
                msg = ":Ex->" + ex.Message;
                return "ERROR " + ex.Message;
            }
            finally
            {
                Close();
            }
            // Hex of every byte received during this send, e.g. '4F 4B 0D 0A '.
            return sb.ToString();
        }


        /// <summary>
        /// 不用管返回数据的，自己开线程监听返回
        /// </summary>
        /// <param name="listCmds"></param>
        /// <returns></returns>
        public string SyncSendDataHexList(List<byte[]> listCmds, ref string msg, string end = "\r\n")
        {
            try
            {
                m_sp.ReadTimeout = m_serialsConfig.timeout;
                m_sp.WriteTimeout = m_serialsConfig.timeout;
                m_sp.DataReceived += new SerialDataReceivedEventHandler(Sp_DataReceived);
                
                // sb is cleared only once, so the returned text holds the replies to all commands
                // in order.
                sb.Clear();
                if (!m_sp.IsOpen)
                    m_sp.Open();  
                // Each command gets its own CMD and event and waits up to the timeout; the loop
                // moves on whether or not a mark arrived, and earlier replies stay in sb for
                // matching.
                for (int i = 0; i < listCmds.Count;i++)
                {
                    byte[] buffer = listCmds.ElementAt(i);
                    CMD = ToHexString(buffer);
                    Manu = new ManualResetEvent(false);
                    m_sp.Write(buffer, 0, buffer.Length);
                    IsGetSignal = Manu.WaitOne(m_serialsConfig.timeout);                    
                }                
            }
            catch (Exception ex)
            {
                msg = ":Ex->" + ex.Message;
                return "ERROR " + ex.Message;
            }
            finally
            {
                Close();
            }
            return sb.ToString();
        }

        /// <summary>
        /// 关闭端口
        /// </summary>
        /// <returns></returns>
        private bool Close()
        {
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler the send added.
            m_sp.DataReceived -= new SerialDataReceivedEventHandler(Sp_DataReceived);
            if (m_sp.IsOpen)
            {
                m_sp.Close();
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Joins two-digit upper-case hex with no separators, e.g. {0x4F, 0x4B} gives '4F4B'; null
        /// gives an empty string.
        /// </summary>
        public static String byteToHexStr(byte[] bytes)
        {

            string returnStr = "";
            if (bytes != null)
            {
                for (int i = 0; i < bytes.Length; i++)
                {
                    returnStr += bytes[i].ToString("X2");
                }
            }
            return returnStr;
        }
        //Byte2HexString：它把每一个Byte按照16进制转换成字符
        public static String ToHexString(byte[] bytes)
        { // 0xae00cf => "AE 00 CF "
            // 这里返回，最后有一个空故格，具体看调试中的情况而定
            char[] chars = new char[bytes.Length * 3];
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];    //不能带sign的最大255range。
                // E.g. 0xAE: (0xAE >> 4) & 0x0F is 10, giving 'A'; 0xAE & 0x0F is 14, giving 'E';
                // then a space.
                chars[i * 3] = hexDigits[(b >> 4) & 0x0F];            // high 4bits 
                chars[i * 3 + 1] = hexDigits[b & 0x0F];            // low 4bits 
                chars[i * 3 + 2] = ' '; // 分割 空格             
                
            }
            // Length is three times the byte count; an empty array gives an empty string.
            return new string(chars);
        }
    }
}
