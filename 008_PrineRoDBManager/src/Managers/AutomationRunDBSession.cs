using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Session bound to the automation run results store; all behaviour comes from DBSession.
    /// </summary>
    internal sealed class AutomationRunDBSession : DBSession, IAutomationRunDBSession
    {
        public AutomationRunDBSession(IAutomationRunDBContext context)
            : base(context)
        {
        }
    }
}
