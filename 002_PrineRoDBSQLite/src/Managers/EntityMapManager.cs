namespace PrineRo.DB.SQLite.Managers
{
    
    
    /// <summary>
    /// Builds SQL text and save-column lists for each entity type once, then serves them from
    /// per-type caches. Two threads may both miss and build the same entry; TryAdd keeps the first,
    /// and the other caller still gets its own equal copy.
    /// </summary>
    internal sealed class EntityMapManager
    {
        
        /// <summary>
        /// Each query kind has its own cache, keyed by the entity's exact type. Entries are added
        /// and never removed or replaced, so a cached text lives for the whole process.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, System.Collections.Generic.List<string>> cacheSaveParameters = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, System.Collections.Generic.List<string>>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheSelects = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheSelectsAll = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheSelectsOne = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheSelectsRange = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheInserts = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheInsertOrReplaces = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, System.Tuple<string, string>> cacheMultipleInserts = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, System.Tuple<string, string>>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheMultipleDeletes = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheDeletes = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<System.Type, string> cacheUpdates = new System.Collections.Concurrent.ConcurrentDictionary<System.Type, string>();
        
        public static System.Collections.Generic.List<string> GetSaveParameters<T>()
            where T : PrineRo.Entities.BaseAsset
        {
            System.Collections.Generic.List<string> value = default;
            // A hit hands out the cached list itself, not a copy, so the warning below applies to
            // every caller.
            if ((EntityMapManager.cacheSaveParameters.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            // Only a miss creates a mapper. GetMapper never returns null, since types with no
            // dedicated mapper fall through to the generic ones.
            System.Collections.Generic.List<string> saveParameters = EntityMapManager.GetMapper<T>().GetSaveParameters();
            // If another thread added first, this value is discarded. Callers share the cached
            // list instance, so they must not modify it.
            EntityMapManager.cacheSaveParameters.TryAdd(typeof(T), saveParameters);
            return saveParameters;
        }
        
        /// <summary>
        /// The select texts take no adapter, unlike the insert, update and delete texts, so only T
        /// decides what is cached.
        /// </summary>
        public static string GetSelectQuery<T>()
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheSelects.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            // If the mapper throws, nothing is cached and the next call builds again.
            string selectQuery = EntityMapManager.GetMapper<T>().GetSelectQuery();
            EntityMapManager.cacheSelects.TryAdd(typeof(T), selectQuery);
            return selectQuery;
        }
        
        /// <summary>
        /// Kept in cacheSelectsAll, apart from cacheSelects; the two are built by different mapper
        /// methods and must not share a cache.
        /// </summary>
        public static string GetSelectAllQuery<T>()
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheSelectsAll.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            string selectAllQuery = EntityMapManager.GetMapper<T>().GetSelectAllQuery();
            EntityMapManager.cacheSelectsAll.TryAdd(typeof(T), selectAllQuery);
            return selectAllQuery;
        }
        
        /// <summary>
        /// The mapper method here is GetSelectRange; its text goes to cacheSelectsRange, separate
        /// from the select-one cache.
        /// </summary>
        public static string GetSelectRangeQuery<T>()
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheSelectsRange.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            string selectRangeQuery = EntityMapManager.GetMapper<T>().GetSelectRange();
            EntityMapManager.cacheSelectsRange.TryAdd(typeof(T), selectRangeQuery);
            return selectRangeQuery;
        }
        
        /// <summary>
        /// Built by GetSelectOneQuery and cached in cacheSelectsOne; a type used only through this
        /// method never fills the other select caches.
        /// </summary>
        public static string GetSelectOneQuery<T>()
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheSelectsOne.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            string selectOneQuery = EntityMapManager.GetMapper<T>().GetSelectOneQuery();
            EntityMapManager.cacheSelectsOne.TryAdd(typeof(T), selectOneQuery);
            return selectOneQuery;
        }
        
        /// <summary>
        /// The adapter is used only on the first call for each T; later calls return the cached
        /// text whatever adapter is passed.
        /// </summary>
        public static string GetInsertQuery<T>(PrineRo.Base.DB.IQueryAdapter adapter)
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheInserts.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            // When two threads miss at once with different adapters, each returns its own text,
            // but only the one added first stays cached for all later calls.
            string insertQuery = EntityMapManager.GetMapper<T>().GetInsertQuery(adapter);
            EntityMapManager.cacheInserts.TryAdd(typeof(T), insertQuery);
            return insertQuery;
        }

        /// <summary>
        /// The same first-call rule applies: the adapter passed when T first misses fixes the
        /// insert-or-replace text for the process.
        /// </summary>
        public static string GetInsertOrReplaceQuery<T>(PrineRo.Base.DB.IQueryAdapter adapter)
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheInsertOrReplaces.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            string insertOrReplaceQuery = EntityMapManager.GetMapper<T>().GetInsertOrReplaceQuery(adapter);
            EntityMapManager.cacheInsertOrReplaces.TryAdd(typeof(T), insertOrReplaceQuery);
            return insertOrReplaceQuery;
        }
        
        /// <summary>
        /// The adapter follows the same first-call rule as for the insert text.
        /// </summary>
        public static string GetDeleteQuery<T>(PrineRo.Base.DB.IQueryAdapter adapter)
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheDeletes.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            string deleteQuery = EntityMapManager.GetMapper<T>().GetDeleteQuery(adapter);
            EntityMapManager.cacheDeletes.TryAdd(typeof(T), deleteQuery);
            return deleteQuery;
        }
        
        /// <summary>
        /// Range deletes use cacheMultipleDeletes and single deletes use cacheDeletes, so the two
        /// texts for one type never overwrite each other.
        /// </summary>
        public static string GetDeleteRangeQuery<T>(PrineRo.Base.DB.IQueryAdapter adapter)
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheMultipleDeletes.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            string deleteRangeQuery = EntityMapManager.GetMapper<T>().GetDeleteRangeQuery(adapter);
            EntityMapManager.cacheMultipleDeletes.TryAdd(typeof(T), deleteRangeQuery);
            return deleteRangeQuery;
        }
        
        /// <summary>
        /// The adapter of the first call for T fixes the update text here too.
        /// </summary>
        public static string GetUpdateQuery<T>(PrineRo.Base.DB.IQueryAdapter adapter)
            where T : PrineRo.Entities.BaseAsset
        {
            string value = default;
            if ((EntityMapManager.cacheUpdates.TryGetValue(typeof(T), out value) == true))
            {
                return value;
            }
            // Built with a null second argument; the cached update text is the same for every
            // call.
            string updateQuery = EntityMapManager.GetMapper<T>().GetUpdateQuery(adapter, null);
            EntityMapManager.cacheUpdates.TryAdd(typeof(T), updateQuery);
            return updateQuery;
        }
        
        /// <summary>
        /// Picks a mapper by exact type match, so subclasses of a listed type fall through to the
        /// generic mappers below. A new instance is made on each call; the managers above call this
        /// only on a cache miss.
        /// </summary>
        private static PrineRo.DB.SQLite.Mappers.Base.BaseEntityMapper GetMapper<T>()
            where T : PrineRo.Entities.BaseAsset
        {
            // typeof(T) is the type argument, not the runtime type of any instance, so a call made
            // with a base type argument gets the base type's mapper.
            System.Type type = typeof(T);
            // Each check below is an exact equality, so their order among themselves does not
            // matter; only the assignability check at the end depends on its place.
            if ((type == typeof(PrineRo.Entities.Environments.EnvironmentHierarchy)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.EnvironmentHierarchyMapper();
            }
            if ((type == typeof(PrineRo.Entities.Environments.EnvironmentAgent)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.EnvironmentAgentMapper();
            }
            if ((type == typeof(PrineRo.Entities.Environments.EnvironmentGrid)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.EnvironmentGridMapper();
            }
            if ((type == typeof(PrineRo.Entities.Environments.EnvironmentBrowserStack)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.EnvironmentBrowserStackMapper();
            }
            if ((type == typeof(PrineRo.Entities.Environments.EnvironmentSauceLab)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.EnvironmentSauceLabMapper();
            }
            if ((type == typeof(PrineRo.Entities.Environments.EnvironmentGridlastic)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.EnvironmentGridlasticMapper();
            }
            if ((type == typeof(PrineRo.Entities.Environments.EnvironmentInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.EnvironmentInfoMapper();
            }
            if ((type == typeof(PrineRo.Entities.FlowTreeHierarchyItem)))
            {
                return new PrineRo.DB.SQLite.Mappers.FlowHierarchyItemMapper();
            }
            if ((type == typeof(PrineRo.Entities.Dashboards.DashboardHierarchyItem)))
            {
                return new PrineRo.DB.SQLite.Mappers.DashboardHierarchyItemMapper();
            }
            if ((type == typeof(PrineRo.Entities.Cases.FlowInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.FlowEntityMapper();
            }
            if ((type == typeof(PrineRo.Entities.CustomBlocks.SubFlowInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.SubFlowInfoEntityMapper();
            }
            if ((type == typeof(PrineRo.Entities.Images.InteractiveImageInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.InteractiveImageMapper();
            }
            if ((type == typeof(PrineRo.Entities.UIElements.Web.WebElementInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.WebElementMapper();
            }
            if ((type == typeof(PrineRo.Entities.DataFiles.DataFileInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.DataFileInfoMapper();
            }
            if ((type == typeof(PrineRo.Entities.UIElements.Desktop.DesktopElementInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.DesktopElementMapper();
            }
            if ((type == typeof(PrineRo.Entities.Schedules.ScheduleInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.ScheduleEntityMapper();
            }
            // ScheduleFullInfo shares the ScheduleInfo mapper, but each type gets its own cache
            // entries.
            if ((type == typeof(PrineRo.Entities.Schedules.ScheduleFullInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.ScheduleEntityMapper();
            }
            if ((type == typeof(PrineRo.Entities.Schedules.ScheduleHierarchy)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.ScheduleHierarchyMapper();
            }
            if ((type == typeof(PrineRo.Entities.Collection.ImageCollectionInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.ImageCollectionInfoMapper();
            }
            if ((type == typeof(PrineRo.Entities.LValues.LImageCollectionEntity)))
            {
                return new PrineRo.DB.SQLite.Mappers.LImageCollectionEntityMapper();
            }
            if ((type == typeof(PrineRo.Entities.LValues.LCodeCSharpEntity)))
            {
                return new PrineRo.DB.SQLite.Mappers.LCodeCSharpEntityMapper();
            }
            if ((type == typeof(PrineRo.Entities.Flowchart)))
            {
                return new PrineRo.DB.SQLite.Mappers.FlowchartInfoMapper();
            }
            if ((type == typeof(PrineRo.Entities.FlowPropertyInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.FlowpropertyInfoMapper();
            }
            if ((type == typeof(PrineRo.Entities.Dashboards.WidgetFullInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.Environment.WidgetMapper();
            }
            if ((type == typeof(PrineRo.Entities.Licensing.User)))
            {
                return new PrineRo.DB.SQLite.Mappers.UserEntityMapper();
            }
            if ((type == typeof(PrineRo.Entities.Users.ActiveDirectory.Roles.ActiveDirectoryUserRole)))
            {
                // The role mapper is generic and closed over each role type, so user and group
                // roles get separate mapper instances and separate cache entries.
                return new PrineRo.DB.SQLite.Mappers.ActiveDirectoryRoleOwnerEntityMapper<PrineRo.Entities.Users.ActiveDirectory.Roles.ActiveDirectoryUserRole>();
            }
            if ((type == typeof(PrineRo.Entities.Users.ActiveDirectory.Roles.ActiveDirectoryGroupRole)))
            {
                return new PrineRo.DB.SQLite.Mappers.ActiveDirectoryRoleOwnerEntityMapper<PrineRo.Entities.Users.ActiveDirectory.Roles.ActiveDirectoryGroupRole>();
            }
            if ((type == typeof(PrineRo.Entities.EnvironmentHierarchySortOrder)))
            {
                // EnvironmentHierarchySortOrder is the only type matched to SortEntityMapper in
                // this method.
                return new PrineRo.DB.SQLite.Mappers.Base.SortEntityMapper<PrineRo.Entities.EnvironmentHierarchySortOrder>();
            }
            if ((type == typeof(PrineRo.Entities.AutomationRuns.ScreenshotAutomationRunItemKeyframe)))
            {
                return new PrineRo.DB.SQLite.Mappers.AutomationRun.ScreenshotAutomationRunItemKeyframeMapper();
            }
            if ((type == typeof(PrineRo.Entities.AutomationRuns.AutomationRunItem)))
            {
                return new PrineRo.DB.SQLite.Mappers.AutomationRun.AutomationRunItemMapper();
            }
            if ((type == typeof(PrineRo.Entities.Audit.AuditLogItem)))
            {
                return new PrineRo.DB.SQLite.Mappers.AuditLogItemMapper();
            }
            if ((type == typeof(PrineRo.Entities.Reports.ReportHierarchy)))
            {
                return new PrineRo.DB.SQLite.Mappers.ReportHierarchyMapper();
            }
            if ((type == typeof(PrineRo.Entities.Reports.ReportInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.ReportInfoMapper();
            }
            // ReportFullInfo gets a mapper of its own, unlike ScheduleFullInfo, which reuses the
            // ScheduleInfo mapper.
            if ((type == typeof(PrineRo.Entities.Reports.ReportFullInfo)))
            {
                return new PrineRo.DB.SQLite.Mappers.ReportFullInfoMapper();
            }
            // Fallback for types with no dedicated mapper: soft-deletable assets get the
            // soft-delete mapper, everything else the plain one. This check must stay after the
            // specific cases, since several of them are soft-deletable too.
            if (typeof(PrineRo.Entities.SoftDeletableAsset).IsAssignableFrom(type))
            {
                // Closed over T, so the mapper works on the requested type, not on
                // SoftDeletableAsset.
                return new PrineRo.DB.SQLite.Mappers.Base.SoftDeletableEntityMapper<T>();
            }
            // Every remaining T lands here, since the constraint only requires BaseAsset, so a new
            // entity type still gets a mapper without an entry above.
            return new PrineRo.DB.SQLite.Mappers.Base.EntityMapper<T>();
        }
    }
}
