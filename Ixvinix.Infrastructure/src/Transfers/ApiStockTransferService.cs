/*
 * Builds a request body from a transfer request and posts it to the server's create endpoint,
 * turning every handled outcome into a TransferResult rather than an exception. The source shop,
 * target shop and lines go out as shop_uuid, to_shop_uuid and items, and a note is added only when
 * it has text. Network errors, timeouts and API errors each become a failed result with a message
 * for the user.
 */
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Transfers;
using Ixvinix.Contracts.Api;

namespace Ixvinix.Infrastructure.Transfers;

/// <summary>
/// Hands a cross-shop stock move to the server: <c>stock-transfers/create</c>.
/// </summary>
public sealed class ApiStockTransferService : IStockTransferService
{
    private const string CreatePath = "stock-transfers/create";

    private readonly IIxvinixApiClient _api;

    public ApiStockTransferService(IIxvinixApiClient api)
    {
        _api = api;
    }

    public async Task<TransferResult> SendAsync(
        TransferRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        // Each line becomes its own product_uuid/quantity map, and ToList runs the projection now,
        // so the body holds a finished list rather than a deferred query.
        var body = new Dictionary<string, object?>
        {
            ["shop_uuid"] = request.FromShopUuid,
            ["to_shop_uuid"] = request.ToShopUuid,
            ["items"] = request.Lines.Select(line => new Dictionary<string, object?>
            {
                ["product_uuid"] = line.ProductUuid,
                ["quantity"] = line.Quantity,
            }).ToList(),
        };

        // A null, empty or whitespace-only note is left out of the body entirely, while "  x "
        // goes out as "x".
        var note = request.Note?.Trim();
        if (note is { Length: > 0 })
            body["note"] = note;

        try
        {
            var envelope = await _api
                .PostEnvelopeAsync<JsonElement>(CreatePath, body, cancellationToken)
                .ConfigureAwait(false);

            // On success the reported count is the number of request lines sent, not a figure read
            // from the server's data.
            return envelope.IsSuccess
                ? new TransferResult(true, null, request.Lines.Count)
                : TransferResult.Failed(string.IsNullOrEmpty(envelope.Message)
                    ? "The server did not accept the transfer."
                    : "The server did not accept the transfer: " + envelope.Message);
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
        {
            // TaskCanceledException is caught here too, so a cancelled call also reports this
            // no-connection message.
            return TransferResult.Failed(
                "No connection. A transfer moves stock in both shops at once, so it needs the internet — nothing was sent.");
        }
        catch (IxvinixApiException ex)
        {
            return TransferResult.Failed("The server did not accept the transfer: " + ex.Message);
        }
    }
}
