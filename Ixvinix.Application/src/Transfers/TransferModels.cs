namespace Ixvinix.Application.Transfers;

/// <summary>One line of a transfer: which product, and how many of it.</summary>
public sealed record TransferLine
{
    public required string ProductUuid { get; init; }
    public required string ProductName { get; init; }
    public required decimal Quantity { get; init; }

    /// <summary>How much stock the source shop has now, so a transfer can't
    /// send more than is on the shelf.</summary>
    public decimal StockOnHand { get; init; }

    /// <summary>Whether the product may be sent in fractions; when false the
    /// quantity must be a whole number.</summary>
    public bool DecimalAllowed { get; init; }
}

/// <summary>A whole delivery note: the source shop, the destination shop, and
/// what it carries.</summary>
public sealed record TransferRequest
{
    public required string FromShopUuid { get; init; }
    public required string ToShopUuid { get; init; }
    public required IReadOnlyList<TransferLine> Lines { get; init; }

    /// <summary>A free-text note carried with the transfer.</summary>
    public string? Note { get; init; }
}

/// <summary>What a send came back with. <paramref name="Error"/> is a plain
/// English sentence, ready to show.</summary>
public sealed record TransferResult(bool Succeeded, string? Error = null, int Count = 0)
{
    /// <summary>The transfer as it was made, for its ticket; null when nothing was made.</summary>
    public TransferRecord? Record { get; init; }

    /// <summary>
    /// Count is always 0 on a failure.
    /// </summary>
    public static TransferResult Failed(string error) => new(false, error, 0);
}

/// <summary>
/// A transfer as it was made: the reference minted for it, the shops it left and reached by name,
/// what it carried and when. What its ticket prints.
/// </summary>
public sealed record TransferRecord(
    string Reference, string FromShopName, string ToShopName, IReadOnlyList<TransferLine> Lines, DateTimeOffset At, string? Note);

/// <summary>
/// A stock transfer as the shop's list shows it — one row, seen from the
/// listed shop's side, whether it left here or arrived.
/// </summary>
public sealed record TransferEntry
{
    public required string Uuid { get; init; }
    public required DateTimeOffset At { get; init; }
    public required string ProductName { get; init; }
    public required decimal Quantity { get; init; }

    /// <summary>True when the shop this list is for sent the stock; false when
    /// it received it — <see cref="OtherShopName"/> is the far end either way.</summary>
    public required bool IsOutgoing { get; init; }

    /// <summary>The shop the stock went to, when <see cref="IsOutgoing"/>, or
    /// came from, when it did not.</summary>
    public required string OtherShopName { get; init; }

    /// <summary>What the delivery note carried.</summary>
    public string? Note { get; init; }
}

/// <summary>
/// The checks a transfer must pass before it is recorded. They live here, not
/// in the view model, because they are exactly what a unit test can reach.
/// </summary>
public sealed class TransferHandler
{
    /// <summary>The longest delivery note kept.</summary>
    public const int MaxNote = 255;

    /// <summary>
    /// Only used for requests that have passed Validate.
    /// </summary>
    private readonly IStockTransferService _service;

    public TransferHandler(IStockTransferService service) => _service = service;

    /// <summary>Validate, then send. A transfer that breaks a rule comes back
    /// as a <see cref="TransferResult"/> carrying the reason.</summary>
    public Task<TransferResult> HandleAsync(
        TransferRequest request, CancellationToken cancellationToken = default)
    {
        // A null request fails here, before validation, instead of coming back as a failed result.
        ArgumentNullException.ThrowIfNull(request);
        var problem = Validate(request);
        // Only a request that passes every check reaches the service; a refused one completes at
        // once without calling it.
        return problem is null
            ? _service.SendAsync(request, cancellationToken)
            : Task.FromResult(TransferResult.Failed(problem));
    }

    /// <summary>Why a request is not acceptable, or null when it is fine. Public
    /// so the editor can say so as the cashier builds it, not only at Send.</summary>
    public static string? Validate(TransferRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);

        if (string.IsNullOrWhiteSpace(request.ToShopUuid))
            return "Choose the shop the stock is going to.";
        // Compared ordinally and case-sensitively, so two spellings of one shop pass this check.
        if (request.ToShopUuid == request.FromShopUuid)
            return "Stock cannot be sent to the shop it is already in.";
        // Checks run in a fixed order and only the first problem found is returned, so the cashier
        // sees one message at a time.
        if (request.Lines.Count == 0)
            return "Add at least one product.";

        foreach (var line in request.Lines)
        {
            // Lines are checked in list order; the first failing line stops the loop and later
            // lines are never looked at.
            if (line.Quantity <= 0m)
                return $"Say how many {line.ProductName} are going.";
            // A unit line has no fraction to send.
            if (!line.DecimalAllowed && line.Quantity != decimal.Truncate(line.Quantity))
                return $"{line.ProductName} is counted in whole units, so its quantity cannot be {line.Quantity:0.###}.";
            // More than is on the shelf is not a request, it is a miscount.
            if (line.Quantity > line.StockOnHand)
                return $"Only {line.StockOnHand:0.###} {line.ProductName} in stock here.";
        }

        // Exactly MaxNote characters passes, 256 fails; a null note is never checked.
        if (request.Note is { Length: > MaxNote })
            return $"Keep the note under {MaxNote} characters.";

        return null;
    }
}
