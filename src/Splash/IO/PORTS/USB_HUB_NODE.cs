/*
 * Names the node type held in UsbNodeInformation.NodeType, backed by uint.
 */
namespace Splash.IO.PORTS
{
    public enum USB_HUB_NODE : uint
    {
        UsbHub=0,
        UsbMIParent=1
    } 
}
