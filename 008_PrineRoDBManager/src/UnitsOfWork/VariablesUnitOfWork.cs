using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities.Variables;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class VariablesUnitOfWork
    {
        public static void Set(PermanentVariable info, IDBSession session)
        {
            var manager = DBContainer.GetBaseManager<PermanentVariable>(session);
            // Trimming before the lookup and the save keeps stored names matching GetVariable,
            // which also trims its argument.
            info.Name = info.Name?.Trim();

            // Matching is ordinal and case-sensitive, so names differing only in case count as
            // different variables and lead to an insert.
            var sameVariable = GetVariable(info.Name, session) != null;

            if (sameVariable)
                manager.Update(info);
            else
                manager.Insert(info);
            
        }

        public static void Insert(PermanentVariable info, IDBSession session)
        {
            DBContainer.GetBaseManager<PermanentVariable>(session).Insert(info);
        }

        public static void Insert(List<PermanentVariable> infos, IDBSession session)
        {
            DBContainer.GetBaseManager<PermanentVariable>(session).Insert(infos);
        }

        public static List<PermanentVariable> Get(IDBSession session)
        {
            // May return null when the manager yields null.
            return DBContainer.GetBaseManager<PermanentVariable>(session).Get()?.ToList();
        }

        public static PermanentVariable GetVariable(string name)
        {
            return DBSessionHelper.Main.Execute(
                session => GetVariable(name, session)
            );
        }

        public static PermanentVariable GetVariable(string name, IDBSession session)
        {
            var settings = Get(session);
            // Returns the first match, so with duplicate names only one is found; a null name
            // matches only a stored null name.
            return settings?.FirstOrDefault(e => String.CompareOrdinal(e.Name, name?.Trim()) == 0);
        }

        public static List<PermanentVariable> GetVariables()
        {
            // Never returns null; a null result becomes an empty list.
            return DBSessionHelper.Main.Execute(
                session => Get(session)
            ) ?? new List<PermanentVariable>();
        }
    }
}
