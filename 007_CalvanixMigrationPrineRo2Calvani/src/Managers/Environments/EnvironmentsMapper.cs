using System;
using PrineRo.Common.Extensions;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Environments;
using PrineRo.Models.Models.Environments;
using OldConnectionType = PrineRo.Models.Constants.EnvironmentConnectionType;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Environments
{
    /// <summary>
    /// Maps an old environment to the environment record of its connection type; local
    /// environments have no record and are skipped before mapping.
    /// </summary>
    internal static class EnvironmentsMapper
    {
        /// <summary>
        /// Any connection type not handled in Create throws NotSupportedException, so callers must
        /// filter such environments out before mapping.
        /// </summary>
        public static EnvironmentInfo Map(EnvironmentM model)
        {
            // Created first because the record class depends on the connection type. The common
            // fields are then set on it.
            var environment = Create(model);
            environment.Id = model.Id;
            environment.Title = model.Title;
            environment.Description = model.Description;
            // Every mapped record gets the Environment type, whatever its connection type.
            environment.Type = EnumAssetHierarchyType.Environment;
            environment.DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset());
            environment.DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset());
            return environment;
        }

        private static EnvironmentInfo Create(EnvironmentM model)
        {
            switch (model.ConnectionType)
            {
                case OldConnectionType.RemoteAgent:
                    return new EnvironmentAgent { ConnectionType = EnvironmentConnectionType.Agent, HostName = model.HostName };
                case OldConnectionType.SeleniumGrid:
                    return new EnvironmentGrid { ConnectionType = EnvironmentConnectionType.Selenium, HostName = model.HostName };
                case OldConnectionType.SauceLabs:
                    // SauceLabs and BrowserStack records take no host name from the model.
                    return new EnvironmentSauceLab { ConnectionType = EnvironmentConnectionType.SauceLabs };
                case OldConnectionType.BrowserStack:
                    return new EnvironmentBrowserStack { ConnectionType = EnvironmentConnectionType.BrowserStack };
                default:
                    throw new NotSupportedException($"Environment connection type '{model.ConnectionType}' has no environment record.");
            }
        }
    }
}
