/*
 * Tests G4Utilities helpers against the file system, DNS and System.Text.Json. Each test builds
 * its own input, runs one helper and compares the result with values worked out independently,
 * such as the host's DNS addresses or the expected JSON text.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;

using G4.Extensions;

using Xunit;

namespace G4.Tests
{
    public class G4UtilitiesTests
    {
        /// <summary>
        /// A multiword property shows the naming policy, and an enum property shows whether the
        /// string converter was applied.
        /// </summary>
        public record Sample(string FirstName, DayOfWeek Day);

        public class UpperCasePolicy : JsonNamingPolicy
        {
            public override string ConvertName(string name) => name.ToUpperInvariant();
        }

        [Fact]
        public void CopyDirectoryMergesTreeIntoExistingTarget()
        {
            var root = Directory.CreateTempSubdirectory().FullName;
            var source = Path.Combine(root, "source");
            var target = Path.Combine(root, "target");
            Directory.CreateDirectory(Path.Combine(source, "nested"));
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(source, "shared.txt"), "new");
            File.WriteAllText(Path.Combine(source, "nested", "inner.txt"), "inner");
            // shared.txt exists in both trees to check that the source copy overwrites the
            // target's; own.txt exists only in the target to check that nothing is deleted.
            File.WriteAllText(Path.Combine(target, "shared.txt"), "old");
            File.WriteAllText(Path.Combine(target, "own.txt"), "own");

            G4Utilities.CopyDirectory(source, target);

            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "shared.txt")));
            Assert.Equal("own", File.ReadAllText(Path.Combine(target, "own.txt")));
            Assert.Equal("inner", File.ReadAllText(Path.Combine(target, "nested", "inner.txt")));
        }

        [Fact]
        public void GetLocalEndpointReturnsFirstIPv4AddressOrEmpty()
        {
            string expected;
            try
            {
                // The expected value is computed directly: the first InterNetwork (IPv4) address
                // of the host's DNS entry, or empty when there is none or the lookup throws.
                expected = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .FirstOrDefault(ip => ip.AddressFamily is AddressFamily.InterNetwork)?.ToString() ?? string.Empty;
            }
            catch (SocketException)
            {
                expected = string.Empty;
            }

            Assert.Equal(expected, G4Utilities.GetLocalEndpoint());
        }

        [Fact]
        public void NewJsonSettingsAppliesPolicyConvertersAndIndent()
        {
            var converter = new JsonStringEnumConverter();
            // Each case pairs its settings with the property name expected when writing and the
            // same name in another casing for reading. Reading with the other casing succeeds only
            // if names are matched case-insensitively.
            var cases = new (JsonSerializerOptions Settings, string Name, string OtherCasing)[]
            {
                (G4Utilities.NewJsonSettings(converter), "firstName", "FIRSTNAME"),
                (G4Utilities.NewJsonSettings(JsonNamingPolicy.SnakeCaseLower, converter), "first_name", "FIRST_NAME"),
                (G4Utilities.NewJsonSettings<UpperCasePolicy>(converter), "FIRSTNAME", "firstname")
            };

            foreach (var (settings, name, otherCasing) in cases)
            {
                var json = JsonSerializer.Serialize(new Sample("Ada", DayOfWeek.Monday), settings);
                // A newline followed by two spaces before the property shows the output is
                // indented.
                Assert.Contains($"\n  \"{name}\": \"Ada\"", json);
                Assert.Contains("\"Monday\"", json);

                var read = JsonSerializer.Deserialize<Sample>($"{{\"{otherCasing}\": \"Bob\"}}", settings);
                Assert.Equal("Bob", read!.FirstName);
            }
        }

        [Fact]
        public void NewRandomAlphanumericNameKeepsPrefixAndLength()
        {
            var name = G4Utilities.NewRandomAlphanumericName("job-", 3, 5);

            Assert.StartsWith("job-", name);
            // The four-character prefix plus 3 to 5 random characters gives 7 to 9, so the upper
            // bound is inclusive.
            Assert.InRange(name.Length, 7, 9);
            Assert.True(name[4..].All(char.IsAsciiLetterOrDigit));
            // A minimum length greater than the maximum is rejected rather than swapped.
            Assert.Throws<ArgumentOutOfRangeException>(() => G4Utilities.NewRandomAlphanumericName("job-", 7, 5));
        }
    }
}
