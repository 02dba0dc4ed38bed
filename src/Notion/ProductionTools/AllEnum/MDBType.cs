namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// Access 文件格式：V2003 用 Jet 4.0，其余用 ACE 12.0。
    /// </summary>
    public enum MDBType
    {
        V2003 = 0,
        V2007 = 1
    }
}
