namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// 提示信息级别。
    /// </summary>
    public enum MsgType
    {
        Info,
        Error
    }
}
