using System.Collections.Generic;

namespace Splash.IO.PORTS
{
    /// <summary>
    /// One of these describes one hub port and the device attached to it, if any.
    /// </summary>
    public struct UsbNodeConnectionInformation
    {
        /// <summary>
        /// windows reported device path
        /// </summary>
        public string DevicePath;
        // Port number on the parent hub
        public int ConnectionIndex;
        // [Descriptor for the attached device]
        public UsbDeviceDescriptor DeviceDescriptor;
        // [Current configuration value]
        public byte CurrentConfigurationValue;
        // sameas UsbDeviceSpeed
        public byte Speed;
        // [If TRUE, device has attached children (ie, it's a hub)]
        public bool DeviceIsHub;
        // [Device address]
        public int DeviceAddress;
        // [Number of open pipes (not including the always-present default control pipe)]
        public int NumberOfOpenPipes;
        // [Usb Connection Status]
        public USB_CONNECTION_STATUS ConnectionStatus;
        /// <summary>
        /// Holds one entry per open pipe, so its count should match NumberOfOpenPipes.
        /// </summary>
        public List<UsbPipeInfo> PipeList;
    }
}
