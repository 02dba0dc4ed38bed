/*
 * Device-specific test steps for one platform built on AbstractMTKBase, sent to the unit under
 * test as AT commands over a serial port, or in one path as ubus calls over SSH. Each method opens
 * its own port from Global.serialsConfig, sends commands and decides success by searching the
 * reply text for markers such as "OK". ReadMAC is unsupported, LedOn adds a step after the base
 * check, and Switch_card picks among a USB serial path, an SSH path and the base behaviour using
 * global flags.
 */
using System;
using System.Collections.Generic;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.AllEnum;
using System.Threading;
using NLog;
using Newtonsoft.Json;

namespace Notion.ProductionTools.Serial.Platform
{
    public class Type1802SMTK : AbstractMTKBase, IFrameworkFuntion
    {
        public Type1802SMTK() : base()
        {

        }

        /// <summary>
        /// Always fails, putting the localized "no function" text tagged "[ReadMAC]" into msg so
        /// callers see the step as unsupported here.
        /// </summary>
        public override bool ReadMAC(ref string mac, ref string msg)
        {
            msg = Global.language.msgLan.NOFunction + "[ReadMAC]";
            return false;
        }

        public override bool LedOn(ref string ledOn, ref string msg, string[] contents)
        {
            // The base LED check must pass first. The extra command is sent only when
            // LedtestCPSyncAP is exactly "YES", which is a case-sensitive match.
            if (!base.LedOn(ref ledOn, ref msg, contents))
            {
                return false;
            }
            else
            {
                if ("YES".Equals(Global.funcTestCfg.LedtestCPSyncAP))
                {
                    string cmd = "AT+FUNC=11,1";
                    AsyncSerialPort mSendPort = new AsyncSerialPort(Global.serialsConfig);
                    string retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
                    // Passes only if the literal "+FUNC:ALL LED ON" appears in the reply; any
                    // other reply, including an empty one, fails.
                    if (-1 == retVal.IndexOf("+FUNC:ALL LED ON"))
                    {
                        return false;
                    }

                }
            }
            return true;
        }

        public override bool LockPn(string password, ref string msg)
        {
            // The password is appended unchanged. A reply that contains "OK" but also "CME ERROR"
            // still counts as a failure.
            string cmd = "AT+clck=PN,1," + password;
            AsyncSerialPort mSendPort = new AsyncSerialPort(Global.serialsConfig);
            string retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
            int indx = retVal.IndexOf("OK");
            if (-1 != indx && -1 == retVal.IndexOf("CME ERROR"))
            {
                msg = Global.language.msgLan.LockPnSucc;
                return true;
            }
            else
            {
                msg = Global.language.msgLan.LockPnFail;
                return false;
            }
        }

        public override bool SyncBandGki(ref string msg)
        {
            string cmd = "";
            string retVal = "";
            AsyncSerialPort mSendPort = new AsyncSerialPort(Global.serialsConfig);
            // This 5000 timeout applies to both commands that follow on this port.
            mSendPort.Timeout(5000);
            // Two steps run on the same file, D and then W. The method stops at the first reply
            // that lacks "OK" and replaces msg with a fixed English text.
            cmd = "AT*MRD_CDF=D,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki";
            retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
            if (-1 == retVal.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail";
                return false;
            }
            cmd = "AT*MRD_CDF=W,TTPCom_NRAM2_CUSTOMIZATION_LOCAL_DATA.gki";
            retVal = mSendPort.SyncSendData(cmd, ref msg, "\r\n", true);
            if (-1 == retVal.IndexOf("OK"))
            {
                msg = "Band synchronous gki fail";
                return false;
            }
            return true;
        }

