using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

namespace Norvovik.Util;

/// <summary>
/// The NorvovikEventLog class allows printing diagnostic messages to a file. It
/// is typically used to track bugs during development. An error message
/// (with a description) is added to the log when a condition you haven't
/// anticipated occurs in you program. After messages are added, they can
/// then be written to a file. You specify the file name on the call to
/// "WriteToFile."
///
/// The class maintains a list of messages. You can access
/// the messages with a foreach loop using the "Events" property,
/// which returns a read-only collection.
/// </summary>
public class NorvovikEventLog
{
    private readonly List<NorvovikEvent> _mEvents = new();

    public void Clear()
    {
        _mEvents.Clear();
    }

    /// <summary>
    /// Wraps the live list, so events added later show up through an existing collection.
    /// </summary>
    public ReadOnlyCollection<NorvovikEvent> Events => new ReadOnlyCollection<NorvovikEvent>(_mEvents);

    /// <summary>Adds an event to the list</summary>
    /// <param name="type">The message type</param>
    /// <param name="name">The message</param>
    /// <param name="description">The message description</param>
    public void Add(NorvovikEventType type, string name, string description)
    {
        _mEvents.Add(new NorvovikEvent(type, name, description));
    }

    /// <summary>
    /// Convenient method to log a message without
    /// a description.
    /// </summary>
    /// <param name="type">The message type</param>
    /// <param name="name">The message</param>
    public void Add(NorvovikEventType type, string name)
    {
        Add(type, name, "");
    }

    /// <summary>Output all log messagess to a stream</summary>
    /// <param name="stream">The character stream to output to</param>
    public void Write(StreamWriter stream)
    {
        foreach (NorvovikEvent evnt in _mEvents)
        {
            stream.Write(evnt.EventType);
            stream.Write(": ");
            stream.Write(evnt.Name);
            stream.Write(" Vreme: ");
            stream.Write(evnt.TimeStamp);
            // A null description would throw here; the two-argument Add passes an empty string to
            // avoid that.
            if (evnt.Description.Length > 0)
            {
                stream.Write(" - ");
                stream.Write(evnt.Description);
            }

            stream.WriteLine();
        }
    }

    public void WriteToFile(string fileName)
    {
        // Opened in append mode, so each call adds lines to the end of the existing file instead
        // of replacing it.
        using (var stream = new StreamWriter(fileName, true))
        {
            // Only formatting and writing errors are swallowed; failing to open the file still
            // throws to the caller.
            try
            {
                Write(stream);
            }
            catch
            {
                // swallow the error
            }

            stream.Close();
        }
    }

    private static string _greskeLogFile = "greske.log";
    public static string GreskeLogFile { get => _greskeLogFile; set => _greskeLogFile = value; }

    public static void LogujGresku(string greskaStr, string? logFajl = null)
    {
        // Passing a file name also changes the shared default, so later calls without one keep
        // writing to that file.
        _greskeLogFile = logFajl ?? _greskeLogFile;
        NorvovikEventLog logWriter = new();
        logWriter.Add(NorvovikEventType.Error, greskaStr);
        logWriter.WriteToFile(_greskeLogFile);
        logWriter.Clear();
    }

    public static void LogujInfo(string poruka, string? logFajl = null)
    {
        _greskeLogFile = logFajl ?? _greskeLogFile;
        NorvovikEventLog logWriter = new();
        logWriter.Add(NorvovikEventType.Information, poruka);
        logWriter.WriteToFile(_greskeLogFile);
        logWriter.Clear();
    }

    public static void LogujGresku(Exception exception, string? logFajl = null)
    {
        _greskeLogFile = logFajl?? _greskeLogFile;
        NorvovikEventLog logWriter = new();
        logWriter.Add(NorvovikEventType.Error, exception.Message);
        // Only one level of inner exception is logged; deeper ones are dropped.
        if (exception.InnerException != null) logWriter.Add(NorvovikEventType.Error, exception.InnerException.Message);
        // The stack trace may be null for an exception that was never thrown, which would make
        // Write fail on its Length check.
        logWriter.Add(NorvovikEventType.Information, exception.StackTrace);
        logWriter.WriteToFile(_greskeLogFile);
        logWriter.Clear();
    }

}
