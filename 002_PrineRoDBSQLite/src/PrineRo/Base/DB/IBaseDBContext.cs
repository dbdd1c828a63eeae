namespace PrineRo.Base.DB
{
    /// <summary>
    /// Each member takes the path and password of the database it acts on.
    /// </summary>
    public interface IBaseDBContext
    {
        string DBName { get; }

        void TestConnection(string dbPath, string dbPassword);

        void CreateDataBase(string dbPath, string dbPassword);

        bool IsExists(string dbPath);

        int GetDbVersion(string dbPath, string dbPassword);

        void ConfigureConnection(string dbPath, string dbPassword, bool disableSynchronous = false);

        void ExecuteVacuum(string dbPath, string dbPassword);

        void ExecuteScript(string dbPath, string dbPassword, string script, bool isEnableForeignKeys = false);
    }
}
