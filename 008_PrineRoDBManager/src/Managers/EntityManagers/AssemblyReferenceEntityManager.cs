using System;
using System.Collections.Generic;
using System.Linq;

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{

    /// <summary>
    /// Reads assembly references by the code they belong to.
    /// </summary>
    internal class AssemblyReferenceEntityManager
        : MainDBEntityManager<AssemblyReferenceEntity>, IAssemblyReferenceEntityManager
    {
        public AssemblyReferenceEntityManager(IMainDBSession session) : base(session)
        {
        }

        public List<AssemblyReferenceEntity> GetByCodeIds(List<Guid> codeIds)
        {
            var result = Session.Query.Get<AssemblyReferenceEntity>(Session.Connection, GetSelectQuery(codeIds));
            // Null when the query adapter returns null.
            return result?.ToList();
        }

        private string GetSelectQuery(List<Guid> id)
        {
            var cmd = CommandRegistry.Instance.GetCommand(
                nameof(AssemblyReferenceEntity),
                CommandType.Select
            );

            // A single id uses equality instead of an IN list, for example WHERE LCodeId = 'guid'.
            if (id.Count == 1)
            {
                return $"{cmd} WHERE LCodeId = '{id[0]}'";
            }

            // An empty list gives "in ()"; callers should pass at least one id.
            return cmd +
                   " WHERE LCodeId in (" + String.Join(",", id.Select(e => $"'{e}'")) + ")";
        }
    }
}
