namespace PrineRo.Base.DB
{
    public interface IDBCommandRegistry
    {
        /// <summary>
        /// Because aliases in CommandType equal their targets, an alias and its target look up the
        /// same command.
        /// </summary>
        string GetCommand(string tabelName, CommandType commandType);
    }
}
