using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Models.Models.Web.MobileEmulation
{
	/// <summary>
	/// Catalogue of Chrome emulation presets. Key identifies a device and Name is its display text.
	/// </summary>
	public class ChromeEmulatedDevices : IBrowserEmulatedDevices
	{
		/// <summary>
		/// Lazy builds one shared catalogue on first access. The public constructor can still
		/// create separate copies.
		/// </summary>
		private static readonly Lazy<ChromeEmulatedDevices> lazy = new Lazy<ChromeEmulatedDevices>(() => new ChromeEmulatedDevices());
		public static ChromeEmulatedDevices Instance => lazy.Value;

		public IList<IMobileEmulatedDevice> Devices { get; }

		public ChromeEmulatedDevices()
		{
			// Argument order is key, name, width, height, pixel ratio. Entries without an
			// initializer keep the default DeviceType. Width times ratio gives the scaled width,
			// e.g. Nexus 5X: 412 × 2.625 = 1081.5.
			Devices = new List<IMobileEmulatedDevice>
			{
				new MobileEmulatedDevice("iPhone 4", "Apple iPhone 4",             320,  480, 2),
				new MobileEmulatedDevice("iPhone 5", "Apple iPhone 5",             320,  568, 2),
				new MobileEmulatedDevice("iPhone 5/SE", "Apple iPhone 5/SE (Chrome 65+)",       320,  568, 2),
				new MobileEmulatedDevice("iPhone 6", "Apple iPhone 6",             375,  667, 2),
				new MobileEmulatedDevice("iPhone 6 Plus", "Apple iPhone 6 Plus",        414,  736, 3),
				new MobileEmulatedDevice("iPhone 7", "Apple iPhone 7",             375,  667, 2),
				new MobileEmulatedDevice("iPhone 7 Plus", "Apple iPhone 7 Plus",        414,  736, 3),
				new MobileEmulatedDevice("iPhone 8", "Apple iPhone 8",             375,  667, 2),
				new MobileEmulatedDevice("iPhone 8 Plus", "Apple iPhone 8 Plus",        414,  736, 3),                        
				new MobileEmulatedDevice("iPhone 6/7/8", "Apple iPhone 6/7/8 (Chrome 65+)",   375,  667, 2),
				new MobileEmulatedDevice("iPhone 6/7/8 Plus", "Apple iPhone 6/7/8 Plus (Chrome 65+)",  414,  736, 3),
				new MobileEmulatedDevice("iPhone X", "Apple iPhone X",             375,  812, 3),
				new MobileEmulatedDevice("BlackBerry Z30", "BlackBerry Z30",           360,  640, 2),
				new MobileEmulatedDevice("Nexus 4", "Google Nexus 4",               384,  640, 2),
				new MobileEmulatedDevice("Nexus 5", "Google Nexus 5",               360,  640, 3),
				new MobileEmulatedDevice("Nexus 5X", "Google Nexus 5X",              412,  732, 2.625),
				new MobileEmulatedDevice("Nexus 6", "Google Nexus 6",               412,  732, 3.5),
				new MobileEmulatedDevice("Nexus 6P", "Google Nexus 6P",              412,  732, 3.5),
				new MobileEmulatedDevice("Pixel 2", "Google Pixel 2 (Chrome 65+)",        411,  731, 2.625),
				new MobileEmulatedDevice("Pixel 2 XL", "Google Pixel 2 XL (Chrome 65+)",     411,  823, 3.5),
				new MobileEmulatedDevice("Microsoft Lumia 550", "Microsoft Lumia 550",    640,  360, 2),
				new MobileEmulatedDevice("Microsoft Lumia 950", "Microsoft Lumia 950",    360,  640, 4),
				new MobileEmulatedDevice("Nokia N9", "Nokia N9",                 480,  854, 1),
				new MobileEmulatedDevice("Nokia Lumia 520", "Nokia Lumia 520",           320,  533, 1.5),
				new MobileEmulatedDevice("Galaxy S III", "Samsung Galaxy S3",          360,  640, 2),
				new MobileEmulatedDevice("Galaxy S5", "Samsung Galaxy S5",            360,  640, 3),
				new MobileEmulatedDevice("Kindle Fire HDX", "Amazon Kindle Fire HDX",       800, 1280, 2) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("iPad", "Apple iPad",                  768, 1024, 2) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("iPad Mini", "Apple iPad Mini",             768, 1024, 2) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("iPad Pro", "Apple iPad Pro",              1024, 1366, 2) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("Blackberry PlayBook", "Blackberry PlayBook",       600, 1024, 1) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("Nexus 7", "Google Nexus 7",               600,  960, 2) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("Nexus 10", "Google Nexus 10",              800, 1280, 2) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("Galaxy Note II", "Samsung Galaxy Note 2",      360,  640, 2) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("Galaxy Note 3", "Samsung Galaxy Note 3",       360,  640, 3) {DeviceType = DeviceType.Tablet},
				new MobileEmulatedDevice("Laptop with HiDPI screen", "Laptop with HiDPI screen",      900, 1440, 2) {DeviceType = DeviceType.Laptop},
				new MobileEmulatedDevice("Laptop with MDPI screen", "Laptop with MDPI screen",      800, 1280, 1) {DeviceType = DeviceType.Laptop},
				new MobileEmulatedDevice("Laptop with touch", "Laptop with touch",          950, 1280, 1) {DeviceType = DeviceType.Laptop}
			};
		}

		/// <summary>
		/// Maps a device Name, not a Key, to its type description. The comparison is exact and
		/// case-sensitive.
		/// </summary>
		public string FindDescription(string name)
		{
			var device = Devices.FirstOrDefault(it => it.Name == name);
			if (device is null)
			{
				// "Desktop" and "Other" are not in the list, so they are only checked after no
				// device matched.
				if (name == "Desktop") {return DeviceType.Desktop.GetDescription();}

				if (name == "Other")
				{
					return "Custom";
				}

				// An unknown name, including null, gives an empty string rather than null.
				return "";
			}

			// If names repeat, the first matching device decides the type.
			return device.DeviceType.GetDescription();
		}

		/// <summary>
		/// Поиск устройства по Name или Key
		/// Используется для совместимости с данными,
		/// где распознавание иконок основывалось на Name
		/// </summary>
		public string GetActualKeyByNameOrKey(string str)
		{
			// Lookups run only for non-empty input.
			if (str.IsNullOrEmpty())
			{
				return null;
			}

			// Keys are tried before names, so a string that is one device's key and another's name
			// resolves as the key.
			if (Devices.Any(it => it.Key == str))
			{
				return str;
			}

			if (Devices.Any(it => it.Name == str))
			{
				return Devices.First(it => it.Name == str).Key;
			}

			// A string matching neither a key nor a name gives null, unlike FindDescription, which
			// returns an empty string.
			return null;
		}
	}
}
