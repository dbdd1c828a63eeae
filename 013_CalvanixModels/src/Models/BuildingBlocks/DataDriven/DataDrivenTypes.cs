namespace Calvanix.Models.Models.BuildingBlocks.DataDriven
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class CommandLineBlockM { }
    public class HttpRequestBuildingBlockM { }
    public class ReadDatabaseBuildingBlockM { }
    public class ReadTabularDataBuildingBlockM { }
    public class SendMailBuildingBlockM { }
}
