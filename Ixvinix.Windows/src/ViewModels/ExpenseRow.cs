/*
 * Wraps one ExpenseRecord and turns its fields into display text and flags for an expenses list
 * row. Every property is recomputed from the record on each read, and the edit and delete flags
 * also check the current time through EditWindow.
 */
using Ixvinix.Application.Expenses;
using Ixvinix.Application.Records;
using Ixvinix.Windows.Localization;
using System.Globalization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One row in the expenses list.</summary>
public sealed record ExpenseRow(ExpenseRecord Expense)
{
    public string DateText => Expense.Date.ToString("ddd d MMM yyyy", CultureInfo.CurrentCulture);
    public string CategoryText => Expense.CategoryName ?? Strings.T("No category");
    public string MethodText => Expense.PaymentMethod;
    /// <summary>
    /// Notes that are null or only whitespace display as a dash.
    /// </summary>
    public string NotesText => !string.IsNullOrWhiteSpace(Expense.Notes) ? Expense.Notes! : "—";

    public string Name => Expense.Name;
    public string Amount => Format.Money(Expense.Amount);
    /// <summary>
    /// Unlike DateText and CategoryText, this line uses invariant-culture dates and an untranslated
    /// fallback label.
    /// </summary>
    public string Detail => string.Join(" · ",
        Expense.Date.ToString("ddd d MMM", CultureInfo.InvariantCulture),
        Expense.CategoryName ?? "No category",
        Expense.PaymentMethod);
    public bool HasNotes => !string.IsNullOrWhiteSpace(Expense.Notes);
    /// <summary>
    /// Read this only when HasNotes is true, because otherwise it can hand back null.
    /// </summary>
    public string Notes => Expense.Notes!;
    public bool IsPending => Expense.IsPending;

    // Fresh per access: edit/delete eligibility is time- and access-dependent.
    public bool CanEdit => EditWindow.CanEdit(Expense.CreatedAt, DateTimeOffset.Now, Access.Current, "EDIT_EXPENSE_AFTER_DAY_PASSED");
    public bool CanDelete => EditWindow.CanDelete(Expense.CreatedAt, DateTimeOffset.Now);
}
