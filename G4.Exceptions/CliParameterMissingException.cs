/*
 * Adds no state to Exception. The two shorter constructors forward to the primary one and pass
 * null for the arguments they omit.
 */
namespace G4.Exceptions;

public class CliParameterMissingException(string? message, Exception? innerException) : Exception(message, innerException)
{
    public CliParameterMissingException() : this(null, null)
    {
    }

    public CliParameterMissingException(string? message) : this(message, null)
    {
    }
}
