/*
 * Adds no state to Exception. The two shorter constructors forward to the primary one and pass
 * null for the arguments they omit.
 */
namespace G4.Exceptions;

public class PluginTypeMissingException(string? message, Exception? innerException) : Exception(message, innerException)
{
    public PluginTypeMissingException() : this(null, null)
    {
    }

    public PluginTypeMissingException(string? message) : this(message, null)
    {
    }
}
