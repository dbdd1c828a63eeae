using System;
using System.Text;
using Newtonsoft.Json;

namespace PrineRo.Entities.UIElements.Strategy
{
    /// <summary>
    /// Stores one strategy as JSON bytes in StrategySource.
    /// </summary>
    public abstract class StrategyHolder : BaseAsset, IStrategyHolder
    {
        public byte[] StrategySource { get; set; }

        public Guid ElementId { get; set; }

        public int ListIndex { get; set; }

        public void SetStrategyObject(IStrategy strategy)
        {
            // Auto adds the concrete type name, since the declared type is the IStrategy
            // interface; read it back with the same setting. A null strategy clears the bytes.
            StrategySource = strategy == null ? null : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(strategy, typeof(IStrategy), new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto }));
        }
    }
}
