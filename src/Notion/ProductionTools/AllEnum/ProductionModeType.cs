/*
 * Production-mode states; callers in FrmMain start from UnKnown (-1), so a read that leaves the
 * value unset prints UnKnown.
 */
namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// 生产模式（PROD=1）与非生产模式（PROD=0）。
    /// </summary>
    public enum ProductionModeType
    {
        UnKnown = -1,
        ProductionMode = 1,
        NonProductionMode = 0
    }
}
