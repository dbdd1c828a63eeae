using Dapper;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using PrineRo.Base.DB;
using PrineRo.DB.SQLite.Dapper;
using PrineRo.Entities;
using PrineRo.Entities.BusinessEntities;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Threading;

namespace PrineRo.DB.SQLite
{
    /// <summary>
    /// Creates, checks, versions and compacts one named database file. The file sits in a folder
    /// supplied by the caller on each call, and it may be password-protected.
    /// </summary>
    public abstract class SQLiteContext : ISQLiteDBContext
    {
        /// <summary>
        /// This number is written into DBUpdate when a database is created.
        /// </summary>
        public const int DB_VERSION = 19;
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        private const string VacuumCommand = "VACUUM";
        private const string TestConnectionScript = "select count(*) from DBUpdate";
        /// <summary>
        /// Reads the first row only; Get ignores any further rows.
        /// </summary>
        private static readonly string GetDbVersionScript =
            "select DBVersion from " + typeof(DBUpdate).Name;

        /// <summary>
        /// Formatted once per process when the class is first used, so every database created in
        /// that run gets the same Guid and timestamp.
        /// </summary>
        private static readonly string InsertDBVersion =
string.Format("{0}Insert into DBUpdate Values('{1}', {2}, '{3:yyyy-MM-dd HH:mm:ss}', 'Created');",
                          Environment.NewLine,
                          Guid.NewGuid(),
                          DB_VERSION,
                          DateTimeOffset.Now);

        private readonly string creationScript;
        private string innerConnectionString;
        private readonly string dbName;
        /// <summary>
        /// Dapper's built-in DateTimeOffset mapping is removed first, so the custom handlers below
        /// take effect for that type.
        /// </summary>
        static SQLiteContext()
        {
            RemoveDateTimeOffsetTypeMapFromMapper();
            SqlMapper.AddTypeHandler(new PrineroDateTimeOffsetType());
            SqlMapper.AddTypeHandler(new PrineroDapperDateTimeOffsetType());
            SqlMapper.AddTypeHandler(new PrineroDapperTimeSpanType());
        }
        protected SQLiteContext(string name, string creationScript)
        {
            dbName = name;
            // The version row is appended to the creation script, so the schema and the version
            // record are committed in one transaction.
            this.creationScript = creationScript + InsertDBVersion;
            Query = new DapperAdapter();
            ConnectionLockSlim = new ReaderWriterLockSlim();
            TransactionLockSlim = new ReaderWriterLockSlim();
        }

        protected virtual bool IsEnableForeignKeys
        {
            get { return false; }
        }
        public IQueryAdapter Query { get; }
        /// <summary>
        /// Passed as "Cache Size" in every connection string; subclasses may override it.
        /// </summary>
        public virtual int CacheSize
        {
            get { return 8192000; }
        }

        public ReaderWriterLockSlim ConnectionLockSlim { get; }
        public ReaderWriterLockSlim TransactionLockSlim { get; }
        public string DBName { get { return dbName; } }


        /// <summary>
        /// Throws FileNotFoundException before connecting. This check matters because opening a
        /// missing path would create a new, empty database file.
        /// </summary>
        public void TestConnection(string dbPath, string dbPassword)
        {
            var sourcePath = Path.Combine(dbPath, dbName);

            // Check is file exists before creating query
            if (!File.Exists(sourcePath))
                throw new FileNotFoundException();
            // Fails when the DBUpdate table is missing or the password is wrong.
            Get(sourcePath, dbPassword, TestConnectionScript,
                r => r.GetInt32(0));
        }

        public void CreateDataBase(string dbPath, string dbPassword)
        {
            var sourcePath = Path.Combine(dbPath, dbName);
            // A failure rolls back the whole creation script, so no version row is written for a
            // partly built schema.
            Execute(sourcePath, dbPassword, creationScript, false, true);
        }

        public bool IsExists(string dbPath)
        {
            return File.Exists(Path.Combine(dbPath, dbName));
        }

        public int GetDbVersion(string dbPath, string dbPassword)
        {
            var sourcePath = Path.Combine(dbPath, dbName);
            // Returns 0 when DBUpdate has no rows.
            var dbVersion = Get(sourcePath, dbPassword, GetDbVersionScript,
                             r => r.GetInt32(0));
            return dbVersion;
        }

        /// <summary>
        /// Must be called before CreateConnection, which uses the connection string stored here.
        /// </summary>
        public void ConfigureConnection(string dbPath, string dbPassword, bool disableSynchronous = false)
        {
            var sourcePath = Path.Combine(dbPath, dbName);
            innerConnectionString = BuildConnectionString(sourcePath,
                dbPassword, IsEnableForeignKeys, disableSynchronous);
        }

        public IDbConnection CreateConnection()
        {
            var connection = InnerCreateConnection(innerConnectionString);
            // The provider sends the foreign keys pragma only when the keyword differs from its
            // default (on), while the system SQLite starts with them off.
            if (IsEnableForeignKeys)
                connection.StateChange += (sender, e) => { if (e.CurrentState == ConnectionState.Open) connection.Execute("PRAGMA foreign_keys = ON;"); };
            return connection;
        }

