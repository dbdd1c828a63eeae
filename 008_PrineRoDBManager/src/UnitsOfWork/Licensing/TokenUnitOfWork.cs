using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Activation;
using Calvanix.Common.Global.Exceptions;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;
using PrineRo.Models.Models;
using Calvanix.Models.Helpers;
using Calvanix.Models.Models.Activation;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.EditorMessages;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Licensing;
using Newtonsoft.Json;
using MachineInfo = PrineRo.Common.Global.Activation.MachineInfo;

namespace PrineRo.DB.Manager.UnitsOfWork.Licensing
{
    public static class TokenUnitOfWork
    {
        private static readonly ILog       Logger = AppLogger.GetForCurrentClass();
        /// <summary>
        /// Static field initializers run in textual order, so this must stay above the path fields.
        /// ControllerPersonalKey reads it, and the path strings are built from that key at type
        /// initialization. Each probe goes through ExecutionSafe, so a failing machine query does
        /// not abort the static constructor.
        /// </summary>
        public static           MachineInfo key    = new MachineInfo
                                                     {
                                                         MachineName = TaskHelper.ExecutionSafe(() => DesktopHelper.MachineName),
                                                         System      = TaskHelper.ExecutionSafe(() => DesktopHelper.SystemType),
                                                         MAC         = TaskHelper.ExecutionSafe(DesktopHelper.GetMachineCode)
                                                     };

        /// <summary>
        /// Built once at type load from the machine-bound controller key and the machine name.
        /// Later changes to key are not reflected here.
        /// </summary>
        public static readonly string     LicensesStoragePath      = "http://account.licensing.example/get-license-key?mid=" + ControllerPersonalKey + "&mn=" + key.MachineName;
        public static readonly string     LicenseDeactivationPath  = "http://account.licensing.example/deactivate-license-key?t=" + LicenseHelper.LicenseUriSeparator + "&mid=" + ControllerPersonalKey;
        public static          LicenseType LicenseType              = LicenseType.Light;

        /// <summary>
        /// Computed on every access, from the current contents of key.
        /// </summary>
        private static string ControllerPersonalKey => CryptoByMachineKey.GetControllerPersonalKey(key);
        public static double  HoursIntervalLiveSession => 2;

        public static int GetLicensesAgentsCount()
        {
            return DBSessionHelper.Users.Execute(GetLicensesAgentsCountInternal);
        }

        private static int GetLicensesAgentsCountInternal(IDBSession session)
        {
            var returnValue = 0;
            var manager     = DBContainer.GetManager<IBaseEntityManager<LicenseToken>>(session);
            var getAll      = manager.Get().Select(GetLicenseTokenInfo);
            // Only readable, present, active and unexpired tokens contribute agents. An empty set
            // gives 0.
            var activated   = getAll.Where(it => it != null && !it.IsRemoved && !it.IsDeactivated && it.ExpireDays > 0).ToList();
            if (activated.Any())
            {
                returnValue = activated.Sum(it => it.Agents);
            }

            return returnValue;
        }

        public static List<LicenseTokenInfo> GetLicenseTokens()
        {
            return DBSessionHelper.Users.Execute(session => GetLicenseTokensInternal(session));
        }

        private static List<LicenseTokenInfo> GetLicenseTokensInternal(IDBSession session)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<LicenseToken>>(session);
            var db      = manager.Get();
            var returnValue = db.Select(GetLicenseTokenInfo)
                                .Where(it => it != null)
                                .ToList();
            UpdateLicenseType(returnValue);
            return returnValue;
        }

        private static void UpdateLicenseType(List<LicenseTokenInfo> tokens)
        {
            // The first active token in query order decides the global type. With none, it falls
            // back to Light.
            LicenseType = tokens.FirstOrDefault(it => !it.IsDeactivated)?.LicenseType ?? LicenseType.Light;
        }

