namespace Splash.IO.PORTS
{
    public struct UsbNodeInformation
    {
        /// <summary>
        /// DevicePath is the hub path used to open the hub for queries.
        /// </summary>
        public string DevicePath;
        /// <summary>
        /// @@ pnp device ID
        /// </summary>
        public string PNPDeviceID;
        public string Name;
        public USB_HUB_NODE NodeType;
        public bool HubIsBusPowered;
        /// <summary>
        /// Ports on the hub are numbered 1 through NumberOfPorts.
        /// </summary>
        public int NumberOfPorts;
        public short HubCharacteristics;
        public byte PowerOnToPowerGood;
        public byte HubControlCurrent;
        /* Number of interfaces in the current configuration */
        public int NumberOfInterfaces;
    }
}
