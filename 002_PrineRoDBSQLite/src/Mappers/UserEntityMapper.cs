using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities.Licensing;

namespace PrineRo.DB.SQLite.Mappers
{
	/// <summary>
	/// User rows are read with the last-active time joined in from a separate activity table.
	/// </summary>
	internal sealed class UserEntityMapper : SoftDeletableEntityMapper<User>
	{
		private const string user = "User";
		private const string userActivityInfo = "UserActivityInfo";

		public override List<string> GetSaveParameters()
		{
			// DateLastActive comes from UserActivityInfo, so it is left out of the columns written
			// to User.
			return base.GetSaveParameters().Except(new[] { "DateLastActive" }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			// LEFT JOIN keeps users with no activity row, and DateLastActive is then NULL. More
			// than one activity row per user would return that user more than once.
			return $@"SELECT {user}.*, {userActivityInfo}.DateLastActive FROM {user} 
                        LEFT JOIN {userActivityInfo} ON {user}.Id={userActivityInfo}.UserId";
		}
	}
}
