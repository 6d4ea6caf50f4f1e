/*
 * Static helpers that copy a directory tree, find the host's first IPv4 address, build
 * System.Text.Json options, hand out loggers and make random alphanumeric names. The logger
 * factory is the only shared state: the first NewLogger call that succeeds builds it under a lock,
 * and later calls reuse it. Every other helper builds fresh objects on each call.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

using G4.Abstraction.Logging;

namespace G4.Extensions
{
    /// <summary>
    /// Helpers shared across the framework; each call builds its own objects, but for the logger
    /// factory that NewLogger builds once and shares.
    /// </summary>
    public static class G4Utilities
    {
        // One factory serves every logger, so its settings file watcher and providers are made once.
        private static readonly Lock s_loggerLock = new();
        /// <summary>
        /// Stays null until a NewLogger call finishes setup, so a setup that throws leaves it null
        /// and the next call tries again.
        /// </summary>
        private static ILoggerFactory s_loggerFactory;

        public static void CopyDirectory(string sourceDirectory, string targetDirectory)
        {
            var source = new DirectoryInfo(sourceDirectory);
            var target = new DirectoryInfo(targetDirectory);

            CopyDirectory(source, target);
        }

        /// <summary>
        /// Copies the files at each level first, overwriting same-named files in the target, then
        /// recurses into each subdirectory; target files with no source match are kept.
        /// </summary>
        public static void CopyDirectory(DirectoryInfo sourceDirectory, DirectoryInfo targetDirectory)
        {
            Directory.CreateDirectory(targetDirectory.FullName);

            foreach (var file in sourceDirectory.GetFiles())
            {
                var filePath = Path.Combine(targetDirectory.FullName, file.Name);
                file.CopyTo(filePath, true);
            }

            foreach (var subDirectory in sourceDirectory.GetDirectories())
            {
                // Returns the matching target subdirectory so the recursion repeats the source
                // tree's shape at any depth.
                var targetSubDirectory = targetDirectory.CreateSubdirectory(subDirectory.Name);
                CopyDirectory(subDirectory, targetSubDirectory);
            }
        }

        /// <summary>
        /// Returns only the address text with no port, or an empty string when none is found or
        /// resolution fails.
        /// </summary>
        public static string GetLocalEndpoint()
        {
            try
            {
                // Only IPv4 addresses are kept, and the first one in resolver order wins.
                foreach (var ip in Dns
                    .GetHostEntry(Dns.GetHostName())
                    .AddressList
                    .Where(ip => ip.AddressFamily is AddressFamily.InterNetwork))
                {
                    if (!string.IsNullOrEmpty(ip.ToString()))
                    {
                        return ip.ToString();
                    }
                }

                // Throwing here lands in the catch below, so "no IPv4 address" and DNS errors both
                // give an empty string.
                throw new KeyNotFoundException("No valid IP address found.");
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The three overloads differ only in naming policy: a type argument, a given instance, or
        /// camelCase; all write indented JSON and match property names case-insensitively when
        /// reading.
        /// </summary>
        public static JsonSerializerOptions NewJsonSettings<T>(params JsonConverter[] converters)
            where T : JsonNamingPolicy, new()
        {
            JsonSerializerOptions settings = new()
            {
                PropertyNamingPolicy = new T(),
                WriteIndented = true,
                PropertyNameCaseInsensitive = true
            };

            // Converters are added in the order given, and the serializer uses the first one that
            // handles a type, so order matters.
            foreach (var converter in converters)
            {
                settings.Converters.Add(converter);
            }

            return settings;
        }

        public static JsonSerializerOptions NewJsonSettings(
            JsonNamingPolicy namingPolicy,
            params JsonConverter[] converters)
        {
            JsonSerializerOptions settings = new()
            {
                PropertyNamingPolicy = namingPolicy,
                WriteIndented = true,
                PropertyNameCaseInsensitive = true
            };

            foreach (var converter in converters)
            {
                settings.Converters.Add(converter);
            }

            return settings;
        }

        /// <summary>
        /// With camelCase a property named UserName is written as userName.
        /// </summary>
        public static JsonSerializerOptions NewJsonSettings(params JsonConverter[] converters)
        {
            JsonSerializerOptions settings = new()
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
                WriteIndented = true,
                PropertyNameCaseInsensitive = true
            };

            foreach (var converter in converters)
            {
                settings.Converters.Add(converter);
            }

            return settings;
        }

        public static ILogger NewLogger<T>()
        {
            return NewLogger(typeof(T));
        }

        /// <summary>
        /// Returns null if configuration or logger setup throws, so callers must handle a null
        /// logger. The first call that succeeds reads the settings; later changes to the file reload
        /// the levels.
        /// </summary>
        public static ILogger NewLogger(Type type)
        {
            try
            {
                // The lock covers both the check and the build, so concurrent first calls create a
                // single factory.
                using var loggerScope = s_loggerLock.EnterScope();
                if (s_loggerFactory is not null)
                {
                    return s_loggerFactory.CreateLogger(type);
                }

                // Reads appsettings.json from the current working directory if present, reloading
                // on change; environment variables are added later and so override file values.
                var configuration = new ConfigurationBuilder()
                    .SetBasePath(Environment.CurrentDirectory)
                    .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                    .AddEnvironmentVariables()
                    .Build();

                // Missing keys read as false, so console and debug output stay off unless turned
                // on.
                var addDebug = configuration.GetSection("Logging:G4Logger:AddDebug").Get<bool>();
                var addConsole = configuration.GetSection("Logging:G4Logger:AddConsole").Get<bool>();

                var loggerFactory = LoggerFactory.Create(builder =>
                {
                    builder.AddConfiguration(configuration.GetSection("Logging"));
                    // The G4 provider is always added, whatever the settings say.
                    builder.AddG4Logger();

                    if (addConsole)
                    {
                        builder.AddConsole();
                    }

                    if (addDebug)
                    {
                        builder.AddDebug();
                    }
                });

                // Stored only after Create succeeds, so later calls never see a half-built
                // factory.
                s_loggerFactory = loggerFactory;
                return loggerFactory.CreateLogger(type);
            }
            catch
            {
                return null;
            }
        }

        public static string NewRandomAlphanumericName(
            string prefix,
            int minLength,
            int maxLength)
        {
            const string alphanumericChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

            var random = new Random();
            // The upper bound is made inclusive: minLength 3 and maxLength 5 give 3, 4 or 5 random
            // characters after the prefix; minLength above maxLength + 1 throws.
            var length = random.Next(minLength, maxLength + 1);
            var code = new StringBuilder(prefix);

            for (int i = 0; i < length; i++)
            {
                // Each character is drawn from the 62 letters and digits above.
                code.Append(alphanumericChars[random.Next(alphanumericChars.Length)]);
            }

            return code.ToString();
        }
    }
}
