namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// WIFI 模式，按数值保存在配置 wifiMode 中。
    /// </summary>
    public enum WIFIModeType
    {
        G24 = 0,        //默认2.4G
        G24_5G = 1      //2.4G + 5G
    }
}
