/*
 * Holds one process-wide logger factory, which must be assigned before either CreateLogger call or
 * that call fails on a null reference.
 */
using Microsoft.Extensions.Logging;

namespace Norvovik;

internal static class ApplicationLogging
{
	internal static ILoggerFactory? LoggerFactory { get; set; }

	internal static ILogger CreateLogger<T>() => LoggerFactory.CreateLogger<T>();

	internal static ILogger CreateLogger(string categoryName) => LoggerFactory.CreateLogger(categoryName);
}
