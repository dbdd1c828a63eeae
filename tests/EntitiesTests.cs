using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.EditorMessages;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Licensing;
using PrineRo.Entities.Reports;
using PrineRo.Entities.Users.Roles;
using Xunit;

namespace PrineRo.Tests
{
    [Collection("DBContainer")]
    public class EntitiesTests
    {
        private static FlowTreeHierarchyItem Item(Guid parentId, Guid? previousSiblingId)
        {
            return new FlowTreeHierarchyItem { Id = Guid.NewGuid(), ParentId = parentId, PreviousSiblingId = previousSiblingId };
        }

        private static ReportFullInfo Report(Guid environment, Guid flow, Guid? previousSiblingId)
        {
            return new ReportFullInfo
            {
                Title = "Nightly",
                GroupBy = "1,8",
                PreviousSiblingId = previousSiblingId,
                CommonFilter = new ReportCommonFilter { IsRuntime = true, RuntimeGreaterThan = TimeSpan.FromMinutes(5) },
                EnvironmentFilter = new List<Guid> { environment },
                FlowFilter = new List<Guid> { flow }
            };
        }

        [Fact]
        public void InsertColumnsMatchTheUpgradersTables()
        {
            var tables = new Dictionary<string, string>
            {
                ["DesktopElementInfo"] = "Id IsDeleted DateCreation DateModify SelectedStrategyId ClickPointX ClickPointY InspectedHight InspectedWidth HasImage RawId DefaultMethod",
                ["WebElementInfo"] = "Id IsDeleted DateCreation DateModify SelectedStrategyId Uri HasImage RawId",
                ["DesktopStrategyHolder"] = "Id StrategySource ElementId ListIndex",
                ["WebStrategyHolder"] = "Id StrategySource ElementId ListIndex",
                ["EnvironmentGridlastic"] = "Id IsDeleted UserName AccessKey HostName Port OSType OS OSVersion UserProfile Browser BrowserVersion DisplayWidth DisplayHeight MobileDevice MobileDeviceOrientation PixelRatio UserAgent",
                ["EnvironmentInfo"] = "Id IsDeleted IsDisabled",
                ["User"] = "Id Pass PassHash SessionId Role Title Description DateCreation DateModify IsDeleted IsDefault",
                ["ActiveDirectoryUserRole"] = "Id Role DateCreation DateModify IsDeleted",
                ["ReportInfo"] = "Id IsDeleted GroupBy Hash",
                ["EnvironmentUsageInfo"] = "Id EnvironmentId ScheduleId UserId UsageType DateUsage"
            };
            CommandRegistry.Instance.Initialize();

            foreach (var table in tables)
            {
                var insert = CommandRegistry.Instance.GetCommand(table.Key, CommandType.Insert);
                var columns = insert.Substring(insert.IndexOf('(') + 1, insert.IndexOf(')') - insert.IndexOf('(') - 1).Replace("\"", "").Split(',').Select(e => e.Trim());
                Assert.Equal(table.Value.Split(' ').OrderBy(e => e), columns.OrderBy(e => e));
            }
        }

        [Fact]
        public void MigrationAuditItemsAreMarkedMigratedAndControllerMade()
        {
            var assetId = Guid.NewGuid();

            var item = AuthorizedControllerMessageContexts.Migration.GenerateLogItem(AuditEventType.ItemCreated, assetId, "Login");

            Assert.Equal("Migrated\nLogin", item.Details);
            Assert.Equal(AuditorType.Controller, item.AuditorType);
            Assert.Equal(assetId, item.AssetId);
            Assert.Equal("Login", AuthorizedControllerMessageContexts.Controller.GenerateLogItem(AuditEventType.ItemCreated, assetId, "Login").Details);
        }

        [Fact]
        public void ClientAuditItemPutsTheRoleBeforeTheDetails()
        {
            var userId = Guid.NewGuid();

            var item = AuditLogFactory.GenerateClientAuditLog(AuditEventType.SessionRejected, null, "10.0.0.1", "host", userId, null, "Viewer", "bob");

            Assert.Equal("Viewer\nbob", item.Details);
            Assert.Equal(AuditorType.User, item.AuditorType);
            Assert.Equal(userId, item.EditorId);
            Assert.Equal("bob", AuditLogFactory.GenerateClientAuditLog(AuditEventType.SessionRejected, null, null, null, null, null, null, "bob").Details);
        }

        [Fact]
        public void SortFollowsTheSiblingChainAndNewItemsGoLast()
        {
            var parentId = Guid.NewGuid();
            var first = Item(parentId, null);
            var second = Item(parentId, first.Id);
            var third = Item(parentId, second.Id);
            var orphan = Item(parentId, Guid.NewGuid());
            var list = new List<FlowTreeHierarchyItem> { third, orphan, first, second };

            SortOrderHelper.Sort(list);
            var created = Item(parentId, null);
            var sortOrder = created.CreateLastSortOrderByHierarchy(id => new List<FlowTreeHierarchyItem> { second, created, first, third });

            Assert.Equal(new[] { first, second, third, orphan }.Select(e => e.Id), list.Select(e => e.Id));
            Assert.Equal(created.Id, sortOrder.Id);
            Assert.Equal(third.Id, sortOrder.PreviousSiblingId);
            Assert.Null(new FlowTreeHierarchyItem { Id = Guid.NewGuid() }.CreateLastSortOrderByHierarchy(id => new List<FlowTreeHierarchyItem> { first }).PreviousSiblingId);
        }

        [Fact]
        public void DiffListsChangedPropertiesAndHidesPasswords()
        {
            var old = new { Title = "a", Pass = "secret", Description = "same" };
            var changed = new { Title = "b", Pass = "other", Description = "same" };

            Assert.Equal("Title: a -> b\nPass: changed", ObjectDiffHelper.GetObjectDiffDescription(old, changed));
            Assert.Equal(string.Empty, ObjectDiffHelper.GetObjectDiffDescription(old, old));
        }

        [Fact]
        public void ReportGroupsSplitFromFlagsAndStoreAsNumbers()
        {
            Assert.Empty(ReportGroupEnumExtensions.GetMembers(null));
            Assert.Equal(ReportGroupEnum.TestSet, Assert.Single(ReportGroupEnumExtensions.GetMembers(ReportGroupEnum.TestSet)));
            Assert.Equal("1,1", PrineRo.Entities.Extentions.ReportGroupEnumExtentions.ConvertToStringFromEnumList(new[] { ReportGroupEnum.TestSet, ReportGroupEnum.TestSet }));
        }

        [Fact]
        public void ReportHashFollowsSettingsAndPosition()
        {
            Guid environment = Guid.NewGuid(), flow = Guid.NewGuid(), sibling = Guid.NewGuid();

            Assert.Equal(Report(environment, flow, sibling).GetHashCode(), Report(environment, flow, sibling).GetHashCode());
            Assert.NotEqual(Report(environment, flow, sibling).GetHashCode(), Report(environment, flow, null).GetHashCode());
            Assert.NotEqual(Report(environment, flow, sibling).GetHashCode(), Report(flow, environment, sibling).GetHashCode());
        }

        [Fact]
        public void HighestRoleWins()
        {
            Assert.Equal(UserRole.Administrator, new[] { UserRole.Viewer, UserRole.Administrator, UserRole.PlayerUser }.GetMaxPriorityRole());
            Assert.Equal(UserRole.Viewer, new[] { UserRole.PlayerUser, UserRole.Viewer }.GetMaxPriorityRole());
        }
    }
}