        public static List<object> UpdateLicensesStatus(IDBWorkContext context, Action<int?, AuthorizedMessageContext> disableAgentsAction)
        {
            var allTokens = GetLicenseTokensInternal(context.DBSession).Where(it => !it.IsDeactivated);
            var returnValue = new List<object>();
            foreach (var token in allTokens)
            {
                // Expired tokens are only deactivated (isDelete false), so their rows stay in the
                // database, flagged.
                if (token.ExpireDays <= 0)
                {
                    returnValue.AddRange(DeleteLicenseTokenInternal(context, token, false, disableAgentsAction));
                }
            }

            return returnValue;
        }

        public static List<object> DeleteLicenseToken(LicenseTokenInfo item, IDBWorkContext context, Action<int?, AuthorizedMessageContext> disableAgentsAction)
        {
            return DeleteLicenseTokenInternal(context, item, true, disableAgentsAction);
        }

        private static List<object> DeleteLicenseTokenInternal(IDBWorkContext context, LicenseTokenInfo item, bool isDelete, Action<int?, AuthorizedMessageContext> disableAgentsAction)
        {
            var session = context.DBSession;
            var manager = DBContainer.GetManager<IBaseEntityManager<LicenseToken>>(session);
            var toItem  = manager.Get()?.FirstOrDefault(e => e.Id.Equals(item.Id));
            var info    = GetLicenseTokenInfo(toItem);
            // A missing, foreign or unreadable token returns null instead of an empty list.
            // Callers passing the result to AddRange must handle that.
            if (info == null)
            {
                return null;
            }

            if (info.IsRemoved)
            {
                return null;
            }

            // The key is recorded in local storage even when it is only being deactivated.
            // SaveLicenseToken refuses keys found there, so a removed or expired key cannot be
            // activated again.
            if (!RegeditLicensesStorage.IsExists(info))
            {
                RegeditLicensesStorage.Add(info);
            }

            // Set on the returned info before the database change, so callers see the token as
            // inactive in both the delete and the deactivate paths.
            info.IsDeactivated = true;
            if (isDelete)
            {
                PrepareAsset(toItem);
                manager.Delete(toItem);
                info.IsRemoved = true;
                session.Commit();
            }
            else
            {
                PrepareAsset(toItem);
                toItem.IsDeactivated = true;
                manager.Update(toItem);
                session.Commit();
            }

            var type = isDelete ? AuditEventType.LicenseTokenDeleted : AuditEventType.LicenseTokenDeactivated;
            context.GenerateLogItem(type, info.Id, AuditLogMessages.GetLicenseChangedMessage(info.Agents));

            // Called with null rather than a count. This differs from PreAddedNewLicense, which
            // passes the recomputed licensed agent total.
            disableAgentsAction?.Invoke(null, context.MessageContext);

            return new List<object>
                   {
                       info
                   };
        }

