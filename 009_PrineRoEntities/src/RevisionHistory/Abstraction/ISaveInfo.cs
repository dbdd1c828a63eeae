namespace PrineRo.Entities.RevisionHistory.Abstraction
{
    /// <summary>
    /// What the user gave when saving: the revision comment.
    /// </summary>
    public interface ISaveInfo
    {
        string Comment { get; set; }
    }

    public class SaveInfo : ISaveInfo
    {
        public string Comment { get; set; }
    }
}
