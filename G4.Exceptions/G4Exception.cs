/*
 * Base exception that can carry a stack trace supplied as plain text, beside the usual message and
 * inner exception. The shorter constructors pass null for whatever they omit.
 */
namespace G4.Exceptions;

public class G4Exception(string? message, string? stackTrace, Exception? innerException) : Exception(message, innerException)
{
    public G4Exception() : this(null, null, null)
    {
    }

    public G4Exception(string? message) : this(message, null, null)
    {
    }

    public G4Exception(string? message, string? stackTrace) : this(message, stackTrace, null)
    {
    }

    public G4Exception(string? message, Exception? innerException) : this(message, null, innerException)
    {
    }

    /// <summary>
    /// A null or empty stored trace falls back to the runtime trace, so new G4Exception("x", "")
    /// reports where it was thrown.
    /// </summary>
    public override string? StackTrace => string.IsNullOrEmpty(stackTrace) ? base.StackTrace : stackTrace;
}
