/*
 * Writes log entries from the Microsoft.Extensions.Logging pipeline as single text lines appended
 * to logs/G4.log under the current directory. AddG4Logger registers the provider with the
 * builder's services. The provider gives each category a G4Logger that writes to the same file
 * path. Each logger formats its entry and appends it under a lock that all loggers share.
 */
using System;
using System.IO;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;

namespace G4.Abstraction.Logging
{
    public static class G4LoggerExtensions
    {
        public static ILoggingBuilder AddG4Logger(this ILoggingBuilder builder)
        {
            // TryAddEnumerable skips the registration when this provider type is already present,
            // so calling AddG4Logger twice still writes each entry only once.
            builder.Services.TryAddEnumerable(ServiceDescriptor.Singleton<ILoggerProvider, G4LoggerProvider>());

            return builder;
        }
    }

    /// <summary>
    /// The alias lets the Logging:G4Logger section filter this provider, as it does the built-in ones.
    /// </summary>
    [ProviderAlias("G4Logger")]
    public sealed class G4LoggerProvider : ILoggerProvider
    {
        /// <summary>
        /// The path is resolved when the provider is constructed, so later changes to the current
        /// directory do not move this provider's log.
        /// </summary>
        private readonly string _logFile = Path.Combine(Environment.CurrentDirectory, "logs", "G4.log");

        public ILogger CreateLogger(string categoryName) => new G4Logger(categoryName, _logFile);

        public void Dispose()
        {
        }
    }

    public sealed class G4Logger(string categoryName, string logFile) : ILogger
    {
        // One lock for every logger, so lines of several categories and factories never interleave.
        private static readonly object s_fileLock = new();

        public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

        /// <summary>
        /// Every level except None passes here; minimum levels from configuration are applied by
        /// the logging framework before Log is called.
        /// </summary>
        public bool IsEnabled(LogLevel logLevel) => logLevel is not LogLevel.None;

        public void Log<TState>(
            LogLevel logLevel,
            EventId eventId,
            TState state,
            Exception? exception,
            Func<TState, Exception?, string> formatter)
        {
            if (!IsEnabled(logLevel))
            {
                return;
            }

            // Local time to the millisecond, then the level name, the category and the formatted
            // message.
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {logLevel} {categoryName}: {formatter(state, exception)}";
            if (exception is not null)
            {
                line += $" {exception}";
            }

            lock (s_fileLock)
            {
                // The directory is created on every write, so a missing or deleted logs folder
                // does not make the append fail.
                Directory.CreateDirectory(Path.GetDirectoryName(logFile)!);
                File.AppendAllText(logFile, line + Environment.NewLine);
            }
        }
    }
}
