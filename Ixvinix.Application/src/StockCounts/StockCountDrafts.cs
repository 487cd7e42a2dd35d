
namespace Ixvinix.Application.StockCounts;

/// <summary>
/// The reasons offered when a counted quantity differs — the same words the office's count
/// screen uses, so a shelf count reads the same whichever device made it.
/// </summary>
public static class StockCountReasons
{
    /// <summary>The value and its label, in the order the screen offers them.</summary>
    public static IReadOnlyList<(string Value, string Label)> All { get; } =
    [
        ("damage", "Damaged"),
        ("theft", "Theft"),
        ("expired", "Expired"),
        ("miscount", "Miscounted before"),
        ("found", "Found"),
        ("other", "Other"),
    ];

    /// <summary>The label for a value, or the value itself when it is not one of the known reasons.</summary>
    public static string Label(string value)
        => All.FirstOrDefault(reason => reason.Value == value).Label ?? value;
}

/// <summary>
/// One line of a stocktake: what the shelf says against what was counted.
/// </summary>
public sealed record CountLine
{
    public required string ProductUuid { get; init; }
    public required string ProductName { get; init; }

    /// <summary>What the shelf says there should be.</summary>
    public required decimal Expected { get; init; }

    /// <summary>What was actually counted.</summary>
    public required decimal Counted { get; init; }

    /// <summary>Why the two differ, when they do.</summary>
    public string? Reason { get; init; }

    /// <summary>Whether the quantity may have a fraction with it — a kilogram weighed to the gram, not a crate count.</summary>
    public bool DecimalAllowed { get; init; }

    /// <summary>What the unit is called (kg, pk), when the product has one.</summary>
    public string? UnitSymbol { get; init; }

    /// <summary>The unit cost the count will move value at.</summary>
    public decimal UnitCost { get; init; }

    /// <summary>What was counted, less what the shelf says should be there.</summary>
    public decimal Variance => Counted - Expected;
}

/// <summary>
/// One stocktake, as the office is shown it.
/// </summary>
public sealed record CountEntry
{
    public required string Uuid { get; init; }

    public required string Reference { get; init; }
    public required DateTimeOffset At { get; init; }

    /// <summary>Null while a draft has not been sent yet.</summary>
    public DateTimeOffset? CountedAt { get; init; }

    /// <summary>"draft" until the count is sent.</summary>
    public required string Status { get; init; }

    public string? Note { get; init; }
    public int LineCount { get; init; }

    /// <summary>Lines where what was counted differs from what the shelf says.</summary>
    public int DifferCount { get; init; }

    /// <summary>The money the differing lines move.</summary>
    public decimal VarianceValue { get; init; }

    /// <summary>Waiting for a second pair of eyes.</summary>
    public bool IsPending { get; init; }

    /// <summary>An unsent draft.</summary>
    public bool IsDraft => Status == "draft";
}

/// <summary>
/// A count opened for writing rather than read back: which shop it is for and the lines so far.
/// </summary>
public sealed record CountDraft
{
    public required string ShopUuid { get; init; }

    /// <summary>Identifies the draft across edits.</summary>
    public string? Uuid { get; init; }

    /// <summary>The counted lines, in the order they were keyed.</summary>
    public required IReadOnlyList<CountLine> Lines { get; init; }

    public string? Note { get; init; }
}
