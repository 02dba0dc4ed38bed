/*
 * Customizes two operations for this platform. LockPn sends AT+clck=PN,1 with the password
 * appended through the inherited ExecCmd and judges the reply text. SyncBandGki runs the same
 * two-step AT*MRD_CDF sequence as Type1802, but on the customization local-data .gki file.
 */
using System;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.Components;
using Newtonsoft.Json;

namespace Notion.ProductionTools.Serial.Platform
{
    public class Type1802S : AbstractCPBase, IFrameworkFuntion
    {
        public Type1802S()
        {

        }

        /// <summary>
        /// 锁PN处理
        /// </summary>
        /// <param name="password">锁PN密码</param>
        /// <param name="msg">消息</param>
        /// <returns></returns>
        public override bool LockPn(string password, ref string msg)
        {
            // The password is appended as-is; for example, password 1234 gives AT+clck=PN,1,1234.
            string stCmd = "AT+clck=PN,1," + password;
            string stRes = ExecCmd(stCmd, ref msg, false, true);
            int pos = stRes.IndexOf("OK");
            // Success needs "OK" somewhere in the reply and no "CME ERROR" anywhere. A reply
            // containing both counts as a failure, and msg is then set to the localized LockPnFail
            // text.
            if (-1 != pos && -1 == stRes.IndexOf("CME ERROR"))
            {
                msg = Global.language.msgLan.LockPnSucc;
                return true;
            }
            msg = Global.language.msgLan.LockPnFail;
            return false;
        }

        public override bool SyncBandGki(ref string msg)
        {
            string stCmd = ""; 
            string stRes = ""; 
            AsyncSerialPort port = new AsyncSerialPort(Global.serialsConfig); 
            port.Timeout(5000); 
            stCmd = "AT*MRD_CDF=D,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki"; 
            stRes = port.SyncSendData(stCmd, ref msg, "\r\n", true); 
            // A reply without "OK" stops the sequence here with a fixed failure message, so the W
            // command is never sent.
            if (-1 == stRes.IndexOf("OK"))
            { 
                msg = "Band synchronous gki fail"; 
                return false; 
            }
            stCmd = "AT*MRD_CDF=W,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki"; 
            // Reached only after the D command's reply contained "OK"; both sends share the
            // timeout of 5000 set when the port was created.
            stRes = port.SyncSendData(stCmd, ref msg, "\r\n", true);
            if (-1 == stRes.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail"; 
                return false;
            } 
            return true;
        }
    }
}
