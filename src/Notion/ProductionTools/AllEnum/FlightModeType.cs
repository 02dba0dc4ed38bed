/*
 * Device flight-mode states; UnKnown (-1) stands for a state not yet determined.
 */
namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// 飞行模式状态。
    /// </summary>
    public enum FlightModeType
    {
        UnKnown = -1,
        FlightMode = 1,
        NonFlightMode = 0
    }
}
