using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.Web.MobileEmulation;

namespace PrineRo.Models.Models.Web.Platform.Simulators
{
    /// <summary>
    /// Counterpart of iOSSimulator11OrGreater with smaller frame offsets: 128/88 for ratio-2 phones
    /// and 190/131 for ratio-3 Plus models.
    /// </summary>
    public class iOSSimulator
    {

        /// <summary>
        /// Static fields, so every caller shares one instance per device; copy before changing any
        /// value.
        /// </summary>
        public static IMobileEmulatedDevice iPhone4s = new MobileEmulatedDevice("iPhone 4s Simulator", 320, 480, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 88, 0);

        public static IMobileEmulatedDevice iPhone5 = new MobileEmulatedDevice("iPhone 5 Simulator", 320, 568, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 88, 0);
        public static IMobileEmulatedDevice iPhone5s = new MobileEmulatedDevice("iPhone 5s Simulator", 320, 568, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 88, 0);

        public static IMobileEmulatedDevice iPhone6 = new MobileEmulatedDevice("iPhone 6 Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 88, 0);

        public static IMobileEmulatedDevice iPhone6Plus = new MobileEmulatedDevice("iPhone 6 Plus Simulator", 414, 736, 3, "", MobileDeviceOrientation.Portrait, true, false, 190, 131, 0);
        public static IMobileEmulatedDevice iPhone6s = new MobileEmulatedDevice("iPhone 6s Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 88, 0);

        public static IMobileEmulatedDevice iPhone6sPlus = new MobileEmulatedDevice("iPhone 6s Plus Simulator", 414, 736, 3, "", MobileDeviceOrientation.Portrait, true, false, 190, 131, 0);
        /// <summary>
        /// iPad profiles pass 128 and then 0 where phones pass 128 and 88.
        /// </summary>
        public static IMobileEmulatedDevice iPad2 = new MobileEmulatedDevice("iPad 2 Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 0, 0);

        public static IMobileEmulatedDevice iPadRetina = new MobileEmulatedDevice("iPad Retina Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 0, 0);

        public static IMobileEmulatedDevice iPadAir = new MobileEmulatedDevice("iPad Air Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 0, 0);

        public static IMobileEmulatedDevice iPadAir2 = new MobileEmulatedDevice("iPad Air 2 Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 0, 0);

        public static IMobileEmulatedDevice iPadPro = new MobileEmulatedDevice("iPad Pro Simulator", 1024, 1366, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 0, 0);

        public static IMobileEmulatedDevice iPhoneSE = new MobileEmulatedDevice("iPhone SE Simulator", 320, 568, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 88, 0);

        public static IMobileEmulatedDevice iPhone = new MobileEmulatedDevice("iPhone Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 88, 0);

        /// <summary>
        /// iPhone7 and iPhone7Plus pass 88 and 131 as the fifth numeric argument, like the other
        /// phones in this class.
        /// </summary>
        public static IMobileEmulatedDevice iPhone7 = new MobileEmulatedDevice("iPhone 7 Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 88, 0);

        public static IMobileEmulatedDevice iPhone7Plus = new MobileEmulatedDevice("iPhone 7 Plus Simulator", 414, 736, 3, "", MobileDeviceOrientation.Portrait, true, false, 190, 131, 0);
        public static IMobileEmulatedDevice iPadPro9_7 = new MobileEmulatedDevice("iPad Pro (9.7 inch) Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 0, 0);

        public static IMobileEmulatedDevice iPadPro12_9 = new MobileEmulatedDevice("iPad Pro (12.9 inch) Simulator", 1024, 1366, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 0, 0);

        public static IMobileEmulatedDevice iPad = new MobileEmulatedDevice("iPad Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 128, 0, 0);

    }
}
