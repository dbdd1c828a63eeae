using System;

namespace PrineRo.Entities.EditorMessages
{
    public class MigrationMessageInfo : ControllerMessageInfo
    {
        /// <summary>
        /// Private constructor: only the shared Instance exists.
        /// </summary>
        MigrationMessageInfo()
        {
        }

        /// <summary>
        /// Created once on first use, always marked as Migration.
        /// </summary>
        private static readonly Lazy<MigrationMessageInfo> migrationInstance = new Lazy<MigrationMessageInfo>(() => new MigrationMessageInfo { MessageOperationType = MessageOperationEnum.Migration });
        public static MigrationMessageInfo Instance { get { return migrationInstance.Value; } }

        
    }
}
