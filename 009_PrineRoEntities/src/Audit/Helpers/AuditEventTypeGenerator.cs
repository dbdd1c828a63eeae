using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Audit.Helpers
{
    /// <summary>
    /// Picks the audit event for a change of a tree item from its kind; an environment tree item without a connection type is a folder.
    /// </summary>
    public static class AuditEventTypeGenerator
    {
        /// <summary>
        /// Only folders and flows have move and rename events. Every other type, SubFlow included,
        /// gives ItemEdited whether moved or not.
        /// </summary>
        public static AuditEventType GetEventTypeByHierarchy(EnumAssetHierarchyType type, bool isMoved)
        {
            switch (type)
            {
                case EnumAssetHierarchyType.Folder:
                    return isMoved ? AuditEventType.FolderMoved : AuditEventType.FolderRenamed;
                case EnumAssetHierarchyType.Flow:
                    return isMoved ? AuditEventType.FlowMove : AuditEventType.FlowRename;
                default:
                    return AuditEventType.ItemEdited;
            }
        }

        public static AuditEventType GetCreateEventTypeByHierarchy(EnumAssetHierarchyType type)
        {
            switch (type)
            {
                case EnumAssetHierarchyType.Folder:
                    return AuditEventType.FolderCreated;
                case EnumAssetHierarchyType.Flow:
                    return AuditEventType.StandardFlowCreated;
                case EnumAssetHierarchyType.SubFlow:
                    return AuditEventType.SubFlowCreated;
                case EnumAssetHierarchyType.DataFile:
                    return AuditEventType.DataFileCreated;
                case EnumAssetHierarchyType.InteractiveImage:
                    return AuditEventType.InteractiveImageCreated;
                case EnumAssetHierarchyType.ImageCollection:
                    return AuditEventType.ImageCollectionCreated;
                case EnumAssetHierarchyType.WebElement:
                    return AuditEventType.WebElementCreated;
                case EnumAssetHierarchyType.DesktopElement:
                    return AuditEventType.DesktopElementCreated;
                // Types not listed fall back to the generic ItemCreated.
                default:
                    return AuditEventType.ItemCreated;
            }
        }

        /// <summary>
        /// Any non-null connection type gives the same events, since the type only decides folder
        /// or environment. Without isMoved, the event is a rename.
        /// </summary>
        public static AuditEventType GetEventTypeByEnvironment(EnvironmentConnectionType? connectionType, bool isMoved = false)
        {
            if (connectionType == null)
            {
                return isMoved ? AuditEventType.EnvironmentFolderMove : AuditEventType.EnvironmentFolderRename;
            }

            return isMoved ? AuditEventType.EnvironmentMove : AuditEventType.EnvironmentRename;
        }

        public static AuditEventType GetCreateEventTypeByEnvironment(EnvironmentConnectionType? connectionType)
        {
            switch (connectionType)
            {
                case null:
                    return AuditEventType.EnvironmentFolderCreated;
                case EnvironmentConnectionType.Agent:
                    return AuditEventType.EnvironmentAgentCreated;
                case EnvironmentConnectionType.SauceLabs:
                    return AuditEventType.EnvironmentSauceLabsCreated;
                case EnvironmentConnectionType.BrowserStack:
                    return AuditEventType.EnvironmentBrowserStackCreated;
                case EnvironmentConnectionType.Gridlastic:
                    return AuditEventType.EnvironmentGridlasticCreated;
                // Selenium and any connection type not listed above are logged as Selenium
                // created.
                default:
                    return AuditEventType.EnvironmentSeleniumCreated;
            }
        }
    }
}
