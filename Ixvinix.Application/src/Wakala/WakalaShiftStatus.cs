/*
 * Defines the three lowercase strings used as a wakala shift's status.
 */
namespace Ixvinix.Application.Wakala;

/// <summary>Shift lifecycle status values.</summary>
public static class WakalaShiftStatus
{
    public const string Active = "active";
    public const string Closed = "closed";
    public const string Reconciled = "reconciled";
}
