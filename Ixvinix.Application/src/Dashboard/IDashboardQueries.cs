namespace Ixvinix.Application.Dashboard;

/// <summary>
/// Every dashboard figure for one shop and one period, so the period the owner
/// switches to is the period every card uses.
/// </summary>
public interface IDashboardQueries
{
    /// <summary>
    /// Loads every card's figures for the same period, so switching the period never leaves two
    /// cards covering different spans.
    /// </summary>
    Task<DashboardSnapshot> LoadAsync(string shopUuid, DashboardPeriod period, CancellationToken cancellationToken = default);
}

/// <summary>The span of time the dashboard figures cover.</summary>
public enum DashboardPeriod
{
    /// <summary>
    /// Daily, Weekly and Monthly are the only spans the dashboard offers.
    /// </summary>
    Daily,
    Weekly,
    Monthly,
}
