/*
 * Holds string-valued expected values and hold flags for device check items: versions,
 * identifiers, 2.4G and 5G Wi-Fi, RSSI and SIM entries. The constructor runs Clear, so the fields
 * it lists start as empty strings. Fields with no initializer that Clear does not set start as
 * null. GetCheckWIFI_Hold is the only logic, turning the 2.4G or 5G Wi-Fi hold string into a
 * number.
 */
using System;

namespace Notion.ProductionTools.Config
{
    public class CompareItem
    {
        #region Const
        public string CheckCPVer="";
        public string CheckCPVerTime="";
        public string CheckAPVer = "";
        public string CheckIMEI = "";
        public string CheckSN = "";
        public string CheckPCBASN = "";
        public string CheckMAC = "";
        public string CheckWifiMAC = "";
        public string CheckICCID = "";
        /// <summary>
        /// CheckVICCID has no initializer and Clear does not set it, so it stays null until
        /// assigned; the same holds for every other field here declared without an initializer.
        /// </summary>
        public string CheckVICCID;
        public string CheckWifiKey = "";
        public string CheckWifiKey_IMEI8;
        public string CheckSSID = "";
        public string CheckSSIDSuffix;
        public string CheckBand = "";
        public string CheckBandLte;

        public string Check5GWifiMac = "";
        public string Check5GWifiKey = "";
        public string Check5GSSID = "";
        public string Check5GWIFI_Hold = "";

        public string Check2GRSSI = "";
        public string Check3GRSSI = "";
        public string Check4GRSSI = "";
        public string CheckRSSI_Hold = "";
        public string CheckRSSI;
        public string CheckWIFI_Hold = "";
        public string CheckAPVerTime = "";
        public string CheckCPVerOwn = "";
        public string CheckCPVerTimeOwn = "";
        public string CheckAPVerOwn = "";
        public string CheckAPVerTimeOwn = "";
        public string CheckeSIM1_Hold;
        public string CheckeSIM2_Hold;
        public string CheckeSIM3_Hold;
        public string CheckSIM_Hold;
        public string CheckMSISDN;
        public string CheckMMI_Hold;
        public string CheckBatteryPower_Hold;

        #endregion

        public string CheckSIM="";
        public string CheckSD = "";

        public CompareItem()
        {
            Clear();
        }

        /// <summary>
        /// Resets only the fields it lists; it is private and called only from the constructor, so
        /// callers cannot reset an instance through it after use.
        /// </summary>
        private void Clear()
        {
            CheckCPVer = "";
            CheckCPVerTime = "";
            CheckAPVer = "";
            CheckAPVerTime = "";
            CheckCPVerOwn = "";
            CheckCPVerTimeOwn = "";
            CheckAPVerOwn = "";
            CheckAPVerTimeOwn = "";
            CheckIMEI = "";
            CheckSN = "";
            CheckPCBASN = "";
            CheckMAC = "";
            CheckWifiMAC = "";
            CheckICCID = "";
            CheckWifiKey = "";
            CheckSSID = "";
            CheckBand = "";
            CheckWIFI_Hold = "";

            Check5GWifiMac = "";
            Check5GWifiKey = "";
            Check5GSSID = "";
            Check5GWIFI_Hold = "";

            Check2GRSSI = "";
            Check3GRSSI = "";
            Check4GRSSI = "";
            CheckRSSI_Hold = "";
            CheckSIM = "";
            CheckSD = "";
        }
        /// <summary>
        /// Case <TestResult WIFI_Hold="Y"/>.
        /// </summary>
        /// <returns>
        /// Case <TestResult WIFI_Hold="3"/> return 3(Wifi Pass).
        /// Case <TestResult WIFI_Hold="4"/> return 4(Wifi Fail).
        /// Case <TestResult WIFI_Hold="N"/> return 0(Wifi Init Value).
        /// </returns>
        public int GetCheckWIFI_Hold(bool is5G)
        {
            // Picks the 5G or the 2.4G hold string and converts it with Convert.ToInt32; for
            // example "3" gives 3 and "4" gives 4, while "N" or "Y" throws FormatException, caught
            // below.
            try
            {
                if (is5G)
                {
                    return Convert.ToInt32(Check5GWIFI_Hold);
                }
                else
                {
                    return Convert.ToInt32(CheckWIFI_Hold);
                }
                
            }
            catch
            {
                // Any conversion failure, whether a format error or a value outside the Int32
                // range such as "99999999999", yields 0, the same result as an explicit "0" or a
                // null field.
                return 0;
            }
            
        }

    }
}
