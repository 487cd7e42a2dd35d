using Ixvinix.Application.Auth;

namespace Ixvinix.Application.Records;

/// <summary>What it decides: when a shop's own recorded work stops being changed —
/// and how far over that line it can still be changed where a permission allows it.</summary>
public static class EditWindow
{
    /// <summary>The permission that lets a recorded sale be changed on the day after the one it was made.</summary>
    public const string Sale = "EDIT_SALE_AFTER_DAY_PASSED";

    /// <summary>The same permission for a recorded return.</summary>
    public const string SaleReturn = "EDIT_RETURN_AFTER_DAY_PASSED";

    /// <summary>The same permission for a recorded purchase.</summary>
    public const string Purchase = "EDIT_PURCHASE_AFTER_DAY_PASSED";

    /// <summary>The same permission for an expense.</summary>
    public const string Expense = "EDIT_EXPENSE_AFTER_DAY_PASSED";

    /// <summary>Whether a recorded piece of work may be changed: on its own day, or on the day after where the session
    /// holds the grace permission. Both days are local calendar dates, not a fixed 24 hours.</summary>
    public static bool CanEdit(DateTimeOffset at, DateTimeOffset now, SessionState session, string gracePermission)
    {
        ArgumentNullException.ThrowIfNull(session);
        var day = Day(at);
        var today = Day(now);
        // The record's day is compared with today by local calendar date. A day later than today
        // also passes. For example, with a sale at 23:00 on 9 March and now 08:00 on 10 March, the
        // sale is yesterday's and needs the grace permission. By 11 March it is closed to
        // everyone.
        return day >= today || (day == today.AddDays(-1) && session.Can(gracePermission));
    }

    /// <summary>A recorded sale may be taken off entirely only while its day is still the day it was made.
    /// Same calendar-day rule as <see cref="CanEdit"/>.</summary>
    public static bool CanDelete(DateTimeOffset at, DateTimeOffset now) => Day(at) >= Day(now);

    /// <summary>Whether a recorded piece of work may be put on a different day at all: only on the day it
    /// happened, and only with the given permission.</summary>
    public static bool CanMoveDate(DateTimeOffset at, DateTimeOffset now, SessionState session, string permission)
    {
        ArgumentNullException.ThrowIfNull(session);
        // Even a permitted move is refused once the record's day has passed. The grace permission
        // does not reach here.
        return Day(at) >= Day(now) && session.Can(permission);
    }

    /// <summary>Why a day cannot be <paramref name="wanted"/>, when it cannot: nothing has happened in the future,
    /// and nothing earlier than the day the shop was opened has anywhere to be filed. Either <c>null</c> means it may.</summary>
    public static string? DateProblem(DateOnly wanted, DateTimeOffset now, DateTimeOffset? shopCreated)
    {
        // Today is allowed, because only dates after today are rejected.
        if (wanted > Day(now))
        {
            return "That date is in the future.";
        }

        // The opening day itself is allowed, because only dates strictly before it are rejected.
        // Without a creation date there is no lower bound.
        if (shopCreated is { } opened && wanted < Day(opened))
        {
            return "That date is before this shop was created.";
        }

        return null;
    }

    /// <summary>What is shown under a record the window has closed on: either that the day has closed, or that
    /// it was yesterday's — which is the one the permission reaches. Empty while the record may still be changed.</summary>
    public static string ClosedMessage(DateTimeOffset at, DateTimeOffset now, SessionState session, string gracePermission)
    {
        if (CanEdit(at, now, session, gracePermission))
        {
            return string.Empty;
        }

        // This repeats the yesterday test from CanEdit. Reaching here on yesterday's record means
        // the grace permission was missing.
        return Day(at) == Day(now).AddDays(-1)
            ? "This is yesterday's. Only someone allowed to edit past days can change it."
            : "This day has closed, so it can no longer be changed. Record a return or a correction instead.";
    }

    /// <summary>
    /// ToLocalTime uses the machine's time zone. The same instant can therefore fall on different
    /// days on tills set to different zones.
    /// </summary>
    private static DateOnly Day(DateTimeOffset value) => DateOnly.FromDateTime(value.ToLocalTime().DateTime);
}
