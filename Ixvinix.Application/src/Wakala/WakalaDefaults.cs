namespace Ixvinix.Application.Wakala;

/// <summary>The fixed choices for the wakala shift and movement lists.</summary>
public static class WakalaDefaults
{
    /// <summary>Wallets a wakala business runs — cash on hand plus the operators it transacts through.</summary>
    public static IReadOnlyList<string> Wallets { get; } =
    [
        "Cash", "M-PESA", "MIXX BY YAS", "AIRTEL MONEY", "HALOPESA",
        "TPESA", "SELCOM", "NMB WAKALA", "CRDB WAKALA"
    ];

    /// <summary>Categories offered when money goes out — fees, transport, supplies.</summary>
    public static IReadOnlyList<string> ExpenseCategories { get; } =
    [
        "Transport", "Food", "Airtime", "Electricity", "Bank Charges",
        "Mobile Money Charges", "Supplies", "Other"
    ];

    /// <summary>Categories offered when money comes in outside the wallet float.</summary>
    public static IReadOnlyList<string> IncomeCategories { get; } =
    [
        "Owner Deposit", "Commission", "Float Top-up", "Refund Received", "Other"
    ];

    /// <summary>True when the business is a wakala and gets the shift / income-movement surface.</summary>
    public static bool IsWakala(string? businessType)
    {
        // A null business type is treated as not a wakala.
        if (businessType is not { } type)
        {
            return false;
        }

        // This is a substring test with case ignored, so a type such as "Wakala Agent" or "MOBILE
        // MONEY SHOP" matches. Any type containing either phrase gets the wakala surface.
        return type.Contains("wakala", StringComparison.OrdinalIgnoreCase)
               || type.Contains("mobile money", StringComparison.OrdinalIgnoreCase);
    }
}
