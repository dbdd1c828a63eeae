using System;

namespace PrineRo.Models.Models.FlowProperties
{
    /// <summary>
    /// A property of a module instance that is matched to its template's property by TemplateId.
    /// </summary>
    public interface ITemplateId
    {
        Guid TemplateId { get; set; }
    }
}
