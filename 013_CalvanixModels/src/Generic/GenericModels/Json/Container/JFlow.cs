using System;

namespace Calvanix.Models.Generic.GenericModels.Json.Container
{
    public class JFlow<T>
    {
        /// <summary>
        /// Guid.Empty until assigned.
        /// </summary>
        public Guid Id { get; set; }
    }
}
