/*
 * Holds one process-wide SQL Server connection string and opens new connections from it, or from
 * an explicit string.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace VelriTec.DataProviders
{
    public static class SqlConnectionHelper
    {
        private static string? _connString;

        public static string? ConnString => _connString;

        public static void SetConnection(string conString)
        {
            _connString = conString;
        }

        /// <summary>
        /// An explicit konekcija takes precedence over the stored string. Errors are printed to the
        /// console and then rethrown, and the caller owns and disposes the returned connection.
        /// </summary>
        public static IDbConnection? GetOpenConnection(string? konekcija = null)
        {
            try
            {
                var con = new SqlConnection(konekcija ?? ConnString);
                con.Open();
                return con;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
