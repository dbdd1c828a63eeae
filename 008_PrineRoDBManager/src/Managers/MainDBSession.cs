using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Session typed to the main database so managers can demand this context.
    /// </summary>
    internal sealed class MainDBSession : DBSession, IMainDBSession
    {
        public MainDBSession(IMainDBContext context) : base(context)
        {
        }
    }
}
