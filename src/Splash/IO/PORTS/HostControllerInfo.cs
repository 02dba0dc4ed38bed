/*
 * Holds a host controller's PnP device ID, name and driver key name.
 */
namespace Splash.IO.PORTS
{
    public struct HostControllerInfo
    {
        public string PNPDeviceID;
        public string Name;
        // [DriverKeyName]\0
        public string HcdDriverKeyName;
    }
}
