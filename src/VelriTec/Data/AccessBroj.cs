using System.Data;

namespace VelriTec.Data
{
    /// <summary>
    /// Decimal parameter for the connection: Jet (.mdb over OleDb) rejects decimal parameters in
    /// money columns ("Data type mismatch"), so there the value goes as a double.
    /// </summary>
    public static class AccessBroj
    {
        public static object Za(IDbConnection connection, decimal? broj)
        {
            if (broj == null) return null;
            if (connection != null && connection.ConnectionString.ToUpper().Contains(".MDB"))
                return (double)broj.Value;
            return broj.Value;
        }
    }
}
