using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using PrineRo.Common.Extensions;

namespace PrineRo.Common.Helpers
{
    public static class OdbcHelper
    {
        /// <summary>
        /// Executes the query only to read column names. Unnamed columns become Column1, Column2
        /// and so on, in order. The token covers ExecuteReaderAsync only; Open runs before it,
        /// without the token.
        /// </summary>
        public static async Task<List<string>> GetColumnList(string connection, string query, int timeout)
        {
            var columns = new List<string>();

            using (var tokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
            using (var odbcConnection = new OdbcConnection(connection.ToValidOdbcConnectionString()))
            {
                odbcConnection.Open();

                using (var command = odbcConnection.CreateCommand())
                {
                    command.CommandText = query;

                    using (var result = await command.ExecuteReaderAsync(tokenSource.Token))
                    {
                        // One counter per result set, so each blank name gets the next number.
                        var emptyColumnsCount = 0;

                        for (var i = 0; i < result.FieldCount; i++)
                        {
                            var columnName = result.GetName(i).IsNullOrWhiteSpace()
                                ? GenerateColumnName(ref emptyColumnsCount)
                                : result.GetName(i);

                            columns.Add(columnName);
                        }
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// Runs the query on a worker task and waits at most `timeout` seconds for it. Returns the
        /// time until the reader opened, plus rows keyed by column name. Worker exceptions surface
        /// from Result wrapped in AggregateException, which ConvertExceptionToDescription unwraps.
        /// </summary>
        public static Tuple<TimeSpan, List<Dictionary<string, object>>> ExecuteQuery(string connectionString, string query, int timeout)
        {
            using (var tokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
            {
                var tcs = new TaskCompletionSource<Tuple<TimeSpan, List<Dictionary<string, object>>>>();

                var ct = tokenSource.Token;

                Task.Run(() =>
                {
                    var rows = new List<Dictionary<string, object>>();

                    try
                    {
                        using (var connection = new OdbcConnection(connectionString.ToValidOdbcConnectionString()))
                        {
                            connection.Open();

                            using (var command = connection.CreateCommand())
                            {
                                command.CommandText = query;
                                // The driver also receives the timeout, so it can stop the
                                // statement itself.
                                command.CommandTimeout = timeout;

                                var executionTime = Stopwatch.StartNew();
                                using (var reader = command.ExecuteReader())
                                {
                                    // Stopped as soon as ExecuteReader returns, so Elapsed
                                    // excludes the row fetching below.
                                    executionTime.Stop();

                                    while (reader.Read())
                                    {
                                        // Reset for every row so generated names line up across
                                        // rows.
                                        var emptyColumnsCount = 0;

                                        // On cancellation the worker returns without completing
                                        // tcs; the waiting thread has already thrown from Wait.
                                        if (tokenSource.IsCancellationRequested)
                                            return;

                                        var row = new Dictionary<string, object>(reader.FieldCount);

                                        for (var i = 0; i < reader.FieldCount; i++)
                                        {
                                            var columnName = reader.GetName(i).IsNullOrWhiteSpace()
                                                ? GenerateColumnName(ref emptyColumnsCount)
                                                : reader.GetName(i);

                                            row.TryAdd(columnName, reader[i], true);
                                        }

                                        rows.Add(row);
                                    }
                                }

                                tcs.TrySetResult(new Tuple<TimeSpan, List<Dictionary<string, object>>>(executionTime.Elapsed, rows));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        tcs.TrySetException(e);
                    }
                }, ct);

                // Throws OperationCanceledException when the timeout token fires first.
                tcs.Task.Wait(ct);

                return tcs.Task.Result;
            }
        }

        /// <summary>
        /// Maps exceptions from this helper to user text for a timeout or an ODBC error, whether
        /// bare or inside an AggregateException. Anything else gives an empty string.
        /// </summary>
        public static string ConvertExceptionToDescription(Exception e, int timeout)
        {
            if (e is OperationCanceledException)
            {
                return $"The query did not finish running within {timeout} seconds (timeout) and has been terminated.";
            }

            if (e is OdbcException)
            {
                return ConvertOdbcErrorToMessage(((OdbcException) e).Errors);
            }

            if (e is AggregateException)
            {
                if (e.InnerException is OperationCanceledException)
                {
                    return $"The query did not finish running within {timeout} seconds (timeout) and has been terminated.";
                }

                if (e.InnerException is OdbcException)
                {
                    return ConvertOdbcErrorToMessage(((OdbcException) e.InnerException).Errors); 
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Only the first error decides. SQLSTATE class IM (driver manager) or 08 (connection
        /// exception) means the connection failed. An empty collection gives the generic message.
        /// </summary>
        public static string ConvertOdbcErrorToMessage(OdbcErrorCollection errors)
        {
            foreach (OdbcError error in errors) // return the first error that we can process
            {
                if (error.SQLState.StartsWith("IM") || error.SQLState.StartsWith("08"))
                {
                    return "Could not connect to database. Please check connection name or connection settings.";
                }
                else
                {
                    return "Can not execute query.";
                }
            }

            return "Can not execute query.";
        }

        /// <summary>
        /// Increments before formatting, so the first call with a count of 0 returns "Column1".
        /// </summary>
        public static string GenerateColumnName(ref int emptyFieldNameCount)
        {
            emptyFieldNameCount++;
            return $"Column{emptyFieldNameCount}";
        }
    }
}
