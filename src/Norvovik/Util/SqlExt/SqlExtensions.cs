/*
 * Dates written straight into SQL text where the repositories build it themselves: an Access
 * literal #yyyy-MM-dd HH:mm:ss# or a SQL Server literal 'yyyy-MM-dd HH:mm:ss', always with the
 * time, in invariant culture. A missing date is NULL. The useValue flag that some callers pass
 * does not change the literal.
 */
using System;
using System.Globalization;

namespace Norvovik.Util.SqlExt
{
    public static class SqlExtensions
    {
        public static string ToSqlParam(this DateTime datum, bool access = false, bool useValue = false)
        {
            string tekst = datum.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return access ? "#" + tekst + "#" : "'" + tekst + "'";
        }

        public static string ToSqlParam(this DateTime? datum, bool access = false, bool useValue = false)
        {
            return datum.HasValue ? datum.Value.ToSqlParam(access, useValue) : "NULL";
        }
    }
}
