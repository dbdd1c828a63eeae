using System;
using PrineRo.Common.Helpers;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.EditorMessages;

namespace PrineRo.Entities.Audit.Helpers
{
    /// <summary>
    /// Builds audit log items stamped with a new id and the current UTC time.
    /// </summary>
    public static class AuditLogFactory
    {
        /// <summary>
        /// userInfo must not be null; a missing User leaves the editor id and name null. This
        /// overload never writes a role.
        /// </summary>
        public static AuditLogItem GenerateClientAuditLog(AuditEventType eventType, Guid? assetId, ClientMessageUserInfo userInfo, string details)
        {
            return GenerateClientAuditLog(eventType, assetId, userInfo.UserIP, userInfo.UserHost, userInfo.User?.Id, userInfo.User?.Title, null, details);
        }

        /// <summary>
        /// A role, when given, is written before the details on its own line.
        /// </summary>
        public static AuditLogItem GenerateClientAuditLog(AuditEventType eventType, Guid? assetId, string userIP, string userHost, Guid? editorId, string editorName, string role, string details)
        {
            var item = Create(eventType, assetId, AuditorType.User, editorId, editorName, userIP, userHost);
            // With role "Admin" and details "x", Details becomes "Admin\nx".
            item.Details = Join(role, details);
            return item;
        }

        /// <summary>
        /// controllerInfo must not be null; its AuditorType is used as given instead of
        /// AuditorType.User.
        /// </summary>
        public static AuditLogItem GenerateControllerAuditLog(AuditEventType eventType, Guid? assetId, ControllerMessageInfo controllerInfo, string details)
        {
            var item = Create(eventType, assetId, controllerInfo.AuditorType, controllerInfo.EditorId, controllerInfo.EditorName, controllerInfo.ControllerIP, controllerInfo.ControllerHost);
            // Any operation but Default (e.g. Migration) puts its note before the details.
            item.Details = controllerInfo.MessageOperationType == AuthorizedMessageContext.MessageOperationEnum.Default
                ? details
                : Join(controllerInfo.MessageOperationType.GetDescription(), details);
            return item;
        }

        /// <summary>
        /// Puts note above details on its own line and skips any empty side: ("a", "b") gives
        /// "a\nb", ("a", "") gives "a", (null, "b") gives "b".
        /// </summary>
        private static string Join(string note, string details)
        {
            if (string.IsNullOrEmpty(note))
            {
                return details;
            }

            return string.IsNullOrEmpty(details) ? note : note + "\n" + details;
        }

        /// <summary>
        /// Timestamp holds UTC ticks as a long, not a DateTime, and every call gets a new Id.
        /// </summary>
        private static AuditLogItem Create(AuditEventType eventType, Guid? assetId, AuditorType auditorType, Guid? editorId, string editorName, string ip, string host)
        {
            return new AuditLogItem
            {
                Id = Guid.NewGuid(),
                AuditEventType = eventType,
                Timestamp = DateTime.UtcNow.Ticks,
                AssetId = assetId,
                AuditorType = auditorType,
                EditorId = editorId,
                EditorName = editorName,
                EditorIP = ip,
                EditorHost = host
            };
        }
    }
}
