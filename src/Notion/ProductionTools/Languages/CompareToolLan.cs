/*
 * Holds a set of text values as public string fields with no behaviour; every field starts null
 * until some other code assigns it.
 */
namespace Notion.ProductionTools.Languages
{
    public class CompareToolLan
    {
        public string lblserialPort;
        public string lblSSH;
        public string lblnetworking;
        public string Length;
        public string CheckItem;
        public string DeviceItem;
        public string PackageBoxItem;
        public string BatteryItem;
        public string Append1Item;
        public string Append2Item;
        public string MainBoardItem;
        public string Result;
        public string HasBindChargeSN;
        public string DataConsistency;
    }
}
