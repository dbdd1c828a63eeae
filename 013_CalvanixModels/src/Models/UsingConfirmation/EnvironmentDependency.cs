using System;
using System.Collections.Generic;

namespace Calvanix.Models.Models.UsingConfirmation
{
    /// <summary>
    /// Schedules, flows and reports that use an environment, each as an Id-to-title map.
    /// </summary>
    public class EnvironmentDependency : IAssetUsageInfo
    {
        public Dictionary<Guid, string> Schedules { get; set; }

        public Dictionary<Guid, string> Flows { get; set; }

        public Dictionary<Guid, string> Reports { get; set; }
    }
}
