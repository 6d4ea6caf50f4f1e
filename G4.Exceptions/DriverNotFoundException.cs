/*
 * Adds no state to Exception. The parameterless and message-only constructors forward to the
 * primary one, with null filling the gaps.
 */
namespace G4.Exceptions;

public class DriverNotFoundException(string? message, Exception? innerException) : Exception(message, innerException)
{
    public DriverNotFoundException() : this(null, null)
    {
    }

    public DriverNotFoundException(string? message) : this(message, null)
    {
    }
}
