using System;
using PrineRo.Common.Extensions;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.Licensing;

namespace PrineRo.Entities.EditorMessages
{
    public class ClientMessageUserInfo : AuthorizedMessageContext
    {
        public ClientMessageUserInfo()
        {
        }

        public UserShortInfo User { get; set; }

        public string UserIP { get; set; }

        public string UserHost { get; set; }

        public AuditEventType? AuditEventType { get; set;}

        public override Guid? UserId { get { return User?.Id; } }

        public override AuditLogItem GenerateLogItem(AuditEventType eventType, Guid? assetId, string details = null)
        {
            details = UpdateDetails(details);
            return AuditLogFactory.GenerateClientAuditLog(eventType, assetId, this, details);
        }

        #region PRIVATEblock
        #region PRIVATEblock_ETC

        private string UpdateDetails(string details)
        {
            switch (MessageOperationType)
            {
                case MessageOperationEnum.Default:
                case MessageOperationEnum.Restore:
                    // Default and Restore have no fixed note, so the caller-set Details is used
                    // instead; a Restore entry therefore carries no "Restored" text.
                    return UpdateDetails(details, Details);
                   
                default:
                    // Import, Copied and Migration prefix their description, e.g.
                    // "Imported\nrenamed step".
                    return UpdateDetails(details, MessageOptionDictionary[MessageOperationType]);
            }            
        }

        /// <summary>
        /// Joins note and details with a newline, note first; if either is empty the other is
        /// returned unchanged, so no stray newline appears.
        /// </summary>
        private static string UpdateDetails(string details, string description)
        {
            if (details.IsNullOrEmpty())
            {
                return description;
            }

            if (description.IsNullOrEmpty())
            {
                return details;
            }

            return string.Format("{0}\n{1}", description, details);
        }
        #endregion PRIVATEblock_ETC

        
        #endregion PRIVATEblock
    }
}
