namespace PrineRo.Base.DB
{
    public interface IDBCommandRegistry
    {
        void RegisterCommand(string tabelName, CommandType commandType, string command);

        string GetCommand(string tabelName, CommandType commandType);

        bool TryGetCommand(string tabelName, CommandType commandType, out string command);

        void Initialize();
    }
}
