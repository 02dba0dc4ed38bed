/*
 * Holds a hub's node data and connection data together as one copyable value.
 */
using System.Management;
using Microsoft.Win32.SafeHandles;

namespace Splash.IO.PORTS
{
    public struct ExternalHubInfo
    {
        public UsbNodeInformation NodeInfo;
        public UsbNodeConnectionInformation NodeConnectionInfo;
    }
}
