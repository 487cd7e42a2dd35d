using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.Expenses;

/// <summary>The shop's recorded expenses.</summary>
public interface IExpenses
{
    /// <summary>
    /// The shop's expenses, narrowed by the filter the expenses page builds.
    /// </summary>
    Task<IReadOnlyList<ExpenseRecord>> ListAsync(string shopUuid, ExpenseFilter filter, CancellationToken cancellationToken = default);

    /// <summary>Loaded in full, since a company has tens of these rather than thousands.</summary>
    Task<IReadOnlyList<ExpenseCategoryRecord>> CategoriesAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Records a new expense from the draft, reporting any refusal in the result.
    /// </summary>
    Task<CatalogueChangeResult> CreateAsync(string shopUuid, ExpenseDraft draft, CancellationToken cancellationToken = default);

    /// <summary>
    /// Rewrites the expense named by uuid with the draft's values.
    /// </summary>
    Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, ExpenseDraft draft,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Removes one expense, reporting any refusal in the result.
    /// </summary>
    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);
}
