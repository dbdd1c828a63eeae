using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.Constants;


namespace PrineRo.Models.Models.Web.MobileEmulation
{
	public class MobileEmulatedDevice : IMobileEmulatedDevice
	{
		public MobileEmulatedDevice()
		{
		}

		/// <summary>
		/// A landscape offset of 0 falls back to the portrait offset, e.g. portrait 20 with
		/// landscape 0 stores 20 for both.
		/// </summary>
		public MobileEmulatedDevice(string key, string name, int width, int height, double pixelRatio,
			string userAgent = "", int yOffsetPortrait = 0, int yOffsetLandscape = 0, int paneHeight = 0,
			MobileDeviceOrientation orientation = MobileDeviceOrientation.Portrait,
			bool enableTouchEvents = true, bool isReverseScreenshots = false)
		{
			Key = key;
			Name = name;
			Width = width;
			Height = height;
			PixelRatio = pixelRatio;
			UserAgent = userAgent;
			EnableTouchEvents = enableTouchEvents;
			DeviceFrameYOffsetPortrait = yOffsetPortrait;
			DeviceFrameYOffsetLandscape = yOffsetLandscape != 0 ? yOffsetLandscape : yOffsetPortrait;
			DeviceButtonHeight = paneHeight;
			Orientation = orientation;
			IsRotateLandscapeScreenshots = isReverseScreenshots;
		}

		/// <summary>
		/// Key is also used as Name. The optional parameters come in a different order than in the
		/// full constructor, so pass them by name.
		/// </summary>
		public MobileEmulatedDevice(string key, int width, int height, double pixelRatio,
			string userAgent = "", MobileDeviceOrientation orientation = MobileDeviceOrientation.Portrait,
			bool enableTouchEvents = true, bool isReverseScreenshots = false,
			int yOffsetPortrait = 0, int yOffsetLandscape = 0,
			int paneHeight = 0
		) : this(key, key, width, height, pixelRatio,
			userAgent, yOffsetPortrait, yOffsetLandscape,
			paneHeight,
			orientation, enableTouchEvents, isReverseScreenshots)
		{
		}

		/// <summary>
		/// Sizes, ratio and flags keep their defaults, so touch events stay off here. With the
		/// other constructors they default to on.
		/// </summary>
		public MobileEmulatedDevice(string key)
		{
			Name = key;
			Key = key;
			UserAgent = "";
		}

		public MobileEmulatedDevice(string key, double pixelRatio) : this(key)
		{
			PixelRatio = pixelRatio;
		}

		public static IMobileEmulatedDevice CreateCustom()
		{
			// Starting point for a user-defined device: 320 × 640 at ratio 2.
			return new MobileEmulatedDevice("Custom", "Custom", 320, 640, 2);
		}

		public string Key { get; set; }
		public string Name { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public double PixelRatio { get; set; }
		public string UserAgent { get; set; }
		public bool EnableTouchEvents { get; set; }

		/// <summary>
		/// Отступ/смещение от верхнего края корпуса устройства до видимой области экрана в Портретном режиме устройства.
		/// </summary>
		public int DeviceFrameYOffsetPortrait { get; set; }

		/// <summary>
		/// Отступ/смещение от верхнего края корпуса устройства до видимой области экрана в Ландшафтном режиме устройства.
		/// </summary>
		public int DeviceFrameYOffsetLandscape { get; set; }

		/// <summary>
		/// Отступ/смещение от левого края корпуса устройства до видимой области экрана в Ландшафтном режиме устройства.
		/// </summary>
		public int DeviceFrameXOffsetLandscape { get; set; }

		/// <summary>
		/// Высота нижней панели устройства
		/// </summary>
		public int DeviceButtonHeight { get; set; }

		public MobileDeviceOrientation Orientation { get; set; }

		public bool IsRotateLandscapeScreenshots { get; set; }

		public DeviceType DeviceType { get; set; }

		public override string ToString()
		{
			return Name;
		}


		/// <summary>
		/// Two devices are equal when the fields used in the hash match. Name, frame offsets, button height, touch
		/// flag and DeviceType are not part of the hash.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			if (obj.GetType() != GetType())
				return false;

			var other = (MobileEmulatedDevice)obj;
			return Key == other.Key && Width == other.Width && Height == other.Height &&
				   PixelRatio.Equals(other.PixelRatio) && UserAgent == other.UserAgent &&
				   Orientation == other.Orientation && IsRotateLandscapeScreenshots == other.IsRotateLandscapeScreenshots;
		}

		public override int GetHashCode()
		{
			// Key and UserAgent must be non-null, or this throws.
			return Key.GetHashCode() ^ Width.GetHashCode() ^ Height.GetHashCode() ^ PixelRatio.GetHashCode() ^
				   UserAgent.GetHashCode() ^ Orientation.GetHashCode() ^ IsRotateLandscapeScreenshots.GetHashCode();
		}
	}
}
