using System;
using System.Data;
using System.Globalization;
using Dapper;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Common.Extensions;

namespace PrineRo.DB.SQLite.Dapper
{
	/// <summary>
	/// Same text form as the plain offset handler, for the wrapper type.
	/// </summary>
	class PrineroDapperDateTimeOffsetType : SqlMapper.TypeHandler<DapperDateTimeOffset>
	{
		public override void SetValue(IDbDataParameter parameter, DapperDateTimeOffset value)
		{
			// The stored text is always UTC, so the original offset is lost on save.
			parameter.Value = value.Value.ToUniversalTime().ToString("O");
		}

		public override DapperDateTimeOffset Parse(object value)
		{
			DateTime stringDateTime;
			if (DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out stringDateTime))
			{
				var dateOffset = stringDateTime.UtcDateTimeAsUtcOffset();
				return new DapperDateTimeOffset()
				{
					Value = dateOffset
				};
			}
			else
			{
				// Unparsable text gives a wrapper holding MinValue, never null.
				return new DapperDateTimeOffset()
				{
					Value = DateTimeOffset.MinValue
				};
			}
		}
	}
}
