using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Session bound to the revision history store; all behaviour comes from DBSession.
    /// </summary>
    internal sealed class RevisionHistoryDBSession : DBSession, IRevisionHistoryDBSession
    {
        public RevisionHistoryDBSession(IRevisionHistoryDBContext context)
            : base(context)
        {
        }
    }
}
