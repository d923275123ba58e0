/*
 * Sends usage events and exception reports to Application Insights through one shared client,
 * which is built once when the class is first used. Every report carries a property set from
 * GetInfo: Windows user, machine, entry assembly version, plus the subscription entries last
 * passed to SetPretplata. Enabled gates both tracking methods. SetUser changes the authenticated
 * user on the shared context for all later reports. FlushOnClose is for shutdown and flushes only
 * once per process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel;

namespace Norvovik;

public static class Telemetry
{
    /// <summary>
    /// Subscription entries merged into every property set; SetPretplata swaps in the caller's
    /// dictionary by reference.
    /// </summary>
    private static Dictionary<string, string> _pretplata = new();

    public const string TelemetryConnectionString =
        "InstrumentationKey=00000000-0000-0000-0000-000000000000;IngestionEndpoint=https://westeurope-5.in.applicationinsights.azure.com/;LiveEndpoint=https://westeurope.livediagnostics.monitor.azure.com/;ApplicationId=00000000-0000-0000-0000-000000000000";

    private static TelemetryClient GetAppInsightsClient()
    {
        TelemetryConfiguration configuration = TelemetryConfiguration.CreateDefault();
        configuration.ConnectionString = TelemetryConnectionString;
        configuration.TelemetryChannel.DeveloperMode = Debugger.IsAttached;
        configuration.TelemetryChannel = new ServerTelemetryChannel();
        // Adaptive sampling aims at about five telemetry items per second, and Build must follow
        // so the processor chain takes effect.
        configuration.DefaultTelemetrySink.TelemetryProcessorChainBuilder.UseAdaptiveSampling(5);
        configuration.DefaultTelemetrySink.TelemetryProcessorChainBuilder.Build();
#pragma warning disable CS0618 // Type or member is obsolete
        // The session id is a fresh GUID shared by every report from this client. The user id is a
        // hash of user name plus machine name, so neither is sent in readable form.
        TelemetryClient client = new(configuration)
        {
            Context =
            {
                Component =
                {
                    Version = Assembly.GetEntryAssembly().GetName().Version.ToString()
                },
                Session =
                {
                    Id = Guid.NewGuid().ToString()
                },
                User =
                {
                    Id = (Environment.UserName + Environment.MachineName).GetHashCode().ToString()
                },
                Device =
                {
                    OperatingSystem = Environment.OSVersion.ToString()
                }
            }
        };
#pragma warning restore CS0618 // Type or member is obsolete
        return client;
    }

    /// <summary>
    /// Created by the static initializer, so the configuration above runs once per process.
    /// </summary>
    private static readonly TelemetryClient _telemetry = GetAppInsightsClient();

    public static bool Enabled { get; set; } = true;

    public static void SetUser(string user)
    {
        _telemetry.Context.User.AuthenticatedUserId = user;
    }

    public static Dictionary<string, string> GetInfo()
    {
        Dictionary<string, string> eventProperties = new()
        {
            { "WinUser", Environment.UserName },
            { "Machine", Environment.MachineName },
            { "Version", Assembly.GetEntryAssembly().GetName().Version.ToString() }
        };
        // Entries are added with Add, so a subscription key equal to WinUser, Machine or Version
        // throws ArgumentException.
        if (_pretplata?.Count > 0)
            foreach (KeyValuePair<string, string> item in _pretplata)
                eventProperties.Add(item.Key, item.Value);

        return eventProperties;
    }

    public static void TrackEvent(string key, IDictionary<string, string> properties = null,
        IDictionary<string, double> metrics = null)
    {
        if (Enabled)
        {
            // Standard tags are added only when no properties are given; a caller-supplied
            // dictionary is sent as is, without user, machine or version.
            if (properties == null) properties = GetInfo();

            _telemetry.TrackEvent(key, properties, metrics);
        }
    }

    public static void TrackException(Exception ex)
    {
        if (ex != null && Enabled)
        {
            ExceptionTelemetry et = new(ex);

            foreach (KeyValuePair<string, string> item in GetInfo()) et.Properties.Add(item.Key, item.Value);

            _telemetry.TrackException(et);

            // Flushing right away gives the report a chance to leave before a crash ends the
            // process.
            Flush();
        }
    }

    internal static void Flush()
    {
        _telemetry.Flush();
    }

    /// <summary>
    /// Set by the first FlushOnClose call; later calls return without flushing or waiting.
    /// </summary>
    private static bool _flushed;

    public static void FlushOnClose()
    {
        if (!_flushed)
        {
            _flushed = true;

            _telemetry.Flush();

            // flush is not blocking but we don't want the application to exit too soon
            System.Threading.Thread.Sleep(2000);
        }
    }

    /// <summary>
    /// Later changes the caller makes to this dictionary show up in the next GetInfo result.
    /// </summary>
    public static void SetPretplata(Dictionary<string, string> pretplata)
    {
        _pretplata = pretplata;
    }
}
