/*
 * Turns decimals, dates, counts, permissions and filter state into the text, Visibility, Style,
 * Brush or image values that XAML bindings show. Money and quantities are formatted with the
 * invariant culture, while dates use the current culture and local time. The static ShortNumbers
 * and ImageBaseUri are shared, mutable state that is read on each call, so a change affects only
 * later formatting. Most helpers build on one another: Currency and Headline on Money, Stock on
 * Quantity, and the permission helpers on SessionState.Can.
 */
using System.Globalization;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Pricing;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>Money and stock are formatted the same everywhere, so figures always agree.</summary>
public static class Format
{
    /// <summary>
    /// Rounds to whole units with comma grouping, so 1234.56m gives "1,235".
    /// </summary>
    public static string Money(decimal amount) => amount.ToString("#,##0", CultureInfo.InvariantCulture);

    /// <summary>
    /// Shows at most three decimals and drops trailing zeros, so 2.500m gives "2.5", 3m gives "3"
    /// and 1.23456m gives "1.235".
    /// </summary>
    public static string Quantity(decimal quantity) => quantity.ToString("0.###", CultureInfo.InvariantCulture);

    /// <summary>
    /// A null or blank symbol falls back to the bare number; otherwise the symbol is trimmed, so
    /// 2.5m with " kg " gives "2.5 kg".
    /// </summary>
    public static string Quantity(decimal quantity, string unitSymbol) =>
        string.IsNullOrWhiteSpace(unitSymbol) ? Quantity(quantity) : $"{Quantity(quantity)} {unitSymbol.Trim()}";

    public static string Stock(decimal quantity, string unitSymbol) =>
        $"{Quantity(quantity, unitSymbol)} in stock";

    /// <summary>
    /// Items that do not track stock show the localized word instead, and the quantity is ignored.
    /// </summary>
    public static string Stock(decimal quantity, string unitSymbol, bool tracksStock) =>
        tracksStock ? Stock(quantity, unitSymbol) : Strings.T("Service");

    /// <summary>
    /// The prefix is fixed and does not depend on culture or on the shop's currency.
    /// </summary>
    public static string Currency(decimal amount) => $"TZS {Money(amount)}";

    /// <summary>
    /// When set, headline figures of a thousand or more are shortened with K, M, B or T.
    /// </summary>
    public static bool ShortNumbers { get; set; }

    /// <summary>
    /// Reads ShortNumbers each time, so toggling it changes the next rendering.
    /// </summary>
    public static string Headline(decimal amount) => Headline(amount, ShortNumbers);

    public static string Headline(decimal amount, bool shortened)
    {
        // The threshold is tested on the absolute value, so large negatives are shortened too.
        var magnitude = Math.Abs(amount);
        if (!shortened || magnitude < 1000m)
            return Currency(amount);

        // The arms run from largest to smallest, so the first match picks the biggest unit that
        // fits.
        var (divisor, letter) = magnitude switch
        {
            >= 1_000_000_000_000m => (1_000_000_000_000m, "T"),
            >= 1_000_000_000m => (1_000_000_000m, "B"),
            >= 1_000_000m => (1_000_000m, "M"),
            _ => (1000m, "K"),
        };
        // The signed amount is divided, so the sign is kept. 1,234,567m gives "TZS 1.2M", while
        // 999,950m stays in the K arm and rounds to "TZS 1000K".
        var shortFigure = (amount / divisor).ToString("0.#", CultureInfo.InvariantCulture);
        return $"TZS {shortFigure}{letter}";
    }

    /// <summary>
    /// Uses two decimals, unlike Quantity's three.
    /// </summary>
    public static string Sold(decimal quantity) => $"{quantity.ToString("0.##", CultureInfo.InvariantCulture)} sold";

    public static string Remaining(decimal quantity) => $"{Quantity(quantity)} left";

    /// <summary>Shown when a list has nothing to show in it; never together with the list itself.</summary>
    public static Visibility WhenEmpty(int count) => count == 0 ? Visibility.Visible : Visibility.Collapsed;

    public static Visibility WhenAny(int count) => count > 0 ? Visibility.Visible : Visibility.Collapsed;

    public static Visibility WhenPositive(decimal amount) =>
        amount > 0 ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// True only when both flags are false.
    /// </summary>
    public static bool WhenNeither(bool first, bool second) => !first && !second;

