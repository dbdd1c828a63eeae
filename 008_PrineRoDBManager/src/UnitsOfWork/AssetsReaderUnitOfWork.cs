using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using System.Collections.Generic;

namespace PrineRo.DB.Manager.UnitsOfWork
{
	public static class AssetsReaderUnitOfWork
	{
		/// <summary>
		/// Returns flow, environment and schedule title infos together, in that order, as one named
		/// tuple.
		/// </summary>
		public static (List<AssetTitleInfo> flowNodes, List<AssetTitleInfo> environmentNodes, List<AssetTitleInfo> scheduleNodes) GetAssetsTitleInfos()
		{
			// All three managers are bound to this one session, so the three lists come from a
			// single session of the main database rather than three separate ones.
			return DBSessionHelper.Main.Execute((session) =>
			{
				var flowTreeNodeEntityManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);
				var environmentTreeNodeEntityManager = DBContainer.GetManager<IEnvironmentHierarchyEntityManager>(session);
				var scheduleTreeNodeEntityManager = DBContainer.GetManager<IScheduleTreeHierarchyEntityManager>(session);
                var flowTreeNodes = flowTreeNodeEntityManager.GetAssetsTitleInfos();
                var environmentTreeNodes = environmentTreeNodeEntityManager.GetAssetsTitleInfos();
                var scheduleTreeNodes = scheduleTreeNodeEntityManager.GetAssetsTitleInfos();
                return (flowTreeNodes, environmentTreeNodes, scheduleTreeNodes);
			});
		}
	}
}
