/*
 * Lists the states a USB port connection can report, with explicit values so integers 0 to 10 cast
 * directly; any other integer casts to an unnamed value.
 */
namespace Splash.IO.PORTS
{
    /// <summary>
    /// same as USB_CONNECTION_STATUS enum in usbioctl.h
    /// </summary>
    public enum USB_CONNECTION_STATUS
    {
        NoDeviceConnected = 0,
        DeviceConnected = 1,
        DeviceFailedEnumeration = 2,
        DeviceGeneralFailure = 3,
        DeviceCausedOvercurrent = 4,
        DeviceNotEnoughPower = 5,
        DeviceNotEnoughBandwidth = 6,
        DeviceHubNestedTooDeeply = 7,
        DeviceInLegacyHub = 8,
        DeviceEnumerating = 9,
        DeviceReset = 10
    }
}
