namespace PrineRo.Models.Models.Assets
{
    /// <summary>
    /// A stored folder. IsCollection marks a folder that is a collection (of interactive images,
    /// or a project collection) rather than a plain folder.
    /// </summary>
    public class FolderM : AssetM
    {
        public bool IsCollection { get; set; }
    }
}
