namespace Calvanix.Models.Models.Web
{
    /// <summary>
    /// Declares no members, so an instance carries only its type.
    /// </summary>
    public class WebItemDynamicFieldsModel { }
}
