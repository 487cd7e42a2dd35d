namespace Ixvinix.Application.Quotations;

/// <summary>
/// The persisted values of a quote's status — the canonical definitions; the store's
/// migration, the facade, and the page all read them from here. (Unlike terminals, quotes
/// have no engineering seed, so the strings are normative.)
/// </summary>
public static class QuoteStatuses
{
    /// <summary>
    /// These strings are stored; changing one orphans rows already saved with the old value.
    /// </summary>
    public const string Draft = "draft";
    public const string Sent = "sent";
    public const string Accepted = "accepted";
    public const string Declined = "declined";
    public const string Expired = "expired";

    /// <summary>Still editable and pricing-relevant: a draft being prepared, or sent and awaited.</summary>
    public static bool IsOpen(string? status) => status is null or Draft or Sent;

    /// <summary>The shown label of a persisted value.</summary>
    public static string Label(string? status) => status switch
    {
        Sent => "Sent",
        Accepted => "Accepted",
        Declined => "Declined",
        Expired => "Expired",
        _ => "Draft"
    };
}
