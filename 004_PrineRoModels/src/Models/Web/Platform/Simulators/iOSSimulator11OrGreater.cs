using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.Web.MobileEmulation;

namespace PrineRo.Models.Models.Web.Platform.Simulators
{
    /// <summary>
    /// Field names match those in iOSSimulator, but the frame offsets differ: 139/99 here against
    /// 128/88 there, and 209/148 against 190/131 for ratio-3 Plus models. The class chosen
    /// therefore decides the offsets used.
    /// </summary>
    public class iOSSimulator11OrGreater
    {

        /// <summary>
        /// These are static fields, not properties, so each is one shared instance. A change made
        /// through one caller is seen by every other caller, so copy before adjusting. This differs
        /// from AndroidSimulator, where every read already gives a new object.
        /// </summary>
        public static IMobileEmulatedDevice iPhone5s = new MobileEmulatedDevice("iPhone 5s Simulator", 320, 568, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 99, 0);

        public static IMobileEmulatedDevice iPhone6 = new MobileEmulatedDevice("iPhone 6 Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 99, 0);

        /// <summary>
        /// Ratio-3 Plus models scale the phone offsets up from 139/99 to 209/148.
        /// </summary>
        public static IMobileEmulatedDevice iPhone6Plus = new MobileEmulatedDevice("iPhone 6 Plus Simulator", 414, 736, 3, "", MobileDeviceOrientation.Portrait, true, false, 209, 148, 0);
        public static IMobileEmulatedDevice iPhone6s = new MobileEmulatedDevice("iPhone 6s Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 99, 0);

        public static IMobileEmulatedDevice iPhone6sPlus = new MobileEmulatedDevice("iPhone 6s Plus Simulator", 414, 736, 3, "", MobileDeviceOrientation.Portrait, true, false, 209, 148, 0);
        /// <summary>
        /// iPad profiles pass 0 where the phone profiles pass 99 or 148.
        /// </summary>
        public static IMobileEmulatedDevice iPad2 = new MobileEmulatedDevice("iPad 2 Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPadRetina = new MobileEmulatedDevice("iPad Retina Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPadAir = new MobileEmulatedDevice("iPad Air Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPadAir2 = new MobileEmulatedDevice("iPad Air 2 Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPadPro = new MobileEmulatedDevice("iPad Pro Simulator", 1024, 1366, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPad_5th_generation = new MobileEmulatedDevice("iPad (5th generation) Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPhoneSE = new MobileEmulatedDevice("iPhone SE Simulator", 320, 568, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 99, 0);

        public static IMobileEmulatedDevice iPhone = new MobileEmulatedDevice("iPhone Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 99, 0);

        public static IMobileEmulatedDevice iPhone7 = new MobileEmulatedDevice("iPhone 7 Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 99, 0);

        public static IMobileEmulatedDevice iPhone7Plus = new MobileEmulatedDevice("iPhone 7 Plus Simulator", 414, 736, 3, "", MobileDeviceOrientation.Portrait, true, false, 209, 148, 0);

        public static IMobileEmulatedDevice iPhone8 = new MobileEmulatedDevice("iPhone 8 Simulator", 375, 667, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 99, 0);

        public static IMobileEmulatedDevice iPhone8Plus = new MobileEmulatedDevice("iPhone 8 Plus Simulator", 414, 736, 3, "", MobileDeviceOrientation.Portrait, true, false, 209, 148, 0);

        /// <summary>
        /// The only profile in either iOS class that sets DeviceFrameXOffsetLandscape. The 44 is
        /// applied after the constructor runs, through the object initializer, and 280 replaces the
        /// 209 used by other ratio-3 phones.
        /// </summary>
        public static IMobileEmulatedDevice iPhoneX = new MobileEmulatedDevice("iPhone X Simulator", 375, 812, 3, "", MobileDeviceOrientation.Portrait, true, false, 280, 148, 0)
        {
            DeviceFrameXOffsetLandscape = 44
        };

        public static IMobileEmulatedDevice iPadPro9_7 = new MobileEmulatedDevice("iPad Pro (9.7 inch) Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPadPro12_9 = new MobileEmulatedDevice("iPad Pro (12.9 inch) Simulator", 1024, 1366, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);
        
        public static IMobileEmulatedDevice iPadPro10_5 = new MobileEmulatedDevice("iPad Pro (10.5 inch) Simulator", 834, 1112, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPadPro12_9_2nd_generation = new MobileEmulatedDevice("iPad Pro (12.9 inch) (2nd generation) Simulator", 1024, 1366, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);

        public static IMobileEmulatedDevice iPad = new MobileEmulatedDevice("iPad Simulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 139, 0, 0);




    }
}
