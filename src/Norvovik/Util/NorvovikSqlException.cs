/*
 * Exception subclass that only forwards a message, and optionally a cause, to Exception.
 */
using System;

namespace Norvovik.Util;

public class NorvovikSqlException: Exception
{
    public NorvovikSqlException(string message) : base(message)
    {
    }

    /// <summary>
    /// The cause becomes InnerException, whose message LogujGresku(Exception) also logs.
    /// </summary>
    public NorvovikSqlException(string message, Exception innerException) : base(message,innerException)
    {
    }
}
