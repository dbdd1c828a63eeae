using System;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Saves, loads and deletes flow properties together with their connection rows and typed
    /// values, all within the caller's session.
    /// </summary>
    public static class FlowPropertyUnitOfWork
    {
        /// <summary>
        /// Properties are written first, then their connections, then their values; a null or empty
        /// list does nothing.
        /// </summary>
        public static void Insert(IDBSession session, List<FlowPropertyInfo> properties)
        {
            if (properties == null || !properties.Any())
            {
                return;
            }
            var entityManager = DBContainer.GetManager<IBaseEntityManager<FlowPropertyInfo>>(session);
            entityManager.Insert(properties);

            var connectedManager = DBContainer.GetManager<IBaseEntityManager<ConnectedPropertyInfo>>(session);
            // Properties whose ConnectedTo is null add no connection rows.
            var connectedProperties = properties.Where(e => e.ConnectedTo != null).SelectMany(e => e.ConnectedTo).ToList();
            connectedManager.Insert(connectedProperties);

            // Properties without a value are skipped when values are saved.
            var lValues = properties.Select(e => e.Value).Where(e => e != null).ToList();
            LValueUnitOfWork.Insert(session, lValues);
        }

        /// <summary>
        /// Deletes in the same order as Insert. Only connections loaded into ConnectedTo are
        /// removed, so properties read without their connectors leave their links behind.
        /// </summary>
        public static void Delete(IDBSession session, List<FlowPropertyInfo> properties)
        {
            if (properties == null || !properties.Any())
            {
                return;
            }
            var entityManager = DBContainer.GetManager<IBaseEntityManager<FlowPropertyInfo>>(session);
            entityManager.Delete(properties);

            var connectedPropsManager = DBContainer.GetManager<IConnectedPropertyInfoEntityManager>(session);
            connectedPropsManager.Delete(properties.Where(e => e.ConnectedTo != null).SelectMany(e => e.ConnectedTo).ToList());

            DeleteLValuesByProperties(session, properties);
        }

        public static List<ConnectedPropertyInfo> GetOutputConnectedPropertyInfos(IDBSession session, List<Guid> propertyIds)
        {
            if (propertyIds == null || !propertyIds.Any())
            {
                return new List<ConnectedPropertyInfo>();
            }
            var manager = DBContainer.GetManager<IConnectedPropertyInfoEntityManager>(session);
            var result = manager.GetByOutputPropertyIds(propertyIds);

            return result;
        }

        public static List<ConnectedPropertyInfo> GetInputConnectedPropertyInfos(IDBSession session, List<Guid> propertyIds)
        {
            if (propertyIds == null || !propertyIds.Any())
            {
                return new List<ConnectedPropertyInfo>();
            }
            var manager = DBContainer.GetManager<IConnectedPropertyInfoEntityManager>(session);
            var result = manager.GetByInputPropertyIds(propertyIds);

            return result;
        }

        public static void DeleteConnectedPropertyIds(IDBSession session, List<Guid> propertyIds)
        {
            if (propertyIds == null || !propertyIds.Any())
            {
                return;
            }
            var manager = DBContainer.GetManager<IConnectedPropertyInfoEntityManager>(session);
            // Only links where the given ids are on the output side are found and deleted.
            var connectedProperties = manager.GetByOutputPropertyIds(propertyIds);
            manager.Delete(connectedProperties);
        }

        /// <summary>
        /// Deletes the block properties whose values refer to the given assets, their direct child
        /// properties, and their outgoing links and values.
        /// </summary>
        public static void DeleteUsageBlockProperties<T>(IDBSession session, List<Guid> assetIds) where T : LInfoValueEntity, new()
        {
            var manager = DBContainer.GetManager<IFlowpropertyEntityManager>(session);
            var properties = manager.GetBlockPropertyByLValueInfos<T>(assetIds);

            if (properties.Any())
            {
                // Child properties are looked up only for the first-level matches, so
                // grandchildren of a matched property are not collected here.
                var childProperties = manager.GetByParentFlowPropertyIds(properties.Select(e => e.Id).ToList());
                properties.AddRange(childProperties);
            }
            // Checked again after the children are added, although the list cannot have become
            // empty; removing this block would skip the whole delete.
            if (properties.Any())
            {
                var deletedIds = properties.Select(e => e.Id).ToList();
                // Links are looked up by output property id, so links where these properties are
                // only the input side are left in place.
                DeleteConnectedPropertyIds(session, deletedIds);
                manager.Delete(properties);
                // Runs after the properties are deleted, using the ValueId still held in memory;
                // the value rows are read through the asset type T, not through each property's
                // LType.
                DeleteLValuesByProperties<T>(session, properties);
            }
        }

        private static void DeleteLValuesByProperties<T>(IDBSession session, List<FlowPropertyInfo> properties) where T : LInfoValueEntity, new()
        {
            var lValueIds = properties.Where(e => e.ValueId.HasValue).Select(e => e.ValueId.Value).Distinct().ToList();
            var lValues = LValueUnitOfWork.Get<T>(session, lValueIds).OfType<LValueEntity>().ToList();
            LValueUnitOfWork.DeleteLValues<T>(session, lValues);
        }

        static void DeleteLValuesByProperties(IDBSession session, List<FlowPropertyInfo> properties)
        {
            // Values are grouped by LType because each type is read through its own Get call; the
            // dictionary keeps one id list per type.
            var lValues = properties.Where(e => e.ValueId.HasValue)
                .GroupBy(e => e.LType)
                .ToDictionary(e => e.Key, e => e.Select(__ => __.ValueId.Value).ToList())
                .SelectMany(e => LValueUnitOfWork.Get(session, e.Key, e.Value))
                .ToList();
            LValueUnitOfWork.Delete(session, lValues);
        }

        /// <summary>
        /// Unlike DeleteUsageBlockProperties, child properties are not included. Returns the
        /// properties that were deleted, or an empty list.
        /// </summary>
        public static List<FlowPropertyInfo> DeleteUsageProperties<T>(IDBSession session, List<Guid> assetIds) where T : LInfoValueEntity, new()
        {
            var manager = DBContainer.GetManager<IFlowpropertyEntityManager>(session);
            var properties = manager.GetPropertyByLValueInfos<T>(assetIds);
            if (properties.Any())
            {
                var deletedIds = properties.Select(e => e.Id).ToList();
                DeleteConnectedPropertyIds(session, deletedIds);
                manager.Delete(properties);
                DeleteLValuesByProperties<T>(session, properties);
            }
            return properties;
        }

        public static List<FlowPropertyInfo> GetProperties(IDBSession session, List<Guid> blockIds)
        {
            if (blockIds == null || !blockIds.Any())
            {
                return new List<FlowPropertyInfo>();
            }
            var manager = DBContainer.GetManager<IFlowpropertyEntityManager>(session);
            var properties = manager.GetByBlockIds(blockIds);
            // When both lookups come back empty or null, the manager's result is returned
            // unchanged.
            if (properties != null && properties.Any())
            {
                FillValues(session, properties);
                // Connections are keyed by OutputFlowPropertyId, so a property's ConnectedTo lists
                // only the links that start from it.
                var outputConnectedProperiesGrouped = GetOutputConnectedPropertyInfos(session, properties.Select(e => e.Id).ToList()).GroupBy(e => e.OutputFlowPropertyId).ToDictionary(e => e.Key, e => e.ToList());
                SetСonnectors(properties, outputConnectedProperiesGrouped);
            }
            return properties;
        }

        public static List<FlowPropertyInfo> GetPropertiesByTemplateId(IDBSession session, List<Guid> templateIds)
        {
            if (templateIds == null || !templateIds.Any())
            {
                return new List<FlowPropertyInfo>();
            }
            var manager = DBContainer.GetManager<IFlowpropertyEntityManager>(session);
            var properties = manager.GetByTemplateIds(templateIds);
            if (properties != null && properties.Any())
            {
                FillValues(session, properties);
                var outputConnectedProperiesGrouped = GetOutputConnectedPropertyInfos(session, properties.Select(e => e.Id).ToList()).GroupBy(e => e.OutputFlowPropertyId).ToDictionary(e => e.Key, e => e.ToList());
                SetСonnectors(properties, outputConnectedProperiesGrouped);
            }
            return properties;
        }

        public static void FillValues(IDBSession session, List<FlowPropertyInfo> properties)
        {
            // Properties with LType None or no ValueId are skipped and keep whatever Value they
            // already had.
            var lValues = properties.Where(e => e.LType != LValueEnum.None && e.ValueId.HasValue).GroupBy(e => e.LType).ToDictionary(e => e.Key, e => e.ToList());
            foreach (var item in lValues)
            {
                var ids = item.Value.Select(e => e.ValueId.Value).ToList();
                var results = LValueUnitOfWork.Get(session, item.Key, ids);
                foreach (var prop in item.Value)
                {
                    // One lookup per type, then a linear match per property; a property whose
                    // value row is not found gets a null Value.
                    prop.Value = results.FirstOrDefault(e => e.Id == prop.ValueId);
                }
            }
        }

        static void SetСonnectors(List<FlowPropertyInfo> properties, Dictionary<Guid, List<ConnectedPropertyInfo>> connectorsGrouped)
        {
            foreach (var flowProp in properties)
            {
                // Properties with no outgoing links keep their existing ConnectedTo, which may be
                // null.
                if (connectorsGrouped.TryGetValue(flowProp.Id, out var connectedProps))
                {
                    flowProp.ConnectedTo = connectedProps;
                }
            }
        }
    }
}
