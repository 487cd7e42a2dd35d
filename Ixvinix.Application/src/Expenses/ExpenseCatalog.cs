using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ixvinix.Application.Expenses;

/// <summary>A recorded expense.</summary>
public sealed record ExpenseRecord
{
    /// <summary>Gets the uuid.</summary>
    /// <value>The value of the <c>Uuid</c> property.</value>
    public required string Uuid { get; init; }

    /// <summary>Gets the name.</summary>
    /// <value>The value of the <c>Name</c> property.</value>
    public required string Name { get; init; }

    /// <summary>Gets the amount.</summary>
    /// <value>The value of the <c>Amount</c> property.</value>
    public decimal Amount { get; init; }

    /// <summary>Gets the category uuid.</summary>
    /// <value>The value of the <c>CategoryUuid</c> property.</value>
    public string? CategoryUuid { get; init; }

    /// <summary>Gets the category name.</summary>
    /// <value>The value of the <c>CategoryName</c> property.</value>
    public string? CategoryName { get; init; }

    /// <summary>Gets the date.</summary>
    /// <value>The value of the <c>Date</c> property.</value>
    public required DateOnly Date { get; init; }

    /// <summary>Gets the notes.</summary>
    /// <value>The value of the <c>Notes</c> property.</value>
    public string? Notes { get; init; }

    /// <summary>Gets the payment method.</summary>
    /// <value>The value of the <c>PaymentMethod</c> property.</value>
    public required string PaymentMethod { get; init; }

    /// <summary>Gets the created at.</summary>
    /// <value>The value of the <c>CreatedAt</c> property.</value>
    public DateTimeOffset CreatedAt { get; init; }

    /// <summary>Gets whether this is pending.</summary>
    /// <value>The value of the <c>IsPending</c> property.</value>
    public bool IsPending { get; init; }

    /// <summary>True when the expense was paid from the cash drawer.</summary>
    public bool IsCash =>
        PaymentMethod.Contains("cash", StringComparison.OrdinalIgnoreCase);
}

/// <summary>Values accepted when recording or editing an expense.</summary>
/// <param name="Name">The name.</param>
/// <param name="Amount">The amount.</param>
/// <param name="Date">The date.</param>
/// <param name="PaymentMethod">Payment method.</param>
/// <param name="CategoryUuid">Category uuid.</param>
/// <param name="NewCategoryName">New category name.</param>
/// <param name="Notes">Notes.</param>
public sealed record ExpenseDraft(
    string Name,
    decimal Amount,
    DateOnly Date,
    string PaymentMethod,
    string? CategoryUuid = null,
    string? NewCategoryName = null,
    string? Notes = null);

/// <summary>An expense category.</summary>
/// <param name="Uuid">The uuid.</param>
/// <param name="Name">The name.</param>
/// <param name="Description">The description.</param>
public sealed record ExpenseCategoryRecord(string Uuid, string Name, string? Description);

/// <summary>Criteria for listing expenses.</summary>
public sealed record ExpenseFilter
{
    /// <summary>Gets the from.</summary>
    /// <value>The value of the <c>From</c> property.</value>
    public DateTimeOffset? From { get; init; }

    /// <summary>Gets the to.</summary>
    /// <value>The value of the <c>To</c> property.</value>
    public DateTimeOffset? To { get; init; }

    /// <summary>Gets the category uuid.</summary>
    /// <value>The value of the <c>CategoryUuid</c> property.</value>
    public string? CategoryUuid { get; init; }

    /// <summary>Gets the search term.</summary>
    /// <value>The value of the <c>SearchTerm</c> property.</value>
    public string? SearchTerm { get; init; }
}

/// <summary>
/// Records shop expenses.
/// </summary>
public sealed class ExpenseHandler
{
    /// <summary>
    /// Expense storage and shift lookup are separate dependencies; the handler only combines them
    /// to gate creation on an open shift.
    /// </summary>
    private readonly IExpenses _expenses;
    /// <summary>
    /// Used only by CreateAsync; updates never consult it.
    /// </summary>
    private readonly Shifts.IShiftRepository _shifts;

    /// <summary>Initializes a new instance of the <see cref="ExpenseHandler"/> class.</summary>
    /// <param name="expenses">The expenses.</param>
    /// <param name="shifts">The shifts.</param>
    public ExpenseHandler(IExpenses expenses, Shifts.IShiftRepository shifts)
    {
        // Neither dependency is null-checked here, so a null one surfaces later as a
        // NullReferenceException on first use.
        _expenses = expenses;
        _shifts = shifts;
    }

    /// <summary>Creates an expense.</summary>
    /// <param name="shopUuid">The shop uuid.</param>
    /// <param name="userId">The user id.</param>
    /// <param name="draft">The draft.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The operation result.</returns>
    public async Task<Catalog.CatalogueChangeResult> CreateAsync(
        string shopUuid, int userId, ExpenseDraft draft, CancellationToken cancellationToken = default)
    {
        // Checked before the shift lookup so a null draft fails at once instead of after a
        // repository round trip.
        ArgumentNullException.ThrowIfNull(draft);

        // Expenses are a till operation — the cashier must be on a shift.
        var shift = await _shifts.GetOpenShiftAsync(shopUuid, userId, cancellationToken).ConfigureAwait(false);
        // A missing shift is reported as a failed result rather than an exception, so the caller
        // shows the message and nothing is written.
        if (shift is null)
        {
            // The shift is looked up per shop and user, so another cashier's open shift on the
            // same till does not allow this user to record an expense.
            return Catalog.CatalogueChangeResult.Failed("Open a shift before recording an expense.");
        }

        // Only creation checks for an open shift; UpdateAsync goes straight to the store, so an
        // expense can be edited after the shift that recorded it has closed.
        return await _expenses.CreateAsync(shopUuid, draft, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>Updates an expense.</summary>
    /// <param name="shopUuid">The shop uuid.</param>
    /// <param name="uuid">The uuid.</param>
    /// <param name="draft">The draft.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>An awaitable <see cref="System.Threading.Tasks.Task{TResult}"/> that completes with the operation result.</returns>
    public Task<Catalog.CatalogueChangeResult> UpdateAsync(
        string shopUuid, string uuid, ExpenseDraft draft, CancellationToken cancellationToken = default) =>
        _expenses.UpdateAsync(shopUuid, uuid, draft, cancellationToken);
}
