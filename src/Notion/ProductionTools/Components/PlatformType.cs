namespace Notion.ProductionTools.Components
{
    /// <summary>
    /// 平台类型。平台下拉框按 PlatformType.xml 的顺序列出平台（不含 TypeAltair、TypeAltairMTK），
    /// 并把 SelectedIndex 直接当作枚举值，所以可选平台从 0 起按列表顺序编号，两个 Altair 平台放在最后。
    /// 配置 PlateForm 按数值保存。
    /// </summary>
    public enum PlatformType
    {
        UnKnown = -1,
        Type3601POC = 0,
        Type1802,
        Type1802MTK,
        Type1802S,
        Type1802SMTK,
        Type1826,
        Type1826MTK,
        TypeMTK,
        TypeCPE,
        Type1803,
        Type1803MTK,
        Type1903L,
        Type1903SC,
        TypeAltair,
        TypeAltairMTK
    }
}
