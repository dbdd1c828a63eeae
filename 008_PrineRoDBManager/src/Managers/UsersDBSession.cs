using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Session bound to the users store; all behaviour comes from DBSession.
    /// </summary>
    internal sealed class UsersDBSession : DBSession, IUsersDBSession
    {
        public UsersDBSession(IUsersDBContext context)
            : base(context)
        {
        }
    }
}
