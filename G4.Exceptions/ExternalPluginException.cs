/*
 * Derives from G4Exception, so a non-empty stack-trace string given here replaces the reported
 * StackTrace. The four shorter constructors forward to the primary one and fill omitted arguments
 * with null.
 */
namespace G4.Exceptions;

public class ExternalPluginException(string? message, string? stackTrace, Exception? innerException) : G4Exception(message, stackTrace, innerException)
{
    public ExternalPluginException() : this(null, null, null)
    {
    }

    public ExternalPluginException(string? message) : this(message, null, null)
    {
    }

    public ExternalPluginException(string? message, string? stackTrace) : this(message, stackTrace, null)
    {
    }

    public ExternalPluginException(string? message, Exception? innerException) : this(message, null, innerException)
    {
    }
}
