using System;
using System.Collections.Generic;
using Ixvinix.Contracts.Generated;

namespace Ixvinix.Contracts.Api;

/// <summary>
/// Base exception for any non-success response (any status-code != 4101) the server
/// returned. Always carries a <see cref="Code"/> — and the raw
/// <see cref="ServerMessage"/> when one was given — so a caller that doesn't special-
/// case a code still has something meaningful to log or show.
/// </summary>
public class IxvinixApiException : Exception
{
    /// <summary>
    /// With no server message the text reads as an example: "The server returned NotFound (4116)."
    /// </summary>
    public IxvinixApiException(
        ApiCode code,
        string? serverMessage = null,
        Exception? innerException = null)
        : base(serverMessage ?? $"The server returned {code} ({(int)code}).", innerException)
    {
        Code = code;
        ServerMessage = serverMessage;
    }

    public IxvinixApiException()
        : this(ApiCode.ServerError, null, null)
    { }

    /// <summary>
    /// These message-only constructors default Code to ServerError and leave ServerMessage null.
    /// </summary>
    public IxvinixApiException(string message)
        : base(message)
    {
        Code = ApiCode.ServerError;
    }

    public IxvinixApiException(string message, Exception innerException)
        : base(message, innerException)
    {
        Code = ApiCode.ServerError;
    }

    public ApiCode Code { get; }
    public string? ServerMessage { get; }
}

/// <summary>
/// 401-class: the session itself needs to be handled — missing, invalid or expired
/// token, or unauthorized access. A direct API consumer should re-prompt for credentials.
/// </summary>
public sealed class IxvinixAuthenticationException : IxvinixApiException
{
    public IxvinixAuthenticationException(ApiCode code, string? serverMessage = null)
        : base(code, serverMessage)
    { }

    /// <summary>
    /// The parameterless form uses TokenInvalid so Code stays inside the family Covers accepts.
    /// </summary>
    public IxvinixAuthenticationException()
        : base(ApiCode.TokenInvalid, null, null)
    { }

    /// <summary>
    /// Here Code falls back to ServerError, which Covers does not accept.
    /// </summary>
    public IxvinixAuthenticationException(string message)
        : base(message)
    { }

    public IxvinixAuthenticationException(string message, Exception innerException)
        : base(message, innerException)
    { }

    /// <summary>True if this family wraps the given code (TOKEN_* and UNAUTHORIZED).</summary>
    public static bool Covers(ApiCode code) =>
        code is ApiCode.TokenInvalid or ApiCode.TokenExpired or ApiCode.TokenMissing
             or ApiCode.Unauthorized;
}

/// <summary>
/// 422, field-keyed — the only family where <see cref="FieldErrors"/> is meaningful
/// (see ApiEnvelope.TryGetFieldErrors()).
/// </summary>
public sealed class IxvinixValidationException : IxvinixApiException
{
    public IxvinixValidationException(
        IReadOnlyDictionary<string, IReadOnlyList<string>> fieldErrors,
        string? serverMessage = null)
        : base(ApiCode.ValidationError, serverMessage)
    {
        // Stored as given, not copied; an empty bag is accepted.
        FieldErrors = fieldErrors;
    }

    public IxvinixValidationException()
        : base(ApiCode.ValidationError, null, null)
    {
        // Every constructor without field data sets the shared empty bag, so FieldErrors is never
        // null from these paths.
        FieldErrors = ErrorBag.Empty;
    }

    public IxvinixValidationException(string message)
        : base(message)
    {
        FieldErrors = ErrorBag.Empty;
    }

    public IxvinixValidationException(string message, Exception innerException)
        : base(message, innerException)
    {
        FieldErrors = ErrorBag.Empty;
    }

    /// <summary>
    /// <see cref="ApiEnvelope{T}.TryGetFieldErrors"/>'s normalized bag (always a list per
    /// field, even when the server sent a bare string for a field).
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<string>> FieldErrors { get; }
}
