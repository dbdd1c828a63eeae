using PrineRo.Common.Constants;


namespace PrineRo.Common.Abstractions.MobileWeb
{
    public interface IMobileEmulatedDevice
    {
        string Key { get; set; }
        string Name { get; set; }
        string UserAgent { get; set; }
        int Width { get; set; }
        int Height { get; set; }

        /// <summary>
        /// The more DPI the higher will be value of ratio
        /// </summary>
        double PixelRatio { get; set; }

        /// <summary>
        /// Modern phones and tables have ability to touch
        /// </summary>
        bool EnableTouchEvents { get; set; }        

        /// <summary>
        /// Frame offsets are split by orientation. Set all of them when Orientation can change.
        /// </summary>
        int DeviceFrameYOffsetPortrait { get; set; }

        int DeviceFrameYOffsetLandscape { get; set; }

        int DeviceFrameXOffsetLandscape { get; set; }

        int DeviceButtonHeight { get; set; }

        MobileDeviceOrientation Orientation { get; set; }

        /// <summary>
        /// This flag concerns landscape screenshots only.
        /// </summary>
        bool IsRotateLandscapeScreenshots { get; set; }       

        DeviceType DeviceType { get; set; }
    }
}