    public static Visibility WhenText(string? text) =>
        string.IsNullOrWhiteSpace(text) ? Visibility.Collapsed : Visibility.Visible;

    /// <summary>
    /// Null collapses, but zero counts as set and shows.
    /// </summary>
    public static Visibility WhenSet(int? value) => value.HasValue ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>Null stops at zero, so a download that has not begun reports no bytes.</summary>
    public static double Progress(int? percent) => percent ?? 0;

    // ---- Permissions, as binding converters ----

    public static Visibility Allowed(SessionState session, string permission) =>
        session?.Can(permission) == true ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// Reads Access.Current on every call. A null session collapses, because the null-conditional
    /// call yields null rather than true.
    /// </summary>
    public static Visibility Allowed(string permission) => Allowed(Access.Current, permission);

    /// <summary>Collapses unless <paramref name="rule"/> holds too.</summary>
    public static Visibility AllowedAnd(bool rule, string permission) =>
        rule ? Allowed(permission) : Visibility.Collapsed;

    /// <summary>
    /// A false rule collapses without checking the permission.
    /// </summary>
    public static Visibility AllowedWhen(SessionState session, string permission, bool rule) =>
        rule ? Allowed(session, permission) : Visibility.Collapsed;

    /// <summary>
    /// The inverse of AllowedWhen: a true rule collapses, and the permission is checked only when
    /// the rule is false.
    /// </summary>
    public static Visibility AllowedUnless(SessionState session, string permission, bool rule) =>
        rule ? Visibility.Collapsed : Allowed(session, permission);

    /// <summary>
    /// Looks up the theme brush by key on each call and picks the critical fill when the value is
    /// short.
    /// </summary>
    public static Brush ShortBrush(bool isShort) => (Brush)Microsoft.UI.Xaml.Application.Current.Resources[
        isShort ? "SystemFillColorCriticalBrush" : "TextFillColorPrimaryBrush"];

    public static Visibility WhenFalse(bool value) => value ? Visibility.Collapsed : Visibility.Visible;

    public static bool HasText(string? text) => !string.IsNullOrWhiteSpace(text);

    public static bool Not(bool value) => !value;

    public static IReadOnlyList<string> AssignableRoles => MemberRoles.Assignable;

    public static string ShopLine(string location, string phone, string currency)
    {
        // Blank parts are dropped before joining, so there are no doubled separators: "Town", "",
        // "TZS" gives "Town · TZS".
        var line = string.Join(" · ", new[] { location, phone, currency }
            .Where(part => !string.IsNullOrWhiteSpace(part)));
        // When every part is blank, the placeholder is shown instead of an empty line.
        return line.Length > 0 ? line : "No details yet";
    }

    /// <summary>
    /// Fixed maps to index 1, and every other discount type maps to 0.
    /// </summary>
    public static int DiscountTypeIndex(DiscountType type) => type == DiscountType.Fixed ? 1 : 0;

    public static Uri? ImageBaseUri { get; set; }

    public static ImageSource? Thumbnail(string storedPath)
    {
        // Resolved against the current ImageBaseUri. An unresolvable path yields no image rather
        // than a bitmap.
        var uri = ProductImage.Resolve(storedPath, ImageBaseUri);
        return uri is null ? null : new BitmapImage(uri);
    }

    /// <summary>
    /// In local time, as Date is.
    /// </summary>
    public static string DayAndTime(DateTimeOffset at) => at.ToLocalTime().ToString("d MMM HH:mm", CultureInfo.CurrentCulture);

    public static string Date(DateTimeOffset at) => at.ToLocalTime().ToString("d MMM yyyy", CultureInfo.CurrentCulture);

    /// <summary>
    /// Added shows only the date, while Updated also shows the time. Both null gives an empty
    /// string.
    /// </summary>
    public static string AddedUpdated(DateTimeOffset? created, DateTimeOffset? updated)
    {
        var parts = new List<string>();
        if (created is { } added)
            parts.Add(Strings.T("Added {0}", Date(added)));
        // Updated appears when there is no created time, or when the two times are at least a
        // minute apart. A record created at 10:00:20 and updated at 10:00:50 shows only Added.
        if (updated is { } changed && (created is null || Math.Abs((changed - created.Value).TotalMinutes) >= 1))
            parts.Add(Strings.T("Updated {0}", changed.ToLocalTime().ToString("d MMM yyyy, HH:mm", CultureInfo.CurrentCulture)));
        return string.Join(" · ", parts);
    }

