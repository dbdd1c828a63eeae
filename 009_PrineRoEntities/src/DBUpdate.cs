namespace PrineRo.Entities
{
    /// <summary>
    /// The schema version row of a database.
    /// </summary>
    public class DBUpdate : BaseAsset
    {
        public int DBVersion { get; set; }

        public string Date { get; set; }

        public string Comment { get; set; }
    }
}
