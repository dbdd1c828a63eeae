using PrineRo.Common;
using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.Web.MobileEmulation;

namespace PrineRo.Models.Models.Web.Platform.Simulators
{
    /// <summary>
    /// Catalogue of Android emulator profiles. Every entry is an expression-bodied property, so
    /// each read builds a new device object. A caller may change what it gets back without
    /// affecting later reads.
    /// </summary>
    public class AndroidSimulator
    {

        public static IMobileEmulatedDevice Android => new MobileEmulatedDevice("Android Emulator", 384, 598, 2, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);


        public static IMobileEmulatedDevice GoogleAPI => new MobileEmulatedDevice("Android GoogleAPI Emulator", 384, 598, 2, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        public static IMobileEmulatedDevice GalaxyTabS3 => new MobileEmulatedDevice("Samsung Galaxy Tab S3 GoogleAPI Emulator", 768, 1024, 2, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        public static IMobileEmulatedDevice GalaxyTabA10 => new MobileEmulatedDevice("Samsung Galaxy Tab A 10 GoogleAPI Emulator", 600, 980, 2, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        /// <summary>
        /// The Galaxy S8 family and the S7/S6 profiles pass a pixel ratio of 4. The other Android
        /// entries pass 2, and GooglePixel passes 3.
        /// </summary>
        public static IMobileEmulatedDevice GalaxyS8Plus => new MobileEmulatedDevice("Samsung Galaxy S8 Plus GoogleAPI Emulator", 360, 740, 4, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        public static IMobileEmulatedDevice GalaxyS8 => new MobileEmulatedDevice("Samsung Galaxy S8 GoogleAPI Emulator", 360, 740, 4, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        public static IMobileEmulatedDevice GalaxyS7 => new MobileEmulatedDevice("Samsung Galaxy S7 GoogleAPI Emulator", 360, 640, 4, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        public static IMobileEmulatedDevice GalaxyS7Edge => new MobileEmulatedDevice("Samsung Galaxy S7 Edge GoogleAPI Emulator", 360, 640, 4, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        public static IMobileEmulatedDevice GalaxyS6 => new MobileEmulatedDevice("Samsung Galaxy S6 GoogleAPI Emulator", 360, 640, 4, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        public static IMobileEmulatedDevice GooglePixel => new MobileEmulatedDevice("Google Pixel GoogleAPI Emulator", 360, 640, 3, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        public static IMobileEmulatedDevice GooglePixelC => new MobileEmulatedDevice("Google Pixel C GoogleAPI Emulator", 900, 1280, 2, "", MobileDeviceOrientation.Portrait, true, false, 0, 0, 0);

        /// <summary>
        /// From here on the entries pass true and non-zero trailing values, where the profiles
        /// above pass false and zeros. Nexus-style phones add 86 as the last value, while S3, S4
        /// and Kindle pass 0.
        /// </summary>
        public static IMobileEmulatedDevice GalaxyNexus => new MobileEmulatedDevice("Samsung Galaxy Nexus Emulator", 360, 598, 2, "", MobileDeviceOrientation.Portrait,true,true,154,0,86);

        public static IMobileEmulatedDevice GalaxyNexusGoogleAPI => new MobileEmulatedDevice("Samsung Galaxy Nexus GoogleAPI Emulator", 360, 598, 2, "", MobileDeviceOrientation.Portrait, true, true, 154, 0, 86);

        public static IMobileEmulatedDevice GalaxyS3 => new MobileEmulatedDevice("Samsung Galaxy S3 Emulator", 360, 640, 2, "", MobileDeviceOrientation.Portrait, true, true, 154, 0, 0);

        public static IMobileEmulatedDevice GalaxyS3GoogleAPI => new MobileEmulatedDevice("Samsung Galaxy S3 GoogleAPI Emulator", 360, 640, 2, "", MobileDeviceOrientation.Portrait, true, true, 154, 0, 0);

        public static IMobileEmulatedDevice GalaxyS4 => new MobileEmulatedDevice("Samsung Galaxy S4 Emulator", 360, 640, 2, "", MobileDeviceOrientation.Portrait, true, true, 154, 0, 0);

        public static IMobileEmulatedDevice GalaxyS4GoogleAPI => new MobileEmulatedDevice("Samsung Galaxy S4 GoogleAPI Emulator", 360, 640, 2, "", MobileDeviceOrientation.Portrait, true, true, 154, 0, 0);
        public static IMobileEmulatedDevice KindleFireHDGoogleAPI => new MobileEmulatedDevice("Amazon Kindle Fire HD 8.9 GoogleAPI Emulator", 360, 578, 2, "", MobileDeviceOrientation.Portrait, true, true, 154, 0, 0);

        public static IMobileEmulatedDevice Nexus4 => new MobileEmulatedDevice("LG Nexus 4 Emulator", 384, 598, 2, "", MobileDeviceOrientation.Portrait, true, true, 154, 0, 86);

        public static IMobileEmulatedDevice Nexus4GoogleAPI => new MobileEmulatedDevice("LG Nexus 4 GoogleAPI Emulator", 384, 598, 2, "", MobileDeviceOrientation.Portrait, true, true, 154, 0, 86);

        /// <summary>
        /// The Nexus 7 profiles use 172 instead of the 154 the phone profiles pass.
        /// </summary>
        public static IMobileEmulatedDevice Nexus7HD => new MobileEmulatedDevice("Google Nexus 7 HD Emulator", 400, 640, 2, "", MobileDeviceOrientation.Portrait, true, true, 172, 0, 0);

        public static IMobileEmulatedDevice Nexus7HDGoogleAPI => new MobileEmulatedDevice("Google Nexus 7 HD GoogleAPI Emulator", 400, 640, 2, "", MobileDeviceOrientation.Portrait, true, true, 172, 0, 0);

        public static IMobileEmulatedDevice Nexus7C => new MobileEmulatedDevice("Google Nexus 7C Emulator", 400, 640, 2, "", MobileDeviceOrientation.Portrait, true, true, 172, 0, 0);

        public static IMobileEmulatedDevice Nexus7CGoogleAPI => new MobileEmulatedDevice("Google Nexus 7C GoogleAPI Emulator", 400, 640, 2, "", MobileDeviceOrientation.Portrait, true, true, 172, 0, 0);




        /// <summary>
        /// Starts from Android and adds the rotation flag, a 154 portrait Y offset and an 86 button
        /// height, the same numbers Nexus4 passes positionally. Mutating here is harmless only
        /// because Android returns a new instance on every read. If Android became a field, this
        /// getter would alter the shared profile.
        /// </summary>
        public static  IMobileEmulatedDevice AndroidReverse
        {
            get
            {
                var reverse = Android;
                reverse.IsRotateLandscapeScreenshots = true;
                reverse.DeviceFrameYOffsetPortrait = 154;
                reverse.DeviceButtonHeight = 86;
                return reverse;
            }
        }

        /// <summary>
        /// Same adjustment as AndroidReverse, applied to a fresh GoogleAPI profile.
        /// </summary>
        public static IMobileEmulatedDevice GoogleAPIReverse
        {
            get
            {
                var reverse = GoogleAPI;
                reverse.IsRotateLandscapeScreenshots = true;
                reverse.DeviceFrameYOffsetPortrait = 154;
                reverse.DeviceButtonHeight = 86;
                return reverse;
            }
        }

    }

   

}
