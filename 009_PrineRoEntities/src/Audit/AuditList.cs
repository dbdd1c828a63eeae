using System.Collections.Generic;

namespace PrineRo.Entities.Audit
{
    /// <summary>
    /// Audit items gathered during one unit of work.
    /// </summary>
    public class AuditList : List<AuditLogItem>
    {
    }
}
