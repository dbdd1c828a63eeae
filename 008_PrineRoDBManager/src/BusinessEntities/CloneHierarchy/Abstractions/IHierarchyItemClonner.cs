using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.Abstractions
{
    /// <summary>
    /// Either copies a hierarchy item, or builds the message that brings it back.
    /// </summary>
    public interface IHierarchyItemClonner
    {
        ICloneHierarchyItem Clone();
        IBaseMessage GetRestoreMessage();
    }
}
