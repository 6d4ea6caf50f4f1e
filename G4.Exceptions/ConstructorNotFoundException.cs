/*
 * Adds no state to Exception. The two shorter constructors forward to the primary one and pass
 * null for the arguments they omit.
 */
namespace G4.Exceptions;

public class ConstructorNotFoundException(string? message, Exception? innerException) : Exception(message, innerException)
{
    public ConstructorNotFoundException() : this(null, null)
    {
    }

    public ConstructorNotFoundException(string? message) : this(message, null)
    {
    }
}
