using Ixvinix.Application.Catalog;
using Ixvinix.Application.Expenses;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Sales;
using Ixvinix.Application.Shifts;

namespace Ixvinix.Application.RecordImports;

/// <summary>
/// Imports the spreadsheets a shopkeeper already keeps: customers, suppliers, expenses.
/// A second face of the same browser-parse-and-send
/// capability the catalogue and purchase importers use — this host capability speaks the JSON/row-table
/// transport, because the real parsing already ran in the browser. Fail everything named, never pretend:
/// the shopkeeper reads the report, fixes the file, and reimports.
/// </summary>
public sealed class RecordImportService
{
    private readonly ICustomers _customers;
    private readonly ISuppliers _suppliers;
    private readonly IExpenses _expenses;
    private readonly IExpenseCategories _categories;
    private readonly IShiftRepository _shifts;

    public RecordImportService(ICustomers customers, ISuppliers suppliers, IExpenses expenses,
        IExpenseCategories categories, IShiftRepository shifts)
    {
        _customers = customers;
        _suppliers = suppliers;
        _expenses = expenses;
        _categories = categories;
        _shifts = shifts;
    }

    /// <summary>
    /// The plan before anything is written: check the transport's findings (a non-empty
    /// `RecordImportPlan.Error` fails everything — expenses need a shift), read what already exists so the
    /// shopkeeper sees duplicates and a new spending category rather than discovering them in the result,
    /// and mark the rows that can import. Reads and writes nothing.
    /// </summary>
    public async Task<RecordImportPlan> PlanAsync(string shopUuid, int userId,
        RecordImportPlan parsed, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(parsed);
        // A transport error returns the parse as is, without touching any store.
        if (parsed.Error is not null)
            return parsed;

        // Money is tied to a shift: no expense plan while no shift is open, named here once
        // rather than repeated as a failure on every row when the commit refuses. (Customers and
        // suppliers are not money — importing the shop's books needs no shift.)
        var shift = parsed.Kind is RecordImportKind.Expenses
            ? await _shifts.GetOpenShiftAsync(shopUuid, userId, cancellationToken).ConfigureAwait(false)
            : null;
        // Failed drops the parsed rows, so the shopkeeper sees the one shift message instead of a
        // list of rows.
        if (parsed.Kind is RecordImportKind.Expenses && shift is null)
            return RecordImportPlan.Failed(parsed.Kind,
                "Start a shift before importing expenses: money is recorded only during a shift.");

        var existing = parsed.Kind switch
        {
            RecordImportKind.Customers => (await _customers.ListAsync(shopUuid, cancellationToken).ConfigureAwait(false))
                .Select(customer => customer.Name),
            RecordImportKind.Suppliers => (await _suppliers.ListAsync(shopUuid, cancellationToken).ConfigureAwait(false))
                .Select(supplier => supplier.Name),
            _ => Array.Empty<string>()
        };
        // Names are compared trimmed and lower-cased with ordinal equality, so " Acme " and "acme"
        // count as the same name; the row keys below must be normalised the same way or duplicates
        // slip through.
        var existingNames = existing.Select(name => name.Trim().ToLowerInvariant()).ToHashSet(StringComparer.Ordinal);
        var categoryNames = parsed.Kind is RecordImportKind.Expenses
            ? (await _categories.ListAsync(shopUuid, cancellationToken).ConfigureAwait(false))
                .Select(category => category.Name.Trim().ToLowerInvariant()).ToHashSet(StringComparer.Ordinal)
            : [];

        var seen = new Dictionary<string, int>(StringComparer.Ordinal);
        var marked = new List<RecordImportRow>(parsed.Rows.Count);
        foreach (var row in parsed.Rows)
        {
            // Rows the transport already rejected pass through unchanged with their own reason.
            if (!row.IsReady)
            {
                marked.Add(row);
                continue;
            }
            if (parsed.Kind is RecordImportKind.Expenses)
            {
                // A row with no category never creates one; the flag is only a preview, since the
                // commit reads the categories again and may find one made in the meantime.
                marked.Add(row with { CreatesCategory = row.Category is not null && !categoryNames.Contains(row.Category.Trim().ToLowerInvariant()) });
                continue;
            }

            var key = row.Name.Trim().ToLowerInvariant();
            // The reserved walk-in check runs before the existing-name check, so that row always
            // reports the reserved reason rather than a duplicate.
            if (parsed.Kind is RecordImportKind.Suppliers && SupplierRules.IsWalkIn(row.Name))
            {
                marked.Add(row with { Reason = "The walk-in supplier's name is reserved." });
            }
            else if (existingNames.Contains(key))
            {
                marked.Add(row with { Reason = "Already in this shop (same name)." });
            }
            else if (seen.TryGetValue(key, out var firstLine))
            {
                marked.Add(row with { Reason = $"Same name as line {firstLine}." });
            }
            else
            {
                // Only the first ready row of a name is recorded, so every later copy points back
                // to that line; rows already marked not ready never claim a name.
                seen[key] = row.Line;
                marked.Add(row);
            }
        }
        return parsed with { Rows = marked };
    }

