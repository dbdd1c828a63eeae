using System;

namespace PrineRo.Logic.DaldeRo.Shared
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class MessageCodeAttribute : Attribute
    {
        public MessageCodeAttribute(MessageCode code)
        {
            Code = code;
        }

        public MessageCode Code { get; }
    }
}
