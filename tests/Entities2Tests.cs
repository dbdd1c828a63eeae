using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.SQLite;
using PrineRo.Entities.Licensing;
using PrineRo.Entities.Reports;
using PrineRo.Entities.Users.Roles;
using Xunit;

namespace PrineRo.Tests
{
    public class Entities2Tests
    {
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