        public static LicenseNotificationModel SaveLicenseToken(LicenseToken licenseToken, bool isForceSave, IDBWorkContext context, Action<int, LicenseType, AuthorizedMessageContext> enableAgensAction, Action<int?, AuthorizedMessageContext> disableAgentsAction)
        {
            var session = context.DBSession;
            if (licenseToken == null)
            {
                return null;
            }

            var manager  = DBContainer.GetManager<IBaseEntityManager<LicenseToken>>(session);
            var licenses = manager.Get().Where(it => !it.IsDeactivated).ToList();
            // Deleted tokens and blank keys are rejected before any decryption is attempted.
            if (licenseToken.IsDeleted || !licenseToken.Key.NotIsNullOrWhiteSpace())
            {
                Logger.Error("Invalid license token");
                return null;
            }

            PrepareAsset(licenseToken, true);
            var licenseTokenInfo = GetLicenseTokenInfo(licenseToken);
            // IsAlive is checked on the decoded info, so a key can decode fine and still be
            // refused here.
            if (licenseTokenInfo == null || !licenseTokenInfo.IsAlive())
            {
                return null;
            }


            var dblicense = licenses.FirstOrDefault(e => e.Id.Equals(licenseTokenInfo.Id));
            if (dblicense != null)
            {
                Logger.Error("License exists in DB");
                return null;
            }

            if (RegeditLicensesStorage.IsExists(licenseTokenInfo))
            {
                Logger.Error("License already activated");
                return null;
            }

            // Rule checks may throw before anything is stored. Replaced tokens are only marked for
            // deletion on the manager and are persisted by the commit below, together with the
            // insert.
            var preAddedNewLicense = PreAddedNewLicense(licenseTokenInfo, isForceSave, session, licenses, manager, context.MessageContext, disableAgentsAction);
            // The key is recorded as activated before the row is inserted. The same key cannot be
            // saved twice, even if the later commit fails.
            RegeditLicensesStorage.Add(licenseTokenInfo);
            
            // The stored row takes the hashed id and the type values decoded from the key, not
            // whatever the caller supplied.
            licenseToken.Id = licenseTokenInfo.Id;
            licenseToken.LicenseType = licenseTokenInfo.LicenseType;
            licenseToken.LicenseKeyType = licenseTokenInfo.LicenseKeyType;
            

            // The hash is computed from the final key, before insert.
            Sign(licenseToken);
            manager.Insert(licenseToken);

            var message =
                AuditLogMessages.GetLicenseAddedMessage(licenseTokenInfo.LicenseType.GetDescription(),
                                                        licenseTokenInfo.Agents,
                                                        licenseTokenInfo.Expires);

            context.GenerateLogItem(AuditEventType.LicenseTokenAdded, licenseToken.Id, message);

            session.Commit();

            LicenseType = licenseToken.LicenseType;

            // Runs only after the commit, so agent enabling sees the new licence persisted.
            enableAgensAction(licenseTokenInfo.Agents, licenseToken.LicenseType, context.MessageContext);

            LicenseType = licenseTokenInfo.LicenseType;

            return new LicenseNotificationModel(preAddedNewLicense, licenseTokenInfo);
        }

        public static LicenseTokenInfo GetActiveLicense()
        {
            return GetLicenseTokens().FirstOrDefault(e => !e.IsDeactivated);
        }

