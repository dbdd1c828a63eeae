using PrineRo.Base.DB;
using PrineRo.DB.SQLite;

namespace PrineRo.DB.Manager.Managers
{
    internal class KeyframesDBSQLiteContext : SQLiteContext, IKeyframeDBContext
    {
        /// <summary>
        /// Only this store overrides the cache size and turns on foreign keys, so keyframe rows are
        /// kept consistent by SQLite itself.
        /// </summary>
        public override int CacheSize => 20_000_000;
        protected override bool IsEnableForeignKeys => true;

        public KeyframesDBSQLiteContext()
            : base(
                $"CALVANIX.DB.Keyframes.{SQLiteConstants.FileExtension}",
                Resources.ResourceManager.GetString("PrineRo_Keyframes_Tables_Create")
            )
        {
        }
    }
}
