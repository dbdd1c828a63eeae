using System;
using System.Text;
using PrineRo.Models.Converters.Library.Base;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Converters.Library
{
    public class TextToDictionaryConverter : BaseDictionaryConverter<LText>
    {
        public override LText Convert(LDictionary value)
        {
            if (value == null)
                return string.Empty;
            var stringBuilder = new StringBuilder();
            foreach (var item in value.Value)
            {
                stringBuilder.AppendLine($"{item.Key}: {item.Value}");
            }
            // Each entry is "key: value" on its own line; trailing CR/LF characters, even from the
            // last value, are trimmed.
            return new LText(stringBuilder.ToString().TrimEnd(Environment.NewLine.ToCharArray()));
        }
    }
}
