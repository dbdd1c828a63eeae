using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Session typed to the media database so managers can demand this context.
    /// </summary>
    internal sealed class MediaDBSession : DBSession, IMediaDBSession
    {
        public MediaDBSession(IMediaDBContext context) : base(context)
        {
        }
    }
}
