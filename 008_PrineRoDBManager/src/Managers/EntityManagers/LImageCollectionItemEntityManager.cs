using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.Manager.Managers.EntityManagers;
using PrineRo.Entities.LValues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Lookups on image collection items by their owning collection or by the linked image id. Both
    /// build an IN list of quoted GUIDs on top of the registered select command.
    /// </summary>
    internal class LImageCollectionItemEntityManager : MainDBEntityManager<LImageCollectionItemEntity>,
                                                       ILCollectionItemEntityManager<LImageCollectionItemEntity>
    {
        public LImageCollectionItemEntityManager(IMainDBSession session) : base(session)
        {
        }

        public List<LImageCollectionItemEntity> GetByCollectionIds(List<System.Guid> collectionIds)
        {
            var result = Session.Query.Get<LImageCollectionItemEntity>(Session.Connection, GetSelectByCollectionIdsQuery(collectionIds));
            return result?.ToList();
        }

        /// <summary>
        /// Filters on CollectionId. An empty list gives "in ()" and no rows.
        /// </summary>
        private string GetSelectByCollectionIdsQuery(List<Guid> id)
        {
            return $"{DB.SQLite.CommandRegistry.Instance.GetCommand(typeof(LImageCollectionItemEntity).Name, CommandType.Select)} WHERE CollectionId in ({string.Join(",", id.Select(e => $"'{e}'"))})";
        }
        public List<LImageCollectionItemEntity> GetByImageIds(List<Guid> imageIds)
        {
            var result = Session.Query.Get<LImageCollectionItemEntity>(Session.Connection, GetSelectByImageIdsQuery(imageIds));
            return result?.ToList();
        }

        /// <summary>
        /// Filters on Value, the column holding the linked image id. An empty list yields no rows.
        /// </summary>
        private string GetSelectByImageIdsQuery(List<Guid> id)
        {
            return $"{DB.SQLite.CommandRegistry.Instance.GetCommand(typeof(LImageCollectionItemEntity).Name, CommandType.Select)} WHERE Value in ({string.Join(",", id.Select(e => $"'{e}'"))})";
        }
    }
}
