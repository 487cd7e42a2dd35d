namespace Ixvinix.Application.Account;

/// <summary>The outcome of an account call — no error on success, otherwise why it failed.</summary>
public sealed record AccountResult<T>(T? Value, string? Error)
{
    /// <summary>
    /// Value may be null even on success, so callers test this rather than Value.
    /// </summary>
    public bool Succeeded => Error is null;
}

/// <summary>Builds <see cref="AccountResult{T}"/> values without naming the type twice.</summary>
public static class AccountResult
{
    public static AccountResult<T> Ok<T>(T value) => new(value, null);

    public static AccountResult<T> Failed<T>(string error) => new(default, error);
}
