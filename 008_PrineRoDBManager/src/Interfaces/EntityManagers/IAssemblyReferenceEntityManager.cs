using System;
using System.Collections.Generic;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    interface IAssemblyReferenceEntityManager : IBaseEntityManager<AssemblyReferenceEntity>, IBaseDBSessionManager
    {
        /// <summary>
        /// Returns the assembly references of the given code ids.
        /// </summary>
        List<AssemblyReferenceEntity> GetByCodeIds(List<Guid> codeIds);
    }
}
