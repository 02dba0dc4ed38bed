/*
 * A plain settings object holding seven public boolean flags, one per identifier field, with no
 * logic of its own.
 */
namespace Notion.ProductionTools.Config
{
    public class AutoClear
    {
        public AutoClear()
        {
        }

        public bool pcbasn;
        public bool sn;
        public bool imei;
        public bool mac;
        public bool wifimac;
        public bool g5wifimac;
        public bool brlanIP;
    }
}
