namespace Ixvinix.Application.Abstractions;

/// <summary>
/// Outcome of a hardware operation: success, or failure with an error message.
/// </summary>
public sealed record HardwareResult
{
    /// <summary>
    /// The constructor is private, so results come only from Success or Failure and Error stays
    /// null exactly when Succeeded is true.
    /// </summary>
    private HardwareResult(bool succeeded, string? error)
    {
        Succeeded = succeeded;
        Error = error;
    }

    public bool Succeeded { get; }

    public string? Error { get; }

    public static HardwareResult Success() => new(true, null);
    /// <summary>
    /// Failure does not check the message, so it may be empty.
    /// </summary>
    public static HardwareResult Failure(string error) => new(false, error);
}
