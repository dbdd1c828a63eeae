using System;
using System.Collections.Generic;
using PrineRo.Common.Constants;

namespace PrineRo.Common.Components
{
    /// <summary>
    /// Holds one or two (argument type, name) pairs in constructor order. The list is fixed once
    /// built.
    /// </summary>
    public class ArgumentsAttribute : Attribute
    {
        private IReadOnlyList<Tuple<AutomationPatternMethodArgument, string>> Arguments { get; set; }


        public ArgumentsAttribute(AutomationPatternMethodArgument type, string name)
        {
            this.Arguments = new[] { new Tuple<AutomationPatternMethodArgument, string>(type, name) };
        }

        public ArgumentsAttribute(AutomationPatternMethodArgument type1, string name1, AutomationPatternMethodArgument type2, string name2)
        {
            this.Arguments = new[] { new Tuple<AutomationPatternMethodArgument, string>(type1, name1), new Tuple<AutomationPatternMethodArgument, string>(type2, name2) };
        }

        public IReadOnlyList<Tuple<AutomationPatternMethodArgument, string>> ArgumentsList
        {
            get { return this.Arguments; }
        }
    }
}
