namespace Calvanix.Models.Abstractions.Preferences
{
    /// <summary>
    /// Controller settings read by the data layer; the host registers its implementation.
    /// </summary>
    public interface IControllerPreferencesData
    {
        string AssetsFolder { get; }
    }
}
