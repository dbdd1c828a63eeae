using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix.Extensions;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    internal static class ReassignIdsManager
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        public static (Guid? firstId, Guid? newFirstId) ReplaceIds(Type type, JObject jObject, Guid? projectTempId = null)
        {
            try
            {
                (var mainToken, var bodyTokens, var subFlowFlowPropertyIds) = jObject.GetIds();

                JToken[] bodyIdTokens;
                var mainIdToken = mainToken;

                if (mainIdToken == null)
                {
                    // Without a main id token, the last body token is taken as the main id and the
                    // rest stay body tokens; an empty body array throws here and the catch returns
                    // (null, null).
                    mainIdToken = bodyTokens[bodyTokens.Length - 1];
                    bodyIdTokens = new JToken[bodyTokens.Length - 1];
                    Array.Copy(bodyTokens, bodyIdTokens, bodyIdTokens.Length);
                }
                else
                {
                    bodyIdTokens = bodyTokens;
                }

                var ids = ReplaceIds(type, jObject, projectTempId, mainIdToken, bodyIdTokens, subFlowFlowPropertyIds);

                return (ids.firstId, ids.newFirstId);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Could not assign new ids for:{jObject}");
                return (null, null);
            }
        }
        /// <summary>
        /// Disposes every manager and empties the map, so ids from an earlier import are not
        /// reused.
        /// </summary>
        internal static void Clear()
        {
            SafeExecuteHelper.ExecuteSafe(managersLock, () =>
            {
                Managers.Values.ForEach(b => b.Dispose());
                Managers.Clear();
            });
        }

        internal static List<IdManager> GetManagers()
        {
            return SafeExecuteHelper.ExecuteSafe(managersLock, () =>
            {
                return Managers.Values.ToList();
            });
        }
        private static (Guid firstId, Guid newFirstId) ReplaceIds(Type type, JObject jObject, Guid? projectId,
            JToken mainIdToken, JToken[] bodyIdTokens, JToken[] subFlowFlowPropertyIds)
        {
            var firstIds = ReplaceMainId(mainIdToken, projectId);
            var mainId = firstIds.oldId;
            var newMainId = firstIds.newId;

            (JToken[] otherMainIds, JToken[] projectIds, JToken[] environmentIds, (JToken mainId, JToken[])[] subFlowPropertyTemplates) = GetReferenceTokens(jObject, type);

            // The main id is replaced first, because every later step files its ids under
            // newMainId and needs it to exist.
            ReplaceSubFlowFlowPropertyIds(subFlowFlowPropertyIds, projectId, newMainId);
            ReplaceSubFlowBlockTemplateIds(subFlowPropertyTemplates, projectId);
            ReplaceIdTokens(bodyIdTokens, projectId, newMainId, false);
            ReplaceIdTokens(otherMainIds, projectId, newMainId, false);
            ReplaceIdTokens(projectIds, projectId, newMainId, true);
            // Environment references are looked up and registered without a project (Guid.Empty
            // manager), so one environment keeps one new id across all projects.
            ReplaceIdTokens(environmentIds, null, newMainId, true);

            return (mainId, newMainId);
        }

        private static (JToken[] otherMainIds, JToken[] projectIds, JToken[] environmentIds, (JToken mainId, JToken[])[] subFlowPropertyTemplates) GetReferenceTokens(JObject jObject, Type type)
        {
            if (!IdLoaders.ContainsKey(type))
            {
                return (new JToken[0], new JToken[0], new JToken[0], new (JToken, JToken[])[0]);
            }

            return IdLoaders[type](jObject);
        }

        private static (Guid oldId, Guid newId) ReplaceMainId(JToken token, Guid? projectId)
        {
            var parsedId = ParseId(token);
            var oldId = parsedId.id;

            // An unparsable main id still gets a random old id, so the item is registered and
            // given a new main id instead of being skipped.
            if (!parsedId.success)
            {
                oldId = Guid.NewGuid();
            }

            var newMainId = Guid.Empty;

            // Guid.Empty as an old id is left as is and returns Guid.Empty as the new id.
            if (oldId == Guid.Empty)
            {
                //nothing to replace
                return (oldId, newMainId);
            }

            SafeExecuteHelper.ExecuteSafe(managersLock, () =>
            {
                var id = TryFindMainId(projectId, oldId).id;
                newMainId = AddId(IdType.Main, projectId, id, oldId, id).id;
            });
            // The token is replaced outside the lock; each token belongs to a single JObject, so
            // the parallel loops never write the same token.
            token.Replace(new JValue(newMainId));
            return (oldId, newMainId);
        }

        private static void ReplaceIdTokens(JToken[] tokens, Guid? projectId, Guid? fileId, bool searchInAllFiles)
        {
            // Tokens are handled one after another, since neighbouring tokens may share a parent;
            // all reads and writes of Managers happen under managersLock.
            foreach (var token in tokens)
            {
                ReplaceIdToken(token,
                    projectId,
                    fileId,
                    searchInAllFiles);
            }
        }

        private static void ReplaceSubFlowFlowPropertyIds(JToken[] tokens, Guid? projectId, Guid? subFlowId)
        {
            Parallel.ForEach(tokens, b =>
            {
                ReplaceSubFlowFlowPropertyId(b,
                    projectId,
                    subFlowId);
            });
        }

        private static void ReplaceSubFlowBlockTemplateIds((JToken mainId, JToken[])[] tokens, Guid? projectId)
        {
            Parallel.ForEach(tokens, b =>
            {
                // The sub-flow reference is resolved across all files of the project first,
                // because its property templates are looked up under the sub-flow's new id.
                var subFlowId = ReplaceIdToken(b.mainId,
                    projectId,
                    null,
                    true);
                ReplaceSubFlowPropertyTemplateIds(b.Item2,
                    projectId,
                    subFlowId);
            });
        }

        private static Guid ReplaceIdToken(JToken token, Guid? projectId, Guid? fileId, bool searchInAllFiles)
        {
            var parsedId = ParseId(token);
            var oldId = parsedId.id;

            if (!parsedId.success)
            {
                // Non-GUID values are returned unchanged and the token is left as it was.
                return oldId;
            }

            var newId = Guid.Empty;
            if (oldId == Guid.Empty)
            {
                //nothing to replace
                return oldId;
            }

            SafeExecuteHelper.ExecuteSafe(managersLock, () =>
            {
                var id = TryFindId(projectId, fileId, oldId, searchInAllFiles).id;
                newId = AddId(IdType.All, projectId, fileId, oldId, id).id;
            });
            token.Replace(new JValue(newId));
            return newId;
        }

        private static void ReplaceSubFlowFlowPropertyId(JToken token, Guid? projectId, Guid? subFlowId)
        {
            var parsedId = ParseId(token);
            var oldId = parsedId.id;

            if (!parsedId.success)
            {
                return;
            }

            var id = Guid.Empty;
            if (oldId == Guid.Empty)
            {
                //nothing to replace
                return;
            }

            SafeExecuteHelper.ExecuteSafe(managersLock, () =>
            {
                // Each flow property id of a sub-flow always gets a fresh id, filed under the
                // sub-flow's new id as IdType.Template, so flows that use the sub-flow can find
                // it.
                return id = AddId(IdType.Template, projectId, subFlowId, oldId, Guid.NewGuid()).id;
            });
            token.Replace(new JValue(id));
        }

        private static void ReplaceSubFlowPropertyTemplateIds(JToken[] properties, Guid? projectId, Guid subFlowId)
        {
            foreach (var property in properties)
            {
                ReplaceSubFlowPropertyTemplateId(property, projectId, subFlowId);
            }
        }

        private static void ReplaceSubFlowPropertyTemplateId(JToken token, Guid? projectId, Guid subFlowId)
        {
            var parsedId = ParseId(token);
            var oldId = parsedId.id;

            if (!parsedId.success)
            {
                return;
            }

            var id = Guid.Empty;
            if (oldId == Guid.Empty)
            {
                //nothing to replace
                return;
            }

            SafeExecuteHelper.ExecuteSafe(managersLock, () =>
            {
                // Looks up the template registered for the referenced sub-flow; when that sub-flow
                // is not yet known the property gets an unlinked random id.
                var parsedReference = TryFindId(IdType.Template, projectId, subFlowId, oldId);
                return id = parsedReference.success
                    ? parsedReference.id
                    : Guid.NewGuid();
            });
            token.Replace(new JValue(id));
        }

        public static Guid? FindMainId(Guid oldId)
        {
            var parsedId = TryFindId(IdType.Main, oldId);
            var id = parsedId.id;

            if (!parsedId.success)
            {
                return null;
            }

            return id;
        }

        public static (Guid id, bool success) TryFindMainId(Guid? projectId, Guid oldId)
        {
            var parsedId = TryFindId(IdType.Main, projectId, null, oldId);
            var id = parsedId.id;

            if (parsedId.success)
            {
                // A main id already registered for this project means the exported item is a
                // second copy, so it gets a fresh id rather than sharing the existing one.
                return (Guid.NewGuid(), false);
            }

            // An id first met as a reference from another item (registered under IdType.All) is
            // reused as this item's main id, so references resolved before the item itself was
            // imported still point at it.
            parsedId = TryFindId(IdType.All, projectId, null, oldId);
            id = parsedId.id;
            var success = parsedId.success;

            if (success)
            {
                return (id, success);
            }

            return (Guid.NewGuid(), false);
        }

        /// <summary>
        /// The search order is main ids of the project, then ids of this file, then, when
        /// searchInAllFiles is set, ids of any file in the project; with no match a random id and
        /// false are returned, and AddId then registers that random id.
        /// </summary>
        public static (Guid id, bool success) TryFindId(Guid? projectId, Guid? fileId, Guid oldId, bool searchInAllFiles)
        {
            var parsedId = TryFindId(IdType.Main, projectId, null, oldId);
            var id = parsedId.id;
            var success = parsedId.success;

            if (success)
            {
                return (id, success);
            }

            if (fileId != null)
            {
                parsedId = TryFindId(IdType.All, projectId, fileId.Value, oldId);
                id = parsedId.id;
                success = parsedId.success;

                if (success)
                {
                    return (id, success);
                }
            }

            if (searchInAllFiles)
            {
                parsedId = TryFindId(IdType.All, projectId, null, oldId);
                id = parsedId.id;
                success = parsedId.success;

                if (success)
                {
                    return (id, success);
                }
            }

            // Returns a fresh random id, not Guid.Empty, so callers can register it directly.
            return (Guid.NewGuid(), false);
        }

        public static (Guid id, bool success) TryFindId(IdType type, Guid? projectId, Guid? fileId, Guid oldId)
        {
            // Without a project id every manager is searched and the first match wins.
            if (projectId == null)
            {
                return TryFindId(type, oldId);
            }
            return TryFindId(GetManager(projectId.Value), type, fileId, oldId);
        }

        public static (Guid id, bool success) TryFindId(IdType idType, Guid oldId)
        {
            // Reads Managers without taking the lock itself, so it relies on callers already
            // holding managersLock, as the replace methods do.
            foreach (var manager in Managers.Values)
            {
                var parsedId = TryFindId(manager, idType, null, oldId);
                var rId = parsedId.id;
                var rSuccess = parsedId.success;

                if (rSuccess)
                {
                    return (rId, rSuccess);
                }
            }

            // No match yields Guid.Empty with false, unlike the other overloads, which return a
            // random id.
            return (Guid.Empty, false);
        }

        public static (Guid id, bool success) TryFindId(this IdManager manager, IdType map, Guid? fileId, Guid oldId)
        {
            return manager?.TryGetId(map, fileId, oldId) ?? (Guid.Empty, false);
        }

        private static (Guid id, bool success) AddId(IdType type, Guid? projectId, Guid? fileId, Guid oldId, Guid newId)
        {
            // A null project or file maps to Guid.Empty, so ids without a project share a single
            // manager.
            return GetManager(projectId ?? Guid.Empty).TryAddId(type, fileId ?? Guid.Empty, oldId, newId);
        }

        public static IdManager GetManager(Guid projectId)
        {
            if (Managers.TryGetValue(projectId, out var manager))
            {
                return manager;
            }

            var newManager = new IdManager();

            // A manager that could not be added is disposed, and the one stored in Managers is
            // returned, so a project never has two managers.
            if (!Managers.TryAdd(projectId, newManager, false))
            {
                newManager.Dispose();
            }

            return Managers[projectId];
        }

        private static Dictionary<Guid, IdManager> Managers { get; } = new Dictionary<Guid, IdManager>();

        private static (Guid id, bool success) ParseId(JToken token)
        {
            // Only JValue tokens can parse; a JValue with a null Value does not parse.
            var success = Guid.TryParse(token is JValue value ? value.Value?.ToString() : null, out var id);

            return success ? (id, true) : (Guid.Empty, false);
        }

        /// <summary>
        /// One loader per import type returns the reference tokens of that type: ids within the
        /// file, ids resolved across the project, ids resolved without a project, and sub-flow ids
        /// each with their property template tokens. Types with no entry have no references to
        /// rewrite.
        /// </summary>
        private static readonly Dictionary<Type, Func<JObject, (JToken[] usedIdList, JToken[] fileUsedIdList, JToken[] mainFileUsedIdList, (JToken mainId, JToken[])[] arguments)>>
            IdLoaders =
                new Dictionary<Type, Func<JObject, (JToken[] usedIdList, JToken[] fileUsedIdList, JToken[] mainFileUsedIdList, (JToken mainId, JToken[])[] arguments)>>
                {
                    {
                        ImportDataTypes.ProjectType, _ =>
                        {
                            return (new JToken[0], new JToken[0], new JToken[0], new (JToken, JToken[])[0]);
                        }
                    },
                    {
                        ImportDataTypes.SchedulerType, b =>
                        {
                            var caseIds = b.GetCaseIds();
                            var variationEnvironmentProjectIds = b.GetVariationIds().Concat(b.GetEnvironmentIds()).Concat(b.GetProjectIds());

                            // Case ids are resolved across all files of the project; variation,
                            // environment and project ids are resolved without a project.
                            return (new JToken[0], caseIds.ToArray(), variationEnvironmentProjectIds.ToArray(), new (JToken, JToken[])[0]);
                        }
                    },
                    {
                        ImportDataTypes.FlowType, b =>
                        {
                            var usedIdList = b.GetConnectedIds();
                            var fileUsedIdList = b.GetTextFieldFlowPropertyTemplateIds()
                                .Concat(b.GetValueIds()).Concat(b.GetEditorValueIds()).Concat(b.GetCollectionIds());
                            var subFlowPropertyIdList = b.GetSubFlowBlockPropertyTemplateIds();

                            return (usedIdList.ToArray(), fileUsedIdList.ToArray(), b.GetTokensSafe("PreviewEnvironmentId"), subFlowPropertyIdList);
                        }
                    },
                    {
                        ImportDataTypes.SubFlowType, b =>
                        {
                            var usedIdList = b.GetConnectedIds();
                            var fileUsedIdList = b.GetTextFieldFlowPropertyTemplateIds()
                                .Concat(b.GetValueIds()).Concat(b.GetEditorValueIds()).Concat(b.GetCollectionIds());
                            var subFlowPropertyIdList = b.GetSubFlowBlockPropertyTemplateIds();

                            return (usedIdList.ToArray(), fileUsedIdList.ToArray(), new JToken[0], subFlowPropertyIdList);
                        }
                    },
                    {
                        ImportDataTypes.WebElementType, b =>
                        {
                            var usedIdList = b.GetTemplateIds().Concat(b.GetValueIds());

                            return (new JToken[0], usedIdList.ToArray(), new JToken[0], new (JToken, JToken[])[0]);
                        }
                    },
                    {
                        ImportDataTypes.DesktopElementType, b =>
                        {
                            var usedIdList = b.GetTemplateIds().Concat(b.GetValueIds());

                            return (new JToken[0], usedIdList.ToArray(), new JToken[0], new (JToken, JToken[])[0]);
                        }
                    },
                    {
                        ImportDataTypes.DashboardType, b =>
                        {
                            var usedIdList = b.GetProjectIds().Concat(b.GetScheduleIds())
                                .Concat(b.GetEnvironmentIdList());

                            return (new JToken[0], new JToken[0], usedIdList.ToArray(), new (JToken, JToken[])[0]);
                        }
                    },
                    {
                        ImportDataTypes.ReportType, b =>
                        {
                            var usedIdList = b.ProjectIdList()
                                .Concat(b.GetArrayTokens("$..CaseIdList"))
                                .Concat(b.GetScheduleIdList())
                                .Concat(b.GetEnvironmentIdList());

                            return (new JToken[0], new JToken[0], usedIdList.ToArray(), new (JToken, JToken[])[0]);
                        }
                    },
                };

        /// <summary>
        /// The lock allows recursion because GetManager and TryFindId are reached from code already
        /// running inside ExecuteSafe on this lock.
        /// </summary>
        private static readonly ReaderWriterLockSlim managersLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
    }
}
