using PrineRo.Entities.Environments;

namespace PrineRo.DB.SQLite.Mappers.Environment
{
	internal class EnvironmentBrowserStackMapper : EnvironmentSpecificMapper<EnvironmentBrowserStack>
	{
	}
}
