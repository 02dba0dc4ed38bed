/*
 * Runs a key test over SSH in two steps. HasKey reads /proc/has_keys and recreates an empty
 * /tmp/keytest. KeyTestResult later reads that file and checks that every listed key appears in
 * it. The two must be called in that order, with the key list from HasKey passed to KeyTestResult.
 */
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Config;
using System;




namespace Notion.ProductionTools.Serial.Base
{
    public class keyQuery
    {
        public keyQuery()
        {

        }

        public bool HasKey(ref string haskey, ref string msg)
        {
            string hasKeyCmd = "cat /proc/has_keys";

            string CmdRm = "rm -f /tmp/keytest";
            string CmdMk = "touch /tmp/keytest";
            string[] keyCmdArray = { hasKeyCmd, CmdRm, CmdMk };

            // haskey receives the combined output of all three commands, and the rm and touch
            // steps normally print nothing. An empty result after line breaks are stripped means
            // no key list was read.
            bool rdHaskey = Components.SSHHelperEx.GetInstance().Connect().RunSSHCommands(keyCmdArray, ref haskey, ref msg);

            //判断是否拿到key
            haskey = haskey.Replace("\r", "").Replace("\n", "");
            if (string.IsNullOrEmpty(haskey))
            {
                msg = Global.language.msgLan.KeyTestFail;
                return false;
            }
            return true;
        }

        public bool KeyTestResult(string hasKey, ref string msg)
        {
            string testMsgStr = "cat /tmp/keytest";
            string rdTestMsg = "";
            bool ret = true;

            Components.SSHHelperEx.GetInstance().Connect().RunSSHCommand(testMsgStr, ref rdTestMsg,ref msg);
            
            rdTestMsg = rdTestMsg.Replace("\r", "").Replace("\n", "");
            // Example: the list a,b, splits into a, b and an empty entry that is skipped. If the
            // file holds only a, msg gains [b] and false is returned. Matching is by substring, so
            // a recorded key ab also satisfies a.
            string[] haskeys = hasKey.Split(',');

            foreach (string key in haskeys)
            {
                if (string.IsNullOrEmpty(key))
                {
                    continue;
                }
                if (-1 == rdTestMsg.IndexOf(key))
                {
                    msg += "[" + key + "]";
                    ret = false;
                }
            }
            return ret;
        }   
    }
}
