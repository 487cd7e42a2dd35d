
namespace Ixvinix.Application.StockCounts;

/// <summary>Result of recording a physical count: <c>Moved</c> is how many lines were
/// actually changed on hand - a line already matching its system figure is left alone.</summary>
public sealed record CountResult(bool Succeeded, string? Uuid = null, string? Error = null, int Moved = 0)
{
    /// <summary>
    /// A failure always carries its error, with no uuid and Moved left at zero.
    /// </summary>
    public static CountResult Failed(string error) => new(false, Error: error);
}

/// <summary>Pure counting rules, shared so the dialog and the service agree.</summary>
public static class CountRules
{
    public const int MaxNote = 1000;

    /// <summary>Why this count cannot be recorded, or <c>null</c> when it can.
    /// &quot;Nothing counted&quot; means an empty read, not one where every line equals
    /// the system - counting honestly and landing on the same numbers is a normal
    /// stock take.</summary>
    public static string? Validate(CountDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        // An empty draft is the one case treated as nothing counted, and it is checked before any
        // line is looked at.
        if (draft.Lines.Count == 0)
            return "Count at least one product.";

        foreach (var line in draft.Lines)
        {
            // Zero is a valid count and means the shelf was found empty; only negative figures are
            // refused.
            if (line.Counted < 0)
                return $"{line.ProductName} cannot be counted below zero.";

            // A fractional count on a whole-unit product is rejected, so 2.5 fails while 2.0
            // passes because truncating it changes nothing.
            if (!line.DecimalAllowed && line.Counted != decimal.Truncate(line.Counted))
                return $"{line.ProductName} is counted in whole units, so it cannot be {line.Counted:0.###}.";
        }

        // A null note is allowed; only a note longer than MaxNote characters is refused.
        if (draft.Note is not null && draft.Note.Length > MaxNote)
            return $"Keep the note under {MaxNote} characters.";

        return null;
    }
}
