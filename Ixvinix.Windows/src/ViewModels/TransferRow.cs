using Ixvinix.Application.Transfers;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One sent-or-received stock transfer for a list row: the other shop's
/// name is composed here once, and the quantity shows with a minus when it
/// went out and a plus when it came in.
/// </summary>
public sealed record TransferRow(TransferEntry Entry)
{
    public string Product => Entry.ProductName;

    public string Direction => Entry.IsOutgoing
        ? Strings.T("Sent to {0}", Entry.OtherShopName)
        : Strings.T("Received from {0}", Entry.OtherShopName);

    /// <summary>
    /// The minus is the Unicode minus sign, not a hyphen, so it lines up with the plus.
    /// </summary>
    public string Quantity => (Entry.IsOutgoing ? "−" : "+") + Format.Quantity(Entry.Quantity);

    public string WayText => Entry.IsOutgoing ? Strings.T("Sent") : Strings.T("Received");

    public string OtherShop => Entry.OtherShopName;

    public bool IsOutgoing => Entry.IsOutgoing;

    public string DateText => Format.DayAndTime(Entry.At);

    /// <summary>
    /// A blank note shows a dash so the column is never empty.
    /// </summary>
    public string NoteText => string.IsNullOrWhiteSpace(Entry.Note) ? "—" : Entry.Note;

    public string When =>
        Format.DayAndTime(Entry.At)
        + (Entry.Note is { Length: > 0 } note ? " · " + note : string.Empty);
}
