namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using System.Windows.Automation;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// Input types to listen for. Keys are spaced names such as "Key Up", not the
    /// SynchronizedInputType member names, so look names up here instead of parsing them as the
    /// enum.
    /// </summary>
    public class StartListeningTypeDictionary
    {
        public const string KeyUp = "Key Up";

        public const string KeyDown = "Key Down";

        public const string LeftMouseUp = "Left Mouse Up";

        public const string LeftMouseDown = "Left Mouse Down";

        public const string RightMouseUp = "Right Mouse Up";

        public const string RightMouseDown = "Right Mouse Down";

        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { KeyUp, new LEnum<SynchronizedInputType>(SynchronizedInputType.KeyUp)},
                { KeyDown, new LEnum<SynchronizedInputType>(SynchronizedInputType.KeyDown)},
                { LeftMouseUp, new LEnum<SynchronizedInputType>(SynchronizedInputType.MouseLeftButtonUp)},
                { LeftMouseDown, new LEnum<SynchronizedInputType>(SynchronizedInputType.MouseLeftButtonDown)},
                { RightMouseUp, new LEnum<SynchronizedInputType>(SynchronizedInputType.MouseRightButtonUp)},
                { RightMouseDown, new LEnum<SynchronizedInputType>(SynchronizedInputType.MouseRightButtonDown)}
            });
    }
}
