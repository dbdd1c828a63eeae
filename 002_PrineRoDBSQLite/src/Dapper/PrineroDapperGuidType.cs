using System;
using System.Data;
using Dapper;

namespace PrineRo.DB.SQLite.Dapper
{
	class PrineroDapperGuidType : SqlMapper.TypeHandler<Guid>
	{
		public override void SetValue(IDbDataParameter parameter, Guid value)
		{
			// Ids are stored as text, matching the quoted forms the adapter inlines.
			parameter.Value = value.ToString();
		}

		public override Guid Parse(object value)
		{
			Guid guid;
			if(Guid.TryParse(value.ToString(), out guid))
			{
				return guid;
			}else{
				// Text that is not a Guid reads back as Guid.Empty.
				return Guid.Empty;
			}
		}
	}
}
