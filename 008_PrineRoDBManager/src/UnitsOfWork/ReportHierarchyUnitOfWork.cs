using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

using Calvanix.Common.Helpers;

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Reports;
using PrineRo.DB.Manager.Helpers;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class ReportHierarchyUnitOfWork
    {
        public static NotificationModel<ReportHierarchy> Insert(ReportHierarchy entity, IDBWorkContext context)
        {
            var session = context.DBSession;

            var metadataManager = DBContainer.GetManager<IBaseEntityManager<ReportHierarchyItemMetadata>>(session);
            var manager = DBContainer.GetManager<IReportHierarchyEntityManager>(session);
            var sortCriteriaManager = DBContainer.GetManager<ISortEntityManager<ReportHierarchySortOrder>>(session);

            // The sort position is computed from the siblings as they stand before this item is
            // inserted, so it must run before manager.Insert.
            var sortOrderModel = SortOrderHelper.CreateLastSortOrderByHierarchy<ReportHierarchy, ReportHierarchySortOrder>(entity, manager.GetByParentId);

            if (entity.ParentId.HasValue)
            {
                var siblings = manager.GetByParentId(entity.ParentId.Value);
                // The duplicate check runs only under a parent; a root item keeps its title even
                // if another root item has the same one.
                if (AssetNameHelper.CheckTitleExists(siblings, entity.Title))
                {
                    // Name matching is case-insensitive, so a sibling titled with different casing
                    // still forces a new title.
                    entity.Title = NameHelper.GetOriginalName(
                        name => siblings.Any(e => name.Equals(e.Title, StringComparison.OrdinalIgnoreCase)),
                        entity.Title, "");
                }
            }

            // The metadata copies the title after any rename, so both rows carry the same title.
            var metadata = new ReportHierarchyItemMetadata
            {
                Type = entity.Type,
                Title = entity.Title,
                Description = entity.Description
            };

            entity.IsReferenced = false;
            // Metadata.Id is read before metadataManager.Insert, so the id must already exist on
            // construction.
            entity.MetadataId = metadata.Id;
            entity.PreviousSiblingId = sortOrderModel.PreviousSiblingId;

            metadataManager.Insert(metadata);
            manager.Insert(entity);

            // Runs after the entity is stored; only the one sibling whose PreviousSiblingId
            // changed is reported back, or none when the result is null.
            var insertedEntity = sortCriteriaManager.InsertAndMoveNext(sortOrderModel, entity, manager.GetByParentId);

            context.GenerateLogItem(AuditEventType.CreateReport, entity.Id);

            return new NotificationModel<ReportHierarchy>
            {
                SortOrderUpdatedList = insertedEntity == null
                    ? null
                    : new List<(Guid, Guid?)>
                    {
                        (insertedEntity.Id, insertedEntity.PreviousSiblingId)
                    }
            };
        }
    }
}
