/*
 * Adds no state to Exception. The parameterless and message-only constructors both chain into the
 * primary constructor and pass null for missing arguments.
 */
namespace G4.Exceptions;

public class MissingMandatoryPropertyException(string? message, Exception? innerException) : Exception(message, innerException)
{
    public MissingMandatoryPropertyException() : this(null, null)
    {
    }

    public MissingMandatoryPropertyException(string? message) : this(message, null)
    {
    }
}
