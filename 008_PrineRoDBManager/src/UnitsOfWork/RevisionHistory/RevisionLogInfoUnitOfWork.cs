using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.Licensing;
using PrineRo.Entities.RevisionHistory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
	public static class RevisionLogInfoUnitOfWork
	{
		/// <summary>
		/// Flow revisions also carry their block count into the item; other revision types use the
		/// plain conversion.
		/// </summary>
		public static TItem[] GetFlow<TItem, TRevision>(IRevisionHistoryDBSession session, Guid flowId)
			where TItem : BaseFlowRevisionLogInfoItem, new()
			where TRevision : BaseFlowRevision, new()
		{
			return GetItems<TItem, TRevision>(session, flowId, ConvertFlowBasedRevisionToItem<TItem, TRevision>);
		}

		public static TItem[] GetItems<TItem, TRevision>(IRevisionHistoryDBSession session, Guid flowId)
			where TItem : BaseRevisionLogInfoItem, new()
			where TRevision : RevisionHistoryEntity, new()
		{
			return GetItems<TItem, TRevision>(session, flowId, ConvertRevisionToItem<TItem, TRevision>);
		}

		/// <summary>
		/// Users and comments are fetched once for all revisions and looked up per item, so the
		/// store is hit a fixed number of times whatever the revision count.
		/// </summary>
		private static TItem[] GetItems<TItem, TRevision>(IRevisionHistoryDBSession session, Guid flowId, Func<TRevision, TItem> convertRevisionToItemFunc)
			where TItem : BaseRevisionLogInfoItem, new()
			where TRevision : RevisionHistoryEntity, new()
		{
			// Arrange
			var manager = DBContainer.GetManager<IRevisionHistoryDBEntityManager<TRevision>>(session);
			// Act
			var revisionItems = manager.GetByEntityId(flowId);
			if (revisionItems.Count == 0)
			{
				// An empty revision list is only accepted when the asset has a last version of at
				// least 1; otherwise this throws, so a missing history is never reported as an
				// empty log.
				CheckIfHistoryExists<TRevision>(session, flowId);
			}
			var userIds = revisionItems
				.Select(e => e.UserId)
				.Where(e => e.HasValue)
				.Select(e => e.Value)
				.Distinct()
				.ToList();
			var revisionInfoIds = revisionItems
				.Select(e => e.RevisionInfoId)
				.ToList();
			var comments = DBContainer.GetManager<IRevisionHistoryInfoManager>(session)
				.Get(revisionInfoIds)
				.ToDictionary(e => e.Id, e => e.Comment);
			var users = UsersUnitOfWork.GetUsersShortInfo(userIds);
			return revisionItems
				.Select(e => RevisionToItem(e, users, comments, convertRevisionToItemFunc))
				.ToArray();
		}

		/// <summary>
		/// A revision with no user, or a user or comment not found in the lookups, keeps the item's
		/// default User or Comment instead of failing.
		/// </summary>
		private static TItem RevisionToItem<TItem, TRevision>(TRevision revision,
					  Dictionary<Guid, Calvanix.Models.Models.Activation.UserShortDescriptionModel> users,
					  Dictionary<Guid, string> comments,
					  Func<TRevision, TItem> convertFunc)
			where TItem : BaseRevisionLogInfoItem, new()
			where TRevision : RevisionHistoryEntity, new()
		{
			// Arrange
			var item = convertFunc(revision);
			// Act
			if (revision.UserId.HasValue)
			{
				if (users.TryGetValue(revision.UserId.Value, out var user))
				{
					item.User = user.Title;
				}
			}
			if (comments.TryGetValue(revision.RevisionInfoId, out var comment))
			{
				item.Comment = comment;
			}
			// Return
			return item;
		}

		private static TItem ConvertFlowBasedRevisionToItem<TItem, TRevision>(TRevision revision)
			where TItem : BaseFlowRevisionLogInfoItem, new()
			where TRevision : BaseFlowRevision, new()
		{
			// Arrange
			var item = ConvertRevisionToItem<TItem, TRevision>(revision);
			item.BlockCount = revision.BlockCount;
			// Return
			return item;
		}

		private static TItem ConvertRevisionToItem<TItem, TRevision>(TRevision revision)
			where TItem : BaseRevisionLogInfoItem, new()
			where TRevision : RevisionHistoryEntity, new()
		{
			// Arrange
			var item = new TItem();
			// Act
			item.Id = revision.Id;
			item.Timestamp = revision.TimeStamp;
			item.Version = revision.Version;
			item.EntityId = revision.EntityId;
			// Return
			return item;
		}

		/// <summary>
		/// Throws when no last version exists or its version is below 1.
		/// </summary>
		private static void CheckIfHistoryExists<TRevision>(IRevisionHistoryDBSession session, Guid entityId)
			where TRevision : RevisionHistoryEntity, new()
		{
			var manager = DBContainer.GetManager<IRevisionHistoryDBEntityManager<TRevision>>(session);
			var lastItem = manager.GetLastVersion(entityId);
			if (lastItem == null || lastItem.Version < 1)
			{
				throw new Exception();
			}
		}
	}
}
