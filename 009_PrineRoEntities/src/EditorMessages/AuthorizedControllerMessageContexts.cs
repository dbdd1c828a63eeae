namespace PrineRo.Entities.EditorMessages
{
    /// <summary>
    /// The shared contexts for changes made by the controller itself and by the migration.
    /// </summary>
    public static class AuthorizedControllerMessageContexts
    {
        public static AuthorizedMessageContext Controller
        {
            get { return ControllerMessageInfo.Instance; }
        }

        public static AuthorizedMessageContext Migration
        {
            get { return MigrationMessageInfo.Instance; }
        }
    }
}
