/*
 * Extends the inherited LedOn. After the base call succeeds, and only when
 * Global.funcTestCfg.LedtestCPSyncAP equals "YES" exactly (case-sensitive), it also sends
 * AT+FUNC=11,1 on a new serial port and requires "+FUNC:ALL LED ON" in the reply.
 */
using System;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Serial.Base;
using Notion.ProductionTools.Components;

namespace Notion.ProductionTools.Serial.Platform
{
    public class Type1802MTK : AbstractMTKBase, IFrameworkFuntion
    {
        public Type1802MTK()
        { }

        public override bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            // A base failure returns at once with the base's msg, so the AT+FUNC command is never
            // sent in that case.
            if (!base.LedOn(ref ledOn, ref msg, contents))
            {
                return false;
            }

            // 根据[FuncTestCfg]LedtestCPSyncAP的不同需要做处理
            if("YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
            {
                string stCmd = "AT+FUNC=11,1";
                AsyncSerialPort port = new AsyncSerialPort(Global.serialsConfig);
                string stRes = port.SyncSendData(stCmd, ref msg, "\r\n", true);
                // No explicit timeout is set on this port, unlike the gki sync. On failure msg
                // keeps whatever SyncSendData left in it.
                if (-1 == stRes.IndexOf("+FUNC:ALL LED ON"))
                {
                    return false;
                }
            }
            return true;
        }

    }
}
