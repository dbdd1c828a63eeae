using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Helpers
{
    public class VariablesDictionary
    {
        private readonly ConcurrentDictionary<string, LSignal> variables =
            new ConcurrentDictionary<string, LSignal>();

        /// <summary>
        /// Replaces any existing value. Returns TryAdd's result. A null name throws.
        /// </summary>
        public bool Set(string name, LSignal value)
        {
            if (variables.ContainsKey(name))
            {
                variables.TryRemove(name, out var _);
            }

            return variables.TryAdd(name, value);
        }

        /// <summary>
        /// A missing name returns null rather than throwing.
        /// </summary>
        public LSignal Get(string name)
        {
            if (variables.ContainsKey(name))
            {
                return variables[name];
            }

            return null;
        }

        public Dictionary<string, LSignal> GetAll()
        {
            // Returns a copy, so changes to it do not affect the stored variables.
            return this.variables.ToDictionary(c => c.Key, c => c.Value);
        }

        public void Clear()
        {
            this.variables.Clear();
        }
    }
}
