using Ixvinix.Application.Auth;

namespace Ixvinix.Application.Reports;

/// <summary>The sales report for a date range, computed from the local POS database.</summary>
public interface IReports
{
    /// <summary>
    /// Tallies the shop's completed sales over an optional range.
    /// </summary>
    Task<SalesReport> LoadAsync(string shopUuid, DateTimeOffset? rangeStart, DateTimeOffset? rangeEnd, CancellationToken cancellationToken = default);

    /// <summary>Every catalogue entry openable for the shop, narrowed to those the plan allows when one is given.</summary>
    Task<IReadOnlyList<ReportDefinition>> AvailableAsync(
        string shopUuid, SessionPlan? plan = null, CancellationToken cancellationToken = default);

    /// <summary>One catalogue entry's table.</summary>
    Task<ReportTable> RunAsync(string shopUuid, string reportKey, DateTimeOffset? rangeStart,
        DateTimeOffset? rangeEnd, CancellationToken cancellationToken = default);
}
