/*
 * Signalling mode states; FrmMain sets UnKnown (-1) before calling ReadSinagle and prints whatever
 * value results.
 */
namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// 信令（校准/非信令测试）模式。
    /// </summary>
    public enum SinagleModeType
    {
        UnKnown = -1,
        SinagleMode = 1,
        NonSinagleMode = 0
    }
}
