using System;
using System.Collections.Generic;

namespace PrineRo.Models.Models.Code
{
    [Serializable]
    public class CodeBody
    {
        public CodeBody() { }

        /// <summary>
        /// When omitted, AssemblyReferences stays null; it is not replaced by an empty list.
        /// </summary>
        public CodeBody(string sourceCode, List<String> assemblyReferences = null)
        {
            SourceCode = sourceCode;
            AssemblyReferences = assemblyReferences;
        }

        public String SourceCode { get; set; }

        public List<String> AssemblyReferences { get; set; }
    }
}
