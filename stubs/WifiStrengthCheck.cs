// Stand-in for the Windows Wi-Fi signal check (Components.WifiStrengthCheck): the real one measures the
// device's Wi-Fi from the PC's own WLAN adapter through the Windows Wi-Fi host, which these machines do
// not have. It lets PlatService.ReadWifiStrength run and reports that no Wi-Fi adapter is available here.
namespace Notion.ProductionTools.Components
{
    public class WifiStrengthCheck
    {
        private static WifiStrengthCheck instance = new WifiStrengthCheck();

        public static WifiStrengthCheck GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Always false: no Wi-Fi adapter is available to measure ssid's signal from.
        /// </summary>
        public bool ReadWifiStrength(string ssid, string key, ref int strength, ref string msg)
        {
            strength = 0;
            msg = "No Wi-Fi adapter available on this machine (Windows Wi-Fi host not present): cannot measure [" + ssid + "].";
            return false;
        }
    }
}
