/*
 * Talks to a modem over the serial port with AT commands. GetStatus reads the network registration
 * state, and Dial sends an APN and its account, then checks registration. Every command goes
 * through AsyncSerialPort.SyncSendData, built from Global.serialsConfig and called with "\r\n". A
 * reply counts as accepted only if it contains "OK", and the first rejected step ends the call
 * with false and a message in msg.
 */
using System;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Config;
using System.IO.Ports;


namespace Notion.ProductionTools.Function
{
    public class DialUp
    {
        public DialUp()
        { }

        /// <summary>
        /// status is assigned before it is checked, so for an unaccepted state the caller still
        /// gets the value read. If the reply lacks OK, status is left as passed in.
        /// </summary>
        public bool GetStatus(ref string status, ref string msg)
        {
            string cmd = "AT+CEREG?";
            AsyncSerialPort asp = new AsyncSerialPort(Global.serialsConfig);
            string rev = asp.SyncSendData(cmd, ref msg, "\r\n", true);
            if (rev.LastIndexOf("OK") == -1)
            {
                msg = "Query the status of the annotation network failed!";
                return false;
            }
            // Adding 7 skips the "+CEREG:" prefix itself, and LastIndexOf picks the final report
            // if the reply holds several.
            rev = rev.Substring(rev.LastIndexOf("+CEREG:") + 7);
            // In a +CEREG reply, the second comma field is the registration state, up to the line
            // end (the final OK follows it). Per 3GPP 27.007, 1 means registered on the home
            // network and 5 means registered while roaming; every other value is treated as failure.
            status = rev.Split(',')[1].Split('\r', '\n')[0].Trim();
            if (status != "1" && status != "5")
            {
                msg = "Query the status of the annotation network failed!";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Steps run in a fixed order on one port object: APN setting, then credentials, then
        /// registration check, then a context query. Each must answer OK before the next is sent.
        /// For example, if the credentials command gets no OK, msg is set to the account message
        /// and registration is never queried.
        /// </summary>
        public bool Dial(string apn, string user, string pwd, ref string msg)
        {
            
            string cmd="";
            string revdata = "";
            // apn goes into the third field in quotes; the long run of empty fields between it and
            // the final 1 stays as bare commas.
            cmd = string.Format("AT*CGDFLT=1,\"IPv4v6\",\"{0}\",,,,,,,,,,,,,,,,,,1", apn);
              
            AsyncSerialPort asp = new AsyncSerialPort(Global.serialsConfig);
 

            revdata = asp.SyncSendData(cmd, ref msg, "\r\n", true);

            if (revdata.LastIndexOf("OK") == -1)
            {
                msg = "set PDP Context info  failed!";
                return false;
            }

            cmd = string.Format("AT*CGDFAUTH=1,1,\"{0}\",\"{1}\"", user, pwd);

            revdata = asp.SyncSendData(cmd, ref msg, "\r\n", true);
            if (revdata.LastIndexOf("OK") == -1)
            {
                msg = "Add APN's authenticated account and password failed!";
                return false;
            }

            cmd = "AT+CEREG?";
            revdata = asp.SyncSendData(cmd, ref msg, "\r\n", true);
            if (revdata.LastIndexOf("OK") == -1)
            {
                msg = "Query the status of the annotation network failed!";
                return false;
            }
            // Same parsing as GetStatus, but here the state is kept only locally and not returned.
            revdata = revdata.Substring(revdata.LastIndexOf("+CEREG:") + 7);
            string status = revdata.Split(',')[1].Split('\r', '\n')[0].Trim();
            if (status != "1"&&status!="5" )
            {
                msg = "Query the status of the annotation network failed!";
                return false;
            }
            // Only the presence of OK is checked; the returned context list is not parsed or kept.
            cmd = "AT+CGDCONT?";
            revdata = asp.SyncSendData(cmd, ref msg, "\r\n", true);
            if (revdata.LastIndexOf("OK") == -1)
            {
                msg = "Query IP address failed!";
                return false;
            }

            return true;

        }
    }
}
