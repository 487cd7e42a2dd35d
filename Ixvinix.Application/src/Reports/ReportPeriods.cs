using Ixvinix.Application.Sales;

namespace Ixvinix.Application.Reports;

/// <summary>Resolves a <see cref="SalePeriod"/> to the dates it spans and to the period before it.</summary>
public static class ReportPeriods
{
    /// <summary>Resolves a period to the dates it spans.</summary>
    /// <param name="period">The period wanted.</param>
    /// <param name="now">The moment to resolve from, in the local offset.</param>
    /// <param name="from">The start of a custom range; used only by <see cref="SalePeriod.CustomRange"/>.</param>
    /// <param name="to">The end of a custom range; used only by <see cref="SalePeriod.CustomRange"/>.</param>
    /// <returns>The start and end of the period, each null where the period has no end of its own.</returns>
    public static (DateTimeOffset? From, DateTimeOffset? To) Resolve(SalePeriod period, DateTimeOffset now, DateTimeOffset? from = null, DateTimeOffset? to = null)
    {
        // Midnight of the current day, kept in the caller's offset so every boundary lies in the
        // same local day.
        var today = new DateTimeOffset(now.Date, now.Offset);
        // Steps back to Monday: Sunday gives (0 + 6) % 7 = 6 days back, Wednesday gives (3 + 6) %
        // 7 = 2.
        var thisWeek = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        // Built from the date parts, so the month starts at local midnight of its first day.
        var thisMonth = new DateTimeOffset(new DateTime(now.Year, now.Month, 1), now.Offset);

        return period switch
        {
            SalePeriod.Today => (today, today.AddDays(1)),
            SalePeriod.Yesterday => (today.AddDays(-1), today),
            SalePeriod.ThisWeek => (thisWeek, thisWeek.AddDays(7)),
            SalePeriod.LastWeek => (thisWeek.AddDays(-7), thisWeek),
            SalePeriod.ThisMonth => (thisMonth, thisMonth.AddMonths(1)),
            SalePeriod.LastMonth => (thisMonth.AddMonths(-1), thisMonth),
            SalePeriod.CustomRange => (from, to),
            _ => (null, null),
        };
    }

    /// <summary>Returns the period immediately before the one given: the calendar month before for a month, otherwise the equally long stretch before it.</summary>
    /// <param name="period">The period wanted.</param>
    /// <param name="now">The moment to resolve from, in the local offset.</param>
    /// <param name="from">The start of a custom range; used only by <see cref="SalePeriod.CustomRange"/>.</param>
    /// <param name="to">The end of a custom range; used only by <see cref="SalePeriod.CustomRange"/>.</param>
    /// <returns>The start and end of the previous period, or null where the period has no defined previous one.</returns>
    /// <remarks>A month is compared to the whole calendar month before it, because months differ in length; a day, a week and a custom range are compared to the equally long stretch before them.</remarks>
    public static (DateTimeOffset From, DateTimeOffset To)? Previous(SalePeriod period, DateTimeOffset now, DateTimeOffset? from = null, DateTimeOffset? to = null)
    {
        var (start, end) = Resolve(period, now, from, to);
        // A period missing either end, including a custom range given only one date, has no
        // previous period.
        if (start is not { } s || end is not { } e)
            return null;

        // Months differ in length, so for a month the previous one is the whole calendar month
        // before: March 1 to April 1 compares with February 1 to March 1. Other periods take the
        // same length back, so a week from Monday the 8th compares with Monday the 1st to the 8th.
        return period is SalePeriod.ThisMonth or SalePeriod.LastMonth
            ? (s.AddMonths(-1), s)
            : (s - (e - s), s);
    }

    /// <summary>Names the period immediately before the one given, for a comparison's label.</summary>
    /// <param name="period">The period wanted.</param>
    /// <returns>A short phrase naming the previous period.</returns>
    public static string PreviousName(SalePeriod period) => period switch
    {
        SalePeriod.Today => "yesterday",
        SalePeriod.Yesterday => "the day before",
        SalePeriod.ThisWeek => "last week",
        SalePeriod.LastWeek => "the week before",
        SalePeriod.ThisMonth => "last month",
        SalePeriod.LastMonth => "the month before",
        _ => "the period before",
    };
}
