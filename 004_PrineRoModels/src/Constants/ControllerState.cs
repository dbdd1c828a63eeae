using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	public enum ControllerState
	{
		/// <summary>
		/// Some descriptions contain a {0} placeholder that must be filled with the controller name
		/// through string formatting. An empty description means there is no message.
		/// </summary>
		[Description("")]
		None,
		/// <summary>
		/// The Window states carry firewall advice, while NotAvailable carries only the short
		/// message.
		/// </summary>
		[Description("Check your firewall settings to ensure that the controller is accessible.")]
		NewConnectionWindow,
		[Description("Connecting to {0} controller")]
		Connecting,
		[Description("Connected to {0} controller")]
		Connected,
		[Description("Connection to {0} controller failed")]
		Failed,
		[Description("Controller is not available. Check your firewall settings to ensure that the controller is accessible.")]
		NotAvailableWindow,
		[Description("Controller is not available.")]
		NotAvailable,
		[Description("Controller is available.")]
		Available,
		[Description("The connection of controller {0} is recovering.")]
		RecoveringConnection,
		[Description("Assets are upgrading on {0} controller")]
		Upgrading,
		[Description("Waiting {0} controller")]
		Waiting,
		[Description("Checking connection...")]
		Checking,
		[Description("Controller version is not correct.")]
		IncorrectVersion,
		[Description("Migrating settings")]
		MigrateSettings,
		[Description("Migrating flows")]
		MigrateFlows,
		[Description("Migrating environments")]
		MigrateEnvironments,
		[Description("Migrating schedules")]
		MigrateScheduler,
		[Description("Migrating dashboards")]
		MigrateDashboards,
		[Description("Migrating reports")]
		MigrateReports,
		[Description("Migrating variables")]
		MigrateVariables
	}
}
