/*
 * Overrides SyncBandGki for this platform. It sends two AT*MRD_CDF commands, each naming the same
 * ABMM writeable-data .gki file, on a new AsyncSerialPort built from Global.serialsConfig, and
 * fails as soon as a reply lacks "OK".
 */
using System;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.Components;

namespace Notion.ProductionTools.Serial.Platform
{
    public class Type1802 : AbstractCPBase, IFrameworkFuntion
    {
        public Type1802()
        { }



        /// <summary>
        /// 同步gki
        /// </summary>
        /// <param name="msg">消息串</param>
        /// <returns></returns>

        public override bool SyncBandGki(ref string msg)
        {
            string stCmd = "";
            string stRes = "";
            AsyncSerialPort port = new AsyncSerialPort(Global.serialsConfig);
            // The timeout is set once, before any send, so both commands share the value 5000.
            port.Timeout(5000);
            stCmd = "AT*MRD_CDF=D,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
            stRes = port.SyncSendData(stCmd, ref msg, "\r\n", true);
            // The D command must succeed before W is sent. If its reply has no "OK", msg is
            // replaced with a fixed failure text and the W step never runs.
            if (-1 == stRes.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail";
                return false;
            }
            stCmd = "AT*MRD_CDF=W,TTPCom_NRAM2_ABMM_WRITEABLE_DATA.gki";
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
