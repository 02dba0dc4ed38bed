using System;

namespace Splash.IO.PORTS
{
    /// <summary>
    /// UsbVersion and DeviceVersion are strings converted from BCD fields, e.g. 0x0200 is shown as
    /// 2.00.
    /// </summary>
    public struct UsbDeviceDescriptor
    {
        /// <summary>
        /// For a device descriptor this byte is 1.
        /// </summary>
        public byte bDescriptorType;
        //[Expressed in Binary-Coded Decimal]
        public string UsbVersion ;
        //[Class is specified in the interface descriptor]
        public byte bDeviceClass;
        //[Subclass is specified in the interface descriptor]
        public byte bDeviceSubClass;
        //[Protocol is specified in the interface descriptor]
        public byte bDeviceProtocol;
        //[The default size in the UsbSpec,can modified in the FW,0x40 for 2.0 HS,0x10 for 3.0 SSS;only(8,16,32,64) are valid]
        public byte bMaxPacketSize0;
        //[The USB-IF assigned VID]
        public UInt16 idVendor;
        //[The vendor assigned PID]
        public UInt16 idProduct;
        //[BCD device version number]
        public string DeviceVersion;
        //[The index of the string descriptor describing Manufacturer]
        public string Manufacturer;
        //[The index of the string descriptor describing product]
        public string Product;
        //[The index of the string descriptor describing serial number]
        public string SerialNumber;
        //[The number of possible configurations;number naturally be 1 or more]
        public byte bNumConfigurations;
    }
}