    public static string Time(DateTimeOffset at) => at.ToLocalTime().ToString("HH:mm", CultureInfo.CurrentCulture);

    /// <summary>
    /// Only exactly one is singular, so 0 gives "0 items".
    /// </summary>
    public static string Items(int count) =>
        count == 1 ? "1 item" : $"{count.ToString(CultureInfo.InvariantCulture)} items";

    public static string LineQuantity(decimal quantity, decimal unitPrice) =>
        $"{quantity.ToString("0.##", CultureInfo.InvariantCulture)} × {Money(unitPrice)}";

    /// <summary>
    /// The product is rounded once: 2.5 × 1000 gives "2,500".
    /// </summary>
    public static string LineTotal(decimal quantity, decimal unitPrice) => Money(quantity * unitPrice);

    /// <summary>
    /// Null or blank names show "Walk-in"; any other name is returned untrimmed.
    /// </summary>
    public static string Customer(string? name) => string.IsNullOrWhiteSpace(name) ? "Walk-in" : name;

    public static string ProductTile(string name, decimal stock, string unitSymbol, decimal retailPrice) =>
        $"{name}, {Stock(stock, unitSymbol)}, {Currency(retailPrice)}";

    public static string SaleRow(string saleName, DateTimeOffset at, string? customer, decimal total) =>
        $"{saleName}, {Customer(customer)}, {DayAndTime(at)}, {Currency(total)}";

    public static string CategoryCard(string name, int productCount) =>
        $"{name}, {(productCount == 1 ? "1 product" : $"{productCount.ToString(CultureInfo.InvariantCulture)} products")}";

    /// <summary>
    /// Null never matches; otherwise this is an ordinal string comparison.
    /// </summary>
    public static Visibility WhenCategoryActive(string? selected, string which) =>
        selected is not null && selected == which ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// Visible when either the stock filter or the category narrows the list.
    /// </summary>
    public static Visibility WhenNarrowed(StockStatus stockStatus, string? categoryUuid) =>
        stockStatus != StockStatus.All || categoryUuid is not null ? Visibility.Visible : Visibility.Collapsed;

    public static Visibility WhenNotEmpty(int count) => count > 0 ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>Compares as strings, so a selection of any type matches its text.</summary>
    public static Style Chosen(object? selected, string which) =>
        string.Equals(selected?.ToString(), which, StringComparison.Ordinal)
            ? (Style)Microsoft.UI.Xaml.Application.Current.Resources["AccentButtonStyle"]
            : (Style)Microsoft.UI.Xaml.Application.Current.Resources["DefaultButtonStyle"];

    /// <summary>
    /// Compares the enum member's name, so which must spell it exactly, including case.
    /// </summary>
    public static Visibility WhenPeriodActive(SalePeriod selected, string which) =>
        string.Equals(selected.ToString(), which, StringComparison.Ordinal) ? Visibility.Visible : Visibility.Collapsed;

    public static Visibility WhenStatusActive(SaleStatusFilter selected, string which) =>
        string.Equals(selected.ToString(), which, StringComparison.Ordinal) ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// Unknown columns, or a sort on another column, append nothing. Customer only ever gets the
    /// down arrow.
    /// </summary>
    public static string SortHeader(string label, SaleSortBy sortBy, string column) =>
        label + column switch
        {
            "Date" when sortBy == SaleSortBy.DateDesc => " ↓",
            "Date" when sortBy == SaleSortBy.DateAsc => " ↑",
            "Amount" when sortBy == SaleSortBy.AmountDesc => " ↓",
            "Amount" when sortBy == SaleSortBy.AmountAsc => " ↑",
            "Customer" when sortBy == SaleSortBy.CustomerName => " ↓",
            _ => "",
        };

    /// <summary>
    /// "All" or any unlisted value collapses.
    /// </summary>
    public static Visibility WhenFilterActive(StockStatus selected, string which) =>
        which switch
        {
            "InStock" when selected == StockStatus.InStock => Visibility.Visible,
            "LowStock" when selected == StockStatus.LowStock => Visibility.Visible,
            "OutOfStock" when selected == StockStatus.OutOfStock => Visibility.Visible,
            _ => Visibility.Collapsed,
        };
}
