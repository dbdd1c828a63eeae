namespace Calvanix.Models.Models.BuildingBlocks.Generators
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class DateTimeGeneratorBuildingBlockM { }
    public class NumberGeneratorBuildingBlockM { }
    public class PasswordGeneratorBuildingBlock { }
}
