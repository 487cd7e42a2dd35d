namespace Ixvinix.Application.Notifications;

/// <summary>
/// One record a message may be attached to — its label, and the person it is about.
/// </summary>
public sealed record AttachmentChoice(string Uuid, string Label, string Sub);

/// <summary>
/// The records a message may be attached to: a sale, purchase, return, expense,
/// product, transfer, supplier, customer, debt or shift.
/// </summary>
public sealed record Attachment(string Type, string Uuid, string Label)
{
    /// <summary>The record kinds, keyed by what an action url names them.</summary>
    public static IReadOnlyList<(string Type, string Name)> Kinds { get; } =
    [
        ("sales", "Sale"),
        ("purchases", "Purchase"),
        ("returns", "Return"),
        ("expenses", "Expense"),
        ("products", "Product"),
        ("transfers", "Transfer"),
        ("suppliers", "Supplier"),
        ("customers", "Customer"),
        ("debts", "Debt"),
        ("shifts", "Shift")
    ];

    /// <summary>The name of a record kind, for a button.</summary>
    public static string KindName(string type)
        => Kinds.FirstOrDefault(kind => kind.Type == type).Name ?? "Record";

    /// <summary>Where a recipient is taken — tagged, by kind, to the record.</summary>
    public string ActionUrl => $"/tagged/{Type}/{Uuid}";

    /// <summary>The button's words.</summary>
    public string ActionLabel => "View " + KindName(Type).ToLowerInvariant();

    /// <summary>The attachment an action url names, or <c>null</c>.</summary>
    public static Attachment? FromActionUrl(string? url)
    {
        // The prefix test is ordinal and case-sensitive, so "/Tagged/..." is not an attachment.
        if (url is null || !url.StartsWith("/tagged/", StringComparison.Ordinal))
        {
            return null;
        }

        // A trailing slash makes an empty third segment, so "/tagged/sales/abc/" is rejected.
        var parts = url["/tagged/".Length..].Split('/');
        // The list pattern needs exactly two non-empty segments: "/tagged/sales/abc" gives an
        // attachment, while "/tagged/sales/abc/x" or "/tagged//abc" give null.
        return parts is [{ Length: > 0 } type, { Length: > 0 } uuid]
            ? new Attachment(type, uuid, KindName(type))
            : null;
    }
}

/// <summary>
/// A staff member one may address a message to — everyone on the account, so a cashier is
/// not limited to the supervisor.
/// </summary>
public sealed record TeamMember(int Id, string Name, string Email);
