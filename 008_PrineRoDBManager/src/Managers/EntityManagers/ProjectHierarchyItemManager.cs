using PrineRo.Base.DB;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
	/// <summary>
	/// Exposes only the base manager operations for FlowTreeHierarchyItem, with no
	/// hierarchy-specific queries.
	/// </summary>
	internal class ProjectHierarchyItemManager : BaseDBEntityManager<FlowTreeHierarchyItem>
	{
		public ProjectHierarchyItemManager(IMainDBSession session) : base(session)
		{
		}
	}
}
