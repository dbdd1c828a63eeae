using PrineRo.Common.Helpers;
using PrineRo.Common.Constants;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvanix.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;
using Calvanix.Models.Abstractions.Preferences;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Managers;
using PrineRo.DB.Manager.UnitsOfWork.Licensing;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.SQLite;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Reports;
using PrineRo.Entities.Schedules;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.UnitsOfWork {
    /// <summary>
    /// Static entry point for startup. It covers the eight data stores (main, settings, media,
    /// automation run, keyframe, users, revision history, audit), all kept under the assets folder
    /// from the controller preferences.
    /// </summary>
    public static class InitializeUnitOfWork {
        public static bool IsConfiguredConnection { get; private set; } = false;
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// This is read from the container on every access, so a change to the preferences is
        /// picked up on the next call.
        /// </summary>
        private static string AssetsFolder => DBContainer.Get<IControllerPreferencesData>().AssetsFolder;

        public static bool IsDBExists<T>() where T : IBaseDBContext {
            // A context that cannot be resolved counts as "does not exist" rather than throwing.
            return TryGetDBContext<T>((exception, context) => { }, out var baseDbContext) && baseDbContext.IsExists(AssetsFolder);
        }

        /// <summary>
        /// Resolution failure and a null result are handled alike. Both log, call actionError with
        /// a null context, and return false with baseDbContext set to null.
        /// </summary>
        private static bool TryGetDBContext<T>(Action<Exception, IBaseDBContext> actionError, out IBaseDBContext baseDbContext) where T : IBaseDBContext {
            baseDbContext = null;
            try {
                baseDbContext = DBContainer.Get<T>();
            } catch (Exception ex) {
                logger.Error(ex, "Could not create DB Context.");
            }
            if (baseDbContext == null) {
                logger.Error("Could not create DB Context.");
                actionError(new Exception("Could not create DB Context."), null);
                baseDbContext = null;
                return false;
            }
            return true;
        }

        public static bool TestConnectionDB<T>(string dbPassword) where T : IBaseDBContext {
            return TestConnectionDB<T>(AssetsFolder, dbPassword,
                dbContext => { },
                (e, dbContext) => { });
        }

        /// <summary>
        /// Tests an already resolved context. It returns false and hands the exception to
        /// actionError instead of throwing.
        /// </summary>
        private static bool TestConnectionDB<T>(string dbFolder, string dbPassword, IBaseDBContext dbContext,
            Action<Exception> actionError) where T : IBaseDBContext {
            try {
                dbContext.TestConnection(dbFolder, dbPassword);
                logger.Info("Database connected successfully.");
            } catch (Exception ex) {
                var message = "Could not connect to the Database.";
                logger.Warn(ex, message);
                actionError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calls action only when the context resolves and connects. Otherwise actionError gets the
        /// exception and the context, which is null if resolution failed.
        /// </summary>
        private static bool TestConnectionDB<T>(string dbFolder, string dbPassword, Action<IBaseDBContext> action,
           Action<Exception, IBaseDBContext> actionError) where T : IBaseDBContext {
            if (TryGetDBContext<T>(actionError, out var baseDbContext)) {
                if (TestConnectionDB<T>(dbFolder, dbPassword, baseDbContext, (exception) => {
                    actionError(exception, baseDbContext);
                })) {
                    action(baseDbContext);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Connects and configures the store. If the connection fails, it tries to create the
        /// database, tests again and configures only if the second test passes. Failures are
        /// logged, never thrown.
        /// </summary>
        public static void InitializeDB<T>(string dbFolder, string dbPassword) where T : IBaseDBContext {
            TestConnectionDB<T>(dbFolder, dbPassword, dbContext => {
                dbContext.ConfigureConnection(dbFolder, dbPassword, false);
            }, (exception, dbContext) => {
                // The context could not be resolved, so there is nothing to create.
                if (dbContext == null) {
                    return;
                }
                try {
                    dbContext.CreateDataBase(dbFolder, dbPassword);
                    logger.Info("Database created successfully. Checking connection again...");
                } catch (Exception ex) {
                    logger.Error(ex, "Could not create Database.");
                }
                // The creation failure is already logged above, so this second test reports only
                // through its return value.
                if (TestConnectionDB<T>(dbFolder, dbPassword, dbContext, (ex) => {

                })) {
                    dbContext.ConfigureConnection(dbFolder, dbPassword, false);
                }
            });
        }

        #region DataBases

        /// <summary>
        /// True only if every store exists. The check stops at the first missing one.
        /// </summary>
        public static bool IsDataBasesExists() =>
            IsDBExists<IMainDBContext>()
            && IsDBExists<ISettingsDBContext>()
            && IsDBExists<IMediaDBContext>()
            && IsDBExists<IAutomationRunDBContext>()
            && IsDBExists<IKeyframeDBContext>()
            && IsDBExists<IUsersDBContext>()
            && IsDBExists<IRevisionHistoryDBContext>()
            && IsDBExists<IAuditDBContext>();

        /// <summary>
        /// True if any store exists. The check stops at the first one found.
        /// </summary>
        public static bool IsAtLeastOneDBExists() =>
            IsDBExists<IMainDBContext>()
            || IsDBExists<ISettingsDBContext>()
            || IsDBExists<IMediaDBContext>()
            || IsDBExists<IAutomationRunDBContext>()
            || IsDBExists<IKeyframeDBContext>()
            || IsDBExists<IUsersDBContext>()
            || IsDBExists<IRevisionHistoryDBContext>()
            || IsDBExists<IAuditDBContext>();


        /// <summary>
        /// Every store is tested, with no early exit. allTestsOk is true when at least one store
        /// connects. isFailed is true when at least one does not. Example: 7 connect and 1 fails
        /// gives (true, true).
        /// </summary>
        public static (bool allTestsOk, bool isFailed) TestConnectionDataBases(string dbPassword) {
            var result = false;
            var isFailed = false;
            result = TestConnectionDB<IMainDBContext>(dbPassword);
            var allTestsOk = result;
            isFailed = !result;
            result = TestConnectionDB<ISettingsDBContext>(dbPassword);
            allTestsOk = allTestsOk || result;
            isFailed = isFailed || !result;
            result = TestConnectionDB<IMediaDBContext>(dbPassword);
            allTestsOk = allTestsOk || result;
            isFailed = isFailed || !result;
            result = TestConnectionDB<IAutomationRunDBContext>(dbPassword);
            allTestsOk = allTestsOk || result;
            isFailed = isFailed || !result;
            result = TestConnectionDB<IKeyframeDBContext>(dbPassword);
            allTestsOk = allTestsOk || result;
            isFailed = isFailed || !result;

            result = TestConnectionDB<IUsersDBContext>(dbPassword);
            allTestsOk = allTestsOk || result;
            isFailed = isFailed || !result;
            result = TestConnectionDB<IRevisionHistoryDBContext>(dbPassword);
            allTestsOk = allTestsOk || result;
            isFailed = isFailed || !result;
            result = TestConnectionDB<IAuditDBContext>(dbPassword);
            allTestsOk = allTestsOk || result;
            isFailed = isFailed || !result;
            return (allTestsOk, isFailed);

        }

        /// <summary>
        /// Returns false only when the context cannot be resolved. ConfigureConnection exceptions
        /// are not caught here.
        /// </summary>
        private static bool ConfigureDBConnections<T>(string dbFolder, string dbPassword,
            bool disableSynchronous = false) where T : IBaseDBContext {
            if (TryGetDBContext<T>((exception, context) => { }, out var baseDbContext)) {
                baseDbContext.ConfigureConnection(dbFolder, dbPassword, disableSynchronous);
                return true;
            }
            return false;
        }

        [SuppressMessage("ReSharper", "EmptyGeneralCatchClause")]
        public static bool ConfigureDBConnections(string dbPassword, bool disableSynchronous = false) {
            var dbFolder = DBContainer.Get<IControllerPreferencesData>().AssetsFolder;

            // The && chain stops at the first store that cannot be resolved. The stores after it
            // are left unconfigured, and IsConfiguredConnection becomes false.
            var result = ConfigureDBConnections<IMainDBContext>(dbFolder, dbPassword, disableSynchronous)
                && ConfigureDBConnections<ISettingsDBContext>(dbFolder, dbPassword, disableSynchronous)
                && ConfigureDBConnections<IMediaDBContext>(dbFolder, dbPassword, disableSynchronous)
                && ConfigureDBConnections<IAutomationRunDBContext>(dbFolder, dbPassword, disableSynchronous)
                && ConfigureDBConnections<IKeyframeDBContext>(dbFolder, dbPassword, disableSynchronous)
                && ConfigureDBConnections<IUsersDBContext>(dbFolder, dbPassword, disableSynchronous)
                && ConfigureDBConnections<IRevisionHistoryDBContext>(dbFolder, dbPassword, disableSynchronous)
                && ConfigureDBConnections<IAuditDBContext>(dbFolder, dbPassword, disableSynchronous);

            IsConfiguredConnection = result;
            return result;
        }

        public static void InitializeDBs(string dbPassword) {
            var dbFolder = DBContainer.Get<IControllerPreferencesData>().AssetsFolder;
            InitializeDB<IMainDBContext>(dbFolder, dbPassword);
            InitializeDB<ISettingsDBContext>(dbFolder, dbPassword);
            InitializeDB<IMediaDBContext>(dbFolder, dbPassword);
            InitializeDB<IAutomationRunDBContext>(dbFolder, dbPassword);
            InitializeDB<IKeyframeDBContext>(dbFolder, dbPassword);
            InitializeDB<IUsersDBContext>(dbFolder, dbPassword);
            InitializeDB<IRevisionHistoryDBContext>(dbFolder, dbPassword);
            InitializeDB<IAuditDBContext>(dbFolder, dbPassword);
        }

        #endregion

        /// <summary>
        /// No ControllerStart audit entry gives InitializeDatabase. A ControllerStart entry without
        /// a DataBaseUpgradeWizard entry gives MigrationWizard. Both entries give
        /// CommonMigrationDataUpgrade.
        /// </summary>
        public static MigrationStatusEnum GetMigrationStatus() {
            if (AuditLogItemsUnitOfWork.GetFirstOrDefaultAuditItemByEventType(AuditEventType.ControllerStart) != null)
                if (AuditLogItemsUnitOfWork.GetFirstOrDefaultAuditItemByEventType(AuditEventType.DataBaseUpgradeWizard) ==
                    null)
                    return MigrationStatusEnum.MigrationWizard;
                else
                    return MigrationStatusEnum.CommonMigrationDataUpgrade;
            return MigrationStatusEnum.InitializeDatabase;
        }

        public static void InitializeCommandRegistry() {
            CommandRegistry.Instance.Initialize();
        }

        /// <summary>
        /// Order matters. The assets folder must exist before the stores are created in it. The
        /// stores must be initialised before the administrator and default settings are written.
        /// The root folders are inserted last, in one main-store session.
        /// </summary>
        public static void Initialize(string dbPassword) {
            InitializeLicenseStorage();
            InitializeDBFolder();
            InitializeDBs(dbPassword);
            InitializeDBAdministrator();
            SettingsUnitOfWork.InitializeDefaultSettings();
            DBSessionHelper.Main.ExecuteSafe(session => {
                var context = DBWorkContext.Create(session);
                InitializeRootFolder<FlowTreeHierarchyItem>(context);
                InitializeRootFolder<EnvironmentHierarchy>(context);
                InitializeRootFolder<ScheduleHierarchy>(context);
                InitializeRootFolder<ReportHierarchy>(context);
                InitializeRootFolder<DashboardHierarchyItem>(context);
            }, exception => {
                logger.Error(exception, "Could not Save RootFolders before start");
            });
        }

        private static void InitializeLicenseStorage() {
            PrineRo.DB.Manager.Helpers.RegeditLicensesStorage.LoadLicenses();
        }

        private static void InitializeDBFolder() {
            DiskHelper.EnsureFolder(DBContainer.Get<IControllerPreferencesData>().AssetsFolder);
        }

        /// <summary>
        /// Run task for create first user action is passware from file
        /// </summary>
        private static void InitializeDBAdministrator() {
            try {
                // The one-minute token ends the polling loop. If it has expired before the task
                // starts, Task.Run skips the task.
                var cancellationTokenSource = new CancellationTokenSource(TimeSpan.FromMinutes(1));
                Task.Run(() => {
                    try {
                        var path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location); // current directory 
                        if (path.IsNullOrWhiteSpace()) {
                            logger.Error("Could not found access file by path: " + path);
                            return;
                        }
                        FileInfo info = null;

                        // Polls every 300 ms until a file appears or the minute runs out, which is
                        // about 200 attempts.
                        while (info == null && !cancellationTokenSource.IsCancellationRequested) {
                            DelayHelper.Delay(TimeSpan.FromMilliseconds(300)); // waiting appearance file
                            info = GetDBAdministratorFileInfo(path);
                        }

                        if (info != null) {
                            logger.Info("Found access file: " + info.FullName);
                            try {
                                // The file must have the user title on its first line and the
                                // encrypted password on its second.
                                using (StreamReader streamReader = new StreamReader(info.FullName)) {
                                    string userTitle = streamReader.ReadLine();
                                    string userPass = Crypto.Decrypt(streamReader.ReadLine());
                                    DBSessionHelper.Users.Execute(session => {
                                        UsersUnitOfWork.CreateAdministrator(userTitle, userPass, session);
                                    });
                                }
                            } finally {
                                // The file is deleted even when reading, decrypting or creating
                                // the user fails, so it is used at most once.
                                if (File.Exists(info.FullName))
                                    File.Delete(info.FullName);
                            }
                        }
                    } catch (Exception ex) {
                        logger.Error(ex, "Could not create first user for Access to the Controller");
                    }
                }, cancellationTokenSource.Token);
            } catch (Exception ex) {
                // Only exceptions from scheduling the task reach here. Errors inside the task are
                // logged by the inner catch.
                logger.Error(ex, "Could not found access file");
            }
        }

        /// <summary>
        /// Returns null when nothing matches or the listing throws.
        /// </summary>
        private static FileInfo GetDBAdministratorFileInfo(string path) {
            FileInfo info = null;
            try {
                List<FileInfo> fileInfos = Directory.GetFiles(path) // searching all files file inside directory
                    .Select(e => new FileInfo(e))
                    .Where(e => e.Extension.Contains("first"))
                    .ToList();

                long numFile = 0;
                // Seerching near date by nameFile 
                foreach (var fileInfo in fileInfos) {
                    // A name that is not a number parses as 0. Because only values above 0 are
                    // taken, such files are never chosen.
                    long.TryParse(Path.GetFileNameWithoutExtension(fileInfo.Name), out long tx);
                    // The largest numeric name wins. Example: "100.first" and "250.first" give
                    // 250. On a tie, the first file listed is kept.
                    if (tx > numFile) {
                        numFile = tx;
                        info = fileInfo;
                    }
                }
            } catch (Exception ex) {
                logger.Error(ex, "Could not found access file");
            }

            return info;
        }

        public static bool IsDBFolderExists() {
            return Directory.Exists(DBContainer.Get<IControllerPreferencesData>().AssetsFolder);
        }


        /// <summary>
        /// Does nothing when the root folder already exists, so it is safe to run on every start.
        /// </summary>
        private static void InitializeRootFolder<T>(IDBWorkContext context) where T : BaseAsset, IAssetHierarchy, new() {
            if (UnitOfWorkFactory.Get<T>(GlobalConstants.RootFolderId) != null)
                return;
            var pattern = new T {
                Id = GlobalConstants.RootFolderId,
                Type = EnumAssetHierarchyType.Folder
            };
            // A new root folder gets the same modify and creation time.
            pattern.DateModify = pattern.DateCreation;
            UnitOfWorkFactory.Insert(pattern, context);
        }

        /// <summary>
        /// Deletes every store file in the assets folder. By default the users store is kept, so
        /// accounts survive. A file that cannot be deleted is logged and skipped, and the rest are
        /// still deleted.
        /// </summary>
        public static void DropDataBases(bool isSkipUsersDB = true) {
            foreach (var item in Directory.GetFiles(DBContainer.Get<IControllerPreferencesData>().AssetsFolder, "*." + SQLiteConstants.FileExtension)) {
                try {
                    if (isSkipUsersDB && item.EndsWith(UsersDBSQLiteContext.DBFileName)) {
                        continue;
                    }
                    File.Delete(item);
                } catch (Exception ex) {
                    logger.Error(ex, "Could not DropDataBase file: " + item);
                }
            }
        }

        #region DataBaseUpgradeWizard
        /// <summary>
        /// Upgrades each store in turn. An exception from one upgrader stops the ones after it.
        /// </summary>
        public static void UpdateDbVersion(string dbPassword) {
            UpdateDbVersion<IMainDBContext>(dbPassword);
            UpdateDbVersion<ISettingsDBContext>(dbPassword);
            UpdateDbVersion<IMediaDBContext>(dbPassword);
            UpdateDbVersion<IAutomationRunDBContext>(dbPassword);
            UpdateDbVersion<IKeyframeDBContext>(dbPassword);
            UpdateDbVersion<IUsersDBContext>(dbPassword);
            UpdateDbVersion<IRevisionHistoryDBContext>(dbPassword);
            UpdateDbVersion<IAuditDBContext>(dbPassword);
        }

        private static void UpdateDbVersion<T>(string dbPassword) where T : IBaseDBContext {
            DBContainer.Get<IDBUpgrader<T>>().Upgrade(AssetsFolder, dbPassword);
        }
        #endregion
    }
}
