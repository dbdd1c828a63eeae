using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities;
using PrineRo.Entities.Enums;

namespace PrineRo.DB.Manager.Helpers.Clone
{
    internal static class CloneHelper
    {
        /// <summary>
        /// Builds a (type, source id, clone id) entry that maps a clone back to its source. The
        /// first hierarchy entity among cloneItems is taken as the clone.
        /// </summary>
        public static (EnumAssetHierarchyType, Guid, Guid) GetCloneMapItem(IAssetHierarchy source, List<object> cloneItems)
        {
            var cloned = cloneItems.OfType<IBaseAssetHierarchy>().OfType<IAssetTypedEntity>().FirstOrDefault();
            // If no matching clone is present this throws NullReferenceException.
            var cloneId = cloned.Id;
            return (cloned.Type, source.Id, cloneId);
        }

        public static (EnumAssetHierarchyType, Guid, Guid) GetCloneMetadadaMapItem(IMetadataAssetHierarchy source, List<object> cloneItems)
        {
            // Uses MetadataIds rather than entity Ids. If no clone is present this throws.
            var cloned = cloneItems.OfType<IMetadataAssetHierarchy>().FirstOrDefault();
            var cloneId = cloned.MetadataId;
            return (cloned.Type, source.MetadataId, cloneId);
        }
    }
}
