using PrineRo.Common.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.Licensing;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Helpers;
using Calvanix.Common.Constants;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class EnvironmentUnitOfWork
    {
        public static IEnumerable<EnvironmentInfo> GetAllEnvironmentInfos()
        {
            // Concatenation is lazy, so each per-type query runs in its own session only when the
            // result is enumerated.
            var result = Enumerable.Empty<EnvironmentInfo>()
                .Concat(Get<EnvironmentAgent>())
                .Concat(Get<EnvironmentGrid>())
                .Concat(Get<EnvironmentBrowserStack>())
                .Concat(Get<EnvironmentSauceLab>())
                .Concat(Get<EnvironmentGridlastic>());

            return result;
        }

        public static IEnumerable<T> Get<T>() where T : EnvironmentInfo, new()
        {
            return DBSessionHelper.Main.Execute(session =>
                                                    DBContainer.GetManager<IEnvironmentInfoManager<T>>(session).Get());
        }

        public static T Get<T>(Guid id) where T : class, IBaseAsset, new()
        {
            return DBSessionHelper.Main.Execute(session => Get<T>(id, session));
        }

        public static List<T> Get<T>(List<Guid> ids) where T: class, IBaseAsset, new()
        {
            return DBSessionHelper.Main.Execute(session =>
            {
                return Get<T>(ids, session);
            });
        }

        public static List<T> Get<T>(List<Guid> ids, IMainDBSession session) where T : class, IBaseAsset, new()
        {
            return ids.Select(e => Get<T>(e, session)).ToList();
        }

        /// <summary>
        /// Returns null both when the id is unknown and when the stored environment is not of type
        /// T.
        /// </summary>
        private static T Get<T>(Guid id, IMainDBSession session) where T : class, IBaseAsset, new()
        {
            var info = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentInfo>>(session).Get(id);
            var environment = GetEnvironment(id, session, info);

            return environment as T;
        }

        /// <summary>
        /// The base info row decides which per-type table holds the full environment; an
        /// unrecognised connection type returns the base info itself.
        /// </summary>
        private static EnvironmentInfo GetEnvironment(Guid id, IDBSession session, EnvironmentInfo info)
        {
            if (info == null)
            {
                return null;
            }

            if (info.ConnectionType == EnvironmentConnectionType.Selenium)
            {
                return session.Query.Get<EnvironmentGrid>(session.Connection, id).FirstOrDefault();
            }

            if (info.ConnectionType == EnvironmentConnectionType.Agent)
            {
                return session.Query.Get<EnvironmentAgent>(session.Connection, id).FirstOrDefault();
            }

            if (info.ConnectionType == EnvironmentConnectionType.BrowserStack)
            {
                return session.Query.Get<EnvironmentBrowserStack>(session.Connection, id).FirstOrDefault();
            }

            if (info.ConnectionType == EnvironmentConnectionType.SauceLabs)
            {
                return session.Query.Get<EnvironmentSauceLab>(session.Connection, id).FirstOrDefault();
            }

            if (info.ConnectionType == EnvironmentConnectionType.Gridlastic)
            {
                return session.Query.Get<EnvironmentGridlastic>(session.Connection, id).FirstOrDefault();
            }

            return info;
        }

        /// <summary>
        /// New hierarchy entries are placed at the root folder, and a null title becomes empty so
        /// later title comparisons have a string to work with.
        /// </summary>
        public static EnvironmentHierarchy CreatEnvironmentHierarchy(EnvironmentInfo entity)
        {
            var environment = new EnvironmentHierarchy
            {
                Id = entity.Id,
                Type = EnumAssetHierarchyType.Environment,
                ParentId = GlobalConstants.RootFolderId,
                Description = entity.Description,
                Title = entity.Title ?? string.Empty
            };

            return environment;
        }

        public static List<object> Insert<T>(IDBWorkContext context, T entity, EnvironmentHierarchy hierarchyItem,
            bool isUpdateAgentByLicense = true) where T : EnvironmentInfo, new()
        {
            var session = context.DBSession;

            var hierarchyManager = DBContainer.GetManager<IHierarchyEntityManager<EnvironmentHierarchy>>(session);
            var environmentInfoManager = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentInfo>>(session);
            hierarchyItem.ConnectionType = entity.ConnectionType;

            // Titles must be unique among siblings of the same parent; a root-level item without a
            // parent skips the check.
            if (hierarchyItem.ParentId != null)
            {
                var items = hierarchyManager.GetByParentId(hierarchyItem.ParentId.Value);
                if (AssetNameHelper.CheckTitleExists(items, hierarchyItem.Title))
                {
                    throw new ControllerDbException(ControllerErrorCode.ItemWithNameAlreadyExists);
                }
            }

            // An id already present in the hierarchy is treated as an update of the existing
            // environment rather than a second insert.
            if (hierarchyManager.Get(entity.Id) != null)
            {
                Update(entity, context);
            }
            else
            {
                var itemMetadataManager = DBContainer.GetManager<IBaseEntityManager<EnvironmentHierarchyItemMetadata>>(session);
                var hierarchySortManager = DBContainer.GetManager<ISortEntityManager<EnvironmentHierarchySortOrder>>(session);

                // The new item is appended after the last sibling under its parent, so its
                // PreviousSiblingId links it at the end of the ordering.
                var sortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy<EnvironmentHierarchy, EnvironmentHierarchySortOrder>(
                    hierarchyItem, hierarchyManager.GetByParentId);

                var envMetadata = new EnvironmentHierarchyItemMetadata
                {
                    Type = hierarchyItem.Type,
                    Title = hierarchyItem.Title,
                    Description = hierarchyItem.Description,
                    Id = entity.Id,
                    ConnectionType = entity.ConnectionType
                };

                // The metadata row shares the entity's id, so the hierarchy item points to its
                // metadata through that same id.
                hierarchyItem.IsReferenced = false;
                hierarchyItem.MetadataId = envMetadata.Id;
                hierarchyItem.PreviousSiblingId = sortOrder.PreviousSiblingId;

                // Metadata and sort order are written before the hierarchy item that refers to
                // them.
                itemMetadataManager.Insert(envMetadata);
                hierarchySortManager.Insert(sortOrder);
                hierarchyManager.Insert(hierarchyItem);

                var agent = entity as EnvironmentAgent;
                if (agent != null)
                {
                    // With license checking turned off a new agent always starts disabled; with it
                    // on, the agent is disabled only when no seat remains.
                    if (isUpdateAgentByLicense)
                    {
                        UpdateAgentByLicense(agent, session);
                    }
                    else
                    {
                        agent.IsDisabled = true;
                    }
                    // The hierarchy item mirrors the agent's enabled state so the tree shows the
                    // same status as the environment.
                    hierarchyItem.IsDisabled = agent.IsDisabled;
                }

                environmentInfoManager.Insert(entity);

                // The base info row and the concrete per-type row are both written, and the
                // per-type insert also logs the creation event.
                InsertEnvironmentInternal(context, entity);
            }

            return new List<object>
            {
                entity,
                hierarchyItem
            };
        }

        public static List<object> Delete(IDBWorkContext context, Guid id)
        {
            var session = context.DBSession;
            var environmentInfoManager = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentInfo>>(session);

            var environment = environmentInfoManager.Get(id);
            if (environment == null)
            {
                return new List<object>();
            }

            // The base info row is removed first; the switch then removes the per-type row and
            // logs the removal.
            environmentInfoManager.Delete(environment);

            switch (environment.ConnectionType)
            {
                case EnvironmentConnectionType.Agent:
                {
                    DeleteInternal<EnvironmentAgent>(id, () => DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentAgent>>(session));
                    context.GenerateLogItem(AuditEventType.EnvironmentAgentRemoved, environment.Id);
                    // Removing an agent frees one seat, so at most one disabled agent is
                    // re-enabled and the re-enabled items are returned instead of the deleted one.
                    return TryEnableDisabledAgents(context, EnvironmentConnectionType.Agent, 1);
                }
                case EnvironmentConnectionType.SauceLabs:
                {
                    context.GenerateLogItem(AuditEventType.EnvironmentSauceLabsRemoved, environment.Id);
                    return DeleteInternal<EnvironmentSauceLab>(id, () => DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentSauceLab>>(session));
                }
                case EnvironmentConnectionType.Selenium:
                {
                    context.GenerateLogItem(AuditEventType.EnvironmentSeleniumRemoved, environment.Id);
                    return DeleteInternal<EnvironmentGrid>(id, () => DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentGrid>>(session));
                }
                case EnvironmentConnectionType.BrowserStack:
                {
                    context.GenerateLogItem(AuditEventType.EnvironmentBrowserStackRemoved, environment.Id);
                    return DeleteInternal<EnvironmentBrowserStack>(id, () => DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentBrowserStack>>(session));
                }
                case EnvironmentConnectionType.Gridlastic:
                {
                    context.GenerateLogItem(AuditEventType.EnvironmentGridlasticRemoved, environment.Id);
                    return DeleteInternal<EnvironmentGridlastic>(id,
                        () => DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentGridlastic>>(session));
                }
                // An unknown connection type leaves only the base row removed, with no audit
                // entry.
                default:
                    return new List<object>();
            }
        }

        private static List<object> DeleteInternal<T>(Guid id, Func<IEnvironmentInfoManager<T>> getManager) where T : EnvironmentInfo, new()
        {
            var manager = getManager.Invoke();
            var environment = manager.Get(id);
            if (environment != null)
            {
                manager.Delete(environment);
            }
            // The list may hold a single null when no per-type row existed.
            return new List<object>
            {
                environment
            };
        }

        public static List<object> UpdateHierarchyInfo<T>(T entity, IDBWorkContext context)
            where T : EnvironmentInfo, new()
        {
            var session = context.DBSession;
            var environmentInfoManager = DBContainer.GetManager<IEnvironmentInfoManager<T>>(session);
            var hierarchyManager = DBContainer.GetManager<IHierarchyEntityManager<EnvironmentHierarchy>>(session);
            var itemMetadataManager = DBContainer.GetManager<IBaseEntityManager<EnvironmentHierarchyItemMetadata>>(session);

            var itemMetadata = itemMetadataManager.Get(entity.Id);
            var environment = hierarchyManager.GetFirstByMetadataId(entity.Id);

            // The sibling title check runs only when the title actually changes, so saving an item
            // under its own name does not collide with itself.
            if (environment.ParentId != null)
            {
                if (environment.Title != entity.Title)
                {
                    var items = hierarchyManager.GetByParentId(environment.ParentId.Value);
                    if (AssetNameHelper.CheckTitleExists(items, entity.Title))
                    {
                        throw new ControllerDbException(ControllerErrorCode.ItemWithNameAlreadyExists);
                    }
                }
            }

            var info = (EnvironmentInfo)entity;

            // A rename is logged with the old and new title before the metadata title is
            // overwritten.
            if (itemMetadata.Title != info.Title)
            {
                var hierarchyRenamedDescription = AuditLogMessages.GetHierarchyRenamedDescription(itemMetadata.Title, entity.Title);

                var eventType = AuditEventTypeGenerator.GetEventTypeByEnvironment(entity.ConnectionType);
                context.GenerateLogItem(eventType, environment.Id, hierarchyRenamedDescription);
            }

            itemMetadata.Title = info.Title;
            itemMetadata.Description = info.Description;
            itemMetadata.Type = info.Type;
            itemMetadata.ConnectionType = info.ConnectionType;
            itemMetadataManager.Update(itemMetadata);

            // The hierarchy item is fetched again after the metadata update so the later write
            // starts from the current row.
            environment = hierarchyManager.GetFirstByMetadataId(entity.Id);

            var updatedItems = UpdateInternal(context, entity);

            environmentInfoManager.Update(entity);
            // Keeps the tree's enabled flag in step with the environment after the update.
            environment.IsDisabled = (entity).IsDisabled;
            hierarchyManager.Update(environment);

            var result = new List<object>
            {
                entity,
                environment
            };
            result.AddRange(updatedItems);

            return result;
        }

        private static void Update<T>(T entity, IDBWorkContext context)
        where T : EnvironmentInfo, new()
    {
            var manager = DBContainer.GetManager<IEnvironmentInfoManager<T>>(context.DBSession);
            manager.Update(entity);
            UpdateInternal(context, entity);
        }

        /// <summary>
        /// Probes each concrete table in turn and stops at the first that holds a row with the
        /// entity's id; the Gridlastic probe is last, so its result needs no check.
        /// </summary>
        private static List<object> UpdateInternal<T>(IDBWorkContext context, T entity)
            where T : EnvironmentInfo
        {
            var updatedItems = new List<object>();
            if (TryUpdateEnvironment<EnvironmentGrid, T>(context, entity, ref updatedItems))
            {
                return updatedItems;
            }

            if (TryUpdateEnvironment<EnvironmentAgent, T>(context, entity, ref updatedItems))
            {
                return updatedItems;
            }

            if (TryUpdateEnvironment<EnvironmentBrowserStack, T>(context, entity, ref updatedItems))
            {
                return updatedItems;
            }

            if (TryUpdateEnvironment<EnvironmentSauceLab, T>(context, entity, ref updatedItems))
            {
                return updatedItems;
            }

            TryUpdateEnvironment<EnvironmentGridlastic, T>(context, entity, ref updatedItems);

            return updatedItems;
        }

        private static bool TryUpdateEnvironment<TK, T>(IDBWorkContext context, T entity, ref List<object> updatedItems)
            where TK : EnvironmentInfo, new() where T : EnvironmentInfo
        {
            var session = context.DBSession;
            // The query may return null as well as an empty sequence; both mean the id is not in
            // the TK table.
            TK environment = session.Query.Get<TK>(session.Connection, entity.Id)?.FirstOrDefault();
            if (environment != null)
            {
                var oldType = entity.GetType();
                var newType = typeof(TK);
                // A different runtime type means the environment changed kind: the row found in
                // the TK table is removed and the entity is inserted into its own type's table
                // instead of being updated in place.
                if (oldType != newType)
                {
                    session.Query.Execute(session.Connection,
                        $"DELETE FROM {newType.Name} WHERE Id = '{entity.Id}'", null, session.Transaction);

                    // An agent row has just been removed, freeing one seat, so one disabled agent
                    // may be enabled; the enabled items replace whatever the list held.
                    if (newType == typeof(EnvironmentAgent))
                    {
                        updatedItems = TryEnableDisabledAgents(context, EnvironmentConnectionType.Agent, 1);
                    }

                    // An environment becoming an agent must respect the seat limit; it is disabled
                    // when no seat is left.
                    if (oldType == typeof(EnvironmentAgent))
                    {
                        UpdateAgentByLicense(entity as EnvironmentAgent, session);
                    }

                    // Audit is suppressed here because the type change is logged as a single
                    // EnvironmentTypeChanged event instead of a creation.
                    InsertEnvironmentInternal(context, entity, false);
                    var message = AuditLogMessages.GetEnvironmentTypeChangedMessage(newType, oldType);
                    context.GenerateLogItem(AuditEventType.EnvironmentTypeChanged, entity.Id, message);
                }
                else
                {
                    var otherEnvirorment = entity as TK;

                    // The diff is taken between the stored row and the incoming entity before the
                    // update, so the audit message records what actually changed.
                    var message = ObjectDiffHelper.GetObjectDiffDescription(environment, otherEnvirorment);
                    context.GenerateLogItem(AuditEventType.EnvironmentChanged, entity.Id, message);

                    session.Query.Update(session.Connection, session.Transaction, otherEnvirorment);
                }

                return true;
            }

            return false;
        }

        public static List<object> UpdateAllAgentsAfterLicenseDeleted(IDBWorkContext context, int? agentsCount = null)
        {
            var session = context.DBSession;
            var environmentManager = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentInfo>>(session);
            var hierarchyManager = DBContainer.GetManager<IHierarchyEntityManager<EnvironmentHierarchy>>(session);

            // An explicit agentsCount overrides the licensed seat count read through
            // TokenUnitOfWork, so a caller can trim to a count it already knows.
            var licensedCount = agentsCount ?? TokenUnitOfWork.GetLicensesAgentsCount();
            var envCount = environmentManager.GetEnabledEnvironmentsCount(EnvironmentConnectionType.Agent);
            // Nothing to do when the enabled agents already fit within the seats; an empty list
            // means no changed items.
            if (envCount <= licensedCount)
            {
                return new List<object>();
            }

            // Ordered by creation date descending so the oldest agents keep their seats and the
            // newest ones lose them first.
            var hierarhyEnvironments = environmentManager.GetEnabledEnvironments(EnvironmentConnectionType.Agent)?.OrderByDescending(it => it.DateCreation).ToList();
            var result = new List<object>();
            if (hierarhyEnvironments == null)
            {
                return result;
            }

            // Disables the surplus newest-first: with 7 enabled agents and 5 licensed seats, i
            // runs 0..1 and the two most recently created agents are turned off.
            for (var i = 0; i < envCount - licensedCount; i++)
            {
                var environmentHierarchy = hierarhyEnvironments[i];
                var environmentInfo = environmentManager.Get(environmentHierarchy.Id);

                if (environmentInfo == null)
                {
                    continue;
                }

                environmentInfo.IsDisabled = true;
                environmentManager.Update(environmentInfo);

                var hierarchyeEnvironment = hierarchyManager.GetFirstByMetadataId(environmentHierarchy.Id);
                if (hierarchyeEnvironment != null)
                {
                    result.Add(hierarchyeEnvironment);
                }

                // The agent row is read again in a separate main-session call, so IsDisabled is
                // set on the returned copy as well to match what was just written through the
                // environment manager.
                var agent = Get<EnvironmentAgent>(environmentHierarchy.Id);
                agent.IsDisabled = true;
                context.GenerateLogItem(AuditEventType.EnvironmentAgentDisabled, agent.Id);
                result.Add(agent);
            }

            return result;
        }

        /// <summary>
        /// Seat-based licenses go through the seat-limit check; other license types enable up to
        /// enableCount disabled agents, oldest first, without comparing against the seat count.
        /// </summary>
        public static List<object> TryEnableByLicenseType(IDBWorkContext context, int enableCount, LicenseType licenseType) {
            var session = context.DBSession;
            if (licenseType == LicenseType.AgentsSeatBased)
            {
                return TryEnableDisabledAgents(context, EnvironmentConnectionType.Agent, enableCount);
            }

            var result = new List<object>();

            var environmentManager = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentInfo>>(session);
            var hierarchyManager = DBContainer.GetManager<IHierarchyEntityManager<EnvironmentHierarchy>>(session);

            var disabledEnvironments = environmentManager
                                        .Get()
                                        .Where(it => it.ConnectionType == EnvironmentConnectionType.Agent &&
                                                     it.IsDisabled)
                                        .OrderBy(it => it.DateCreation)
                                        .ToDictionary(it => it.Id, it => it);

            var counter = 0;
            var needToEnable = new List<EnvironmentInfo>();
            foreach (var disabledEnvironment in disabledEnvironments)
            {
                disabledEnvironment.Value.IsDisabled = false;
                environmentManager.Update(disabledEnvironment.Value);
                needToEnable.Add(disabledEnvironment.Value);
                counter++;
                // Counting after the first update means at least one disabled agent is enabled
                // even when enableCount is zero or negative.
                if (counter >= enableCount)
                {
                    break;
                }
            }

            // Each enabled environment contributes two items, the concrete environment and its
            // hierarchy item.
            foreach (var environmnent in needToEnable)
            {
                result.Add(GetEnvironment(environmnent.Id, session, environmnent));
                result.Add(hierarchyManager.GetFirstByMetadataId(environmnent.Id));
            }
            return result;
        }

        public static List<object> TryEnableDisabledAgents(IDBWorkContext context, EnvironmentConnectionType connectionType, int enableCount)
        {
            var session = context.DBSession;
            var result = new List<object>();
            var environmentManager = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentInfo>>(session);
            var hierarchyManager = DBContainer.GetManager<IHierarchyEntityManager<EnvironmentHierarchy>>(session);

            var agentCount = TokenUnitOfWork.GetLicensesAgentsCount();
            // No agent is enabled while the enabled count already meets or exceeds the licensed
            // seats; only the first check is made, so enableCount itself is not clipped to the
            // remaining seats.
            if (environmentManager.GetEnabledEnvironmentsCount(connectionType) >= agentCount)
            {
                return result;
            }

            // Oldest disabled agents are enabled first, the reverse of the newest-first order used
            // when disabling.
            var disabledAgentEnvironments = environmentManager.GetDisabledEnvironments(EnvironmentConnectionType.Agent)?.OrderBy(it => it.DateCreation).ToList();

            if (disabledAgentEnvironments != null)
            {
                for (var i = 0; i < enableCount; i++)
                {
                    // Stops early when fewer disabled agents exist than were requested.
                    if (i >= disabledAgentEnvironments.Count)
                    {
                        break;
                    }
                    var environmentHierarchy = disabledAgentEnvironments[i];
                    var environmentInfo = environmentManager.Get(environmentHierarchy.Id);
                    if (environmentInfo != null)
                    {
                        environmentInfo.IsDisabled = false;
                        environmentManager.Update(environmentInfo);
                        var hierarchyeEnvironment = hierarchyManager.GetFirstByMetadataId(environmentHierarchy.Id);
                        if (hierarchyeEnvironment != null)
                        {
                            result.Add(hierarchyeEnvironment);
                        }

                        var agent = Get<EnvironmentAgent>(environmentHierarchy.Id);
                        agent.IsDisabled = false;
                        context.GenerateLogItem(AuditEventType.EnvironmentAgentEnabled, agent.Id);
                        result.Add(agent);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A seat count of zero or less disables the agent; otherwise its IsDisabled value is left
        /// as given.
        /// </summary>
        private static void UpdateAgentByLicense(EnvironmentAgent agent, IDBSession session)
        {
            var licenses = EnabledLicensesAgentsCount(session);
            if (licenses <= 0)
            {
                agent.IsDisabled = true;
            }
        }

        /// <summary>
        /// Free seats are licensed seats minus enabled agents, for example 5 seats and 7 enabled
        /// gives -2; the result can be negative.
        /// </summary>
        public static int EnabledLicensesAgentsCount(IDBSession session)
        {
            var environmentManager = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentAgent>>(session);
            var availableLicenses = TokenUnitOfWork.GetLicensesAgentsCount();

            var environmentCount = environmentManager.GetEnabledEnvironmentsCount(EnvironmentConnectionType.Agent);

            return availableLicenses - environmentCount;
        }

        /// <summary>
        /// Cloned environments get the base info row and the per-type row with creation audit, but
        /// no hierarchy item, sort order or seat check.
        /// </summary>
        public static void InsertCloned(IDBWorkContext context, List<EnvironmentInfo> environments)
        {
            var infoManager = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentInfo>>(context.DBSession);

            environments.ForEach(e =>
            {
                infoManager.Insert(e);
                InsertEnvironmentInternal(context, e);
            });
        }

        private static void InsertEnvironmentInternal<T>(IDBWorkContext context, T entity, bool isAddAudit = true) where  T : EnvironmentInfo
        {
            var session = context.DBSession;

            // Each concrete type goes to its own table with its own creation event; a plain
            // EnvironmentInfo matches no case and gets no per-type row.
            switch (entity)
            {
                case EnvironmentGrid seleniumEntity:
                    Insert(seleniumEntity, AuditEventType.EnvironmentSeleniumCreated);
                    break;
                case EnvironmentAgent actualEntity:
                    Insert(actualEntity, AuditEventType.EnvironmentAgentCreated);
                    break;
                case EnvironmentBrowserStack browserStackEntity:
                    Insert(browserStackEntity, AuditEventType.EnvironmentBrowserStackCreated);
                    break;
                case EnvironmentSauceLab sauceLabEntity:
                    Insert(sauceLabEntity, AuditEventType.EnvironmentSauceLabsCreated);
                    break;
                case EnvironmentGridlastic gridlasticEntity:
                    Insert(gridlasticEntity, AuditEventType.EnvironmentGridlasticCreated);
                    break;
            }

            void Insert<TK>(TK env, AuditEventType auditType) where TK : EnvironmentInfo, new()
            {
                if (isAddAudit)
                {
                    context.GenerateLogItem(auditType, env.Id);
                }

                session.Query.Insert(session.Connection, session.Transaction, env);
            }
        }

        public static EnvironmentInfo[] GetEnvironmentInfosByScheduleInfoId(Guid scheduleInfoId, bool includeDeleted = false)
        {
            return DBSessionHelper.Main.Execute(session =>
            {
                var environmentManager = DBContainer.GetManager<IEnvironmentInfoManager<EnvironmentInfo>>(session);
                return environmentManager.GetEnvironmentInfosByScheduleInfoId(scheduleInfoId, includeDeleted);
            });
        }
    }
}
