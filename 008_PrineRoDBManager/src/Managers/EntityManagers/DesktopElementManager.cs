using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.UIElements.Desktop;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Desktop elements use the soft-delete manager.
    /// </summary>
    internal class DesktopElementManager : BaseDBSoftDeletableEntityManager<DesktopElementInfo>
    {
        public DesktopElementManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }
    }
}
