namespace PrineRo.Models.Models.Abstractions
{
    /// <summary>
    /// Extra data attached to an automation run keyframe, such as a clicked point or a found area.
    /// </summary>
    public interface IKeyframeMetaData
    {
    }
}
