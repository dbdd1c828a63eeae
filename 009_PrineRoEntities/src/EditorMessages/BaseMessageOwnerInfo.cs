using System;
using System.Collections.Generic;
using System.ComponentModel;
using PrineRo.Common.Helpers;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Audit.Enums;

namespace PrineRo.Entities.EditorMessages
{
    /// <summary>
    /// Base for the party that made a change; each subclass turns itself into an audit log entry
    /// through its own factory method.
    /// </summary>
    public abstract class AuthorizedMessageContext
    {

        #region ENUMSblock

        public enum MessageOperationEnum
        {
            Default = 0,
            [Description("Imported")] Import,
            [Description("Copied")] Copied,
            [Description("Restored")] Restore,
            [Description("Migrated")] Migration
        }
        #endregion ENUMSblock


        /// <summary>
        /// Maps each operation to its Description text, used as the note prefixed to audit details.
        /// </summary>
        protected static readonly Dictionary<MessageOperationEnum, string> MessageOptionDictionary = EnumerationHelper.ToValueDescriptionDictionary<MessageOperationEnum>();

        public abstract AuditLogItem GenerateLogItem(AuditEventType eventType, Guid? assetId, string details = null);

        /// <summary>
        /// Null unless a subclass ties the change to a signed-in user.
        /// </summary>
        public virtual Guid? UserId { get { return null; } }
        public string Details { get; set; }

        public MessageOperationEnum MessageOperationType { get; set; }
    }
}
