using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities.UIElements.Desktop;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Strategy holders for desktop elements, joined to the desktop element info table.
    /// </summary>
    internal class DesktopElementStrategyHolderManager :
        ElementStrategyManager<DesktopStrategyHolder>,
        IDesktopElementStrategyHolderManager
    {
        /// <summary>
        /// Table the base manager uses for element info in its queries.
        /// </summary>
        protected override string ElementInfoTable => nameof(DesktopElementInfo);

        public DesktopElementStrategyHolderManager(IMainDBSession session) : base(session)
        {
        }
    }
}
