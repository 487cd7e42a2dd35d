namespace Ixvinix.Application.RecordImports;

/// <summary>Which record a sheet describes — the page type picks the fields read from it.</summary>
public enum RecordImportKind
{
    /// <summary>
    /// Customers, suppliers and expenses are the only kinds of record a sheet can be imported as.
    /// </summary>
    Customers,
    Suppliers,
    Expenses,
}
