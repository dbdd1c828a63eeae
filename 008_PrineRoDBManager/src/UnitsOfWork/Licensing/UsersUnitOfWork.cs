using PrineRo.Common.Helpers;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.Users;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Licensing;
using PrineRo.Entities.Users;
using PrineRo.Entities.Users.ActiveDirectory.Roles;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrineRo.Common.Extensions;
using Calvanix.Common.Global.Exceptions;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;
using Calvanix.Models.Extensions;
using Calvanix.Models.Models.Activation;

namespace PrineRo.DB.Manager.UnitsOfWork.Licensing
{
    public static class UsersUnitOfWork
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        public static LeapUserInfo[] GetAllUsers(IDBSession session)
        {

            // Union drops duplicates according to LeapUserInfo's equality.
            return GetCalvanixDBUsers(session).Union(GetCalvanixActiveDirectoryUsers(session)).ToArray();
        }

        public static LeapUserInfo[] GetCalvanixDBUsers(IDBSession session)
        {
            return DBContainer.GetManager<IBaseEntityManager<User>>(session).Get().Select(LeapUserInfo.New).ToArray();
        }

        public static LeapUserInfo[] GetCalvanixActiveDirectoryUsers(IDBSession session)
        {
            return UserManagementConfigurationUnitOfWork.GetStoredADUsersSafe(session)
                       .Select(
                           e => LeapUserInfo.New(e,
                                                 UserActivityInfoUnitOfWork
                                                     .GetDateLastActive(session, e.Id)))
                       .ToArray() ??
                   new LeapUserInfo[0];
        }

        public static UserShortDescriptionModel GetUserShortInfo(Guid id)
        {
            return DBSessionHelper.Users.Execute(session => GetUserShortInfo(id, session));
        }

        public static UserShortDescriptionModel GetUserShortInfo(Guid id, IDBSession session)
        {
            var user = DBContainer.GetManager<IBaseEntityManager<User>>(session).Get(id);
            if (user != null)
            {
                return new UserShortDescriptionModel(user.Id, user.Title, user.Description);
            }

            // Falls back to Active Directory when the id is not in the user table. Returns null
            // when neither source knows the id.
            var adUser = UserManagementConfigurationUnitOfWork.TryGetActiveDirectoryUser(id);
            if (adUser != null)
            {
                return new UserShortDescriptionModel(adUser.Id, adUser.Name, adUser.GetFullName());
            }

            return null;
        }

        public static Dictionary<Guid, UserShortDescriptionModel> GetUsersShortInfo(List<Guid> ids)
        {
            return DBSessionHelper.Users.Execute(session => GetUsersShortInfo(ids, session));
        }

        public static Dictionary<Guid, UserShortDescriptionModel> GetUsersShortInfo(List<Guid> ids, IDBSession session)
        {
            var users = DBContainer.GetManager<IBaseEntityManager<User>>(session).Get(ids);

            var usersDictionary = users.ToDictionary(e => e.Id,
                                                     e => new UserShortDescriptionModel(e.Id, e.Title, e.Description));
            // This fast path only holds when every requested id came back from the DB. Duplicate
            // ids in the input make the counts differ and force the AD lookup.
            if (usersDictionary.Count == ids.Count) return usersDictionary;

            // Except also collapses duplicate ids. Only ids the DB did not resolve go to the AD
            // lookup, so Add cannot collide with an existing key. For example, with 3 ids of which
            // the DB finds 2, one id is looked up in AD. Ids found in neither source are absent
            // from the result.
            var unresolvedIds = ids.Except(usersDictionary.Keys).ToList();
            ADUserShortInfoUnitOfWork.TryGetADUsersShortInfo(session, unresolvedIds)
                          .ForEach(e =>
                          {
                              usersDictionary.Add(e.Id,
                                                  new UserShortDescriptionModel(e.Id, e.Name, e.FullName));
                          });

            return usersDictionary;
        }

