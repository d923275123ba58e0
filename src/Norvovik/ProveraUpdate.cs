/*
 * A plain data holder with two boolean flags and a timestamp.
 */
using System;

namespace Norvovik;

public class ProveraUpdate
{
    public bool Updater { get; set; }
    public bool Aplikacija { get; set; }
    /// <summary>
    /// Defaults to local time five minutes before the object is constructed.
    /// </summary>
    public DateTime Datum { get; set; } = DateTime.Now.AddMinutes(-5);
}
