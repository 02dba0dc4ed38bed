namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// SIM 卡槽：切卡（Switch_card）时选择的实体 SIM 或 eSIM。
    /// </summary>
    public enum SimCardType
    {
        Unknown = -1,
        SIM = 0,
        SIM2 = 1,
        ESIM1 = 2,
        ESIM2 = 3,
        ESIM3 = 4
    }
}
