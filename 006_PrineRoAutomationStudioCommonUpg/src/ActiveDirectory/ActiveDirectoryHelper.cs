using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;
using PrineRo.AutomationStudio.Common.BusinessEntities.ActiveDirectory;
using PrineRo.Entities.Users.ActiveDirectory;

namespace PrineRo.AutomationStudio.Common.ActiveDirectory
{
    /// <summary>
    /// Reads users and groups of the domain the machine belongs to, found by their objectGUID or
    /// objectSid.
    /// </summary>
    public static class ActiveDirectoryHelper
    {
        /// <summary>
        /// True only when the machine is joined to a domain. GetComputerDomain throws otherwise,
        /// and any exception it throws reads as false.
        /// </summary>
        public static bool IsOnDomain
        {
            get
            {
                try
                {
                    System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public static ActiveDirectoryUserShortInfo GetUser(Guid id)
        {
            var entry = FindByGuid(id);
            return entry == null ? null : ToUser(entry);
        }

        /// <summary>
        /// Ids with no match are dropped, so the result can be shorter than ids and positions need
        /// not line up. A duplicate id is looked up and returned twice.
        /// </summary>
        public static ActiveDirectoryUserShortInfo[] GetUsers(IEnumerable<Guid> ids)
        {
            return ids.Select(GetUser).Where(e => e != null).ToArray();
        }

        public static UserWithGroupsPrinciplesModel GetUserWithGroups(Guid id)
        {
            var entry = FindByGuid(id);
            return entry == null ? null : ToUserWithGroups(entry);
        }

        public static List<UserWithGroupsPrinciplesModel> GetUsersWithGroups(Guid[] ids)
        {
            return ids.Select(GetUserWithGroups).Where(e => e != null).ToList();
        }

        public static List<ActiveDirectoryGroupShortInfo> GetGroups(IEnumerable<Guid> ids)
        {
            // There is no objectClass check here, so any entry found by Guid is mapped as a group.
            return ids.Select(FindByGuid).Where(e => e != null).Select(ToGroup).ToList();
        }

        public static GroupAndUsersModel GetGroupAndUsers(string[] sidStrings)
        {
            var result = new GroupAndUsersModel();
            // Unmatched SIDs are skipped. A malformed SID string makes SecurityIdentifier throw,
            // and the whole call then returns nothing.
            foreach (var sid in sidStrings)
            {
                var entry = Find($"(objectSid={ToFilterValue(new SecurityIdentifier(sid))})");
                if (entry == null)
                {
                    continue;
                }
                // Every entry whose objectClass values lack "group" is treated as a user.
                if (entry.Properties["objectClass"].Contains("group"))
                {
                    result.Groups.Add(ToGroup(entry));
                }
                else
                {
                    result.UserModels.Add(ToUserWithGroups(entry));
                }
            }
            return result;
        }

        private static DirectoryEntry FindByGuid(Guid id)
        {
            // The filter matches objectGUID byte for byte, with each byte escaped as a backslash
            // and two hex digits, e.g. 0x4F becomes \4f.
            var filter = string.Concat(id.ToByteArray().Select(b => "\\" + b.ToString("x2")));
            return Find($"(objectGUID={filter})");
        }

        private static DirectoryEntry Find(string filter)
        {
            // Searches from the default root, the current domain, and takes only the first match.
            // No match gives null.
            using (var searcher = new DirectorySearcher(filter))
            {
                return searcher.FindOne()?.GetDirectoryEntry();
            }
        }

        private static string ToFilterValue(SecurityIdentifier sid)
        {
            // Same escaping as FindByGuid, applied to the SID's binary form; BinaryLength sizes
            // the buffer exactly.
            var bytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(bytes, 0);
            return string.Concat(bytes.Select(b => "\\" + b.ToString("x2")));
        }

        private static string GetString(DirectoryEntry entry, string property)
        {
            // Missing and non-string values, multi-valued ones included, come back null.
            return entry.Properties[property]?.Value as string;
        }

        private static ActiveDirectoryUserShortInfo ToUser(DirectoryEntry entry)
        {
            return new ActiveDirectoryUserShortInfo
            {
                Id = entry.Guid,
                Name = GetString(entry, "sAMAccountName"),
                FullName = GetString(entry, "displayName")
            };
        }

        private static ActiveDirectoryGroupShortInfo ToGroup(DirectoryEntry entry)
        {
            // Groups without a sAMAccountName fall back to cn.
            return new ActiveDirectoryGroupShortInfo
            {
                Id = entry.Guid,
                Name = GetString(entry, "sAMAccountName") ?? GetString(entry, "cn"),
                Description = GetString(entry, "description")
            };
        }

        private static UserWithGroupsPrinciplesModel ToUserWithGroups(DirectoryEntry entry)
        {
            // memberOf holds distinguished names, and each is bound over LDAP only to read its
            // Guid, one bind per group. A user with no memberOf gets an empty array.
            var groupIds = entry.Properties["memberOf"].Cast<string>()
                .Select(dn => new DirectoryEntry("LDAP://" + dn).Guid)
                .ToArray();
            return new UserWithGroupsPrinciplesModel { User = ToUser(entry), GroupIds = groupIds };
        }
    }
}
