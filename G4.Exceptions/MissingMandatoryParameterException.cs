/*
 * Adds no state to Exception. The parameterless and message-only constructors both chain into the
 * primary constructor and pass null for missing arguments.
 */
namespace G4.Exceptions;

public class MissingMandatoryParameterException(string? message, Exception? innerException) : Exception(message, innerException)
{
    public MissingMandatoryParameterException() : this(null, null)
    {
    }

    public MissingMandatoryParameterException(string? message) : this(message, null)
    {
    }
}
