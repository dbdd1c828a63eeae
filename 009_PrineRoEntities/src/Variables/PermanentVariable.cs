using System;
using Calvanix.Common.Constants;

namespace PrineRo.Entities.Variables
{
    /// <summary>
    /// A global variable; its value is an L-value row of type ValueType with Id ValueId.
    /// </summary>
    public class PermanentVariable : BaseAsset
    {
        public string Name { get; set; }

        public LValueEnum ValueType { get; set; }

        public Guid ValueId { get; set; }
    }
}
