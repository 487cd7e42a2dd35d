using Ixvinix.Contracts.Api;

namespace Ixvinix.Application.Abstractions;

/// <summary>
/// One queued record in the shop's outbox, with the number of send attempts so far.
/// </summary>
public sealed record OutboxItem(
    string Id,
    string Entity,
    string EntityUuid,
    string PayloadJson,
    string ShopUuid,
    int Attempts);

/// <summary>
/// Upload support is optional: an implementation that does not override PostFileAsync inherits a
/// default body that throws, so callers must be ready for NotSupportedException.
/// </summary>
public interface IIxvinixApiClient
{
    /// <summary>
    /// Sends a request to the given path and returns the unwrapped data; body may be null.
    /// </summary>
    Task<TData> PostAsync<TData>(string path, object? body = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Same request, but hands back the whole envelope rather than the unwrapped data.
    /// </summary>
    Task<ApiEnvelope<TData>> PostEnvelopeAsync<TData>(string path, object? body = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// POST a file along with ordinary key/value fields. Clients that don't support uploads
    /// throw <see cref="NotSupportedException"/>.
    /// </summary>
    Task<ApiEnvelope<TData>> PostFileAsync<TData>(
        string path,
        IReadOnlyDictionary<string, string> fields,
        string fileName,
        Stream file,
        CancellationToken cancellationToken = default)
        => throw new NotSupportedException("This client cannot upload files.");
}
