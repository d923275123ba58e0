namespace VelriTec.Data
{
    /// <summary>
    /// The connection factory of the program's own databases (ConnectionFactoryNorvovik): the
    /// company and year database from the ini files and the NorvovikSys database. Its members are
    /// those of IConnectionFactory, so it can be handed to everything that takes one.
    /// </summary>
    public interface IConnectionFactoryNorvovik : VelriTec.IConnectionFactory
    {
    }
}
