using PrineRo.Entities.Environments;

namespace PrineRo.DB.SQLite.Mappers.Environment
{
	/// <summary>
	/// All column and query logic is inherited. The table name is the entity type name.
	/// </summary>
	internal class EnvironmentGridMapper : EnvironmentSpecificMapper<EnvironmentGrid>
	{
	}
}
