/*
 * Columns by which a database lookup selects a row, one per identifier kind.
 */
namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// 数据库查询所用的关键列。
    /// </summary>
    public enum SelectCondition
    {
        IMEI,
        PCBASN,
        SN,
        MAC,
        ESIM1,
        ESIM2,
        ESIM3
    }
}
