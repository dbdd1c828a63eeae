using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{

    /// <summary>
    /// Links between flow properties, looked up by the output or input side.
    /// </summary>
    internal class ConnectedPropertyInfoEntityManager
        : MainDBEntityManager<ConnectedPropertyInfo>, IConnectedPropertyInfoEntityManager
    {
        public ConnectedPropertyInfoEntityManager(IMainDBSession session) : base(session)
        {
        }

        public List<ConnectedPropertyInfo> GetByOutputPropertyIds(List<Guid> propertyIds)
        {
            var result = Session.Query.Get<ConnectedPropertyInfo>(Session.Connection, GetSelectByOutputQuery(propertyIds));
            return result?.ToList();
        }

        public List<ConnectedPropertyInfo> GetByInputPropertyIds(List<Guid> propertyIds)
        {
            var result = Session.Query.Get<ConnectedPropertyInfo>(Session.Connection, GetSelectByInputQuery(propertyIds));
            return result?.ToList();
        }
        private string GetSelectByOutputQuery(List<Guid> id)
        {
            return this.GetSelectByQuery("OutputFlowPropertyId", id);
        }

        private string GetSelectByInputQuery(List<Guid> id)
        {
            return this.GetSelectByQuery("InputFlowPropertyId", id);
        }

        /// <summary>
        /// The column name is used as given, so it must be a real column of ConnectedPropertyInfo.
        /// </summary>
        private string GetSelectByQuery(string inputOrOutputIdPropertyName, List<Guid> ids)
        {
            var cmd = CommandRegistry.Instance.GetCommand(
                nameof(ConnectedPropertyInfo),
                CommandType.Select
            );

            // An empty id list gives "in ()".
            return cmd +
                   $" WHERE {inputOrOutputIdPropertyName} in (" + String.Join(",", ids.Select(e => $"'{e}'")) + ")";
        }
    }
}
