namespace Ixvinix.Application.Quotations;

/// <summary>Quotes the company has made, and the lines behind each one.</summary>
public interface IQuotations
{
    /// <summary>Every quote for the shop.</summary>
    Task<IReadOnlyList<QuoteEntry>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>One quote's lines.</summary>
    Task<IReadOnlyList<QuoteLine>> LinesAsync(string shopUuid, string quoteUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Saves a quote and rewrites its lines, each recomputed locally so a pasted total
    /// cannot disagree with its line. Creates a new quote when the uuid is blank.
    /// </summary>
    Task<QuoteResult> SaveAsync(QuoteDraft draft, CancellationToken cancellationToken = default);

    /// <summary>
    /// Moves a quote to a new status.
    /// </summary>
    Task<QuoteResult> SetStatusAsync(string shopUuid, string quoteUuid, string status,
        CancellationToken cancellationToken = default);

    /// <summary>Removes a quote and its lines.</summary>
    Task<QuoteResult> DeleteAsync(string shopUuid, string quoteUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Flags every unresolved quote whose valid-until date has passed, as expired — run on
    /// opening the screen, since expiry is a date comparison rather than an event that fires.
    /// </summary>
    Task<int> ExpireLapsedAsync(string shopUuid, DateOnly today, CancellationToken cancellationToken = default);
}
