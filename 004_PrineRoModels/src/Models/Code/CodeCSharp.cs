using PrineRo.Models.Models.Assets;

namespace PrineRo.Models.Models.Code
{
    public class CodeCSharp : AssetM
    {
        /// <summary>
        /// Both constructors create a Body, so a new instance starts with a non-null one.
        /// </summary>
        public CodeCSharp()
        {
            Body = new CodeBody();
        }

        public CodeCSharp(string sourceCode)
        {
            Body = new CodeBody(sourceCode);
        }

        public CodeBody Body { get; set; }
    }
}
