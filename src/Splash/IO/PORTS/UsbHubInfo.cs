namespace Splash.IO.PORTS
{
    public struct UsbHubInfo
    {
        /// <summary>
        /// @@ pnp device ID
        /// </summary>
        public string PNPDeviceID;
        /// <summary>
        /// Name and Status are display text for the hub as reported by the system.
        /// </summary>
        public string Name;
        public string Status;
    }
}
