using System.Collections.Generic;

namespace PrineRo.Common.Exceptions
{
    public class CSharpCodeException
    {
        /// <summary>
        /// Splits a message built by CompilerException into one entry per error.
        /// </summary>
        public static List<CSharpCodeException> ToCSharpCodeExceptions(string message)
        {
            var list = new List<CSharpCodeException>();
            // This splits on each separator character, and RemoveEmptyEntries drops the gaps
            // between repeated ones.
            foreach (var error in message.Split(CSharpCodeException.Separator.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries))
            {
                // Entries without both position markers keep their text, with "-" for line and
                // column.
                if (error.Contains(" (Line:") && error.Contains(" Column:"))
                {
                    // Example: " B (Line:9 Column:2)" gives Message "B", Line "9", Column "2".
                    var parts = error.Split(new string[] { " (Line:" }, System.StringSplitOptions.RemoveEmptyEntries);
                    var position = parts[1].Split(new string[] { " Column:" }, System.StringSplitOptions.RemoveEmptyEntries);
                    list.Add(new CSharpCodeException()
                    {
                        
                        Message = parts[0].TrimStart(' '),
                        Line = System.Int32.TryParse(position[0], out var line) ? line.ToString() : "0",
                        Column = System.Int32.TryParse(position[1].TrimEnd(')'), out var column) ? column.ToString() : "0"
                    });
                }
                else
                {
                    list.Add(new CSharpCodeException() { Message = error.TrimStart(' ')
                        , Column = "-", Line = "-"});
                }
            }
            return list;
        }

        public static string ToKeyFrameMessage(string message)
        {
            // Flattens the separators into ";" for single-line display.
            return message.Replace(Separator, ";");
        }
        public static string Separator = "¤¤¤";
        public string Column { get; set; }
        public string Line { get; set; }
        public string Message { get; set; }
    }
}
