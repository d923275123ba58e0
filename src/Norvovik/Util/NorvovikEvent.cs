using System;

namespace Norvovik.Util;

/// <summary>
/// The NorvovikEvent class keeps the data for one event. The
/// class is simple, no methods.
/// </summary>
public class NorvovikEvent
{
    private readonly NorvovikEventType _mType;
    private readonly string _mStrName;
    private readonly string _mStrDescription;
    /// <summary>
    /// The timestamp is taken when the event object is created, in local time, not when it is
    /// written to the file.
    /// </summary>
    private readonly DateTime _mDateTime = DateTime.Now;

    public NorvovikEvent(NorvovikEventType type, string name, string description)
    {
        _mType = type;
        _mStrName = name;
        _mStrDescription = description;
    }

    public NorvovikEventType EventType => _mType;
    public string Name => _mStrName;
    public string Description => _mStrDescription;
    public DateTime TimeStamp => _mDateTime;
}