        private SQLiteConnection InnerCreateConnection(string connectionString)
        {
            try
            {
                // The second argument tells the connection to parse the string as given.
                return new SQLiteConnection(connectionString, true);
            }
            catch (Exception e)
            {
                logger.Error(e, "Could not create connection.");
                throw;
            }
        }

        /// <summary>
        /// Example: with no password, foreign keys off and synchronous on, this gives "Data
        /// Source=p; BinaryGUID=False; DateTimeKind=Utc; Journal Mode=WAL; Synchronous=NORMAL;
        /// Cache Size=8192000;". GUIDs are stored as text, and DateTime values are read as UTC.
        /// </summary>
        protected string BuildConnectionString(string dataSourcePath, string dbPassword,
            bool isEnableForeignKeys = false, bool isDisableSynchronous = false)
        {
            var foreignKeys = isEnableForeignKeys ? " " + "foreign keys=true;" : string.Empty;
            var cacheSize = string.Format(" Cache Size={0};", CacheSize);
            var synchronous = isDisableSynchronous ? "OFF" : "NORMAL";
            // The Password key is added only when a non-empty password is given.
            return dbPassword.NotIsNullOrEmpty() ?
                "Data Source=" + dataSourcePath +
                "; BinaryGUID=False; DateTimeKind=Utc; Password=" + dbPassword +
                "; Journal Mode=WAL; Synchronous=" + synchronous + ";" + foreignKeys + cacheSize :
                "Data Source=" + dataSourcePath +
                "; BinaryGUID=False; DateTimeKind=Utc; Journal Mode=WAL; Synchronous=" + synchronous + ";" + foreignKeys + cacheSize;
        }

        /// <summary>
        /// Errors are logged and not rethrown, so a failed compaction does not reach the caller.
        /// </summary>
        public void ExecuteVacuum(string dbPath, string dbPassword)
        {
            var sourcePath = Path.Combine(dbPath, dbName);
            // Uses default options, so foreign keys are off and Synchronous is NORMAL.
            var connectionString = BuildConnectionString(sourcePath, dbPassword);

            using (var connection = InnerCreateConnection(connectionString))
            {
                try
                {
                    connection.Open();
                    connection.Execute(VacuumCommand);
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Error while executing VACUUM");

                }
                finally
                {
                    connection.Close();
                }
            }
        }

        public void ExecuteScript(string dbPath, string dbPassword, string script,
            bool isEnableForeignKeys = false)
        {
            var sourcePath = Path.Combine(dbPath, dbName);
            Execute(sourcePath, dbPassword, script, isEnableForeignKeys);
        }

        /// <summary>
        /// Runs the whole script in one serializable transaction: either all of it is committed or
        /// none of it is. The isEnableForeignKeys argument is not passed on to the connection
        /// string.
        /// </summary>
        public void Execute(string dataSourcePath, string dbPassword, string script,
            bool isEnableForeignKeys = false, bool isDataBaseCreationScript = false)
        {
            var connectionString = BuildConnectionString(dataSourcePath, dbPassword);
            using (var connection = InnerCreateConnection(connectionString))
            {
                try
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction(IsolationLevel.Serializable))
                    {
                        try
                        {
                            using (var command = new SQLiteCommand(script, connection, transaction))
                                command.ExecuteNonQuery();
                            transaction.Commit();
                        }
                        catch
                        {
                            transaction.Rollback();
                            throw;
                        }
                    }

                }
                catch (Exception e)
                {
                    // A creation script is not written to the log; any other script is logged in
                    // full.
                    logger.Error(e, isDataBaseCreationScript ? "Error during database creation script executing" : "Error while executing script: " + script);
                    throw;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Reads only the first row. If there are no rows, the result is default(T).
        /// </summary>
        private T Get<T>(string dataSourcePath, string dbPassword, string script,
                Func<SQLiteDataReader, T> readResult) where T : new()
        {
            T result;
            result = default(T);
            var connectionString = BuildConnectionString(dataSourcePath, dbPassword);
            using (var connection = InnerCreateConnection(connectionString))
            using (var command = connection.CreateCommand())
            {

                connection.Open();
                try
                {
                    command.CommandText = script;
                    command.CommandType = System.Data.CommandType.Text;
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            result = readResult(reader);
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            return result;
        }

        private static void RemoveDateTimeOffsetTypeMapFromMapper()
        {
            // Replaces Dapper's private static type map with a copy that lacks DateTimeOffset.
            // This depends on the private field being named "typeMap"; if it is not found, field
            // is null and the next line throws.
            var field = typeof(SqlMapper).GetField("typeMap", BindingFlags.NonPublic | BindingFlags.Static);
            var typeMap = new System.Collections.Generic.Dictionary<Type, DbType>(
              (System.Collections.Generic.Dictionary<Type, DbType>)field.GetValue(null)
              );
            typeMap.Remove(typeof(DateTimeOffset));
            field.SetValue(null, typeMap);
        }
    }
}
