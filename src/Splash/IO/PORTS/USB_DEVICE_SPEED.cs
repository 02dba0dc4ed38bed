namespace Splash.IO.PORTS
{
    /// <summary>
    /// same as _USB_DEVICE_SPEED enum in USB driver
    /// </summary>
    public enum USB_DEVICE_SPEED : byte
    {
        /// <summary>
        /// Byte values 0 to 3 follow the driver enum order, so casting the raw Speed byte gives
        /// this enum.
        /// </summary>
        UsbLowSpeed=0,
        UsbFullSpeed=1,
        UsbHighSpeed=2,
        UsbSuperSpeed=3
    }
}
