using Ixvinix.Application.Purchasing;

namespace Ixvinix.Application.Returns;

/// <summary>Narrows the return history a person is shown.</summary>
/// <remarks>A date range, a phrase to look for, a status and an order. The fields have defaults, so a caller sets only the ones it wants.</remarks>
public sealed record ReturnFilter
{
    /// <summary>The filter with every field left at its default.</summary>
    /// <value>A shared instance; the record cannot be changed, so sharing it is safe.</value>
    public static ReturnFilter None { get; } = new ReturnFilter();

    /// <summary>The early end of the dates shown, where a date range is set.</summary>
    /// <value>The start of the range, or null for no early end.</value>
    public DateTimeOffset? From { get; init; }

    /// <summary>The late end of the dates shown, where a date range is set.</summary>
    /// <value>The end of the range, or null for no late end.</value>
    public DateTimeOffset? To { get; init; }

    /// <summary>A phrase a return must contain somewhere.</summary>
    /// <value>The phrase, or null to show every return whatever it contains.</value>
    public string? SearchTerm { get; init; }

    /// <summary>Which returns to show by their status.</summary>
    public ReturnStatusFilter Status { get; init; }

    /// <summary>The order the returns are shown in.</summary>
    public HistorySort Sort { get; init; }
}
