/*
 * Checks how G4Exception and its subclasses report stack traces, and which exceptions a catch of
 * G4Exception takes.
 */
using System;

using G4.Exceptions;

using Xunit;

namespace G4.Tests
{
    public class G4ExceptionTests
    {
        [Fact]
        public void SuppliedTraceReplacesRuntimeTrace()
        {
            var exception = Assert.Throws<ExternalPluginException>(new Action(() =>
                throw new ExternalPluginException("plugin failed", "at Plugin.Run()")));

            Assert.Equal("at Plugin.Run()", exception.StackTrace);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void MissingTraceFallsBackToRuntimeTrace(string? stackTrace)
        {
            var exception = Assert.Throws<G4Exception>(new Action(() => throw new G4Exception("failed", stackTrace)));

            // With a null or empty trace argument, the runtime trace is kept; it contains this
            // test's method name, which shows it was not replaced.
            Assert.Contains(nameof(MissingTraceFallsBackToRuntimeTrace), exception.StackTrace);
        }

        [Fact]
        public void CatchingG4ExceptionTakesPluginErrorsOnly()
        {
            Assert.ThrowsAny<G4Exception>(new Action(() => throw new ExternalPluginException("plugin failed")));
            // Throws passes only if the exception escapes the catch block, so
            // MissingMandatoryParameterException must not derive from G4Exception; Throws also
            // requires that exact type.
            Assert.Throws<MissingMandatoryParameterException>(() =>
            {
                try
                {
                    throw new MissingMandatoryParameterException("missing");
                }
                catch (G4Exception)
                {
                }
            });
        }
    }
}
