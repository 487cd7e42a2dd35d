/*
 * Turns one stock adjustment entry into read-only display strings and flags for a ledger row,
 * computing each value from the entry on every read.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One row in the stock-movement ledger.</summary>
public sealed record AdjustmentRow(StockAdjustmentEntry Entry)
{
    public string ProductName => Entry.ProductName;
    public string When => Format.DayAndTime(Entry.At);
    public string TypeText => AdjustmentTypes.Label(Entry.AdjustmentType);
    /// <summary>Signed change, e.g. "+12 pcs" / "−1 pcs".</summary>
    public string ChangeText
    {
        get
        {
            // Any delta that is not positive, zero included, gets the minus sign; e.g. −1 gives
            // "−" plus Quantity(1, unit).
            var sign = Entry.Delta > 0m ? "+" : "−";
            return sign + Format.Quantity(Math.Abs(Entry.Delta), Entry.UnitSymbol);
        }
    }
    /// <summary>"on hand: 5 → 7 pcs".</summary>
    public string BeforeAfterText => $"{Format.Quantity(Entry.PreviousQuantity, null)} → {Format.Quantity(Entry.NextQuantity, Entry.UnitSymbol)}";
    /// <summary>
    /// A zero delta makes both IsIncrease and IsDecrease false.
    /// </summary>
    public bool IsIncrease => Entry.Delta > 0m;
    public bool IsDecrease => Entry.Delta < 0m;
    public bool IsPending => Entry.IsPending;
}
