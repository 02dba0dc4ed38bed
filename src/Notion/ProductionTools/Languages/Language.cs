/*
 * Loads user-interface text for one language from per-screen XML files and copies it into typed
 * holder objects that the rest of the program reads. A single shared instance comes from
 * GetSingleInstance. Each LoadX method builds a file name from a screen stem and the language
 * enum, then calls XmlLoad to refill the shared DicLanguage dictionary with the root element's
 * child names and texts. It then copies selected keys into its holder through
 * GetstringFromNullorString, which yields an empty string for absent keys. Because every load
 * clears the dictionary first, the dictionary only reflects the most recent file, and the LoadX
 * methods do not depend on each other's order.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Notion.ProductionTools.Languages
{
	/// <summary>
	/// Holds one language's strings. The constructor is private, so instances come only from
	/// GetSingleInstance, and each holder field gets its text only from its own LoadX method.
	/// </summary>
	public class Language
	{
		/// <summary>
		/// Scratch table from element name to element text for the file most recently read by
		/// XmlLoad; it is cleared at the start of every load, so it never mixes two files. It uses
		/// the default ordinal, case-sensitive comparison, so XML element names must match the
		/// requested keys letter for letter.
		/// </summary>
		protected Dictionary<string, string> DicLanguage = new Dictionary<string, string>();
		/// <summary>
		/// Selects which file set is read: its enum name is appended to each file stem, so Chinese
		/// turns the Config stem into ConfigChinese.xml. The constructor replaces this initial
		/// value with its argument.
		/// </summary>
		protected AllEnum.LanguageType lanType = AllEnum.LanguageType.Chinese;
		/// <summary>
		/// The one shared instance, created lazily by GetSingleInstance. It is replaced only when
		/// bRedy has been lowered and the accessor is called again.
		/// </summary>
		private static Language lan;
		/// <summary>
		/// Public flag that GetSingleInstance raises after creating an instance. Setting it to
		/// false from outside makes the next GetSingleInstance call discard the current instance
		/// and build a new one with the language passed in; while it stays true, the existing
		/// instance is reused.
		/// </summary>
		public static bool bRedy;

		/// <summary>
		/// Holder objects, one per screen or area, that callers read after the matching LoadX call.
		/// Except for upgradeLan, each is created once in the constructor and then updated in place
		/// by later loads, so a reference taken earlier sees the new text.
		/// </summary>
		public UCJointConfigLan jointConfigLan = null;
		public MsgLan msgLan = null;
		public MeunLan menuLan = null;
		public UCsshLan sshLan = null;
		public WorkStationLan workStationLan = null;
		public WriteNumLan wnLan = null;
		public ConfigLan configLan = null;
		public FuncTestLan funcLan = null;
		public CompareToolLan compareToolLan = null;
		/// <summary>
		/// Left null by the constructor; LoadUpgradeLan assigns a fresh object on each call, so
		/// code that kept the previous reference keeps seeing the older text.
		/// </summary>
		public UpgradeLan upgradeLan = null;

		/// <summary>
		/// Stores the language and creates nine of the ten holders without reading any file.
		/// Nothing comes from disk until a LoadX method runs, so until then each holder's fields
		/// keep whatever defaults the holder type gives them.
		/// </summary>
		private Language(AllEnum.LanguageType lanType)
		{
			this.lanType = lanType;
			DicLanguage.Clear();
			// Holders exist before any file is read, so callers can take references to them right
			// after GetSingleInstance returns and still pick up text from later loads.
			jointConfigLan = new UCJointConfigLan();
			msgLan = new MsgLan();
			menuLan = new MeunLan();
			sshLan = new UCsshLan();
			workStationLan = new WorkStationLan();
			configLan = new ConfigLan();
			wnLan = new WriteNumLan();
			funcLan = new FuncTestLan();
			compareToolLan = new CompareToolLan();
		}

		/// <summary>
		/// Returns the shared instance, creating it on first use. The lanType argument matters only
		/// when a new instance is built: once one exists and bRedy is true, a call asking for
		/// another language still gets the instance built with the first language.
		/// </summary>
		public static Language GetSingleInstance(AllEnum.LanguageType lanType)
		{
			// When bRedy has been reset to false but an instance exists, the old instance is
			// dropped so the block below rebuilds it with the requested language. This is the only
			// path by which this method changes language.
			if (!bRedy && lan != null)
				lan = null;

			if (lan == null)
			{
				// Building the instance and raising bRedy together means every later call takes
				// the reuse path until other code lowers the flag again.
				lan = new Language(lanType);
				bRedy = true;
			}

			return lan;
		}

		/// <summary>
		/// Reads the XML file at address and refills DicLanguage with one entry per child node of
		/// the root element, keyed by node name with the node's InnerText as the value. Any
		/// failure, such as a missing file, malformed XML or a repeated name, reaches the caller
		/// after the dictionary has already been cleared, so the dictionary is left empty or partly
		/// filled.
		/// </summary>
		public void XmlLoad(string address)
		{
			// Clearing first makes each load self-contained; without it, Add would throw on the
			// first key that the previous file also had.
			DicLanguage.Clear();
			try
			{
				// A new document per call means nothing from an earlier file survives in the
				// parser either.
				XmlDocument doc = new XmlDocument();
				// A null resolver stops XmlDocument from fetching external resources, such as DTDs
				// or entity files, that the document references, so only the named file is read.
				doc.XmlResolver = null;
				// Load accepts a file path or URI; every caller here passes a path built on the
				// application base directory.
				doc.Load(address); //加载XML    

				// A file without a root element never reaches this line, because Load rejects it
				// with an XmlException first.
				XmlElement element = doc.DocumentElement;//获取根节点   
				// Only direct children of the root are keyed; deeper elements get no entries of
				// their own, though their text is folded into their parent's InnerText.
				XmlNodeList nodeList = element.ChildNodes; //获取节点下的所有子节点  

				// Every child node kind is included, not just elements: a comment directly under
				// the root is keyed as #comment, so at most one such comment can appear there
				// without a duplicate-key failure.
				foreach (XmlNode node in nodeList)//遍历所有节点  
				{
					// Add, unlike the indexer, throws ArgumentException on a repeated name, so two
					// sibling elements with the same tag make the whole load fail rather than
					// keeping either value. InnerText joins all descendant text; for example,
					// <A>x<B>y</B></A> gives key A the value xy.
					DicLanguage.Add(node.Name, node.InnerText);
				}
			}
			catch (Exception ex)
			{
				// The exception is raised again to the LoadX caller, which therefore skips all of
				// its field assignments and leaves its holder with the text from any earlier
				// successful load.
				throw ex;
			}
		}

		/// <summary>
		/// Reads the Config file for the current language and copies three strings into configLan.
		/// For Chinese, the path is the base directory followed by Languages\ConfigChinese.xml.
		/// </summary>
		public void LoadConfig()
		{
			// Plain concatenation relies on BaseDirectory ending with a path separator. The
			// backslash places the Languages folder, Windows style, directly under the application
			// directory.
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "Config" + lanType.ToString() + ".xml";
			// If this throws, none of the assignments below run.
			XmlLoad(tmpStr);
			// Absent keys become empty strings rather than errors, so a file missing one entry
			// still loads and only that caption is blank.
			configLan.FormText = GetstringFromNullorString(DicLanguage, "FormText");
			configLan.lblLanguage = GetstringFromNullorString(DicLanguage, "lblLanguage");
			configLan.lblPlateform = GetstringFromNullorString(DicLanguage, "lblPlateform");
		}

		/// <summary>
		/// Loads the JointConfig file into jointConfigLan. Besides configLan, this is the only
		/// holder that also takes lblLanguage and lblPlateform, and those keys must appear in this
		/// file too, because by now the dictionary holds nothing from the Config file.
		/// </summary>
		public void LoadJoint()
		{
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "JointConfig" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);
			jointConfigLan.UCText = GetstringFromNullorString(DicLanguage, "UCText");
			jointConfigLan.label_operator = GetstringFromNullorString(DicLanguage, "label_operator");
			jointConfigLan.label_deviceid = GetstringFromNullorString(DicLanguage, "label_deviceid");
			jointConfigLan.label_login_jointmode = GetstringFromNullorString(DicLanguage, "label_login_jointmode");
			jointConfigLan.label_workstation = GetstringFromNullorString(DicLanguage, "label_workstation");
			jointConfigLan.label_ipaddress = GetstringFromNullorString(DicLanguage, "label_ipaddress");
			jointConfigLan.label_projectname = GetstringFromNullorString(DicLanguage, "label_projectname");
			jointConfigLan.label_subprojectname = GetstringFromNullorString(DicLanguage, "label_subprojectname");
			jointConfigLan.label_batch = GetstringFromNullorString(DicLanguage, "label_batch");
			jointConfigLan.button_login_ok = GetstringFromNullorString(DicLanguage, "button_login_ok");
			jointConfigLan.button_login_cancel = GetstringFromNullorString(DicLanguage, "button_login_cancel");
			jointConfigLan.radiobutton_yes = GetstringFromNullorString(DicLanguage, "radiobutton_yes");
			jointConfigLan.radiobutton_no = GetstringFromNullorString(DicLanguage, "radiobutton_no");

			// Key spelling must match exactly, Plateform included, because the lookup compares
			// names letter for letter.
			jointConfigLan.lblLanguage = GetstringFromNullorString(DicLanguage, "lblLanguage");
			jointConfigLan.lblPlateform = GetstringFromNullorString(DicLanguage, "lblPlateform");
		}

		/// <summary>
		/// Loads the SSH file and copies four label strings into sshLan.
		/// </summary>
		public void LoadSSH()
		{
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "SSH" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);

			sshLan.lblSSHGateway = GetstringFromNullorString(DicLanguage, "lblSSHGateway");
			sshLan.lblCPGateway = GetstringFromNullorString(DicLanguage, "lblCPGateway");
			sshLan.lblSSHPort = GetstringFromNullorString(DicLanguage, "lblSSHPort");
			sshLan.lblWifiMode = GetstringFromNullorString(DicLanguage, "lblWifiMode");
		}

		/// <summary>
		/// Loads the Msg file, the largest set, into msgLan: status texts for device operations,
		/// mostly in Succ and Fail pairs. Each assignment is independent, so their order changes
		/// nothing. Adding a message needs both a field on msgLan and an element with the same name
		/// in every language's Msg file; otherwise that language shows an empty string.
		/// </summary>
		public void LoadMsg()
		{
			// For Chinese this reads Languages\MsgChinese.xml under the application base
			// directory.
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "Msg" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);
			// Keys are looked up exactly as written here, including spellings such as Modle, so
			// the XML element names must use the same letters and case.
			msgLan.AltairModleDisConnect = GetstringFromNullorString(DicLanguage, "AltairModleDisConnect");
			msgLan.ReadCPVerSucc = GetstringFromNullorString(DicLanguage, "ReadCPVerSucc");
			msgLan.ReadCPVerFail = GetstringFromNullorString(DicLanguage, "ReadCPVerFail");
			msgLan.ReadAPVerSucc = GetstringFromNullorString(DicLanguage, "ReadAPVerSucc");
			msgLan.ReadAPVerFail = GetstringFromNullorString(DicLanguage, "ReadAPVerFail");
			msgLan.SerialConnect = GetstringFromNullorString(DicLanguage, "SerialConnect");
			msgLan.SerialDisConnect = GetstringFromNullorString(DicLanguage, "SerialDisConnect");
			msgLan.ReadProductionModeSucc = GetstringFromNullorString(DicLanguage, "ReadProductionModeSucc");
			msgLan.ReadNonProductionModeSucc = GetstringFromNullorString(DicLanguage, "ReadNonProductionModeSucc");
			msgLan.ReadModeFail = GetstringFromNullorString(DicLanguage, "ReadModeFail");
			msgLan.SetProductModeFail = GetstringFromNullorString(DicLanguage, "SetProductModeFail");
			msgLan.SetProductModeSucc = GetstringFromNullorString(DicLanguage, "SetProductModeSucc");
			msgLan.SetNonProductModeFail = GetstringFromNullorString(DicLanguage, "SetNonProductModeFail");
			msgLan.SetNonProductModeSucc = GetstringFromNullorString(DicLanguage, "SetNonProductModeSucc");
			msgLan.ResetFail = GetstringFromNullorString(DicLanguage, "ResetFail");
			msgLan.ResetSucc = GetstringFromNullorString(DicLanguage, "ResetSucc");
			msgLan.ReadIMEIFail = GetstringFromNullorString(DicLanguage, "ReadIMEIFail");
			msgLan.ReadIMEISucc = GetstringFromNullorString(DicLanguage, "ReadIMEISucc");
			msgLan.ATCmdUnlocking = GetstringFromNullorString(DicLanguage, "ATCmdUnlocking");
			msgLan.ATCmdUnlockFail = GetstringFromNullorString(DicLanguage, "ATCmdUnlockFail");
			msgLan.ATCmdUnlockSucc = GetstringFromNullorString(DicLanguage, "ATCmdUnlockSucc");
			msgLan.ReadPCBASNFail = GetstringFromNullorString(DicLanguage, "ReadPCBASNFail");
			msgLan.ReadPCBASNSucc = GetstringFromNullorString(DicLanguage, "ReadPCBASNSucc");
			msgLan.ReadSNFail = GetstringFromNullorString(DicLanguage, "ReadSNFail");
			msgLan.ReadSNSucc = GetstringFromNullorString(DicLanguage, "ReadSNSucc");
			msgLan.CheckBPSupportFail = GetstringFromNullorString(DicLanguage, "CheckBPSupportFail");
			msgLan.CheckBPSupportSucc = GetstringFromNullorString(DicLanguage, "CheckBPSupportSucc");
			msgLan.FlashbpBeforeWriteFail = GetstringFromNullorString(DicLanguage, "FlashbpBeforeWriteFail");
			msgLan.FlashbpBeforeWriteSucc = GetstringFromNullorString(DicLanguage, "FlashbpBeforeWriteSucc");
			msgLan.FlashbpAfterWriteFail = GetstringFromNullorString(DicLanguage, "FlashbpAfterWriteFail");
			msgLan.FlashbpAfterWriteSucc = GetstringFromNullorString(DicLanguage, "FlashbpAfterWriteSucc");
			msgLan.SwitchUserModeFail = GetstringFromNullorString(DicLanguage, "SwitchUserModeFail");
			msgLan.SwitchUserModeSucc = GetstringFromNullorString(DicLanguage, "SwitchUserModeSucc");
			msgLan.RestartFail = GetstringFromNullorString(DicLanguage, "RestartFail");
			msgLan.RestartSucc = GetstringFromNullorString(DicLanguage, "RestartSucc");
			// Some pairs list Succ before Fail and others the reverse; the order has no effect on
			// the result.
			msgLan.ReadICCIDSucc = GetstringFromNullorString(DicLanguage, "ReadICCIDSucc");
			msgLan.ReadICCIDFail = GetstringFromNullorString(DicLanguage, "ReadICCIDFail");
			msgLan.IMSIUnLockFail = GetstringFromNullorString(DicLanguage, "IMSIUnLockFail");
			msgLan.IMSIUnLockSucc = GetstringFromNullorString(DicLanguage, "IMSIUnLockSucc");
			msgLan.LockPnSucc = GetstringFromNullorString(DicLanguage, "LockPnSucc");
			msgLan.LockPnFail = GetstringFromNullorString(DicLanguage, "LockPnFail");
			msgLan.UnLockPnSucc = GetstringFromNullorString(DicLanguage, "UnLockPnSucc");
			msgLan.UnLockPnFail = GetstringFromNullorString(DicLanguage, "UnLockPnFail");
			msgLan.ReadLockPnFail = GetstringFromNullorString(DicLanguage, "ReadLockPnFail");
			msgLan.ReadLockPnSucc = GetstringFromNullorString(DicLanguage, "ReadLockPnSucc");
			msgLan.ReadMACSucc = GetstringFromNullorString(DicLanguage, "ReadMACSucc");
			msgLan.ReadMACFail = GetstringFromNullorString(DicLanguage, "ReadMACFail");
			msgLan.WritePCBASNFail = GetstringFromNullorString(DicLanguage, "WritePCBASNFail");
			msgLan.WritePCBASNSucc = GetstringFromNullorString(DicLanguage, "WritePCBASNSucc");
			msgLan.WriteSNFail = GetstringFromNullorString(DicLanguage, "WriteSNFail");
			msgLan.WriteSNSucc = GetstringFromNullorString(DicLanguage, "WriteSNSucc");
			msgLan.WriteIMEIFail = GetstringFromNullorString(DicLanguage, "WriteIMEIFail");
			msgLan.WriteIMEISucc = GetstringFromNullorString(DicLanguage, "WriteIMEISucc");
			msgLan.WriteMACFail = GetstringFromNullorString(DicLanguage, "WriteMACFail");
			msgLan.WriteMACSucc = GetstringFromNullorString(DicLanguage, "WriteMACSucc");
			msgLan.CalibrationNoNeed = GetstringFromNullorString(DicLanguage, "CalibrationNoNeed");
			msgLan.CalibrationHasOccured = GetstringFromNullorString(DicLanguage, "CalibrationHasOccured");
			// Keys that start with a lowercase letter, like these, need an equally lowercase
			// element name; an element named Pp4CalibrationFail would not match, and the field
			// would be blank.
			msgLan.pp4CalibrationFail = GetstringFromNullorString(DicLanguage, "pp4CalibrationFail");
			msgLan.pp2CalibrationFail = GetstringFromNullorString(DicLanguage, "pp2CalibrationFail");
			msgLan.ReadSSIDSucc = GetstringFromNullorString(DicLanguage, "ReadSSIDSucc");
			msgLan.ReadSSIDFail = GetstringFromNullorString(DicLanguage, "ReadSSIDFail");
			// Read5gSSID uses a lowercase g, while Read5GWIFI below uses an uppercase G; the two
			// spellings are separate keys, and each must match its own element.
			msgLan.Read5gSSIDSucc = GetstringFromNullorString(DicLanguage, "Read5gSSIDSucc");
			msgLan.Read5gSSIDFail = GetstringFromNullorString(DicLanguage, "Read5gSSIDFail");
			msgLan.ReadWIFIKEYSucc = GetstringFromNullorString(DicLanguage, "ReadWIFIKEYSucc");
			msgLan.ReadWIFIKEYFail = GetstringFromNullorString(DicLanguage, "ReadWIFIKEYFail");
			msgLan.ReadWifiStrengthSucc = GetstringFromNullorString(DicLanguage, "ReadWifiStrengthSucc");
			msgLan.ReadWifiStrengthFail = GetstringFromNullorString(DicLanguage, "ReadWifiStrengthFail");
			msgLan.ReadBANDSucc = GetstringFromNullorString(DicLanguage, "ReadBANDSucc");
			msgLan.ReadBANDFail = GetstringFromNullorString(DicLanguage, "ReadBANDFail");
			msgLan.ReadSIMSucc = GetstringFromNullorString(DicLanguage, "ReadSIMSucc");
			msgLan.ReadSIMFail = GetstringFromNullorString(DicLanguage, "ReadSIMFail");
			msgLan.ReadSDFail = GetstringFromNullorString(DicLanguage, "ReadSDFail");
			msgLan.ReadSDSucc = GetstringFromNullorString(DicLanguage, "ReadSDSucc");
			msgLan.ReadWIFISucc = GetstringFromNullorString(DicLanguage, "ReadWIFISucc");
			msgLan.ReadWIFIFail = GetstringFromNullorString(DicLanguage, "ReadWIFIFail");
			msgLan.Read5GWIFISucc = GetstringFromNullorString(DicLanguage, "Read5GWIFISucc");
			msgLan.Read5GWIFIFail = GetstringFromNullorString(DicLanguage, "Read5GWIFIFail");
			msgLan.ReadCHARGERSucc = GetstringFromNullorString(DicLanguage, "ReadCHARGERSucc");
			msgLan.ReadCHARGERFail = GetstringFromNullorString(DicLanguage, "ReadCHARGERFail");
			msgLan.GsmCheckFail = GetstringFromNullorString(DicLanguage, "GsmCheckFail");
			msgLan.TdCheckFail = GetstringFromNullorString(DicLanguage, "TdCheckFail");
			msgLan.LteCheckFail = GetstringFromNullorString(DicLanguage, "LteCheckFail");
			msgLan.WcdmaCheckFail = GetstringFromNullorString(DicLanguage, "WcdmaCheckFail");
			msgLan.RFCheckSucc = GetstringFromNullorString(DicLanguage, "RFCheckSucc");
			msgLan.RFCheckFail = GetstringFromNullorString(DicLanguage, "RFCheckFail");
			msgLan.OledOnSucc = GetstringFromNullorString(DicLanguage, "OledOnSucc");
			msgLan.OledOnFail = GetstringFromNullorString(DicLanguage, "OledOnFail");
			msgLan.OledOffSucc = GetstringFromNullorString(DicLanguage, "OledOffSucc");
			msgLan.OledOffFail = GetstringFromNullorString(DicLanguage, "OledOffFail");
			msgLan.LedOnSucc = GetstringFromNullorString(DicLanguage, "LedOnSucc");
			msgLan.LedOnFail = GetstringFromNullorString(DicLanguage, "LedOnFail");
			msgLan.LedCameraTestSucc = GetstringFromNullorString(DicLanguage, "LedCameraTestSucc");
			msgLan.LedCameraTestFail = GetstringFromNullorString(DicLanguage, "LedCameraTestFail");
			msgLan.LedOffSucc = GetstringFromNullorString(DicLanguage, "LedOffSucc");
			msgLan.LedOffFail = GetstringFromNullorString(DicLanguage, "LedOffFail");
			msgLan.ReadBANKSSucc = GetstringFromNullorString(DicLanguage, "ReadBANKSSucc");
			msgLan.ReadBANKSFail = GetstringFromNullorString(DicLanguage, "ReadBANKSFail");
			msgLan.DeviceSupportBP = GetstringFromNullorString(DicLanguage, "DeviceSupportBP");
			msgLan.DeviceNotSupportBP = GetstringFromNullorString(DicLanguage, "DeviceNotSupportBP");
			msgLan.CheckCPVerFail = GetstringFromNullorString(DicLanguage, "CheckCPVerFail");
			msgLan.CheckCPVerTimeFail = GetstringFromNullorString(DicLanguage, "CheckCPVerTimeFail");
			msgLan.CheckPCBASNFail = GetstringFromNullorString(DicLanguage, "CheckPCBASNFail");
			msgLan.CheckSNFail = GetstringFromNullorString(DicLanguage, "CheckSNFail");
			msgLan.CheckICCIDFail = GetstringFromNullorString(DicLanguage, "CheckICCIDFail");
			msgLan.CheckMACFail = GetstringFromNullorString(DicLanguage, "CheckMACFail");
			msgLan.CheckWIFIMACFail = GetstringFromNullorString(DicLanguage, "CheckWIFIMACFail");
			msgLan.CheckSSIDFail = GetstringFromNullorString(DicLanguage, "CheckSSIDFail");
			msgLan.CheckWifiKeyFail = GetstringFromNullorString(DicLanguage, "CheckWifiKeyFail");
			msgLan.CheckAPVerFail = GetstringFromNullorString(DicLanguage, "CheckAPVerFail");
			msgLan.CheckIMEIFail = GetstringFromNullorString(DicLanguage, "CheckIMEIFail");
			msgLan.SetCalBanksSucc = GetstringFromNullorString(DicLanguage, "SetCalBanksSucc");
			msgLan.SetCalBanksFail = GetstringFromNullorString(DicLanguage, "SetCalBanksFail");
			msgLan.SetNonCalBanksSucc = GetstringFromNullorString(DicLanguage, "SetNonCalBanksSucc");
			msgLan.SetNonCalBanksFail = GetstringFromNullorString(DicLanguage, "SetNonCalBanksFail");
			msgLan.ReadCalResultFail = GetstringFromNullorString(DicLanguage, "ReadCalResultFail");
			msgLan.ReadCalResultSucc = GetstringFromNullorString(DicLanguage, "ReadCalResultSucc");
			// Sinagle is the spelling the XML must carry; a file using another spelling leaves
			// these six fields empty.
			msgLan.SetSinagleModeSucc = GetstringFromNullorString(DicLanguage, "SetSinagleModeSucc");
			msgLan.SetSinagleModeFail = GetstringFromNullorString(DicLanguage, "SetSinagleModeFail");
			msgLan.SetNotSinagleModeSucc = GetstringFromNullorString(DicLanguage, "SetNotSinagleModeSucc");
			msgLan.SetNotSinagleModeFail = GetstringFromNullorString(DicLanguage, "SetNotSinagleModeFail");
			msgLan.ReadSinagleFail = GetstringFromNullorString(DicLanguage, "ReadSinagleFail");
			msgLan.ReadSinagleSucc = GetstringFromNullorString(DicLanguage, "ReadSinagleSucc");
			msgLan.OpenFlightModeSucc = GetstringFromNullorString(DicLanguage, "OpenFlightModeSucc");
			msgLan.OpenFlightModeFail = GetstringFromNullorString(DicLanguage, "OpenFlightModeFail");
			msgLan.CloseFlightModeFail = GetstringFromNullorString(DicLanguage, "CloseFlightModeFail");
			msgLan.CloseFlightModeSucc = GetstringFromNullorString(DicLanguage, "CloseFlightModeSucc");
			msgLan.FlightModeOn = GetstringFromNullorString(DicLanguage, "FlightModeOn");
			msgLan.FlightModeClose = GetstringFromNullorString(DicLanguage, "FlightModeClose");
			msgLan.FlightModeUnKnown = GetstringFromNullorString(DicLanguage, "FlightModeUnKnown");
			msgLan.ScanPCBASNFirst = GetstringFromNullorString(DicLanguage, "ScanPCBASNFirst");
			msgLan.ScanIMEIFirst = GetstringFromNullorString(DicLanguage, "ScanIMEIFirst");
			msgLan.ScanSNFirst = GetstringFromNullorString(DicLanguage, "ScanSNFirst");
			msgLan.ConfirmUserModeFail = GetstringFromNullorString(DicLanguage, "ConfirmUserModeFail");
			msgLan.RecordToDBClose = GetstringFromNullorString(DicLanguage, "RecordToDBClose");
			msgLan.ValueNotExist = GetstringFromNullorString(DicLanguage, "ValueNotExist");
			msgLan.WriteDBSuccess = GetstringFromNullorString(DicLanguage, "WriteDBSuccess");
			msgLan.WriteBANDFail = GetstringFromNullorString(DicLanguage, "WriteBANDFail");
			msgLan.WriteBANDSucc = GetstringFromNullorString(DicLanguage, "WriteBANDSucc");
			msgLan.CheckSerOpen = GetstringFromNullorString(DicLanguage, "CheckSerOpen");
			msgLan.Read5GWIFIMACSucc = GetstringFromNullorString(DicLanguage, "Read5GWIFIMACSucc");
			msgLan.Read5GWIFIMACFail = GetstringFromNullorString(DicLanguage, "Read5GWIFIMACFail");
			msgLan.ReadWIFIMACSucc = GetstringFromNullorString(DicLanguage, "ReadWIFIMACSucc");
			msgLan.ReadWIFIMACFail = GetstringFromNullorString(DicLanguage, "ReadWIFIMACFail");
			msgLan.WriteWIFIMACFail = GetstringFromNullorString(DicLanguage, "WriteWIFIMACFail");
			msgLan.WriteWIFIMACSucc = GetstringFromNullorString(DicLanguage, "WriteWIFIMACSucc");
			msgLan.Write5GWIFIMACFail = GetstringFromNullorString(DicLanguage, "Write5GWIFIMACFail");
			msgLan.Write5GWIFIMACSucc = GetstringFromNullorString(DicLanguage, "Write5GWIFIMACSucc");
			// These three keys contain digits inside the name; XML allows digits after the first
			// character of a tag, so they are valid element names.
			msgLan.AckNot2 = GetstringFromNullorString(DicLanguage, "AckNot2");
			msgLan.StatusNot200 = GetstringFromNullorString(DicLanguage, "StatusNot200");
			msgLan.ExecteflagNot1 = GetstringFromNullorString(DicLanguage, "ExecteflagNot1");
			msgLan.KeyTestFail = GetstringFromNullorString(DicLanguage, "KeyTestFail");
			msgLan.KeyTestSucc = GetstringFromNullorString(DicLanguage, "KeyTestSucc");
			msgLan.RFRSSICheckFail = GetstringFromNullorString(DicLanguage, "RFRSSICheckFail");
			msgLan.RFRSSICheckSucc = GetstringFromNullorString(DicLanguage, "RFRSSICheckSucc");
			msgLan.OpenWIFICALSucc = GetstringFromNullorString(DicLanguage, "OpenWIFICALSucc");
			msgLan.OpenWIFICALFail = GetstringFromNullorString(DicLanguage, "OpenWIFICALFail");
			msgLan.CheckBatterySucc = GetstringFromNullorString(DicLanguage, "CheckBatterySucc");
			msgLan.CheckBatteryFail = GetstringFromNullorString(DicLanguage, "CheckBatteryFail");
			msgLan.OpenATESucc = GetstringFromNullorString(DicLanguage, "OpenATESucc");
			msgLan.OpenATEFail = GetstringFromNullorString(DicLanguage, "OpenATEFail");
			msgLan.CloseATESucc = GetstringFromNullorString(DicLanguage, "CloseATESucc");
			msgLan.CloseATEFail = GetstringFromNullorString(DicLanguage, "CloseATEFail");
			msgLan.CheckATESucc = GetstringFromNullorString(DicLanguage, "CheckATESucc");
			msgLan.CheckATEFail = GetstringFromNullorString(DicLanguage, "CheckATEFail");
			msgLan.Read5GWIFIKEYFail = GetstringFromNullorString(DicLanguage, "Read5GWIFIKEYFail");
			msgLan.Read5GWIFIKEYSucc = GetstringFromNullorString(DicLanguage, "Read5GWIFIKEYSucc");
			msgLan.OpenWIFICALSucc = GetstringFromNullorString(DicLanguage, "OpenWIFICALSucc");
			msgLan.OpenWIFICALFail = GetstringFromNullorString(DicLanguage, "OpenWIFICALFail");
			msgLan.ReadDBDataFail = GetstringFromNullorString(DicLanguage, "ReadDBDataFail");
			msgLan.OnekeyTestGoing = GetstringFromNullorString(DicLanguage, "OnekeyTestGoing");
			// Here check is lowercase, unlike the CheckXxx keys above; the lookup treats
			// checkAsrFlagFail and CheckAsrFlagFail as different keys.
			msgLan.checkAsrFlagFail = GetstringFromNullorString(DicLanguage, "checkAsrFlagFail");
			msgLan.AsrFlagPasswdInValid = GetstringFromNullorString(DicLanguage, "AsrFlagPasswdInValid");
			msgLan.AsrFlagToCommFail = GetstringFromNullorString(DicLanguage, "AsrFlagToCommFail");
			msgLan.AsrFlagInValid = GetstringFromNullorString(DicLanguage, "AsrFlagInValid");
			msgLan.checkAsrFlagSucc = GetstringFromNullorString(DicLanguage, "checkAsrFlagSucc");
			msgLan.ATCmdSendErr = GetstringFromNullorString(DicLanguage, "ATCmdSendErr");
			msgLan.ReadLanMACFail = GetstringFromNullorString(DicLanguage, "ReadLanMACFail");
			msgLan.ReadLanMACSucc = GetstringFromNullorString(DicLanguage, "ReadLanMACSucc");
			msgLan.WriteLanMACFail = GetstringFromNullorString(DicLanguage, "WriteLanMACFail");
			msgLan.WriteLanMACSucc = GetstringFromNullorString(DicLanguage, "WriteLanMACSucc");
			// Reseting is matched exactly as spelled.
			msgLan.Reseting = GetstringFromNullorString(DicLanguage, "Reseting");
			msgLan.WriteToAccess = GetstringFromNullorString(DicLanguage, "WriteToAccess");
			msgLan.WriteToAccessFail = GetstringFromNullorString(DicLanguage, "WriteToAccessFail");
			msgLan.NOFunction = GetstringFromNullorString(DicLanguage, "NOFunction");
			msgLan.IMEIRepeated = GetstringFromNullorString(DicLanguage, "IMEIRepeated");
			msgLan.CheckNetConfig = GetstringFromNullorString(DicLanguage, "CheckNetConfig");
			msgLan.ReadMifiUSBModeFail = GetstringFromNullorString(DicLanguage, "ReadMifiUSBModeFail");
			msgLan.ReadMifiUSBModeSucc = GetstringFromNullorString(DicLanguage, "ReadMifiUSBModeSucc");
			msgLan.WriteMifiUSBModeSucc = GetstringFromNullorString(DicLanguage, "WriteMifiUSBModeSucc");
			msgLan.WriteMifiUSBModeFail = GetstringFromNullorString(DicLanguage, "WriteMifiUSBModeFail");
			msgLan.OpenConfig = GetstringFromNullorString(DicLanguage, "OpenConfig");
			msgLan.WriteAndReadNotEquals = GetstringFromNullorString(DicLanguage, "WriteAndReadNotEquals");
			msgLan.OnekeyTestSucc = GetstringFromNullorString(DicLanguage, "OnekeyTestSucc");
			msgLan.CloseApp = GetstringFromNullorString(DicLanguage, "CloseApp");
			msgLan.ExistKeyTestFail = GetstringFromNullorString(DicLanguage, "ExistKeyTestFail");
			msgLan.ExistKeyTestSucc = GetstringFromNullorString(DicLanguage, "ExistKeyTestSucc");
			msgLan.AddUserSucc = GetstringFromNullorString(DicLanguage, "AddUserSucc");
			msgLan.AddUserFail = GetstringFromNullorString(DicLanguage, "AddUserFail");
			msgLan.GetMACAddressSucc = GetstringFromNullorString(DicLanguage, "GetMACAddressSucc");
			msgLan.GetMACAddressFail = GetstringFromNullorString(DicLanguage, "GetMACAddressFail");
			msgLan.SetUSBModeSucc = GetstringFromNullorString(DicLanguage, "SetUSBModeSucc");
			msgLan.SetUSBModeFail = GetstringFromNullorString(DicLanguage, "SetUSBModeFail");
            // Keys near the end are as optional as any other: a Msg file that lacks them still
            // loads, and only these fields stay empty.
            msgLan.CPEDeviceRebootMsg = GetstringFromNullorString(DicLanguage, "CPEDeviceRebootMsg");
			msgLan.CurrentLessHold = GetstringFromNullorString(DicLanguage, "CurrentLessHold");
			msgLan.ReadVCARDFail = GetstringFromNullorString(DicLanguage, "ReadVCARDFail");
			msgLan.ReadVCARDSucc = GetstringFromNullorString(DicLanguage, "ReadVCARDSucc");
			msgLan.ReadChipIDFail = GetstringFromNullorString(DicLanguage, "ReadChipIDFail");
			msgLan.ReadChipIDSucc = GetstringFromNullorString(DicLanguage, "ReadChipIDSucc");
			msgLan.WriteVCARDIDFail = GetstringFromNullorString(DicLanguage, "WriteVCARDIDFail");
			msgLan.WriteVCARDIDSucc = GetstringFromNullorString(DicLanguage, "WriteVCARDIDSucc");
			msgLan.CheckWIFICALFail = GetstringFromNullorString(DicLanguage, "CheckWIFICALFail");
			msgLan.CheckWIFICALSucc = GetstringFromNullorString(DicLanguage, "CheckWIFICALSucc");
		}

		/// <summary>
		/// Loads the Menu file into menuLan. The key menuFile starts with a lowercase letter while
		/// ConfigFile does not, and each must match its element exactly.
		/// </summary>
		public void LoadMenu()
		{
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "Menu" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);
			menuLan.menuFile = GetstringFromNullorString(DicLanguage, "menuFile");
			menuLan.ConfigFile = GetstringFromNullorString(DicLanguage, "ConfigFile");
			menuLan.AsyncConfig = GetstringFromNullorString(DicLanguage, "AsyncConfig");
			menuLan.OpenLog = GetstringFromNullorString(DicLanguage, "OpenLog");
			menuLan.OpenWorkPath = GetstringFromNullorString(DicLanguage, "OpenWorkPath");
			menuLan.ATCmd = GetstringFromNullorString(DicLanguage, "ATCmd");
			menuLan.menuAbout = GetstringFromNullorString(DicLanguage, "menuAbout");
			menuLan.Report = GetstringFromNullorString(DicLanguage, "Report");
		}

		/// <summary>
		/// Reads the Main file into DicLanguage without copying anything to a holder. Its strings
		/// are reachable only through the protected dictionary, and only until the next LoadX call
		/// clears it.
		/// </summary>
		public void LoadMain()
		{
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "Main" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);
		}

		/// <summary>
		/// Loads the WorkStation file into workStationLan, covering both the main form text and the
		/// configuration form text that follows FrmConfigText.
		/// </summary>
		public void LoadWorkStation()
		{
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "WorkStation" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);
			workStationLan.FormText = GetstringFromNullorString(DicLanguage, "FormText");
			workStationLan.BtnCheck = GetstringFromNullorString(DicLanguage, "BtnCheck");
			workStationLan.gbxProject = GetstringFromNullorString(DicLanguage, "gbxProject");
			workStationLan.lblserialPort = GetstringFromNullorString(DicLanguage, "lblserialPort");
			workStationLan.lblSSH = GetstringFromNullorString(DicLanguage, "lblSSH");
			workStationLan.lblnetworking = GetstringFromNullorString(DicLanguage, "lblnetworking");

			workStationLan.FrmConfigText = GetstringFromNullorString(DicLanguage, "FrmConfigText");
			workStationLan.chkTestToLocalDB = GetstringFromNullorString(DicLanguage, "chkTestToLocalDB");
			workStationLan.chkFlashBP = GetstringFromNullorString(DicLanguage, "chkFlashBP");
			workStationLan.chkATCmdUnLock = GetstringFromNullorString(DicLanguage, "chkATCmdUnLock");
			// This field is filled from the key CombinWorkstations, not chkCombinWorkstations, so
			// that is the element name the WorkStation file must use.
			workStationLan.chkCombinWorkstations = GetstringFromNullorString(DicLanguage, "CombinWorkstations");
			workStationLan.lblCheckVer = GetstringFromNullorString(DicLanguage, "lblCheckVer");
			workStationLan.lblCheckVerTime = GetstringFromNullorString(DicLanguage, "lblCheckVerTime");
			workStationLan.rbtnReset = GetstringFromNullorString(DicLanguage, "rbtnReset");
			workStationLan.rbtnOSDAndReset = GetstringFromNullorString(DicLanguage, "rbtnOSDAndReset");
			workStationLan.chkBank2PASS = GetstringFromNullorString(DicLanguage, "chkBank2PASS");
			workStationLan.chkconfirmMode = GetstringFromNullorString(DicLanguage, "chkconfirmMode");
			workStationLan.chktipRepeate = GetstringFromNullorString(DicLanguage, "chktipRepeate");
			workStationLan.chkcompareWithMainBoard = GetstringFromNullorString(DicLanguage, "chkcompareWithMainBoard");
			workStationLan.chkcompareWithIMEI2 = GetstringFromNullorString(DicLanguage, "chkcompareWithIMEI2");
			workStationLan.chkimei2CompareWithReadCCID = GetstringFromNullorString(DicLanguage, "chkimei2CompareWithReadCCID");
			workStationLan.chkswitchUserMode = GetstringFromNullorString(DicLanguage, "chkswitchUserMode");
			workStationLan.chksimlockcheck = GetstringFromNullorString(DicLanguage, "chksimlockcheck");
			workStationLan.chkiMSICheck = GetstringFromNullorString(DicLanguage, "chkiMSICheck");
			// Status405Msg, Status406Msg and Status409Msg are looked up by these literal names;
			// the digits are just part of each name.
			workStationLan.Status405Msg = GetstringFromNullorString(DicLanguage, "Status405Msg");
			workStationLan.Status406Msg = GetstringFromNullorString(DicLanguage, "Status406Msg");
			workStationLan.Status409Msg = GetstringFromNullorString(DicLanguage, "Status409Msg");
			workStationLan.TipRepeateMsg = GetstringFromNullorString(DicLanguage, "TipRepeateMsg");
			workStationLan.chkMDBVersion = GetstringFromNullorString(DicLanguage, "chkMDBVersion");
			workStationLan.lblMDBPassword = GetstringFromNullorString(DicLanguage, "lblMDBPassword");
			// KingKey is also read by LoadFuncTest and LoadWriteNumber, each from its own file, so
			// a language needs the element in all three files for the text to appear on every
			// screen.
			workStationLan.KingKey = GetstringFromNullorString(DicLanguage, "KingKey");
            workStationLan.lblCPECloseSSH = GetstringFromNullorString(DicLanguage, "lblCPECloseSSH");
        }

		/// <summary>
		/// Loads the FuncTest file into funcLan: captions for individual test actions, the one-key
		/// test controls and the settings form that follows FrmConfigText.
		/// </summary>
		public void LoadFuncTest()
		{
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "FuncTest" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);
			funcLan.ReadAPVer = GetstringFromNullorString(DicLanguage, "ReadAPVer");
			funcLan.ReadCPVer = GetstringFromNullorString(DicLanguage, "ReadCPVer");
			funcLan.ReadIMEI = GetstringFromNullorString(DicLanguage, "ReadIMEI");
			funcLan.ReadSN = GetstringFromNullorString(DicLanguage, "ReadSN");
			funcLan.ReadPCBASN = GetstringFromNullorString(DicLanguage, "ReadPCBASN");
			funcLan.ReadMAC = GetstringFromNullorString(DicLanguage, "ReadMAC");
			funcLan.ReadWIFIMAC = GetstringFromNullorString(DicLanguage, "ReadWIFIMAC");
			funcLan.ReadSSID = GetstringFromNullorString(DicLanguage, "ReadSSID");
			funcLan.ReadWIFIKEY = GetstringFromNullorString(DicLanguage, "ReadWIFIKEY");
			funcLan.ReadWIFIRSSI = GetstringFromNullorString(DicLanguage, "ReadWIFIRSSI");
			funcLan.ReadWIFI = GetstringFromNullorString(DicLanguage, "ReadWIFI");
			funcLan.Read5GWIFI = GetstringFromNullorString(DicLanguage, "Read5GWIFI");
			funcLan.ReadBand = GetstringFromNullorString(DicLanguage, "ReadBand");
			funcLan.ReadBanks = GetstringFromNullorString(DicLanguage, "ReadBanks");
			funcLan.ReadSIM = GetstringFromNullorString(DicLanguage, "ReadSIM");
			funcLan.ReadSD = GetstringFromNullorString(DicLanguage, "ReadSD");
			funcLan.ReadCharger = GetstringFromNullorString(DicLanguage, "ReadCharger");
			funcLan.ReadOLed = GetstringFromNullorString(DicLanguage, "ReadOLed");
			funcLan.ReadLed = GetstringFromNullorString(DicLanguage, "ReadLed");
			funcLan.ReadkeyTest = GetstringFromNullorString(DicLanguage, "ReadkeyTest");
			funcLan.RFCheck = GetstringFromNullorString(DicLanguage, "RFCheck");
			funcLan.RFRSSICheck = GetstringFromNullorString(DicLanguage, "RFRSSICheck");
			funcLan.ReadICCID = GetstringFromNullorString(DicLanguage, "ReadICCID");
			funcLan.OpenWIFICAL = GetstringFromNullorString(DicLanguage, "OpenWIFICAL");
			funcLan.OpenATE = GetstringFromNullorString(DicLanguage, "OpenATE");
			funcLan.CloseATE = GetstringFromNullorString(DicLanguage, "CloseATE");
			funcLan.CheckATE = GetstringFromNullorString(DicLanguage, "CheckATE");
			funcLan.BatteryCheck = GetstringFromNullorString(DicLanguage, "BatteryCheck");
			funcLan.LockPn = GetstringFromNullorString(DicLanguage, "LockPn");
			funcLan.UnLockPn = GetstringFromNullorString(DicLanguage, "UnLockPn");
			funcLan.ReadLockPn = GetstringFromNullorString(DicLanguage, "ReadLockPn");
			funcLan.Production = GetstringFromNullorString(DicLanguage, "Production");
			funcLan.NonProduction = GetstringFromNullorString(DicLanguage, "NonProduction");
			funcLan.ReadMode = GetstringFromNullorString(DicLanguage, "ReadMode");
			funcLan.CalBanks = GetstringFromNullorString(DicLanguage, "CalBanks");
			funcLan.NonCalBanks = GetstringFromNullorString(DicLanguage, "NonCalBanks");
			funcLan.ReadCalBanks = GetstringFromNullorString(DicLanguage, "ReadCalBanks");
			funcLan.Signalling = GetstringFromNullorString(DicLanguage, "Signalling");
			funcLan.NonSignalling = GetstringFromNullorString(DicLanguage, "NonSignalling");
			funcLan.ReadSignalling = GetstringFromNullorString(DicLanguage, "ReadSignalling");
			funcLan.ReadRSSI = GetstringFromNullorString(DicLanguage, "ReadRSSI");
			funcLan.ChargingCurrnt = GetstringFromNullorString(DicLanguage, "ChargingCurrnt");
			funcLan.Read5GWIFIMAC = GetstringFromNullorString(DicLanguage, "Read5GWIFIMAC");
			funcLan.Read5GWIFIKEY = GetstringFromNullorString(DicLanguage, "Read5GWIFIKEY");
			funcLan.Read5GSSID = GetstringFromNullorString(DicLanguage, "Read5GSSID");
			funcLan.Read5GWIFIRSSI = GetstringFromNullorString(DicLanguage, "Read5GWIFIRSSI");
			funcLan.Restart = GetstringFromNullorString(DicLanguage, "Restart");
			funcLan.Reset = GetstringFromNullorString(DicLanguage, "Reset");
			funcLan.onekeytesting = GetstringFromNullorString(DicLanguage, "onekeytesting");
			funcLan.status405 = GetstringFromNullorString(DicLanguage, "status405");
			funcLan.CheckScanValueFail = GetstringFromNullorString(DicLanguage, "CheckScanValueFail");
			funcLan.OledOn = GetstringFromNullorString(DicLanguage, "OledOn");
			funcLan.OledOff = GetstringFromNullorString(DicLanguage, "OledOff");
			funcLan.OledPass = GetstringFromNullorString(DicLanguage, "OledPass");
			funcLan.OledFail = GetstringFromNullorString(DicLanguage, "OledFail");
			// The led keys begin with a lowercase letter while the Oled keys above begin with an
			// uppercase one; element names must follow each exactly.
			funcLan.ledOn = GetstringFromNullorString(DicLanguage, "ledOn");
			funcLan.ledOff = GetstringFromNullorString(DicLanguage, "ledOff");
			funcLan.ledPass = GetstringFromNullorString(DicLanguage, "ledPass");
			funcLan.ledFail = GetstringFromNullorString(DicLanguage, "ledFail");
			funcLan.KeyTest = GetstringFromNullorString(DicLanguage, "KeyTest");
			funcLan.ExistKeyTest = GetstringFromNullorString(DicLanguage, "ExistKeyTest");
			funcLan.ReTest = GetstringFromNullorString(DicLanguage, "ReTest");

			funcLan.FrmText = GetstringFromNullorString(DicLanguage, "FrmText");
			funcLan.lblOnekeyTestResult = GetstringFromNullorString(DicLanguage, "lblOnekeyTestResult");
			funcLan.btnOnekeyTest = GetstringFromNullorString(DicLanguage, "btnOnekeyTest");
			// lblserialPort, lblSSH and lblnetworking are also read by LoadWorkStation,
			// LoadWriteNumber and LoadCompareTool. Each of those files must repeat them, because
			// every load starts from an empty dictionary.
			funcLan.lblserialPort = GetstringFromNullorString(DicLanguage, "lblserialPort");
			funcLan.lblSSH = GetstringFromNullorString(DicLanguage, "lblSSH");
			funcLan.lblnetworking = GetstringFromNullorString(DicLanguage, "lblnetworking");

			funcLan.FrmConfigText = GetstringFromNullorString(DicLanguage, "FrmConfigText");
			funcLan.btnOK = GetstringFromNullorString(DicLanguage, "btnOK");
			funcLan.btnCancel = GetstringFromNullorString(DicLanguage, "btnCancel");
			funcLan.chkuseMDB = GetstringFromNullorString(DicLanguage, "chkuseMDB");
			funcLan.ATUnLock = GetstringFromNullorString(DicLanguage, "ATUnLock");
			funcLan.CombinWorkstations = GetstringFromNullorString(DicLanguage, "CombinWorkstations");
			funcLan.FlashBP = GetstringFromNullorString(DicLanguage, "FlashBP");
			funcLan.MDBVersionAbove2007 = GetstringFromNullorString(DicLanguage, "MDBVersionAbove2007");
			funcLan.TabOnekey = GetstringFromNullorString(DicLanguage, "TabOnekey");
			funcLan.TabSingle = GetstringFromNullorString(DicLanguage, "TabSingle");
			funcLan.CheckItem = GetstringFromNullorString(DicLanguage, "CheckItem");
			funcLan.ConfirmUserMode = GetstringFromNullorString(DicLanguage, "ConfirmUserMode");
			funcLan.Bank2Pass = GetstringFromNullorString(DicLanguage, "Bank2Pass");
			funcLan.VoltageCail = GetstringFromNullorString(DicLanguage, "VoltageCail");
			funcLan.NewVerForKeytest = GetstringFromNullorString(DicLanguage, "NewVerForKeytest");
			// USBWaitTime and the other WaitTime entries are read as text like every other key;
			// nothing here parses them as numbers.
			funcLan.USBWaitTime= GetstringFromNullorString(DicLanguage, "USBWaitTime");
			funcLan.CPEKeyTestNum = GetstringFromNullorString(DicLanguage, "CPEKeyTestNum");
			funcLan.KeyTestWaitTime = GetstringFromNullorString(DicLanguage, "KeyTestWaitTime");
			funcLan.OledTestWaitTime = GetstringFromNullorString(DicLanguage, "OledTestWaitTime");
			funcLan.ledTestWaitTime = GetstringFromNullorString(DicLanguage, "ledTestWaitTime");
			funcLan.LEDSyncCP = GetstringFromNullorString(DicLanguage, "LEDSyncCP");
			funcLan.DialogTips = GetstringFromNullorString(DicLanguage, "DialogTips");
			funcLan.DialogTipsWaitTime = GetstringFromNullorString(DicLanguage, "DialogTipsWaitTime");
			funcLan.MACSplit = GetstringFromNullorString(DicLanguage, "MACSplit");
			funcLan.lblCPEP01 = GetstringFromNullorString(DicLanguage, "lblCPEP01");
			funcLan.lblCPEP02 = GetstringFromNullorString(DicLanguage, "lblCPEP02");
			funcLan.chkLanMAC = GetstringFromNullorString(DicLanguage, "chkLanMAC");
			funcLan.KingKey = GetstringFromNullorString(DicLanguage, "KingKey");
			funcLan.U26cKeyTest = GetstringFromNullorString(DicLanguage, "U26cKeyTest");
			funcLan.CP_Restart_SyncAP = GetstringFromNullorString(DicLanguage, "CP_Restart_SyncAP");
			funcLan.CP_Reset_SyncAP = GetstringFromNullorString(DicLanguage, "CP_Reset_SyncAP");
			funcLan.lblCPEOpenSSH = GetstringFromNullorString(DicLanguage, "lblCPEOpenSSH");
		}

		/// <summary>
		/// Loads the WriteNumber file into wnLan: captions for the write and read-back actions,
		/// version checks and the option settings.
		/// </summary>
		public void LoadWriteNumber()
		{
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "WriteNumber" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);
			wnLan.lblserialPort = GetstringFromNullorString(DicLanguage, "lblserialPort");
			wnLan.lblSSH = GetstringFromNullorString(DicLanguage, "lblSSH");
			wnLan.lblnetworking = GetstringFromNullorString(DicLanguage, "lblnetworking");

			wnLan.FrmText = GetstringFromNullorString(DicLanguage, "FrmText");
			wnLan.OnekeyWrite = GetstringFromNullorString(DicLanguage, "OnekeyWrite");
			wnLan.WritePCBASN = GetstringFromNullorString(DicLanguage, "WritePCBASN");
			wnLan.WriteSN = GetstringFromNullorString(DicLanguage, "WriteSN");
			wnLan.WriteMAC = GetstringFromNullorString(DicLanguage, "WriteMAC");
			wnLan.WriteIMEI = GetstringFromNullorString(DicLanguage, "WriteIMEI");
			wnLan.WriteWIFIMAC = GetstringFromNullorString(DicLanguage, "WriteWIFIMAC");
			wnLan.Write5GWIFIMAC = GetstringFromNullorString(DicLanguage, "Write5GWIFIMAC");

			wnLan.OnekeyRead = GetstringFromNullorString(DicLanguage, "OnekeyRead");
			wnLan.ReadPCBASN = GetstringFromNullorString(DicLanguage, "ReadPCBASN");
			wnLan.ReadSN = GetstringFromNullorString(DicLanguage, "ReadSN");
			wnLan.ReadMAC = GetstringFromNullorString(DicLanguage, "ReadMAC");
			wnLan.ReadIMEI = GetstringFromNullorString(DicLanguage, "ReadIMEI");
			wnLan.ReadWIFIMAC = GetstringFromNullorString(DicLanguage, "ReadWIFIMAC");
			wnLan.Read5GWIFIMAC = GetstringFromNullorString(DicLanguage, "Read5GWIFIMAC");

			wnLan.CPVersion = GetstringFromNullorString(DicLanguage, "CPVersion");
			wnLan.CPVerTime = GetstringFromNullorString(DicLanguage, "CPVerTime");
			wnLan.APVersion = GetstringFromNullorString(DicLanguage, "APVersion");
			wnLan.ReadVersion = GetstringFromNullorString(DicLanguage, "ReadVersion");
			wnLan.ReadAPVersion = GetstringFromNullorString(DicLanguage, "ReadAPVersion");
			wnLan.btnRestart = GetstringFromNullorString(DicLanguage, "btnRestart");
			wnLan.btnReset = GetstringFromNullorString(DicLanguage, "btnReset");
			wnLan.btnProduction = GetstringFromNullorString(DicLanguage, "btnProduction");
			wnLan.btnNonProduction = GetstringFromNullorString(DicLanguage, "btnNonProduction");
			wnLan.ReadMode = GetstringFromNullorString(DicLanguage, "ReadMode");
			wnLan.lblWriteType = GetstringFromNullorString(DicLanguage, "lblWriteType");
			wnLan.btnOK = GetstringFromNullorString(DicLanguage, "btnOK");
			wnLan.btnCancel = GetstringFromNullorString(DicLanguage, "btnCancel");
			wnLan.ATUnLock = GetstringFromNullorString(DicLanguage, "ATUnLock");
			wnLan.FlashBP = GetstringFromNullorString(DicLanguage, "FlashBP");
			wnLan.MDBVersionAbove2007 = GetstringFromNullorString(DicLanguage, "MDBVersionAbove2007");
			wnLan.RecordToMDB = GetstringFromNullorString(DicLanguage, "RecordToMDB");
			wnLan.WriteNum = GetstringFromNullorString(DicLanguage, "WriteNum");
			wnLan.Other = GetstringFromNullorString(DicLanguage, "Other");
			// Underscored keys such as W_SN_after_PCBASN are ordinary element names; XML allows
			// underscores in tags, so they need no escaping.
			wnLan.W_SN_after_PCBASN = GetstringFromNullorString(DicLanguage, "W_SN_after_PCBASN");
			wnLan.W_MAC_after_PCBASN = GetstringFromNullorString(DicLanguage, "W_MAC_after_PCBASN");
			wnLan.W_WIFIMAC_after_PCBASN = GetstringFromNullorString(DicLanguage, "W_WIFIMAC_after_PCBASN");
			wnLan.W_MAC_after_SN = GetstringFromNullorString(DicLanguage, "W_MAC_after_SN");
			// defaut_mac_prefix must be spelled in the file exactly as it is here.
			wnLan.defaut_mac_prefix = GetstringFromNullorString(DicLanguage, "defaut_mac_prefix");
			wnLan.Read_DB_fileName = GetstringFromNullorString(DicLanguage, "Read_DB_fileName");
			wnLan.Read_DB_tableName = GetstringFromNullorString(DicLanguage, "Read_DB_tableName");
			wnLan.gbxCheck = GetstringFromNullorString(DicLanguage, "gbxCheck");
			wnLan.CalibrateAfterOnekeyW = GetstringFromNullorString(DicLanguage, "CalibrateAfterOnekeyW");
			wnLan.Check_CpVer_Before_Onekey_W = GetstringFromNullorString(DicLanguage, "Check_CpVer_Before_Onekey_W");
			wnLan.Check_ApVer_Before_Onekey_W = GetstringFromNullorString(DicLanguage, "Check_ApVer_Before_Onekey_W");
			wnLan.ReadIMEI_Before_Onekey_W = GetstringFromNullorString(DicLanguage, "ReadIMEI_Before_Onekey_W");
			wnLan.Restart_After_Onekey_W = GetstringFromNullorString(DicLanguage, "Restart_After_Onekey_W");
			wnLan.Reset_After_Onekey_W = GetstringFromNullorString(DicLanguage, "Reset_After_Onekey_W");
			wnLan.CP_Restart_SyncAP = GetstringFromNullorString(DicLanguage, "CP_Restart_SyncAP");
			wnLan.CP_Reset_SyncAP = GetstringFromNullorString(DicLanguage, "CP_Reset_SyncAP");
			wnLan.ProductionMode_After_Onekey_W = GetstringFromNullorString(DicLanguage, "ProductionMode_After_Onekey_W");
			wnLan.DialogTips = GetstringFromNullorString(DicLanguage, "DialogTips");
			wnLan.DialogTipsWaitTime = GetstringFromNullorString(DicLanguage, "DialogTipsWaitTime");
			wnLan.MACSplit = GetstringFromNullorString(DicLanguage, "MACSplit");
			wnLan.CosurFocus = GetstringFromNullorString(DicLanguage, "CosurFocus");
			wnLan.ResetWaitTime = GetstringFromNullorString(DicLanguage, "ResetWaitTime");
			wnLan.ChkClearUI = GetstringFromNullorString(DicLanguage, "ChkClearUI");
			wnLan.chkLanMAC = GetstringFromNullorString(DicLanguage, "chkLanMAC");

			// platForm has an uppercase F in the middle, so an element named platform would not
			// match.
			wnLan.platForm = GetstringFromNullorString(DicLanguage, "platForm");
			wnLan.Version = GetstringFromNullorString(DicLanguage, "Version");
			wnLan.lblCheckVer = GetstringFromNullorString(DicLanguage, "lblCheckVer");
			wnLan.lblCheckVerTime = GetstringFromNullorString(DicLanguage, "lblCheckVerTime");
			wnLan.lblCheckAPVer = GetstringFromNullorString(DicLanguage, "lblCheckAPVer");
			wnLan.lblReadVer = GetstringFromNullorString(DicLanguage, "lblReadVer");
			wnLan.lblRestartCP = GetstringFromNullorString(DicLanguage, "lblRestartCP");
			wnLan.lblRestartAP = GetstringFromNullorString(DicLanguage, "lblRestartAP");
			wnLan.lblReadAPVer = GetstringFromNullorString(DicLanguage, "lblReadAPVer");
			wnLan.lblResetCP = GetstringFromNullorString(DicLanguage, "lblResetCP");
			wnLan.lblResetAP = GetstringFromNullorString(DicLanguage, "lblResetAP");
			wnLan.KingKey = GetstringFromNullorString(DicLanguage, "KingKey");
			wnLan.lblCPEOpenSSH = GetstringFromNullorString(DicLanguage, "lblCPEOpenSSH");
		}

		/// <summary>
		/// Loads the CompareTool file into compareToolLan, fourteen strings in all.
		/// </summary>
		public void LoadCompareTool()
		{
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "CompareTool" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);

			compareToolLan.lblSSH = GetstringFromNullorString(DicLanguage, "lblSSH");
			compareToolLan.lblserialPort = GetstringFromNullorString(DicLanguage, "lblserialPort");
			compareToolLan.lblnetworking = GetstringFromNullorString(DicLanguage, "lblnetworking");
			// Length is only a key name here; it has nothing to do with the length of a string or
			// collection.
			compareToolLan.Length = GetstringFromNullorString(DicLanguage, "Length");

			compareToolLan.CheckItem = GetstringFromNullorString(DicLanguage, "CheckItem");
			compareToolLan.DeviceItem = GetstringFromNullorString(DicLanguage, "DeviceItem");
			compareToolLan.PackageBoxItem = GetstringFromNullorString(DicLanguage, "PackageBoxItem");
			compareToolLan.BatteryItem = GetstringFromNullorString(DicLanguage, "BatteryItem");
			compareToolLan.Append1Item = GetstringFromNullorString(DicLanguage, "Append1Item");
			compareToolLan.Append2Item = GetstringFromNullorString(DicLanguage, "Append2Item");
			compareToolLan.MainBoardItem = GetstringFromNullorString(DicLanguage, "MainBoardItem");
			compareToolLan.Result = GetstringFromNullorString(DicLanguage, "Result");
			compareToolLan.HasBindChargeSN = GetstringFromNullorString(DicLanguage, "HasBindChargeSN");
			compareToolLan.DataConsistency = GetstringFromNullorString(DicLanguage, "DataConsistency");
		}

		/// <summary>
		/// Loads the Upgrade file into upgradeLan. Unlike the other loads, it replaces the holder
		/// first, so upgradeLan is null until this runs once, and each run hands out a new object
		/// instead of updating the old one.
		/// </summary>
		public void LoadUpgradeLan()
		{
			// The object is created before the file is read, so a failed read still leaves
			// upgradeLan non-null but with no text set by this call.
			upgradeLan = new UpgradeLan();
			string tmpStr = AppDomain.CurrentDomain.BaseDirectory + "Languages\\" + "Upgrade" + lanType.ToString() + ".xml";
			XmlLoad(tmpStr);
			upgradeLan.SSHKingKey = GetstringFromNullorString(DicLanguage, "SSHKingKey");
			upgradeLan.MD5Check = GetstringFromNullorString(DicLanguage, "MD5Check");
			upgradeLan.OpenSSH = GetstringFromNullorString(DicLanguage, "OpenSSH");
			upgradeLan.DropbearMode = GetstringFromNullorString(DicLanguage, "DropbearMode");
			upgradeLan.allClean = GetstringFromNullorString(DicLanguage, "allClean");
			upgradeLan.btnStart = GetstringFromNullorString(DicLanguage, "btnStart");
			// The Tips keys share a prefix but are separate entries; each missing one becomes an
			// empty string on its own.
			upgradeLan.TipsTransferFile = GetstringFromNullorString(DicLanguage, "TipsTransferFile");
			upgradeLan.TipsTransferFileEnd = GetstringFromNullorString(DicLanguage, "TipsTransferFileEnd");
			upgradeLan.TipsTransferFileSucc = GetstringFromNullorString(DicLanguage, "TipsTransferFileSucc");
			upgradeLan.TipsTransferFileFail = GetstringFromNullorString(DicLanguage, "TipsTransferFileFail");

			// downLoadFileFail keeps its mixed case in the lookup, so the element must be spelled
			// the same way.
			upgradeLan.downLoadFileFail = GetstringFromNullorString(DicLanguage, "downLoadFileFail");
			upgradeLan.UpgradeVer = GetstringFromNullorString(DicLanguage, "UpgradeVer");
			upgradeLan.updateStart = GetstringFromNullorString(DicLanguage, "updateStart");
			upgradeLan.updateFail = GetstringFromNullorString(DicLanguage, "updateFail");
			upgradeLan.updateSucc = GetstringFromNullorString(DicLanguage, "updateSucc");

			upgradeLan.DefaultStart = GetstringFromNullorString(DicLanguage, "DefaultStart");
			upgradeLan.DefaultFail = GetstringFromNullorString(DicLanguage, "DefaultFail");
			upgradeLan.DefaultSucc = GetstringFromNullorString(DicLanguage, "DefaultSucc");

			upgradeLan.FactoryStart = GetstringFromNullorString(DicLanguage, "FactoryStart");
			upgradeLan.FactoryFail = GetstringFromNullorString(DicLanguage, "FactoryFail");
			upgradeLan.FactorySucc = GetstringFromNullorString(DicLanguage, "FactorySucc");

			upgradeLan.ApCpStart = GetstringFromNullorString(DicLanguage, "ApCpStart");
			upgradeLan.ApCpFail = GetstringFromNullorString(DicLanguage, "ApCpFail");
			upgradeLan.ApCpSucc = GetstringFromNullorString(DicLanguage, "ApCpSucc");
        }

		/// <summary>
		/// Looks up obj in the given dictionary and returns its text, or an empty string when the
		/// key is absent, so a missing entry never yields null. A null dictionary throws, and so
		/// does a null key, from ContainsKey. Example: with DicLanguage holding only FormText,
		/// asking for FormText returns its text, while asking for BtnCheck returns an empty string.
		/// </summary>
		public string GetstringFromNullorString(Dictionary<string, string> dicLanguage, string obj)
		{
			// The check uses the dictionary's own comparer, which for DicLanguage is
			// case-sensitive ordinal, so ReadSn does not find ReadSN.
			if (!dicLanguage.ContainsKey(obj))
				return "";
			else
				return dicLanguage[obj];
		}
	}
}
