using System;
using System.Collections.Generic;
using PrineRo.Entities.Licensing;
using PrineRo.Entities.Users.ActiveDirectory.Roles;

namespace Calvanix.Models.Models.Activation
{
    public enum SessionState
    {
        LoginError,
        Active,
        NotSufficientRights,
        DeveloperLoginRequired,
        DomainUserNotFound,
        InvalidDataBaseVersion
    }

    /// <summary>
    /// The answer to a login: its state, the user on success, and the licences with where to
    /// renew or give them back.
    /// </summary>
    public class Session
    {
        public SessionState State { get; set; }

        public User User { get; set; }

        public string LicensesStoragePath { get; set; }

        public string LicenseDeactivationPath { get; set; }

        public List<LicenseTokenInfo> Licenses { get; set; }
    }

    /// <summary>
    /// A session of a domain user, with the roles stored for the user and for its groups.
    /// </summary>
    public class ActiveDirectorySession : Session
    {
        public Guid DomainUserId { get; set; }

        public ActiveDirectoryUserRole UserRole { get; set; }

        public Dictionary<Guid, ActiveDirectoryGroupRole> GroupRoles { get; set; }
    }
}