        /// <summary>
        /// Enforces the rules between the existing active licence and the new one. Unless
        /// isForceSave is set, the first three checks run even when nothing is active. It returns
        /// the infos of the licences it removed, all flagged IsRemoved. An entry may be null when a
        /// Count row could not be decoded.
        /// </summary>
        private static List<LicenseTokenInfo> PreAddedNewLicense(LicenseTokenInfo                            licenseTokenInfo,
                                                                 bool                                      isForceSave,
                                                                 IDBSession                                session,
                                                                 List<LicenseToken>                        allLicenses,
                                                                 IBaseEntityManager<LicenseToken>          licenseManager,
                                                                 AuthorizedMessageContext                  editor,
                                                                 Action<int?, AuthorizedMessageContext>    disableAgentsAction)
        {
            var returnValue      = new List<LicenseTokenInfo>();
            // A TimeSpan licence takes precedence as the current one. A Count licence is used only
            // when no TimeSpan one is active.
            var currentType      = allLicenses.FirstOrDefault(it => it.LicenseKeyType == LicenseKeyType.TimeSpan);
            if (currentType == null)
            {
                currentType = allLicenses.FirstOrDefault(it => it.LicenseKeyType == LicenseKeyType.Count);
            }

            var                      db        = currentType;
            var                      toUpdate  = allLicenses.Select(GetLicenseTokenInfo).Where(it => it != null).ToList();

            if (!isForceSave && licenseTokenInfo.LicenseKeyType == LicenseKeyType.Count && (db == null || db.LicenseKeyType != LicenseKeyType.TimeSpan))
            {
                throw new ControllerDbException(ControllerErrorCode.ActivationController_YouCanNotActivateControllerInTimeSpanModeBecauseTheCountModeIsAlreadyActive);
            }

            // A non-Professional key is refused when every readable active licence is
            // Professional. This uses All rather than Any, so a mixed set passes this check.
            if (!isForceSave && licenseTokenInfo.LicenseType != LicenseType.Professional && toUpdate.Any() && toUpdate.All(it => it.LicenseType == LicenseType.Professional))
            {
                throw new ControllerDbException(licenseTokenInfo.LicenseType == LicenseType.StandAlone
                                                    ? ControllerErrorCode.ActivationController_YouCanNotActivateLicenseBecauseAnotherLicenseKeyAlreadyActive_StandAlone
                                                    : ControllerErrorCode.ActivationController_YouCanNotActivateLicenseBecauseAnotherLicenseKeyAlreadyActive);
            }

            if (!isForceSave && licenseTokenInfo.LicenseType == LicenseType.Light && toUpdate.Any() && toUpdate.All(it => it.LicenseType == LicenseType.StandAlone))
            {
                throw new ControllerDbException(ControllerErrorCode.ActivationController_YouCanNotActivateLicenseStandAloneBecauseAnotherLicenseKeyAlreadyActive);
            }

            // With no active TimeSpan or Count licence, the new key is accepted without any of the
            // upgrade rules below.
            if(db == null)
            {
                return returnValue;
            }

            // If the current row cannot be decoded, the first readable active licence stands in
            // for its expiry and type.
            var dbToken        = GetLicenseTokenInfo(db) ?? toUpdate.FirstOrDefault();
            if(dbToken == null)
            {
                return returnValue;
            }

            // Light over Light is allowed with no replacement.
            if (licenseTokenInfo.LicenseType == LicenseType.Light && dbToken.LicenseType == LicenseType.Light)
            {
                return returnValue;
            }

            if (db.LicenseType == LicenseType.Light && licenseTokenInfo.LicenseType != LicenseType.Light)
            {
                throw new ControllerDbException(licenseTokenInfo.LicenseType == LicenseType.Professional
                                                    ? ControllerErrorCode.ActivationController_YouCanNotUpgradeFromFreeToProLicense
                                                    : ControllerErrorCode.ActivationController_YouCanNotUpgradeFromFreeToStandAloneLicense);
            }

            if (db.LicenseType == LicenseType.StandAlone && licenseTokenInfo.LicenseType == LicenseType.Professional)
            {
                throw new ControllerDbException(ControllerErrorCode.ActivationController_YouCanNotDowngradeToFreeLicense);
            }

            if (db.LicenseType == LicenseType.StandAlone && db.LicenseKeyType == LicenseKeyType.Count)
            {
                throw new ControllerDbException(ControllerErrorCode.ActivationController_YouCanNotUpgradeToStandAloneLicenseFromActiveCountKey);
            }
            
            // A TimeSpan key of the same type that ends earlier than the current one is refused.
            if (licenseTokenInfo.LicenseKeyType == LicenseKeyType.TimeSpan && dbToken.Expires > licenseTokenInfo.Expires && dbToken.LicenseType == licenseTokenInfo.LicenseType)
            {
                throw new ControllerDbException(dbToken.LicenseType == LicenseType.Professional
                                                    ? ControllerErrorCode.ActivationController_YouCanNotActivateControllerProBecauseTheLicenseLimitHasAlreadyExpired
                                                    : ControllerErrorCode.ActivationController_YouCanNotActivateControllerStandAloneBecauseTheLicenseLimitHasAlreadyExpired);
            }

            var hasDisabledAgents = false;
            // A new TimeSpan key always replaces the current licence row.
            if (licenseTokenInfo.LicenseKeyType == LicenseKeyType.TimeSpan)
            {
                hasDisabledAgents = true;
                dbToken.IsRemoved = true;
                licenseManager.Delete(db);
                returnValue.Add(dbToken);
            }

            // StandAlone and Light keys also remove every active Count licence not already removed
            // above. The Id check prevents listing the same row twice.
            if (licenseTokenInfo.LicenseType == LicenseType.StandAlone || licenseTokenInfo.LicenseType == LicenseType.Light)
            {
                var toDelete = allLicenses.Where(it => it.LicenseKeyType == LicenseKeyType.Count);
                foreach (var licenseToken in toDelete)
                {
                    if (!returnValue.Any(it=> it.Id == licenseToken.Id))
                    {
                        hasDisabledAgents = true;
                        var licensesToDelete = GetLicenseTokenInfo(licenseToken);
                        if (licensesToDelete != null)
                        {
                            licensesToDelete.IsRemoved = true;
                            licenseManager.Delete(licenseToken);
                        }

                        returnValue.Add(licensesToDelete);
                    }
                }
            }

            if (hasDisabledAgents)
            {
                // Invoked only when something was removed, with the agent total recomputed from
                // the session.
                disableAgentsAction(GetLicensesAgentsCountInternal(session), editor);
            }

            return returnValue;
        }

