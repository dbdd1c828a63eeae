using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using PrineRo.Common.Extensions;

namespace PrineRo.Common.Exceptions
{
    [Serializable]
    public sealed class CompilerException : Exception
    {
        public CompilerException(string message) : base(message)
        {
        }

        /// <summary>
        /// Folds all compiler errors into one message that ToCSharpCodeExceptions can split apart
        /// again.
        /// </summary>
        public CompilerException(CompilerErrorCollection errors) : this(GetMessage(errors))
        {
        }

        private CompilerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        private static string GetMessage(CompilerErrorCollection errors)
        {
            // An empty collection gives an empty message.
            var message = "";
            foreach (CompilerError error in errors)
            {
                message = $"{(message.NotIsNullOrWhiteSpace() ? message + CSharpCodeException.Separator + " " : "")}{error.ErrorText} (Line:{error.Line - 1} Column:{error.Column})";
            }
            
            return message;
        }
    }
}
