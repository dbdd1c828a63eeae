using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Session bound to the keyframes store; all behaviour comes from DBSession.
    /// </summary>
    internal sealed class KeyframeDBSession : DBSession, IKeyframeDBSession
    {
        public KeyframeDBSession(IKeyframeDBContext context)
            : base(context)
        {
        }
    }
}
