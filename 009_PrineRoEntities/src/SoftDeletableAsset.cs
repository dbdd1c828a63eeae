using PrineRo.Entities.BusinessEntities;

namespace PrineRo.Entities
{
    /// <summary>
    /// A record whose delete only sets IsDeleted.
    /// </summary>
    public class SoftDeletableAsset : BaseAsset
    {
        public bool IsDeleted { get; set; }

        public DapperDateTimeOffset DateCreation { get; set; }

        public DapperDateTimeOffset DateModify { get; set; }
    }
}
