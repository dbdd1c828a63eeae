using System;

namespace PrineRo.Entities.Audit.Helpers
{
    /// <summary>
    /// Detail texts written into audit log items.
    /// </summary>
    public static class AuditLogMessages
    {
        public const string NoUsersLogin = "Login refused: no users are defined";

        public static string GetHierarchyRenamedDescription(string oldTitle, string newTitle)
        {
            return $"Renamed from \"{oldTitle}\" to \"{newTitle}\"";
        }

        public static string GetHierarchyMoved(string oldPath, string newPath)
        {
            return $"Moved from \"{oldPath}\" to \"{newPath}\"";
        }

        /// <summary>
        /// Takes the new type first but prints the old one first. A null type prints as empty text.
        /// </summary>
        public static string GetEnvironmentTypeChangedMessage(Type newType, Type oldType)
        {
            return $"Type changed from {oldType?.Name} to {newType?.Name}";
        }

        public static string GetLicenseAddedMessage(string licenseType, int? agents, DateTime? expires)
        {
            // A null agents or expires value prints as empty. Expires is cut to its date, such as
            // 2024-05-01.
            return $"License: {licenseType}, agents: {agents}, expires: {expires:yyyy-MM-dd}";
        }

        public static string GetLicenseChangedMessage(int? agents)
        {
            return $"Agents: {agents}";
        }
    }
}
