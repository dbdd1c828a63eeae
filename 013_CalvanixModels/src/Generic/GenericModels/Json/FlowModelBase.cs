using System;

namespace Calvanix.Models.Generic.GenericModels.Json
{
    public class FlowModelBase
    {
        /// <summary>
        /// Nullable; stays null unless a template Id is assigned.
        /// </summary>
        public Guid? TemplateId { get; set; }
    }
}
