namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// 界面语言。名称即语言文件后缀（如 Languages\MsgChinese.xml）并按名称保存在配置 Language 中；值为语言下拉框序号加 1。
    /// </summary>
    public enum LanguageType
    {
        Chinese = 1,
        English = 2
    }
}
