/*
 * Adds no state to Exception. The parameterless and message-only constructors both chain into the
 * primary constructor and pass null for missing arguments.
 */
namespace G4.Exceptions;

public class NoSuchAssertionMethodException(string? message, Exception? innerException) : Exception(message, innerException)
{
    public NoSuchAssertionMethodException() : this(null, null)
    {
    }

    public NoSuchAssertionMethodException(string? message) : this(message, null)
    {
    }
}
