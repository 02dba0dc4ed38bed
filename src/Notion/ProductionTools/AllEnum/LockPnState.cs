namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// 锁网（PN 锁）状态。
    /// </summary>
    public enum LockPnState
    {
        UnKnown = -1,
        UnLOCK = 0,
        LOCKED = 1
    }
}
