/*
 * Declares a single setup operation, with its behavior left to implementers.
 */
namespace Fiskalizacija.Data.Sql.Database
{
    public interface IDatabaseBootstrap
    {
        void Setup();
    }
}
