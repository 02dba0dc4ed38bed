using System.Linq;

namespace Splash.IO.PORTS
{
    /// <summary>
    /// UsbPipeInfo
    /// </summary>
    public struct UsbPipeInfo
    {
        // The DeviceBus schedule offset
        public uint ScheduleOffset;
        //[Always 0x5]
        public byte bDescriptorType;
        //[D7 high only BIT_MASK 0x80]
        public byte bEndpointAddress;
        //[D1~D0 in wMaxPacketSize Control BIT_MASK 0x0 include 0x1 and 0x2,but GetLastError=1,there is no ep ]
        public byte bmAttributes;
        //[D10~D0 BIT_MASK 0x7FF,In SSS bEndpointAddress=2 D12~D11 Multiple Transactions mode 1~3; SSS remiandbit is busrt packets n<16]
        public ushort wMaxPacketSize;
        //[For Isochronous endpoints,this value must be in the range from 1 to 16.]
        public byte bInterval;
    }
}