        public static List<AccessTokenInfo> GetAccessTokens()
        {
            return DBSessionHelper.Users.Execute(session =>
                                                 {
                                                     var manager = DBContainer.GetManager<IBaseEntityManager<AccessToken>>(session);
                                                     var db      = manager.Get().ToArray();
                                                     var usersDictionary = UsersUnitOfWork.GetUsersShortInfo(db.Where(e => e.OwnerId.HasValue)
                                                                                                              .Select(e => e.OwnerId.Value)
                                                                                                              .Distinct()
                                                                                                              .ToList(),
                                                                                                          session);
                                                     return db.Select(it => GetAccessTokenInfo(it, usersDictionary))
                                                              .ToList();
                                                 });
        }

        public static void InsertAccessToken(AccessTokenInfo tokenInfo, IDBWorkContext context)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<AccessToken>>(context.DBSession);
            var db      = manager.Get();
            // Keys must be unique across all access tokens. The check runs against stored rows,
            // not against other tokens in the same unit of work.
            if (db.Any(e => e.Key == tokenInfo.Key))
            {
                throw new DuplicateAssetNameException("Access token key should be unique.");
            }

            var dbToken = new AccessToken
                          {
                              Id      = tokenInfo.Id,
                              Title   = tokenInfo.Comment,
                              Key     = tokenInfo.Key,
                              OwnerId = tokenInfo.OwnerId
                          };
            Sign(dbToken);
            // isNew sets both creation and modification time to now.
            PrepareAsset(dbToken, true);
            manager.Insert(dbToken);
            if (tokenInfo.OwnerId != null)
            {
                var user = UsersUnitOfWork.GetUserShortInfo(tokenInfo.OwnerId.Value);
                // The display name prefers Description and falls back to Title. It is null when
                // the owner is not found.
                tokenInfo.CreatedBy = user?.Description ?? user?.Title;
            }

