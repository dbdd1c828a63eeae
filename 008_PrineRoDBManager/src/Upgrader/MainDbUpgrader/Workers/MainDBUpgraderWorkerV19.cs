using PrineRo.Common.Helpers;
using Calvanix.Common.Helpers;
using DesktopStrategy = PrineRo.Models.Models.DesktopUI.DesktopStrategy;
using PrineRo.Models.Models.Web.XPath;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.Entities;
using PrineRo.Entities.UIElements;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Strategy;
using PrineRo.Entities.UIElements.Web;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    /// <summary>
    /// Moves the locating strategies of desktop and web elements out of a serialized list column
    /// into a holder table, one row per strategy, and points each element at its selected strategy.
    /// </summary>
    public class MainDBUpgraderWorkerV19 : IDbUpgrader
    {
        #region Private members

        private readonly string DesktopStrategyHolderTable = "DesktopStrategyHolder";
        private readonly string OldDesktopElementInfoTable = "OldDesktopElementInfo";
        private readonly string DesktopElementInfoTable = "DesktopElementInfo";

        private readonly string WebStrategyHolderTable = "WebStrategyHolder";
        private readonly string OldWebElementInfoTable = "OldWebElementInfo";
        private readonly string WebElementInfoTable = "WebElementInfo";

        #endregion

        #region IDbUpgrader impl

        public string UpgradeQuery()
        {
            // All steps run in one session and share its transaction, so each statement below is
            // issued with session.Transaction.
            DBSessionHelper.Main.Execute(session =>
            {
                // Order matters: the old table is renamed first so the new table can take its
                // name, the holder table is created next so the new element table's foreign key
                // has a target, and the old table is dropped only after its data has been copied
                // and split.
                RenameTable(session, DesktopElementInfoTable, OldDesktopElementInfoTable);
                CreateStrategyHolderTable(session, DesktopStrategyHolderTable, DesktopElementInfoTable);
                CreateNewDesktopElementInfoTable(session);
                SeparateElementAndStrategy<DesktopStrategy, DesktopStrategyHolder>(session, DesktopElementInfoTable, OldDesktopElementInfoTable);
                RemoveOldElementInfoTable(session, OldDesktopElementInfoTable);

                RenameTable(session, WebElementInfoTable, OldWebElementInfoTable);
                CreateStrategyHolderTable(session, WebStrategyHolderTable, WebElementInfoTable);
                CreateNewWebElementInfoTable(session);
                SeparateElementAndStrategy<XPathWebItem, WebStrategyHolder>(session, WebElementInfoTable, OldWebElementInfoTable);
                RemoveOldElementInfoTable(session, OldWebElementInfoTable);
            });

            // The work is done directly against the session above, so no query text is returned.
            return "";
        }

        private void RenameTable(IMainDBSession session, string fromName, string toName)
        {
            var query = $@"ALTER TABLE {fromName} RENAME TO {toName};";

            session.Query.Execute(session.Connection, query, transaction: session.Transaction);
        }

        private void RemoveOldElementInfoTable(IMainDBSession session, string oldElementInfoTableName)
        {
            var query = $@"DROP TABLE {oldElementInfoTableName};";

            session.Query.Execute(session.Connection, query, transaction: session.Transaction);
        }

        private void CreateNewDesktopElementInfoTable(IMainDBSession session)
        {
            var query = $@"CREATE TABLE {DesktopElementInfoTable} (
                                            Id                 uniqueidentifier NOT NULL,
                                            IsDeleted          boolean,
                                            DateCreation       datetimeoffset,
                                            DateModify         datetimeoffset,
                                            SelectedStrategyId uniqueidentifier,
                                            ClickPointX        decimal  NOT NULL,
                                            ClickPointY        decimal  NOT NULL,
                                            InspectedHight     decimal  NOT NULL,
                                            InspectedWidth     decimal  NOT NULL,
                                            HasImage           boolean  NOT NULL,
                                            RawId              uniqueidentifier NOT NULL,
                                            DefaultMethod      integer,
                        CONSTRAINT PK_{DesktopElementInfoTable}WithSelectedStrategy PRIMARY KEY ( Id ),
                        FOREIGN KEY (SelectedStrategyId) REFERENCES {DesktopStrategyHolderTable}( Id ));
                        INSERT INTO {DesktopElementInfoTable}(Id, IsDeleted, DateCreation, DateModify, ClickPointX, ClickPointY, InspectedHight, InspectedWidth, HasImage, RawId, DefaultMethod)
                            SELECT  Id, IsDeleted, DateCreation, DateModify, ClickPointX, ClickPointY, InspectedHight, InspectedWidth, HasImage, RawId, DefaultMethod FROM {OldDesktopElementInfoTable};";

            session.Query.Execute(session.Connection, query, transaction: session.Transaction);
        }

        private void CreateNewWebElementInfoTable(IMainDBSession session)
        {
            var query = $@"CREATE TABLE {WebElementInfoTable} (
                                                Id                 uniqueidentifier NOT NULL,
                                                IsDeleted          boolean,
                                                DateCreation       datetimeoffset,
                                                DateModify         datetimeoffset,
                                                SelectedStrategyId uniqueidentifier,
                                                Uri                nvarchar(500),
                                                HasImage           boolean NOT NULL,
                                                RawId              uniqueidentifier NOT NULL,
                            CONSTRAINT PK_{WebElementInfoTable}WithSelectedStrategy PRIMARY KEY ( Id ),
                            FOREIGN KEY (SelectedStrategyId) REFERENCES {WebStrategyHolderTable}( Id ));
                            INSERT INTO {WebElementInfoTable}(Id, IsDeleted, DateCreation, DateModify, Uri, HasImage, RawId)
                            SELECT  Id, IsDeleted, DateCreation, DateModify, Uri, HasImage, RawId FROM {OldWebElementInfoTable};";
            session.Query.Execute(session.Connection, query, transaction: session.Transaction);
        }

        private void CreateStrategyHolderTable(IMainDBSession session, string strategyHolderTableName, string strategyOwnerTableName)
        {
            var query = $@"CREATE TABLE {strategyHolderTableName} (
                                Id             uniqueidentifier NOT NULL,
                                StrategySource blob,
                                ElementId      uniqueidentifier NOT NULL,
                                ListIndex      int,
                CONSTRAINT     PK_{strategyHolderTableName} PRIMARY KEY ( Id ),  
                FOREIGN KEY (ElementId) REFERENCES {strategyOwnerTableName}( Id ));
                CREATE INDEX idx_{strategyHolderTableName}_ElementId ON {strategyHolderTableName} ( ElementId );";
            session.Query.Execute(session.Connection, query, transaction: session.Transaction);
        }

        private void SeparateElementAndStrategy<TStrategy, TStrategyHolder>(
            IMainDBSession session,
            string strategyOwnerTableName,
            string oldStrategyOwnerTableName)
            where TStrategy : IStrategy
            where TStrategyHolder : class, IStrategyHolder, new()
        {

            var enumerableElementInfoToStrategy = GetAllDesktopElementIdsWithStrategyList<TStrategy>(session, oldStrategyOwnerTableName);
            foreach (var (elementId, strategies) in enumerableElementInfoToStrategy)
            {
                AddStrategiesListToTable<TStrategy, TStrategyHolder>(session, elementId, strategies, out var selectedStrategyId);

                // Elements with no strategies get Guid.Empty written here, because
                // AddStrategiesListToTable falls back to it when the list is empty.
                var updateQuery = $@"UPDATE {strategyOwnerTableName} SET SelectedStrategyId = '{selectedStrategyId}' WHERE Id = '{elementId}'";
                session.Query.Execute(session.Connection, updateQuery, transaction: session.Transaction);
            }
        }

        /// <summary>
        /// Yields one (element id, strategy list) pair per old row, reading the strategy columns in
        /// portions of portionSize ids so each IN list stays bounded. With 2500 ids and 1000 per
        /// portion the ranges are 0-999, 1000-1999 and 2000-2499.
        /// </summary>
        private IEnumerable<(Guid, List<TStrategy>)> GetAllDesktopElementIdsWithStrategyList<TStrategy>(
            IMainDBSession session,
            string oldStrategyOwnerTable,
            int portionSize = 1000) where TStrategy : IStrategy
        {
            var queryId = $"Select Id FROM {oldStrategyOwnerTable};";

            var elementIdsEnumerable = session.Query.Get<ElementInfoId>(session.Connection, queryId);
            // The id list is materialized so GetRange and Count can be used for the paging below.
            var elementInfoIds = elementIdsEnumerable as List<ElementInfoId> ?? elementIdsEnumerable.ToList();

            if (elementInfoIds.Count == 0)
            {
                yield break;
            }

            var index = 0;
            while (index < elementInfoIds.Count)
            {
                // Math.Min trims the last portion so GetRange never reads past the end.
                var inQueryPart = elementInfoIds.GetRange(index, Math.Min(portionSize, elementInfoIds.Count - index))
                    .Select(e => $"'{e.Id}'");
                var query = $"SELECT Id, StrategyListSource FROM [{oldStrategyOwnerTable}] WHERE Id IN ({string.Join(",", inQueryPart)});";
                var infos = session.Query.Get<ElementInfoWithStrategyListSource>(session.Connection, query);

                foreach (var info in infos)
                {
                    // A null source, or one that fails to deserialize, becomes an empty list, so
                    // callers never receive null.
                    var strategies = info.StrategyListSource != null
                        ? ConvertSourceTo<List<TStrategy>>(info.StrategyListSource)
                        : null;

                    yield return (info.Id, strategies ?? new List<TStrategy>());
                }

                index += portionSize;
            }
        }

        /// <summary>
        /// Builds one holder per strategy with ListIndex keeping the original list order, then
        /// inserts them all. The selected id is the first strategy marked IsSelectedForExecute; if
        /// none is marked it is the first holder, and if the list is empty it is Guid.Empty.
        /// </summary>
        private void AddStrategiesListToTable<TStrategy, TStrategyHolder>(
            IMainDBSession session,
            Guid elementId,
            List<TStrategy> strategies,
            out Guid selectedStrategyId)
            where TStrategy : IStrategy
            where TStrategyHolder : class, IStrategyHolder, new()
        {
            var internalSelectedStrategyId = Guid.Empty;
            var strategyHoldersList = strategies.Select((e, i) =>
            {
                var strategyHolder = new TStrategyHolder
                {
                    Id = Guid.NewGuid(),
                    ElementId = elementId,
                    ListIndex = i,
                };
                strategyHolder.SetStrategyObject(e);

                // Only the first marked strategy wins; later ones with IsSelectedForExecute are
                // ignored.
                if (internalSelectedStrategyId == Guid.Empty && e.IsSelectedForExecute)
                {
                    internalSelectedStrategyId = strategyHolder.Id;
                }

                return strategyHolder;
            }).ToList();

            // The Select is forced with ToList above, so internalSelectedStrategyId has already
            // been set by the time it is read here.
            selectedStrategyId = internalSelectedStrategyId != Guid.Empty
                ? internalSelectedStrategyId
                : strategyHoldersList.FirstOrDefault()?.Id ?? Guid.Empty;

            strategyHoldersList.ForEach(e =>
            {
                session.Query.Insert(session.Connection, session.Transaction, e);
            });

        }

        private T ConvertSourceTo<T>(byte[] source)
        {
            return JsonHelper.DeserializeOrDefault<T>(source);
        }

        private class ElementInfoWithStrategyListSource
        {
            public Guid Id { get; set; }
            public byte[] StrategyListSource { get; set; }
        }

        private class ElementInfoId
        {
            public Guid Id { get; set; }
        }

        public void UpgradeExcel(ExcelPackage excel) { }

        public int Version => 19;

        public bool IsExecuteVacuum => false;

        #endregion
    }
}
