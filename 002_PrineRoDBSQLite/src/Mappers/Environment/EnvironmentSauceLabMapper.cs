using PrineRo.Entities.Environments;

namespace PrineRo.DB.SQLite.Mappers.Environment
{
	internal class EnvironmentSauceLabMapper : EnvironmentSpecificMapper<EnvironmentSauceLab>
	{
	}
}
