using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Helpers
{
    public class VariableProxy
    {
        /// <summary>
        /// Private, so outside code must supply a name and a value.
        /// </summary>
        private VariableProxy()
        {

        }
        public string Name { get; set; }
        public LSignal Value { get; set; }

        public VariableProxy(string name, LSignal value)
        {
            this.Name = name;
            this.Value = value;
        }
    }
}
