using System;
using System.Collections.Generic;

using PrineRo.Common.Global;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public static class ImageRecognitionPrecisionDictionary
    {
        #region precision constants
        public const String VeryLow = "VeryLow";
        public const String Low = "Low";
        public const String Medium = "Medium";
        public const String High = "High";
        public const String PixelPerfect = "PixelPerfect";
        public const String ZeroTolerance = "ZeroTolerance";
        public const String Custom = "Custom";
        #endregion

        /// <summary>
        /// Reads value.Value, so a null LText throws before the switch; only the Pixels, Color and
        /// Scale types are handled and any other throws NotImplementedException.
        /// </summary>
        public static Double GetPrecision(LText value, ImagePrecisionType precisionType = ImagePrecisionType.Pixels)
        {
            var precision = value.Value;
            switch (precisionType)
            {
                case ImagePrecisionType.Pixels:
                    return GetPixelsPrecision(precision);
                
                case ImagePrecisionType.Color:
                    return GetColorPrecision(precision);
                
                case ImagePrecisionType.Scale:
                    return GetScalePrecision(precision);

                default:
                    throw new NotImplementedException(String.Format("{0} is not implemented.", precisionType));
            }
        }

        /// <summary>
        /// PixelPerfect and Custom have no case and fall to the default 0.999, which lies between
        /// High (0.997) and ZeroTolerance (1); unknown or null levels get 0.999 too.
        /// </summary>
        public static Double GetPixelsPrecision(String level)
        {
            switch (level)
            {
                case VeryLow:
                    return 0.97;
                
                case Low:
                    return 0.99;
                
                case Medium:
                    return 0.993;
                
                case High:
                    return 0.997;

                case ZeroTolerance:
                    return 1;

                default:
                    return 0.999;
            }
        }

        /// <summary>
        /// Lower numbers mean stricter color matching, from 60 at VeryLow down to 20 at High;
        /// PixelPerfect, ZeroTolerance, Custom and unknown levels all give 0.
        /// </summary>
        public static Int32 GetColorPrecision(String level)
        {
            switch (level)
            {
                case VeryLow:
                    return 60;
                
                case Low:
                    return 50;
                
                case Medium:
                    return 40;
                
                case High:
                    return 20;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Every level, known or not, returns 0, so the chosen level has no effect on scale.
        /// </summary>
        public static Double GetScalePrecision(String level)
        {
            switch (level)
            {
                case VeryLow:
                    return 0;
                
                case Low:
                    return 0;
                
                case Medium:
                    return 0;
                
                case High:
                    return 0;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Keys are the level constants that the precision methods switch on, while values are only
        /// display text, so renaming a shown text leaves matching unchanged.
        /// </summary>
        public static readonly LDictionary PixelPrecisionDictionary = new LDictionary(
            new Dictionary<String, LSignal>()
                { { VeryLow, new LText("Very Low") }, 
                { Low, new LText("Low") }, 
                { Medium, new LText("Medium") }, 
                { High, new LText("High") }, 
                { PixelPerfect, new LText("Pixel Perfect") },
                { ZeroTolerance, new LText("Zero Pixel Tolerance") }});
        /// <summary>
        /// ZeroTolerance is missing here, but passing it to GetColorPrecision would still give 0,
        /// the same as PixelPerfect.
        /// </summary>
        public static readonly LDictionary ColorPrecisionDictionary = new LDictionary(
            new Dictionary<String, LSignal>()
                { { VeryLow, new LText("Very Low") }, 
                { Low, new LText("Low") }, 
                { Medium, new LText("Medium") }, 
                { High, new LText("High") }, 
                { PixelPerfect, new LText("Pixel Perfect") }});
    }
}