    /// <summary>
    /// Commit the plan's ready rows: customers and suppliers by name, expenses on the open shift. A
    /// spending category that does not exist yet is created under the same rules the console's categories
    /// page uses (`ExpenseCategories.CreateAsync`) — named in the plan beforehand. A row that still fails at the edge —
    /// a changed record, a shift closed in the meantime — is collected and the rest still import.
    /// `progress` counts finished rows (written or failed); it is not called on a cancelled run.
    /// </summary>
    public async Task<RecordImportResult> ImportAsync(string shopUuid, RecordImportPlan plan,
        IProgress<int>? progress = null, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(plan);
        // One by-name reuse map per import, seeded with what already exists: look the file's type up
        // once — a batch touching one thousand rows reads it once — and
        // create each new category's row once, naming it as created.
        var categoryUuids = new Dictionary<string, string>(StringComparer.Ordinal);
        if (plan.Kind is RecordImportKind.Expenses)
        {
            foreach (var category in await _categories.ListAsync(shopUuid, cancellationToken).ConfigureAwait(false))
                categoryUuids.TryAdd(category.Name.Trim().ToLowerInvariant(), category.Uuid);
        }
        var failures = new List<string>();
        var imported = 0;
        var created = 0;
        var done = 0;
        // Rows without a date take this date, read once so a long run spanning midnight dates
        // every row alike.
        var today = DateOnly.FromDateTime(DateTime.Today);
        foreach (var row in plan.Rows.Where(row => row.IsReady))
        {
            // Checked before each row, so rows already written stay written and no progress is
            // reported for the cancelled row.
            cancellationToken.ThrowIfCancellationRequested();
            var outcome = plan.Kind switch
            {
                RecordImportKind.Customers => await _customers.CreateAsync(shopUuid,
                    new CustomerDraft(row.Name, row.Phone, row.Email, row.Address), cancellationToken).ConfigureAwait(false),
                RecordImportKind.Suppliers => await _suppliers.CreateAsync(shopUuid,
                    new SupplierDraft(row.Name, row.Phone, row.Email, row.Address), cancellationToken).ConfigureAwait(false),
                _ => await CreateExpenseAsync(shopUuid, row, today).ConfigureAwait(false)
            };
            if (outcome.Succeeded)
                imported++;
            else
                failures.Add($"Line {row.Line}: {outcome.Error}");
            // Counts written and failed rows alike; with 3 ready rows the reports are 1, 2, 3
            // whatever the outcomes.
            progress?.Report(++done);
        }
        return new RecordImportResult(imported, created, failures);

        async Task<CatalogueChangeResult> CreateExpenseAsync(string shop, RecordImportRow expense, DateOnly fallback)
        {
            string? categoryUuid = null;
            if (expense.Category is { } category)
            {
                var key = category.Trim().ToLowerInvariant();
                if (!categoryUuids.TryGetValue(key, out categoryUuid))
                {
                    var made = await _categories.CreateAsync(shop, category.Trim(),
                        cancellationToken: cancellationToken).ConfigureAwait(false);
                    // A failed category creation fails only this row, and the key stays unmapped,
                    // so a later row with the same category tries again.
                    if (!made.Succeeded)
                        return made;
                    categoryUuid = made.Uuid!;
                    // Caching the new uuid means ten rows naming one new category create it once
                    // and add 1 to created.
                    categoryUuids[key] = categoryUuid;
                    created++;
                }
            }
            // Every imported expense is recorded with the "Cash" method; notes go by name because
            // they follow optional parameters.
            return await _expenses.CreateAsync(shop,
                new ExpenseDraft(expense.Name, expense.Amount, expense.Date ?? fallback, "Cash", categoryUuid,
                    Notes: expense.Notes), cancellationToken).ConfigureAwait(false);
        }
    }
}
