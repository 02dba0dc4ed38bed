/*
 * Manages device accounts and reads the Wi-Fi MAC address over SSH. AddUser and DelUser go through
 * the shared SSHHelperEx instance and check the result by reading /etc/passwd. GetMACAddress logs
 * in separately as the test user through SSHHelper.
 */
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Config;
using System;



namespace Notion.ProductionTools.Serial.Base
{
    public class KingKey
    {
        public KingKey()
        {
        }

        /// <summary>
        /// Wraps a value in single quotes for the shell and turns each embedded quote into '\'' so
        /// the quoting closes, escapes and reopens. For example, a'b becomes 'a'\''b', and null
        /// becomes ''.
        /// </summary>
        private static string ShellQuote(string value)
        {
            if (value == null)
            {
                return "''";
            }
            return "'" + value.Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// Creates /home and the home directory, feeds the password twice to adduser with a
        /// one-second pause, then lists /etc/passwd. The SSH status is ignored. Success means the
        /// listing contains /home/&lt;user&gt;:/bin/ash, matched with the unquoted user name.
        /// </summary>
        public bool AddUser(string user, string password, ref string msg)
        {
            string cmd1 = "mkdir /home ";
            string cmd2 = "mkdir /home/" + ShellQuote(user);
            string cmd3 = string.Format("(echo {0};sleep 1; echo {1})|adduser {2}>/dev/null", ShellQuote(password), ShellQuote(password), ShellQuote(user));
            string cmd4 = string.Format("cat /etc/passwd");

            string[] cmds = { cmd1, cmd2, cmd3, cmd4 };
            string rslt = "";

            bool stat = Components.SSHHelperEx.GetInstance().Connect().RunSSHCommands(cmds, ref rslt, ref msg);
           
            if (-1 != rslt.IndexOf("/home/" + user + ":/bin/ash"))
            {
                msg = Global.language.msgLan.AddUserSucc;
                return true;
            }
            msg = Global.language.msgLan.AddUserFail + msg;
            return false;
        }


        public bool DelUser(string user, ref string msg)
        {
            string cmd1 = string.Format("cat /etc/passwd");

            string rslt = "";

            bool stat = Components.SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd1, ref rslt, ref msg);
            string[] userLines = rslt.Split('\n');
            for(int i=0; i< userLines.Length;i++)
            {
                if (-1 != userLines[i].IndexOf("/home/" + user + ":/bin/ash"))
                {
                    cmd1 = string.Format("sed -i \"{0}d\" /etc/passwd", (i + 1) );
                    return Components.SSHHelperEx.GetInstance().Connect().RunSSHCommand(cmd1, ref rslt, ref msg);
                }
            }
            return true;

        }
        public bool GetMACAddress(ref string address, ref string msg)
        {
            string cmd1 = string.Format("cat /sys/class/net/ra0/address");
            string rslt = "";
            SSHConfig sshCfg = new SSHConfig();
            // The settings come from a clone of Global.sshConfig, and only that clone receives the
            // test user name and password.
            sshCfg = Global.sshConfig.Clone();
            sshCfg.UserName = "test";
            sshCfg.Password = Global.test_passwd;

            bool stat = Components.SSHHelper.RunSSHCommand(sshCfg, cmd1, ref rslt, ref msg, false);

            rslt = rslt.Replace("\r", "").Replace("\n", "");
            if (!stat || string.IsNullOrEmpty(rslt))
            {
                msg = Global.language.msgLan.GetMACAddressFail + msg;
                return false;
            }
            address = rslt;
            
            msg = Global.language.msgLan.GetMACAddressSucc;
            return true;
        }


    }
}
