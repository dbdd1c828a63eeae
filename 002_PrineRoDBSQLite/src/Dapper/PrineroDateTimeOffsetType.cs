using System;
using System.Data;
using System.Globalization;
using Dapper;
using PrineRo.Common.Extensions;

namespace PrineRo.DB.SQLite.Dapper
{
	/// <summary>
	/// Stores offsets as round-trip text in UTC, for example 2020-01-02T03:04:05.0000000+00:00.
	/// </summary>
	class PrineroDateTimeOffsetType : SqlMapper.TypeHandler<DateTimeOffset>
	{
		public override void SetValue(IDbDataParameter parameter, DateTimeOffset value)
		{
			parameter.Value = value.ToUniversalTime().ToString("O");
		}
		public override DateTimeOffset Parse(object value)
		{
			DateTime stringDateTime;
			if (DateTime.TryParse(value.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out stringDateTime))
			{
				return stringDateTime.UtcDateTimeAsUtcOffset();
			}
			else
			{
				// Text that does not parse reads back as DateTimeOffset.MinValue, with no
				// exception.
				return DateTimeOffset.MinValue;
			}
		}
	}
}
