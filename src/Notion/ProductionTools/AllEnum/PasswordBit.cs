namespace Notion.ProductionTools.AllEnum
{
    /// <summary>
    /// 由 IMEI 计算的解锁密码位数。
    /// </summary>
    public enum PasswordBit
    {
        Bit8 = 8,
        Bit16 = 16
    }
}
