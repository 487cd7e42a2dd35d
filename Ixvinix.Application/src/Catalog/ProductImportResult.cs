namespace Ixvinix.Application.Catalog;

/// <summary>
/// What an import saved, and for each row that could not be saved why not.
/// The failures are in file order, labelled with the line the merchant sees
/// in the spreadsheet rather than an internal row number.
/// </summary>
/// <param name="CategoriesCreated">The categories the import made.</param>
/// <param name="UnitsCreated">The units the import made for rows that named a unit the shop did not have.</param>
public sealed record ProductImportResult(
    int Imported,
    int CategoriesCreated,
    IReadOnlyList<string> Failures,
    int UnitsCreated = 0);
