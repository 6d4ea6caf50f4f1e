using System;
using System.IO;

using G4.Extensions;

using Microsoft.Extensions.Logging;

using Xunit;

namespace G4.Tests
{
    /// <summary>
    /// Kept in one class, so the tests that change the current directory never run side by side.
    /// </summary>
    public class G4LoggerTests
    {
        private static void InNewCurrentDirectory(string appSettings, Action<string> test)
        {
            var previous = Environment.CurrentDirectory;
            var directory = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(directory, "appsettings.json"), appSettings);
            Environment.CurrentDirectory = directory;
            try
            {
                test(directory);
            }
            finally
            {
                Environment.CurrentDirectory = previous;
            }
        }

        /// <summary>
        /// One test, as the first call that succeeds builds the factory that every later call shares.
        /// </summary>
        [Fact]
        public void NewLoggerReturnsNullOnMalformedSettingsThenWritesFilteredEntriesFromOneFactory()
        {
            InNewCurrentDirectory("{ \"Logging\": ", _ => Assert.Null(G4Utilities.NewLogger<G4LoggerTests>()));

            InNewCurrentDirectory("""{ "Logging": { "LogLevel": { "Default": "Warning" } } }""", directory =>
            {
                var logger = G4Utilities.NewLogger<G4LoggerTests>();
                Assert.Same(logger, G4Utilities.NewLogger<G4LoggerTests>());
                logger.LogInformation("hidden entry");
                logger.LogWarning("disk at {Percent}%", 91);

                var log = File.ReadAllText(Path.Combine(directory, "logs", "G4.log"));
                Assert.Contains($"Warning {typeof(G4LoggerTests).FullName}: disk at 91%", log);
                Assert.DoesNotContain("hidden entry", log);
            });
        }
    }
}
