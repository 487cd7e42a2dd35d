using System.Linq;

namespace Ixvinix.Application.Quotations;

/// <summary>A quote about to be written: the shop, the customer, its lines, discount, validity and note.</summary>
public sealed record QuoteDraft
{
    public required string ShopUuid { get; init; }

    /// <summary>Null on a first write; set on an edit, so the same quote is amended instead of a new one opened.</summary>
    public string? Uuid { get; init; }

    /// <summary>Null names a walk-in.</summary>
    public string? CustomerUuid { get; init; }

    public required IReadOnlyList<QuoteLine> Lines { get; init; }
    public decimal Discount { get; init; }
    public DateOnly? ValidUntil { get; init; }

    /// <summary>Free text, at most <see cref="QuoteRules.MaxNote"/> characters.</summary>
    public string? Note { get; init; }
}

public sealed record QuoteResult(bool Succeeded, string? Uuid = null, string? Error = null)
{
    public static QuoteResult Failed(string error) => new(false, Error: error);
}

public static class QuoteRules
{
    public const int MaxNote = 1000;

    /// <summary>The first thing wrong with a quote that is about to be written, or null if it is fit to write.</summary>
    public static string? Validate(QuoteDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        // Checks run in order and the first failure is returned, so only one message reaches the
        // user at a time.
        if (draft.Lines.Count == 0)
            return "Quote at least one product.";

        foreach (var line in draft.Lines)
        {
            // Zero counts as missing, not as a valid line.
            if (line.Quantity <= 0)
                return $"Say how many {line.ProductName} are being quoted.";

            // Rejects a fractional quantity only where the product is counted in whole units: 2.5
            // fails, 2.0 passes because truncating it leaves it unchanged.
            if (!line.DecimalAllowed && line.Quantity != decimal.Truncate(line.Quantity))
                return $"{line.ProductName} is counted in whole units, so its quantity cannot be {line.Quantity:0.###}.";

            if (line.UnitPrice < 0)
                return "A price cannot be negative.";
        }

        if (draft.Discount < 0)
            return "A discount cannot be negative.";

        // A null note passes; only its length is limited.
        if (draft.Note is not null && draft.Note.Length > MaxNote)
            return $"Keep the note under {MaxNote} characters.";

        return null;
    }

    /// <summary>What a quote's lines add to once its discount is taken off, never below zero.</summary>
    public static decimal Total(IEnumerable<QuoteLine> lines, decimal discount)
        => Math.Max(0, lines.Sum(line => line.LineTotal) - discount);
}
