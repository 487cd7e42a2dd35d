namespace Ixvinix.Infrastructure.Http;

/// <summary>
/// Puts a correlation id on each request: the caller's own when it set one, else a new one. It sits
/// outside the retry pipeline, so every attempt of one logical request carries the same id.
/// </summary>
public sealed class CorrelationIdHandler : DelegatingHandler
{
    public const string HeaderName = "X-Correlation-ID";

    protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        if (!request.Headers.Contains(HeaderName))
        {
            request.Headers.Add(HeaderName, Guid.NewGuid().ToString("N"));
        }

        return base.SendAsync(request, cancellationToken);
    }
}
