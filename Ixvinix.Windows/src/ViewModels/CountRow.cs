using System.Globalization;
using System.Text;
using Ixvinix.Application.StockCounts;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One row in the stock counts list.</summary>
public sealed record CountRow(CountEntry Count)
{
    /// <summary>The journal reference.</summary>
    public string Reference => Count.Reference;

    /// <summary>The state of the count.</summary>
    public string Status => Count.Status switch
    {
        "completed" => "Applied",
        "cancelled" => "Cancelled",
        _ => "Draft",
    };

    /// <summary>Condition line about the count.</summary>
    public string Detail => new StringBuilder()
        .Append(Count.CountedAt is { } applied
            ? Ixvinix.Windows.Localization.Strings.T("Applied {0}", Format.DayAndTime(applied))
            : Ixvinix.Windows.Localization.Strings.T("Started {0}", Format.DayAndTime(Count.At)))
        .Append(" · ")
        .Append(Count.LineCount == 1 ? "1 product" : Count.LineCount.ToString(CultureInfo.InvariantCulture) + " products")
        .Append(" · ")
        .Append(Count.DifferCount == 0 ? "all as expected" : Count.DifferCount.ToString(CultureInfo.InvariantCulture) + " differ")
        .Append(Count.IsPending ? " · not synced yet" : string.Empty)
        .ToString();

    /// <summary>Signed cost value of the overage and shortage, empty until something differs.</summary>
    public string Value => Count.VarianceValue == 0m
        ? string.Empty
        : (Count.VarianceValue > 0 ? "+" : "−") + Format.Money(Math.Abs(Count.VarianceValue)) + " at cost";

    /// <summary>The reason the count was done.</summary>
    public string Note => Count.Note;

    /// <summary>True until the count is applied or cancelled.</summary>
    public bool IsDraft => Count.IsDraft;

    /// <summary>True unless the count has been applied.</summary>
    public bool CanDelete => Count.Status != "completed";

    /// <summary>When the count was started, for the inspector grid.</summary>
    public string StartedText => Format.DayAndTime(Count.At);

    /// <summary>When the count was applied, em dash while a draft.</summary>
    public string AppliedText => Count.CountedAt is { } applied ? Format.DayAndTime(applied) : "—";

    /// <summary>Products counted.</summary>
    public string ProductsText => Count.LineCount.ToString("N0", CultureInfo.CurrentCulture);

    /// <summary>Products that came out differently.</summary>
    public string DifferText => Count.DifferCount.ToString("N0", CultureInfo.CurrentCulture);

    /// <summary>Value of the overage and shortage, em dash while nothing differs.</summary>
    public string ValueText => Value.Length == 0 ? "—" : Value;

    /// <summary>The recorded note, em dash when there is none.</summary>
    public string NoteText => string.IsNullOrWhiteSpace(Count.Note) ? "—" : Count.Note;

    /// <summary>True while the count has not been accepted by the backoffice.</summary>
    public bool IsPending => Count.IsPending;
}
