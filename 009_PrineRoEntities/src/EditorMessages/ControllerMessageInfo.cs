using System;
using Calvanix.Common.Constants;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;

namespace PrineRo.Entities.EditorMessages
{    
    public class ControllerMessageInfo : AuthorizedMessageContext
    {
        /// <summary>
        /// Lazy gives one thread-safe shared instance; EditorId is settable on it and so shared by
        /// all callers.
        /// </summary>
        private static readonly Lazy<ControllerMessageInfo> instance = new Lazy<ControllerMessageInfo>(() => new ControllerMessageInfo());
        public static ControllerMessageInfo Instance { get { return instance.Value; } }

        

        protected ControllerMessageInfo()
        {
        }

        /// <summary>
        /// Reports the current machine's address and host name, read on each access.
        /// </summary>
        public string ControllerIP { get { return MachineInfoContants.CurrentIP; } }

        public string ControllerHost { get { return MachineInfoContants.CurrentHost; } }

        public virtual AuditorType AuditorType
        {
            get { return AuditorType.Controller; }
        }

        public Guid? EditorId { get; set; }

        public virtual string EditorName
        {
            get { return "Controller"; }
        }

        public override AuditLogItem GenerateLogItem(AuditEventType eventType, Guid? assetId, string details = null)
        {
            return AuditLogFactory.GenerateControllerAuditLog(eventType, assetId, this, details);
        }
    }

    /// <summary>
    /// Has a public constructor, so each caller gets its own instance; only the auditor type and
    /// editor name differ from the controller.
    /// </summary>
    public class SchedulerMessageInfo : ControllerMessageInfo
    {
        public override AuditorType AuditorType
        {
            get { return AuditorType.Scheduler; }
        }

        public override string EditorName
        {
            get { return "Schedule"; }
        }
    }

}
