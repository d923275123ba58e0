/*
 * Sends usage events and exceptions to Application Insights through one static TelemetryClient
 * built when the class is first used. GetInfo merges Windows user, machine name and entry-assembly
 * version with the dictionary SetPretplata last stored. TrackEvent adds that set only when the
 * caller passes no properties, while TrackException always attaches it and flushes right away.
 * Enabled gates both tracking methods, and SetUser and SetPretplata change shared static state
 * that later calls read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel;

namespace Norvovik
{
    public static class Telemetry
    {
        public const string TelemetryConnectionString = "InstrumentationKey=00000000-0000-0000-0000-000000000000;IngestionEndpoint=https://westeurope-5.in.applicationinsights.azure.com/;LiveEndpoint=https://westeurope.livediagnostics.monitor.azure.com/;ApplicationId=00000000-0000-0000-0000-000000000000";

        public static bool Enabled { get; set; } = true;

        private static Dictionary<string, string> _pretplata = new Dictionary<string, string>();

        private static TelemetryClient _telemetry = GetAppInsightsClient();

        private static TelemetryClient GetAppInsightsClient()
        {
            var c = new TelemetryConfiguration();
            c.ConnectionString = Telemetry.TelemetryConnectionString;
            c.TelemetryChannel = new ServerTelemetryChannel();
            // Developer mode is on only while a debugger is attached.
            c.TelemetryChannel.DeveloperMode = Debugger.IsAttached;
            TelemetryClient t = new TelemetryClient(c);
            t.Context.Component.Version = Assembly.GetEntryAssembly().GetName().Version.ToString();
            // The client is built once, so each process run gets one session id.
            t.Context.Session.Id = Guid.NewGuid().ToString();
            // Reports a hash of user name plus machine name rather than the names themselves.
            t.Context.User.Id = (Environment.UserName + Environment.MachineName).GetHashCode().ToString();
            t.Context.Device.OperatingSystem = Environment.OSVersion.ToString();
            return t;
        }

        public static void SetUser(string user)
        {
            _telemetry.Context.User.AuthenticatedUserId = user;
        }

        public static Dictionary<string, string> GetInfo()
        {
            var d = new Dictionary<string, string>
            {
                { "WinUser", Environment.UserName },
                { "Machine", Environment.MachineName },
                { "Version", Assembly.GetEntryAssembly().GetName().Version.ToString() },
            };
            // The null check covers SetPretplata having stored null.
            if (_pretplata?.Count > 0)
            {
                foreach (var p in _pretplata)
                {
                    // Add throws if a stored key equals WinUser, Machine or Version.
                    d.Add(p.Key, p.Value);
                }
            }
            return d;
        }

        public static void TrackEvent(string key, IDictionary<string, string> properties = null, IDictionary<string, double> metrics = null)
        {
            if (!Enabled) { return; }
            // Caller-supplied properties, even an empty dictionary, are sent without the GetInfo
            // fields.
            if (properties == null) { properties = GetInfo(); }
            _telemetry.TrackEvent(key, properties, metrics);
        }

        public static void TrackException(Exception ex)
        {
            if (ex == null || !Enabled) { return; }
            var e = new Microsoft.ApplicationInsights.DataContracts.ExceptionTelemetry(ex);
            foreach (var p in GetInfo())
            {
                e.Properties.Add(p.Key, p.Value);
            }
            _telemetry.TrackException(e);
            // Each exception is flushed at once instead of waiting in the channel's buffer.
            Flush();
        }

        internal static void Flush()
        {
            _telemetry.Flush();
        }

        public static void SetPretplata(Dictionary<string, string> pretplata)
        {
            // Stores the caller's reference, so the caller's later edits show up in GetInfo.
            _pretplata = pretplata;
        }
    }

}
