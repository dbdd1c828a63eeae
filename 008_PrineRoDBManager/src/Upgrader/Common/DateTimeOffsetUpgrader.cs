using System;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Upgrader.Common
{
    public static class DateTimeOffsetUpgrader
    {
        
        /// <summary>
        /// Rewrites every parseable timestamp in the column as round-trip UTC text; unparseable
        /// values and nulls are left as they are.
        /// </summary>
        public static void Upgrade<T>(IDBSessionExecute<T> db, string tableName, string columnName)
            where  T:IDBSession
        {
            db.Execute(session =>
            {
                var selectQuery = BuildSelectQuery(tableName, columnName);

                session.Query.Get<StringDateTimeOffset>(session.Connection, selectQuery)
                    .Select(e => new ValueTuple<long, DateTimeOffset>(e.RowIdValue, OldParse(e.DateTimeOffsetValue)))
                    .Where(e => e.Item2 > DateTimeOffset.MinValue)
                    .Select(e => BuildUpateQuery(tableName, columnName, e.Item1, e.Item2))
                    .ForEach(queryString =>
                    {
                        // Runs inside the session's transaction, so all rows are rewritten or
                        // none.
                        session.Query.Execute(session.Connection, queryString,null,session.Transaction);
                    });
            });
        }

        /// <summary>
        /// A value that cannot be parsed maps to MinValue, which the caller filters out.
        /// </summary>
        private static DateTimeOffset OldParse(string value)
        {
            //Something to consider is what type of behavir it has when a string date has been put in a dateTimeOffset
            //it used to be that you only could use datetime, and not datetimeOffset, so values such as 2019-11-12 12:31:00 (without timezone)
            //are expected to be in UTC time
            //And strings such as 2019-11-12 12:31:00 +2 aren't valid strings, because they have a
            //time offset specified inside the string and aren't right inside of the variable


            if (!DateTime.TryParse(value, null, System.Globalization.DateTimeStyles.AdjustToUniversal, out var dateTime))
                return DateTimeOffset.MinValue;

            return dateTime.UtcDateTimeAsUtcOffset();
        }

        //if the value is null, datetime.parse returns a minimum DateTimeOffset, and shouldn'tbe updated



        private static string BuildSelectQuery(string tableName, string columnName)
        {
            // The table and column names are inlined, so only fixed names may be passed in.
            return "SELECT [rowid] as RowIdValue, [" +columnName+"] as DateTimeOffsetValue FROM ["+tableName+"]";
        }

        private static string BuildUpateQuery(string tableName, string columnName, long rowId, DateTimeOffset dateTimeOffset)
        {
            // Example: 2019-11-12 12:31:00 becomes 2019-11-12T12:31:00.0000000+00:00.
            var time = dateTimeOffset.ToUniversalTime().ToString("O");
           return string.Format("UPDATE [{0}] SET [{1}] = '{2}' WHERE [rowid] = {3}", tableName, columnName, time, rowId);
        }
        
        private class StringDateTimeOffset
        {
            public long RowIdValue;
            public string DateTimeOffsetValue;
        }
    }
}