        public override bool Switch_card(SimCardType sIM, ref string msg)
		{
			bool retVal;
			// When PS09 is set, USBInsert chooses between serial AT commands and SSH ubus calls;
			// otherwise the base class handles the switch.
			if (Global.oneKeyRead.PS09) {
				if (Global.USBInsert) {
					String order = "AT+DEFAULTCARD?";
					SerialTool tool = new SerialTool (Global.serialsConfig.portName, Global.serialsConfig.baudRate, Global.serialsConfig.parity, Global.serialsConfig.dataBits);
					// The reply is searched for in msg, so this check relies on SyncSendData
					// leaving the response text there. A default-card mode of 0 is changed to 1
					// before any card is selected.
					tool.SyncSendData (order, ref msg, "OK", "\r\n", true);
					if (!msg.LastIndexOf ("+DEFAULTCARD:0").Equals (-1)) {
						order = "AT+DEFAULTCARD=1";
						tool.SyncSendData (order, ref msg, "OK", "\r\n", true);
					}


					// retVal starts false, so a card type other than SIM, ESIM1 or ESIM2 returns
					// false without a select command. Each select waits GetEsimWait() afterwards.
					retVal = false;
					if (sIM == SimCardType.SIM) {
						order = "AT+DOUBLECARD=0";
						retVal = tool.SyncSendData (order, ref msg, "OK", "\r\n", true);
						Thread.Sleep (Global.funcTestCfg.GetEsimWait ());
					} else if (sIM == SimCardType.ESIM1) {
						order = "AT+DOUBLECARD=1";
						retVal = tool.SyncSendData (order, ref msg, "OK", "\r\n", true);
						Thread.Sleep (Global.funcTestCfg.GetEsimWait ());
					} else if (sIM == SimCardType.ESIM2) {
						order = "AT+DOUBLECARD=2";
						retVal = tool.SyncSendData (order, ref msg, "OK", "\r\n", true);
						Thread.Sleep (Global.funcTestCfg.GetEsimWait ());
					}

					tool.Close ();

					return retVal;
				} else {
					String command = "ubus call doublecard get_doublecard_conf";
					string resMsg = "";
					// The reply is parsed as JSON shaped like {"response": {"defaultcard_mode":
					// ..., "current_card": ...}}. A failed call, an empty reply or missing keys
					// leave mode and currentCard as "".
					retVal = SSHHelperEx.GetInstance ().Connect ().RunSSHCommand (command, ref resMsg, ref msg);

					string mode = "";
					string currentCard = "";
					if (retVal && resMsg != null && !resMsg.Equals("")) {
						Dictionary<String, Object> param = JsonConvert.DeserializeObject<Dictionary<String, Object>>(resMsg);


						if (param.ContainsKey("response")) {
							param = JsonConvert.DeserializeObject<Dictionary<String, Object>> (param["response"].ToString ());

							if (param.ContainsKey ("defaultcard_mode")) {
								mode = param["defaultcard_mode"].ToString();
							}
							if (param.ContainsKey ("current_card")) {
								currentCard = param["current_card"].ToString();
							}
						}
					}

					// Only a mode of exactly "0" is changed to 1. An empty mode from a failed read
					// skips this step.
					if ("0".Equals (mode)) {
						command = "ubus call doublecard set_doublecard_conf '{\"defaultcard_mode\":\"" + 1.ToString () + "\"}'";

						retVal = SSHHelperEx.GetInstance ().Connect ().RunSSHCommand (command, ref resMsg, ref msg);
					}

					// A card is set only if it is not already current. For example, if
					// current_card is "1" and SIM is requested, "0" is written and the wait
					// follows; if it is already "0", nothing is sent and retVal keeps the result
					// of the earlier calls.
					if (sIM == SimCardType.SIM) {
						if (!"0".Equals (currentCard)) {
							command = "ubus call doublecard set_doublecard_conf '{\"current_card\":\"" + 0.ToString () + "\"}'";

							retVal = SSHHelperEx.GetInstance ().Connect ().RunSSHCommand (command, ref resMsg, ref msg);

							Thread.Sleep (Global.funcTestCfg.GetEsimWait ());
						}
					} else if (sIM == SimCardType.ESIM1) {
						if (!"1".Equals (currentCard)) {
							command = "ubus call doublecard set_doublecard_conf '{\"current_card\":\"" + 1.ToString () + "\"}'";

							retVal = SSHHelperEx.GetInstance ().Connect ().RunSSHCommand (command, ref resMsg, ref msg);

							Thread.Sleep (Global.funcTestCfg.GetEsimWait ());
						}
					} else if (sIM == SimCardType.ESIM2) {
						if (!"2".Equals (currentCard)) {
							command = "ubus call doublecard set_doublecard_conf '{\"current_card\":\"" + 2.ToString () + "\"}'";

							retVal = SSHHelperEx.GetInstance ().Connect ().RunSSHCommand (command, ref resMsg, ref msg);

							Thread.Sleep (Global.funcTestCfg.GetEsimWait ());
						}
					}

					// Returns the result of the last SSH command that ran.
					return retVal;
				}

			} else {

				return base.Switch_card (sIM, ref msg);
			}
		}
    }

}
