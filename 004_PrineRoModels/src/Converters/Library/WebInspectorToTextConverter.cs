using System;
using PrineRo.Models.Converters.Abstractions;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class WebInspectorToTextConverter : BaseConverter<LText, LWebInspector>
    {
        public override LText Convert(LWebInspector value)
        {
            var inspector = value?.Value ?? Guid.Empty;
            // Null is treated like Guid.Empty; either gives empty text instead of a Guid string.
            return inspector.Equals(Guid.Empty) ? "" : inspector.ToString();
        }
    }
}
