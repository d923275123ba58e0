/*
 * Holds a single database name as a plain settable property.
 */
namespace Fiskalizacija.Data.Sql.Database
{
    public class DatabaseConfig
    {
        public string Name { get; set; }
    }
}
