/*
 * Wraps a shift as display text for history rows and derives its cash variance; a second record
 * carries one named report value.
 */
using System.Linq;
using Ixvinix.Application.Wakala;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

// Display rows for the Wakala shift history and management report.
public sealed record WakalaShiftRow(WakalaShift Shift)
{
    public string Title => Shift.EmployeeName + " · " + Shift.ShiftLabel;
    public string When => Format.DayAndTime(Shift.StartedAt);
    public string Summary => Strings.T("Opened {0} · closed {1} · in {2} · out {3}",
        Format.Money(Shift.TotalOpening), Format.Money(Shift.TotalClosing),
        Format.Money(Shift.TotalIncome), Format.Money(Shift.TotalExpenses));

    /// <summary>
    /// Sums closing minus expected for each balance; a balance with no closing counts as expected
    /// and adds zero. Closing 90 against expected 100 gives -10.
    /// </summary>
    public decimal Variance => Shift.Balances.Sum(b => (b.Closing ?? Shift.ExpectedByRecords(b)) - Shift.ExpectedByRecords(b));
    /// <summary>
    /// A negative variance is shown as a positive amount, so -10 reads as short by 10.
    /// </summary>
    public string VarianceText => Variance switch { < 0 => Strings.T("Short by {0}", Format.Money(-Variance)), > 0 => Strings.T("Over by {0}", Format.Money(Variance)), _ => Strings.T("Balanced") };
    public bool IsShort => Variance < 0;
}

public sealed record WakalaReportLine(string Name, string Value, bool IsDown);