            context.GenerateLogItem(AuditEventType.AccessTokenAdded, tokenInfo.Id, dbToken.Title);
        }

        public static List<object> UpdateAccessToken(AccessTokenInfo toUpdate, IDBWorkContext context)
        {
            IDBSession                       session    = context.DBSession;
            var                              newToken   = new AccessToken
                                                          {
                                                              Id      = toUpdate.Id,
                                                              Title   = toUpdate.Comment,
                                                              Key     = toUpdate.Key,
                                                              OwnerId = toUpdate.OwnerId
                                                          };
            IBaseEntityManager<AccessToken>  manager    = DBContainer.GetManager<IBaseEntityManager<AccessToken>>(session);
            Sign(newToken);
            // Without isNew the creation time stays at its default on this fresh object. Only
            // DateModify is set.
            PrepareAsset(newToken);
            // The old row is read before the update so the audit entry can describe the
            // difference.
            AccessToken                      oldToken   = manager.Get(toUpdate.Id);
            manager.Update(newToken);
            context.GenerateLogItem(AuditEventType.AccessTokenUpdated, toUpdate.Id, ObjectDiffHelper.GetObjectDiffDescription(oldToken, newToken));
            return new List<object> { toUpdate };
        }

        public static void DeleteAccessToken(AccessTokenInfo item, IDBWorkContext context)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<AccessToken>>(context.DBSession);
            // Deletion needs only the id, so a stub entity is passed.
            var newToken = new AccessToken()
                           {
                               Id = item.Id
                           };
            manager.Delete(newToken);
            context.GenerateLogItem(AuditEventType.AccessTokenDeleted, item.Id);
        }

        private static void Sign(LeapToken token)
        {
            // The hash always covers the key alone.
            token.Hash = Crypto.GetHashCode(token.Key);
        }

        private static void PrepareAsset(LeapToken asset, bool isNew = false)
        {
            var timeNow = DateTimeOffset.Now;
            asset.DateCreation = isNew ? timeNow : asset.DateCreation;
            asset.DateModify = timeNow;
        }

        public static string GetControllerKey()
        {
            return ControllerPersonalKey;
        }

        private static AccessTokenInfo GetAccessTokenInfo(AccessToken arg, Dictionary<Guid, UserShortDescriptionModel> usersDictionary)
        {
            // An owner missing from the dictionary leaves CreatedBy null.
            UserShortDescriptionModel createdBy = arg.OwnerId.HasValue ? usersDictionary.TryGetValue(arg.OwnerId.Value) : null;
            return new AccessTokenInfo
                   {
                       Id        = arg.Id,
                       Comment   = arg.Title,
                       Key       = arg.Key,
                       Created   = arg.DateCreation,
                       CreatedBy = createdBy?.Description ?? createdBy?.Title
                   };
        }

        private static LicenseTokenInfo GetLicenseTokenInfo(LicenseToken licenseToken)
        {
            try
            {
                if (licenseToken == null)
                {
                    return null;
                }

                var licenseKeyJson = DecryptLicenseKey(licenseToken.Key);
                var licenseKeyInfo = new LicenseKeyInfo(licenseKeyJson);
                // A key encrypted for another controller decrypts to a different ControllerKey. It
                // is then treated as unreadable (null), and callers skip it just like a corrupt
                // key.
                if (!licenseKeyInfo.ControllerKey.Equals(ControllerPersonalKey))
                {
                    return null;
                }

                // An expiry that cannot be parsed makes the whole token unreadable rather than
                // non-expiring.
                if (!DateTime.TryParse(licenseKeyInfo.Expires, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var expires))
                {
                    return null;
                }

                // Only the date part of the parsed expiry is kept. The licence stays valid through
                // 23:59:59 local time on that day. For example, "2030-05-10" becomes 10 May
                // 23:59:59.
                expires = new DateTime(expires.Year,
                                       expires.Month,
                                       expires.Day,
                                       23,
                                       59,
                                       59,
                                       DateTimeKind.Local);
                // The id is derived from the machine key, so the same licence gets a different
                // encrypted id on another controller.
                var newId      = CryptoByMachineKey.Encrypt(ControllerPersonalKey, licenseKeyJson.Id.ToString());
                var expireDays = GetExpireDays(expires);
                // Deactivated tokens never ask for an expiry warning, whatever
                // IsNeedToWarningAboutExpireLicense returns.
                var needNotify = IsNeedToWarningAboutExpireLicense(licenseToken, expireDays) && !licenseToken.IsDeactivated;

                var returnValue = new LicenseTokenInfo(licenseKeyInfo.Id,
                                                       newId,
                                                       licenseKeyInfo.LicenseId,
                                                       licenseKeyInfo.Agents,
                                                       licenseToken.DateCreation,
                                                       expires,
                                                       expireDays,
                                                       needNotify,
                                                       licenseToken.IsDeactivated,
                                                       licenseToken.IsDeleted,
                                                       licenseKeyInfo.LicenseType,
                                                       licenseKeyInfo.LicenseKeyType);

                return returnValue;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Get license error");
                return null;
            }
        }

        private static LicenseKeyJson DecryptLicenseKey(string key)
        {
            var decryptLicenseKey = CryptoByMachineKey.Decrypt(ControllerPersonalKey, key);
            var returnValue = JsonHelper.Deserialize<LicenseKeyJson>(decryptLicenseKey);
            return returnValue;
        }

        internal static bool IsNeedToWarningAboutExpireLicense(LicenseToken licenseToken, int expireDays)
        {
            // Both flags must be set to suppress the warning here. One flag alone still falls
            // through to the day check.
            if (licenseToken.IsDeactivated && licenseToken.IsDeleted)
            {
                return false;
            }

            // The warning window is 1 to 13 days inclusive. Zero days counts as expired, not as
            // warned.
            return expireDays < 14 && expireDays > 0;
        }

        /// <summary>
        /// Counts started days from local midnight today, rounded up. The result is 0 once the
        /// expiry moment is at or before today's midnight.
        /// </summary>
        internal static int GetExpireDays(DateTime licenseExpires)
        {
            var timeZero   = DateTime.Now.GetDateZeroTime();
            var days       = licenseExpires.Ticks - timeZero.Ticks;

            if (days <= 0)
            {
                return 0;
            }

            var span       = TimeSpan.FromTicks(days);
            // 1440 minutes per day. A licence expiring today at 23:59:59 is about 1439.98 minutes
            // away, so it gives 1. Expiring tomorrow gives 2.
            return (int)Math.Ceiling(span.TotalMinutes / 1440);
        }

        private class LicenseKeyInfo : ModelBase
        {
            private const int StandAloneAgentsLimit = 1_000_000;

            internal LicenseKeyInfo(LicenseKeyJson keyJson)
            {
                Id = Crypto.GetHashCode(keyJson.Id.ToString());
                LicenseId = keyJson.Id;
                ControllerKey = keyJson.ControllerKey;

                // Raw integers from the key are cast without range checks. An unknown value yields
                // an undefined enum member rather than an error.
                LicenseType = (LicenseType)keyJson.LicenseType;
                LicenseKeyType = (LicenseKeyType)keyJson.Controllers;
                // StandAlone keys ignore the agent count in the key and report this fixed limit.
                // This is why agent sums that include a StandAlone licence reach a million.
                Agents = LicenseType == LicenseType.StandAlone ? StandAloneAgentsLimit : keyJson.Agents;
                Expires = keyJson.Expires;
            }

            public  int                  LicenseId      { get; set; }
            public  string               ControllerKey  { get; }
            public  LicenseType LicenseType    { get; }
            public  LicenseKeyType              LicenseKeyType { get; }
            public  int                  Agents         { get; }
            public  string               Expires        { get; }
        }

        /// <summary>
        /// The short property names must match the JSON inside the encrypted key exactly. Renaming
        /// one makes that field deserialize as its default.
        /// </summary>
        [JsonObject(IsReference = false)]
        private class LicenseKeyJson
        {
            [JsonProperty(PropertyName = "i")]
            public int Id { get; set; }

            [JsonProperty(PropertyName = "m")]
            public string ControllerKey { get; set; }

            [JsonProperty(PropertyName = "t")]
            public int LicenseType { get; set; }

            [JsonProperty(PropertyName = "c")]
            public int Controllers { get; set; }

            [JsonProperty(PropertyName = "a")]
            public int Agents { get; set; }

            [JsonProperty(PropertyName = "x")]
            public string Expires { get; set; }
        }
    }
}
