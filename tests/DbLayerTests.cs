using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.Dashboards;
using Unity;
using Xunit;

namespace PrineRo.Tests
{
    /// <summary>
    /// This shares the "DBContainer" collection so it never runs alongside the controller start
    /// tests.
    /// </summary>
    [Collection("DBContainer")]
    public class DbLayerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dblayer-" + Guid.NewGuid());

        /// <summary>
        /// A main context holding only the dashboard hierarchy tables this class uses.
        /// </summary>
        private sealed class MainContext : PrineRo.DB.SQLite.SQLiteContext, IMainDBContext
        {
            public MainContext() : base("main.sqlite",
                "CREATE TABLE DBUpdate (Id uniqueidentifier, DBVersion integer, Date text, Comment text);" +
                "CREATE TABLE DashboardHierarchyItem (Id uniqueidentifier, ParentId uniqueidentifier, MetadataId uniqueidentifier, IsReferenced boolean, DateCreation text, DateModify text);" +
                "CREATE TABLE DashboardHierarchyItemMetadata (Id uniqueidentifier, Title text, Description text, Type integer);" +
                "CREATE TABLE DashboardHierarchyItemSortOrder (Id uniqueidentifier, PreviousSiblingId uniqueidentifier);")
            {
            }
        }

        public DbLayerTests()
        {
            Directory.CreateDirectory(folder);
            CommandRegistry.Instance.Initialize();
        }

        public void Dispose()
        {
            // Pooled connections can keep the database file open; clearing them lets the folder be
            // deleted.
            SQLiteConnection.ClearAllPools();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void RegistryBuildsTheSqlOfAnEntityFromItsProperties()
        {
            var registry = CommandRegistry.Instance;

            // Insert lists the other columns first and Id last. Update leaves Id out of SET and
            // uses it only as the key.
            Assert.Equal("INSERT INTO DBUpdate (\"DBVersion\", \"Date\", \"Comment\", \"Id\") VALUES (@DBVersion, @Date, @Comment, @Id);",
                registry.GetCommand(nameof(DBUpdate), CommandType.Insert));
            Assert.Equal("UPDATE DBUpdate SET \"DBVersion\" = @DBVersion, \"Date\" = @Date, \"Comment\" = @Comment WHERE \"Id\" = @Id;",
                registry.GetCommand(nameof(DBUpdate), CommandType.Update));
            Assert.Equal("SELECT * FROM DBUpdate WHERE \"DBUpdate\".Id = @Id;", registry.GetCommand(nameof(DBUpdate), CommandType.SingleOrDefault));
            // The column name stays a placeholder in the command text.
            Assert.Equal("SELECT * FROM DBUpdate WHERE \"DBUpdate\".@ColumnName IN ( @Range);", registry.GetCommand(nameof(DBUpdate), CommandType.Range));
        }

        [Fact]
        public void SoftDeletableEntitiesAreFilteredAndFlaggedInsteadOfDeleted()
        {
            var registry = CommandRegistry.Instance;

            // Soft-deletable entities: Select hides deleted rows, GetByField does not filter, and
            // deleting only sets IsDeleted.
            Assert.Equal("SELECT * FROM AccessToken WHERE AccessToken.IsDeleted = 0;", registry.GetCommand("AccessToken", CommandType.Select));
            Assert.Equal("SELECT * FROM AccessToken", registry.GetCommand("AccessToken", CommandType.GetByField));
            Assert.Equal("UPDATE AccessToken SET \"IsDeleted\" = @IsDeleted WHERE \"Id\" = @Id;", registry.GetCommand("AccessToken", CommandType.Delete));
            Assert.StartsWith("UPDATE AccessToken SET IsDeleted = 'true'", registry.GetCommand("AccessToken", CommandType.DeleteByRange));
        }

        [Fact]
        public void HierarchyDeleteRemovesTheSubtreeAndUnknownCommandsThrow()
        {
            var registry = CommandRegistry.Instance;

            // Deleting one hierarchy item walks its subtree with a recursive query starting at p0.
            // The range form also removes the sort order rows.
            var deleteOne = registry.GetCommand(nameof(FlowTreeHierarchyItem), CommandType.Delete);
            var deleteMany = registry.GetCommand(nameof(FlowTreeHierarchyItem), CommandType.DeleteHierarchyWithRange);
            Assert.Contains("WITH RECURSIVE", deleteOne);
            Assert.Contains("WHERE p0.Id = @Id", deleteOne);
            Assert.Contains("WHERE p0.Id IN (@Range)", deleteMany);
            Assert.Contains("DELETE FROM [FlowTreeHierarchyItemSortOrder]", deleteMany);

            // An unknown table throws a plain Exception naming it; TryGetCommand reports false
            // instead.
            var error = Assert.Throws<Exception>(() => registry.GetCommand("NoSuchTable", CommandType.Select));
            Assert.Contains("'NoSuchTable'", error.Message);
            Assert.False(registry.TryGetCommand("NoSuchTable", CommandType.Select, out _));
        }

        [Fact]
        public void InsertAndMoveNextLinksTheNewItemBetweenItsSiblings()
        {
            var context = new MainContext();
            context.CreateDataBase(folder, "");
            context.ConfigureConnection(folder, "");
            var container = new UnityContainer();
            DBContainer.Initialize(container);
            // Unity keeps the last registration of a type, so registering after Initialize makes
            // sessions resolve this context.
            container.RegisterInstance<IMainDBContext>(context);
            var parentId = Guid.NewGuid();
            var items = Enumerable.Range(0, 3).Select(_ => new DashboardHierarchyItem { Id = Guid.NewGuid(), ParentId = parentId, MetadataId = Guid.NewGuid() }).ToList();

            using (var session = DBContainer.Get<IMainDBSession>())
            {
                var hierarchy = DBContainer.GetManager<IHierarchyEntityManager<DashboardHierarchyItem>>(session);
                var metadata = DBContainer.GetManager<IBaseEntityManager<DashboardHierarchyItemMetadata>>(session);
                var sortOrders = DBContainer.GetManager<ISortEntityManager<DashboardHierarchyItemSortOrder>>(session);
                items.ForEach(e => { hierarchy.Insert(e); metadata.Insert(new DashboardHierarchyItemMetadata { Id = e.MetadataId }); });
                sortOrders.Insert(new DashboardHierarchyItemSortOrder { Id = items[0].Id });
                sortOrders.Insert(new DashboardHierarchyItemSortOrder { Id = items[1].Id, PreviousSiblingId = items[0].Id });

                // The chain is 0 then 1. Inserting 2 after 0 takes 1's place, so 1 is returned as
                // moved and now follows 2, giving 0, 2, 1.
                var moved = sortOrders.InsertAndMoveNext(new DashboardHierarchyItemSortOrder { Id = items[2].Id, PreviousSiblingId = items[0].Id }, items[2], hierarchy.GetByParentId);
                session.Commit();

                Assert.Equal(items[1].Id, moved.Id);
                var chain = hierarchy.GetByParentId(parentId).ToDictionary(e => e.Id, e => e.PreviousSiblingId);
                Assert.Equal(items[2].Id, chain[items[1].Id]);
                Assert.Equal(items[0].Id, chain[items[2].Id]);
                // Item 1 is now last, so nothing follows it, nothing moves, and the result is
                // null.
                Assert.Null(sortOrders.InsertAndMoveNext(new DashboardHierarchyItemSortOrder { Id = Guid.NewGuid(), PreviousSiblingId = items[1].Id }, items[2], hierarchy.GetByParentId));
            }
        }
    }
}
