using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Models.Models.Web;
using PrineRo.Models.Models.Web.MobileEmulation;

namespace PrineRo.Models.Dictionaries.Library
{
    /// <summary>
    /// Browser mode choices: Desktop first, then each emulated Chrome device keyed by its Key with
    /// its Name as text, then Custom shown as "Other".
    /// </summary>
    public class BrowserModeDictionary
    {
        public const string Desktop = nameof(Desktop);
        public const string Custom = nameof(Custom);
        private static LDictionary chromeDictionary;

        public static LDictionary ChromeDictionary
        {
            get
            {
                // Built on first access rather than at type load.
                if (chromeDictionary == null)
                {
                    InitializeChromeDictionary();
                }
                return chromeDictionary;
            }
        }

        private static void InitializeChromeDictionary()
        {
            var chromeDevices = ChromeEmulatedDevices.Instance;
            chromeDictionary = new LDictionary(new Dictionary<string, LSignal>());
            chromeDictionary.Add(Desktop, new LText(Desktop));
            foreach (var device in chromeDevices.Devices)
            {
                chromeDictionary.Add(device.Key, new LText(device.Name));
            }
            chromeDictionary.Add(Custom, new LText("Other"));
        }
    }
}
