namespace Splash.IO.PORTS
{
    /// <summary>
    /// Both fields hold WMI object paths taken from the USB controller-to-device association.
    /// </summary>
    public struct USBControllerDevice
    {
        /// <summary>
        /// controller name in Win32_USBController
        /// </summary>
        public string Antecedent;
        /// <summary>
        /// deviceName in win32_PnpEntity
        /// </summary>
        public string Dependent;
    }
}
