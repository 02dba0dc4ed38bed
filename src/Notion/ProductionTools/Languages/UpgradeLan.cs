/*
 * Holds the upgrade screen's texts as public string fields: option and button labels, file
 * transfer tips, and Start, Fail and Succ messages for several steps. Every field starts as an
 * empty string, so any text the loader leaves unset shows as blank instead of null.
 */
namespace Notion.ProductionTools.Languages
{
    /// <summary>
    /// 升级界面的文字，由 Language.LoadUpgradeLan 从 Upgrade&lt;语言&gt;.xml 填充。
    /// </summary>
    public class UpgradeLan
    {
        public string SSHKingKey = "";
        public string MD5Check = "";
        public string OpenSSH = "";
        public string DropbearMode = "";
        public string allClean = "";
        public string btnStart = "";
        public string TipsTransferFile = "";
        public string TipsTransferFileEnd = "";
        public string TipsTransferFileSucc = "";
        public string TipsTransferFileFail = "";
        public string downLoadFileFail = "";
        public string UpgradeVer = "";
        public string updateStart = "";
        public string updateFail = "";
        public string updateSucc = "";
        public string DefaultStart = "";
        public string DefaultFail = "";
        public string DefaultSucc = "";
        public string FactoryStart = "";
        public string FactoryFail = "";
        public string FactorySucc = "";
        public string ApCpStart = "";
        public string ApCpFail = "";
        public string ApCpSucc = "";
    }
}
