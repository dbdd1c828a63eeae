namespace PrineRo.Models.Models.Abstractions
{
    /// <summary>
    /// Marks an asset that belongs to a project: cases, elements, images and data files.
    /// </summary>
    public interface IProjectAsset
    {
    }
}
