using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Wakala;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One wallet on the opening list — which wallets the shop works with is set in the back office;
/// the till only carries the conversation about how much each one holds right now.
/// </summary>
public sealed partial class WakalaWalletRow : ObservableObject
{
  public WakalaWalletRow(WakalaWallet wallet) { Wallet = wallet; Active = wallet.Active; }

  public WakalaWallet Wallet { get; }

  public string Name => Wallet.Name;

  [ObservableProperty] public partial bool Active { get; set; }
}

/// <summary>
/// One wallet at the opening float, prefilled with what the wallet ended its last shift with.
/// </summary>
public sealed partial class WakalaOpeningRow : ObservableObject
{
  public WakalaOpeningRow(WakalaWallet wallet, decimal? last)
  {
    Wallet = wallet;
    // NaN marks a wallet with no previous shift, so the entry starts empty rather than at zero and
    // the shop has to count it.
    Amount = last is { } value ? (double)value : double.NaN;
    Hint = last is { } cash
      ? Localization.Strings.T("Last shift ended with {0}", Format.Money(cash))
      : Localization.Strings.T("First shift: count it");
  }

  public WakalaWallet Wallet { get; }

  public string Name => Wallet.Name;

  public string Hint { get; }

  [ObservableProperty] public partial double Amount { get; set; }
}

/// <summary>One wallet's standing on a shift running right now: what it opened with, what has
/// already been sent through it, what should be left, and — once the shop counts in — whether that
/// matches.</summary>
public sealed partial class WakalaBalanceRow : ObservableObject
{
  public WakalaBalanceRow(WakalaShift shift, WakalaBalance balance)
  {
    Balance = balance;
    Opening = Format.Money(balance.Opening);
    // Net of the movements recorded for this wallet, shown with an explicit sign.
    Recorded = Signed(shift.RecordedFor(balance.WalletName));
    var expected = shift.ExpectedByRecords(balance);
    ExpectedAmount = expected;
    Expected = Format.Money(expected);
    Counted = balance.Closing is { } closing ? Format.Money(closing) : "—";
    // Counted minus expected: counted 950 against expected 1,000 shows "−" followed by 50; empty
    // until a closing count exists.
    Difference = balance.Closing is { } counted ? Signed(counted - expected) : string.Empty;
    // Short only when the count falls below expected; a surplus is not flagged.
    IsShort = balance.Closing is { } c && c < expected;

    // The count starts at what the records say should be there.
    CountAmount = (double)expected;

    // The live estimate, kept beside the two amounts everyone agrees on rather than instead of them.
    var live = shift.Expected(balance);
    // The live figure comes from shift.Expected, which is separate from ExpectedByRecords, so Now
    // and Expected can differ.
    Now = Format.Money(live);
    // Change is measured against the opening float: opening 500 and live 420 gives "−" followed by
    // 80, with IsDown true.
    Change = Signed(live - balance.Opening);
    IsDown = live < balance.Opening;

    OpeningLine = Localization.Strings.T("Opening {0}", Format.Money(balance.Opening));
  }

  public string Now { get; }

  public string Change { get; }

  public bool IsDown { get; }

  public string OpeningLine { get; }

  public WakalaBalance Balance { get; }

  /// <summary>
  /// The amount entered for this wallet on the count — starts at <see cref="ExpectedAmount"/> and
  /// stays freely editable.
  /// </summary>
  [ObservableProperty] public partial double CountAmount { get; set; }

  public string Name => Balance.WalletName;

  public string Opening { get; }

  public string Recorded { get; }

  /// <summary>
  /// The number behind <see cref="Expected"/>, kept beside the formatted string.
  /// </summary>
  public decimal ExpectedAmount { get; }

  public string Expected { get; }

  public string Counted { get; }

  public string Difference { get; }

  public bool IsShort { get; }

  /// <summary>
  /// Uses the minus sign U+2212 rather than a hyphen, and formats the absolute amount so the money
  /// format never adds a second sign; zero is shown unsigned.
  /// </summary>
  private static string Signed(decimal amount) => amount switch { > 0 => "+" + Format.Money(amount), < 0 => "−" + Format.Money(-amount), _ => Format.Money(0m) };
}

/// <summary>One money movement on the record of a shift running right now.</summary>
public sealed record WakalaMovementRow(WakalaMovement Movement, bool CanChange = false)
{
  /// <summary>Whether this row may still be edited here.</summary>
  public bool CanChange { get; init; } = CanChange;

  /// <summary>
  /// Only the exact, case-sensitive direction "income" counts as money in; every other value is
  /// shown as money out.
  /// </summary>
  public bool IsIn => Movement.Direction == "income";

  public string Amount => (IsIn ? "+" : "−") + Format.Money(Movement.Amount);

  public string Title => Movement.Description is { Length: > 0 } description
    ? $"{Movement.Category} · {description}" : Movement.Category;

  /// <summary>
  /// The time is converted to local and formatted with the invariant culture so it always reads as
  /// 24-hour HH:mm.
  /// </summary>
  public string Detail => $"{Movement.PaymentSource} · {Movement.At.ToLocalTime().ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture)}";
}
