using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Session typed to the settings database for settings managers.
    /// </summary>
    internal sealed class SettingsDBSession : DBSession, ISettingsDBSession
    {
        public SettingsDBSession(ISettingsDBContext context) : base(context)
        {
        }
    }
}
