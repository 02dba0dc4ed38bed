/*
 * Runs firmware commands on a remote device through the shared SSH helper singleton and judges
 * each result from the command's text output. Each method shell-quotes the file path, connects,
 * runs one command, then parses or searches the output and writes a summary into msg.
 */
using System;
using NLog;
using System.Windows.Forms;

namespace Notion.ProductionTools.Service
{
	public class UpgradeService
	{
		/// <summary>
		/// Wraps the value in single quotes for a POSIX shell, turning each embedded quote into
		/// '\'' so it closes, escapes and reopens; a'b becomes 'a'\''b', and null becomes an empty
		/// argument.
		/// </summary>
		private static string ShellQuote(string value)
		{
			if (value == null)
			{
				return "''";
			}
			return "'" + value.Replace("'", "'\\''") + "'";
		}

		public bool GetFileMd5(string filepath,ref string md5,ref string msg)
		{
			string cmd = string.Format("md5sum {0}", ShellQuote(filepath));

			string strOutput = "";
			bool flag = Notion.ProductionTools.Components.SSHHelperEx.GetInstance().Connect().RunSSHCommand( cmd, ref strOutput, ref msg );

			if(flag && !string.IsNullOrEmpty(strOutput))
			{
				// md5sum prints the hash before the spaces and path, so the first token is the
				// hash.
				string[] md5_Array = strOutput.Split(' ');
				if(md5_Array.Length>0)
				{
					md5 = md5_Array[0];
					return true;
				}
			}
			// Overwrites any message set by the SSH call.
			msg = "获取md5失败！";
			return false;
		}
		public bool SysUpgrade(string filepath,ref string msg)
		{
			string cmd = string.Format("sysupgrade {0}", ShellQuote(filepath));

			string strOutput = "";
			// Success is judged from the output text alone, not from this call's result.
			Notion.ProductionTools.Components.SSHHelperEx.GetInstance().Connect().RunSSHCommandEx( cmd, ref strOutput, ref msg );
			if(!string.IsNullOrEmpty(strOutput) && (-1 != strOutput.IndexOf("Upgrade completed")) &&  ( -1 != strOutput.IndexOf("Rebooting system")) )
			{
				msg = string.Format("{0} successful\r\n{1}",cmd,strOutput);
				return true;	
			}
			else
			{
				msg = string.Format("{0} error:{1}",cmd,strOutput);
				return false;
			}
		}

		public bool FactoryUpgrade(string filepath,ref string msg)
		{
			string cmd = string.Format("mtd  -r  write  {0}  ALL", ShellQuote(filepath));

			string strOutput = "";
			Notion.ProductionTools.Components.SSHHelperEx.GetInstance().Connect().RunSSHCommandEx( cmd,  ref strOutput, ref msg );
			// Both markers must appear; either one alone counts as failure.
			if(!string.IsNullOrEmpty(strOutput) && (-1 != strOutput.IndexOf("mtd write completed"))&&  (-1 != strOutput.IndexOf("Rebooting")))
			{
				msg = string.Format("{0} successful\r\n{1}",cmd,strOutput);
				return true;	
			}
			else
			{
				msg = string.Format("{0} error:{1}",cmd,strOutput);
				return false;
			}
		}
	    public bool UpdateUpgrade(string upfile,ref string msg)
		{
			return true;
		}

	}
}
