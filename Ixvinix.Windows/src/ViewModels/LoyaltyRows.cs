/*
 * Wraps loyalty members and ledger entries as read-only rows whose properties are preformatted
 * text and flags for list and detail bindings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Loyalty;

namespace Ixvinix.Windows.ViewModels;

/// <summary>A loyalty member flattened for the list.</summary>
public sealed record LoyaltyMemberRow(LoyaltyMember Member)
{
    public string Name => Member.Name;
    public string Phone => Member.Phone ?? string.Empty;
    public string PhoneText => string.IsNullOrWhiteSpace(Member.Phone) ? "—" : Member.Phone!;
    /// <summary>
    /// N0 with the invariant culture adds comma grouping, so 1234 becomes "1,234 pts".
    /// </summary>
    public string Points => Member.Points.ToString("N0", System.Globalization.CultureInfo.InvariantCulture) + " pts";
}

/// <summary>One ledger entry flattened for the member detail pane.</summary>
public sealed record LoyaltyEntryRow(LoyaltyEntry Entry)
{
    /// <summary>
    /// Only positive values get an explicit plus sign; negatives keep their own minus, so 25 gives
    /// "+25", -10 gives "-10" and 0 gives "0".
    /// </summary>
    public string Points => (Entry.Points > 0 ? "+" : string.Empty) +
                            Entry.Points.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
    /// <summary>
    /// A stored note wins even when it is empty; any type other than earn or redeem reads as a
    /// correction.
    /// </summary>
    public string Note => Entry.Note ?? (Entry.Type switch { "earn" => "Points given", "redeem" => "Points used", _ => "Points corrected" });
    public string When => Format.DayAndTime(Entry.At);
    /// <summary>
    /// For a zero-point entry, both IsGain and IsLoss are false.
    /// </summary>
    public bool IsGain => Entry.Points > 0;
    public bool IsLoss => Entry.Points < 0;
}
