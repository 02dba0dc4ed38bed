using System;

namespace Splash.IO.PORTS
{
    /// <summary>
    /// 厂商及型号标识
    /// </summary>
    public struct HIDD_VIDPID
    {
        /// <summary>
        /// 厂商标识
        /// </summary>
        public UInt16 VendorID;
        /// <summary>
        /// 设备型号
        /// </summary>
        public UInt16 ProductID;
    }
}
