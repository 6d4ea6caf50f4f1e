/*
 * Adds no state to Exception. The two shorter constructors forward to the primary one and pass
 * null for the arguments they omit.
 */
namespace G4.Exceptions;

public class PluginNotFoundException(string? message, Exception? innerException) : Exception(message, innerException)
{
    public PluginNotFoundException() : this(null, null)
    {
    }

    public PluginNotFoundException(string? message) : this(message, null)
    {
    }
}
