using System;
using System.Data;
using Dapper;

namespace PrineRo.DB.SQLite.Dapper
{
	class PrineroDapperTimeSpanType : SqlMapper.TypeHandler<TimeSpan>
	{
		public override void SetValue(IDbDataParameter parameter, TimeSpan value)
		{
			// The value is passed as is; reading back relies on its text form parsing with
			// TimeSpan.TryParse.
			parameter.Value = value; 
		}
		public override TimeSpan Parse(object value){
			TimeSpan timeSpan;
			if (TimeSpan.TryParse(value.ToString(), out timeSpan))
                        	{
                        		return timeSpan;
                        	}else{
					// Unparsable text reads back as TimeSpan.MinValue rather than throwing.
					return TimeSpan.MinValue;
				}
		}
	}
}