        public static void Insert(LeapUserInfo toSave, IDBWorkContext context)
        {
            var session = context.DBSession;
            var user = toSave.DecryptPassword()
                             .ToUser();
            var manager = DBContainer.GetManager<IBaseEntityManager<User>>(session);

            // The name uniqueness check runs before the password check, so a duplicate name is
            // reported even when the password is empty.
            var userFound = manager.Get().ToList().FirstOrDefault(e => e.EqualsByName(user));
            if (userFound != null)
            {
                throw new DuplicateAssetNameException("Could not add new user. Username should be unique.");
            }

            if (user.Pass.IsNullOrWhiteSpace())
            {
                throw new InvalidPasswordException("AddDeveloperUser password can not be empty or white space.");
            }

            PrepareAsset(user, true);

            user.Sign();
            manager.Insert(user);
            context.GenerateLogItem(AuditEventType.LicenseUserCreated, user.Id, user.Role.GetDescription());
        }

        internal static void CreateAdministrator(string userTitle, string userPass, IDBSession session)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<User>>(session);
            var administrator = manager.Get()
                                       .FirstOrDefault(e => e.Role == UserRole.Administrator);

            // Nothing is done when any administrator already exists, so repeated calls are
            // harmless.
            if (administrator == null)
            {
                var user = new User();
                PrepareAsset(user, true);
                user.Title = userTitle;
                user.Description = userTitle;
                user.Pass = userPass;
                user.Role = UserRole.Administrator;

                // Pass must already be in its final encoded form before Sign, because Sign hashes
                // whatever Pass holds.
                user.Pass = Crypto.Set(user.Pass);
                user.Sign();

                manager.Insert(user);
            }
        }

        public static List<object> Update(LeapUserInfo toUpdate, IDBWorkContext context)
        {
            var session = context.DBSession;
            var user = toUpdate.DecryptPassword()
                               .ToUser();
            var manager = DBContainer.GetManager<IBaseEntityManager<User>>(session);
            var found = manager.Get(user.Id);

            if (found.Role == UserRole.Administrator && toUpdate.Role != UserRole.Administrator)
            {
                if (manager.Get().Where(it => it.Id != user.Id).Any(it => it.Role == UserRole.Administrator) == false)
                {
                    throw new ControllerDbException(ControllerErrorCode.LastAdministratorError);
                }
            }

            var auditMessage = "";
            if (user.Pass.IsNullOrWhiteSpace())
            {
                user.Pass = found.Pass;
                user.PassHash = found.PassHash;
            }
            else
            {
                auditMessage = "Password changed";
            }

            PrepareAsset(user);

            user.Sign();
            manager.Update(user);
            // With no password change and no diff, this collapses to an empty string. With a diff
            // only, it starts with a newline.
            var description =
                $"{auditMessage}\n{ObjectDiffHelper.GetObjectDiffDescription(found, user)}".TrimEnd(new []{'\n'});
            context.GenerateLogItem(AuditEventType.LicenseUserChanged, user.Id, description);
            return new List<object> {toUpdate};
        }

        public static (LeapUserInfo user, bool isPasswordChanged, bool isRoleChanged) Update(LeapUserInfo toUpdate,
                                                                                             Guid? updateInitiatorId,
                                                                                             IDBWorkContext context)
        {
            // Domain users keep their role in the AD role store, not the user table, so only the
            // role can change for them. The password flag is always false.
            if (toUpdate.UserType == UserType.Domain)
            {
                var result = UpdateDomainUserRole(toUpdate, context);
                return (toUpdate, false, result);
            }

            var session = context.DBSession;
            var user = toUpdate.DecryptPassword()
                               .ToUser();
            var manager = DBContainer.GetManager<IBaseEntityManager<User>>(session);
            var found = manager.Get(user.Id);

            // The last-admin check only matters when the request drops the Administrator role. It
            // is driven by the role currently stored for the user.
            if (user.Role != UserRole.Administrator)
            {
                ValidateLastAdmin(found.Role, found.Id, session);
            }


            var isPasswordChanged = false;
            var isRoleChanged = false;

            // "Controller" is used both when no initiator is given and when the id matches no DB
            // user.
            var updateInitiatorName = updateInitiatorId.HasValue ? manager.Get(updateInitiatorId.Value)?.Title ?? "Controller" : "Controller";


            var logAuditMessage = new StringBuilder();
            // An empty password keeps the stored Pass and PassHash, and it is not reported as a
            // password change.
            if (user.Pass.IsNullOrWhiteSpace())
            {
                user.Pass = found.Pass;
                user.PassHash = found.PassHash;
            }
            else
            {
                logAuditMessage.AppendLine($"Password changed by {updateInitiatorName}");
                isPasswordChanged = true;
            }


            if (found.Role != user.Role)
            {
                logAuditMessage.AppendLine($"Role changed by {updateInitiatorName}");
                isRoleChanged = true;
            }

            PrepareAsset(user);

            user.Sign();
            manager.Update(user);
            // TrimEnd drops the newline left when the diff is empty. For example, "Password
            // changed\n" with no diff becomes "Password changed".
            var auditMessage =
                $"{logAuditMessage}\n{ObjectDiffHelper.GetObjectDiffDescription(found, user)}".TrimEnd(new []{'\n'});
            context.GenerateLogItem(AuditEventType.LicenseUserChanged, user.Id, auditMessage);
            return (toUpdate, isPasswordChanged, isRoleChanged);
        }

        public static bool UpdateDomainUserRole(LeapUserInfo user, IDBWorkContext context)
        {
            var session = context.DBSession;
            // A domain user must already have a stored role entry. Otherwise this fails with
            // UserNotFoundInDb.
            var userFound = RolesManagementUnitOfWork.GetStoredRole<ActiveDirectoryUserRole>(session, user.Id);

            if (userFound == null)
            {
                throw new ControllerDbException(ControllerErrorCode.UserNotFoundInDb);
            }

            if (user.Role != UserRole.Administrator)
            {
                ValidateLastAdmin(userFound.Role, userFound.Id, session);
            }
            // The audit entry is generated before the stored role is updated. True is returned
            // only when the role actually differs.
            if (userFound.Role != user.Role)
            {
                var auditMessage = $"Role changed from '{userFound.Role}' to '{user.Role}'";
                context.GenerateLogItem(AuditEventType.LicenseUserChanged, userFound.Id, auditMessage);
                userFound.Role = user.Role;
                RolesManagementUnitOfWork.UpdateStoredRole(session, userFound);
                return true;
            }

            return false;
        }

        public static void ResetUserPassword(Guid userToResetPassword, string existingPasswordEncrypted, string newPasswordEncrypted, IDBWorkContext context)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<User>>(context.DBSession);
            var user = manager.Get(userToResetPassword);
            if (user == null)
            {
                throw new ControllerDbException(ControllerErrorCode.ControllerDbError);
            }
            // The stored Pass is kept in Crypto.Set form, so the plain-text old password is
            // re-encoded the same way before comparing.
            var existingPassword = Crypto.Set(Crypto.Decrypt(existingPasswordEncrypted));

            if (!user.Pass.Equals(existingPassword))
            {
                throw new InvalidPasswordException($"Entered password is incorrect. User {user.Title} Password will not be reset");
            }

            var newPassDecrypted = Crypto.Decrypt(newPasswordEncrypted);
            user.Pass = Crypto.Set(newPassDecrypted);

            var logAuditMessage = "Password was reset";
            PrepareAsset(user);

            user.Sign();
            manager.Update(user);

            context.GenerateLogItem(AuditEventType.LicenseUserChanged, user.Id, logAuditMessage);
        }
        public static void SetUserPassword(Guid userToResetPassword, Guid passwordSetterId, string newPasswordEncrypted, IDBWorkContext context)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<User>>(context.DBSession);
            var user = manager.Get(userToResetPassword);
            // The setter must be a DB user. An unknown setter or target fails with
            // ControllerDbError, and the old password is not checked.
            var passwordSetter = manager.Get(passwordSetterId);
            if (user == null || passwordSetter == null)
            {
                throw new ControllerDbException(ControllerErrorCode.ControllerDbError);
            }

            var newPassDecrypted = Crypto.Decrypt(newPasswordEncrypted);
            user.Pass = Crypto.Set(newPassDecrypted);

            var logAuditMessage = $"Password was set by {passwordSetter.Title}";
            PrepareAsset(user);

            user.Sign();
            manager.Update(user);

            context.GenerateLogItem(AuditEventType.LicenseUserChanged, user.Id, logAuditMessage);
        }

        public static void Delete(Guid userId, IDBWorkContext context)
        {
            var session = context.DBSession;
            var manager = DBContainer.GetManager<IBaseEntityManager<User>>(session);
            var user = manager.Get(userId);

            // An id missing from the user table is treated as a domain user. If it is not in
            // Active Directory either, that call throws.
            if (user == null)
            {
                DeleteDomainUser(userId, context);
                return;
            }

            // The last-admin check must precede the delete so that the only administrator cannot
            // be removed.
            ValidateLastAdmin(user.Role, user.Id, session);
            manager.Delete(user);
            context.GenerateLogItem(AuditEventType.LicenseUserRemoved, user.Id, user.Role.GetDescription());
        }

        public static void DeleteDomainUser(Guid userId, IDBWorkContext context)
        {
            var session = context.DBSession;
            var user = UserManagementConfigurationUnitOfWork.TryGetActiveDirectoryUser(userId);
            if (user == null)
            {
                throw new ControllerDbException(ControllerErrorCode.UserNotFoundInActiveDirectory);
            }

            ValidateLastAdmin(user.Role, user.Id, session);

            RolesManagementUnitOfWork.DeleteStoredRole<ActiveDirectoryUserRole>(session, userId);
            context.GenerateLogItem(AuditEventType.LicenseUserRemoved, user.Id, user.Role.GetDescription());
        }

        /// <summary>
        /// This only throws when the given role is Administrator and no other user, among both DB
        /// and Active Directory users, holds that role. Callers pass the stored role, not the
        /// requested one.
        /// </summary>
        private static void ValidateLastAdmin(UserRole role, Guid id, IDBSession session)
        {
            if (role == UserRole.Administrator)
            {
                if (
                    GetAllUsers(session)
                        .Where(it => it.Id != id)
                        .Any(it => it.Role == UserRole.Administrator) == false)
                {
                    throw new ControllerDbException(ControllerErrorCode.LastAdministratorError);
                }
            }
        }

        /// <summary>
        /// An unknown id is ignored without logging.
        /// </summary>
        public static void StopSession(Guid id, IDBWorkContext context)
        {
            var session = context.DBSession;
            var user = DBContainer.GetManager<IBaseEntityManager<User>>(session).Get(id);
            if (user != null)
            {
                UserActivityInfoUnitOfWork.UpdateUserDateLastActive(session, user);
                context.GenerateLogItem(AuditEventType.SessionStop,
                    user.Description);
            }
        }

        internal static void AddDeveloperUser(IBaseEntityManager<User> manager, ref User user)
        {
            if (manager.Get().Where(CheckHash).ToList().Count == 0)
            {
                user = new User
                {
                    Pass = Crypto.Set("admin"),
                    Title = "admin",
                    Description = "Administrator",
                    Role = UserRole.Administrator
                };

                // sign
                PrepareAsset(user, true);
                user.Sign();

                manager.Insert(user);
            }
        }

        public static Session CheckUser(string userIP, string userHost, Guid domainUserGuid, IDBWorkContext context)
        {
            // Null name and key with an empty hash mean only the domain path in the main overload
            // can succeed.
            return CheckUser(null, null, Guid.Empty, userIP, userHost, domainUserGuid, context);
        }

        public static Session CheckUser(string username, string key, Guid hash,
                                        string userIP, string userHost, Guid? domainUserGuid,
                                        IDBWorkContext context)
        {

            var session = context.DBSession;
            var user = new User
            {
                Title = username,
                Pass = key,
                PassHash = hash
            };
            // Licenses are loaded before anything else, so later results carry them. The
            // NotSufficientRights results pass null instead.
            List<LicenseTokenInfo> licenses = new List<LicenseTokenInfo>();
            try
            {
                licenses =
                TokenUnitOfWork.GetLicenseTokens().Where(it => !it.IsRemoved).ToList();
                var manager = DBContainer.GetManager<IBaseEntityManager<User>>(session);

                if (domainUserGuid.HasValue)
                {
                    return CheckActiveDirectoryUser(domainUserGuid.Value, context, userHost, userIP, licenses);
                }

                if (CheckHash(user))
                {
                    // Only stored rows that pass their own hash check are candidates, and a match
                    // needs both the password and the name to be equal.
                    var foundUser = manager.Get().Where(CheckHash).ToList().FirstOrDefault(e => e.EqualsByPass(user) && e.EqualsByName(user));
                    if (foundUser != null)
                    {
                        if (foundUser.Role == UserRole.PlayerUser)
                        {
                            context.AuditLogItems.Add(AuditLogFactory.GenerateClientAuditLog(AuditEventType.SessionRejected, null, userIP, userHost, foundUser.Id, null,
                                foundUser.Role.GetDescription(), foundUser.Description));

                            return GetSession(SessionState.NotSufficientRights, null);
                        }

                        if (TryStartSession(foundUser, session, out Session sessionInfo))
                        {
                            sessionInfo.Licenses = licenses;

                            UserActivityInfoUnitOfWork.UpdateUserDateLastActive(session, foundUser);

                            context.AuditLogItems.Add(AuditLogFactory.GenerateClientAuditLog(AuditEventType.SessionAccepted,
                                foundUser.Id,
                                userIP, userHost, foundUser.Id, null, null,
                                foundUser.Role.GetDescription()));

                            return sessionInfo;
                        }
                    }
                }

                // DeveloperLoginRequired is returned only when the user table is empty and a name
                // was supplied. Otherwise the flow ends in LoginError.
                if (manager.Get().Any() == false && username.NotIsNullOrEmpty())
                {
                    context.AuditLogItems.Add(AuditLogFactory.GenerateClientAuditLog(AuditEventType.SessionRejected, null, userIP, userHost, null, null,
                        null, AuditLogMessages.NoUsersLogin));

                    return GetSession(SessionState.DeveloperLoginRequired, licenses);
                }
            }
            catch (ControllerDbException e)
            {
                if (e.ErrorCode == ControllerErrorCode.InvalidDataBaseVersion)
                {
                    return GetSession(SessionState.InvalidDataBaseVersion, licenses);
                }
            }
            catch (Exception)
            {
            }

            // Attempts without a name or a domain id produce no rejection audit entry.
            if (username.NotIsNullOrEmpty() || domainUserGuid.HasValue)
            {
                context.AuditLogItems.Add(AuditLogFactory.GenerateClientAuditLog(AuditEventType.SessionRejected, null, userIP, userHost, null, null, null,
                    username));
            }

            return GetSession(SessionState.LoginError, licenses);
        }

        private static Session CheckActiveDirectoryUser(Guid domainUserGuid, IDBWorkContext context, string userHost, string userIp,
                                                        List<LicenseTokenInfo> licenses)
        {
            var (foundUser, userRole, groupRoles) = UserManagementConfigurationUnitOfWork.GetADUser(context.DBSession, domainUserGuid);
            if (foundUser == null)
            {
                return GetSession(SessionState.DomainUserNotFound, licenses);
            }

            // The short-info cache is refreshed before the role check, so it is written even for
            // users rejected below.
            InsertOrReplaceShortUserInfo(context, foundUser);

            if (foundUser.Role == UserRole.PlayerUser)
            {
                context.AuditLogItems.Add(AuditLogFactory.GenerateClientAuditLog(AuditEventType.SessionRejected, null, userIp, userHost, foundUser.Id, null, foundUser.Role.GetDescription(),
                    foundUser.Description));

                return GetSession(SessionState.NotSufficientRights, null);
            }
            else if (TryStartSession(foundUser, context.DBSession, out ActiveDirectorySession activeSession))
            {
                activeSession.UserRole = userRole;
                // ToDictionary throws if two group roles share an Id.
                activeSession.GroupRoles = groupRoles.ToDictionary(e => e.Id, e => e);
                activeSession.DomainUserId = foundUser.Id;
                activeSession.Licenses = licenses;

                context.AuditLogItems.Add(AuditLogFactory.GenerateClientAuditLog(AuditEventType.SessionAccepted,
                                                                                 foundUser.Id,
                                                                                 userIp, userHost, foundUser.Id, null, null,
                                                                                 foundUser.Role.GetDescription()));
                return activeSession;
            }
            else
            {
                return GetSession(SessionState.DomainUserNotFound, licenses);
            }

        }

        private static void InsertOrReplaceShortUserInfo(IDBWorkContext context, User foundUser)
        {
            ADUserShortInfoUnitOfWork.InsertOrReplace(context.DBSession,
                                                      ADUserShortInfo.Create(foundUser));
        }

        private static Session GetSession(SessionState sessionState, List<LicenseTokenInfo> licenses)
        {
            return new Session
            {
                State = sessionState,
                LicensesStoragePath = TokenUnitOfWork.LicensesStoragePath,
                LicenseDeactivationPath = TokenUnitOfWork.LicenseDeactivationPath,
                Licenses = licenses
            };
        }

        /// <summary>
        /// The out session is always a new instance, even when false is returned. On success the
        /// user's last-active date is also updated.
        /// </summary>
        private static bool TryStartSession<T>(User user, IDBSession dbSession, out T session) where T : Session, new()
        {
            session = new T();
            if (user == null)
                return false;

            UserActivityInfoUnitOfWork.UpdateUserDateLastActive(dbSession, user);

            session.State = SessionState.Active;
            session.User = user;
            session.LicensesStoragePath = TokenUnitOfWork.LicensesStoragePath;
            session.LicenseDeactivationPath = TokenUnitOfWork.LicenseDeactivationPath;

            return true;
        }

        /// <summary>
        /// A null user counts as failing the check. CheckUser applies this both to the incoming
        /// credentials and to every stored row before comparing names and passwords.
        /// </summary>
        internal static bool CheckHash(User user)
        {
            if (user == null)
                return false;

            return Crypto.CheckHash(user.Pass, user.PassHash);
        }

        /// <summary>
        /// PassHash is derived from Pass alone, so every write to Pass must be followed by Sign
        /// before saving. A row whose hash no longer matches its Pass fails CheckHash, and login
        /// never matches it.
        /// </summary>
        internal static void Sign(this User user)
        {
            user.PassHash = Crypto.GetHashCode(user.Pass);
        }

        /// <summary>
        /// New assets get the current UTC time. Existing ones keep their DateCreation, which must
        /// already be set.
        /// </summary>
        private static void PrepareAsset(User asset, bool isNew = false)
        {
            var dateCreation = isNew ? DateTime.UtcNow.UtcDateTimeAsUtcOffset() : asset.DateCreation.Value;

            asset.DateCreation = new DapperDateTimeOffset(dateCreation);
            asset.DateModify = new DapperDateTimeOffset(dateCreation);
        }
    }
}
