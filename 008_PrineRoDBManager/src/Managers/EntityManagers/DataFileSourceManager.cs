using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.DataFiles;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Plain entity manager over the media database.
    /// </summary>
    internal class DataFileSourceManager : BaseDBEntityManager<DataFileSource>
    {
        public DataFileSourceManager(PrineRo.Base.DB.IMediaDBSession session) : base(session)
        {
        }
    }
}
