namespace PrineRo.Entities.LValues
{
    /// <summary>
    /// A stored value of a flow property; each value kind has its own table.
    /// </summary>
    public class LValueEntity : BaseAsset
    {
    }

    public class LValueEntity<T> : LValueEntity
    {
        public T Value { get; set; }
    }
}
