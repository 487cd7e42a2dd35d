namespace Ixvinix.Application.Catalog;

/// <summary>
/// Reads a spreadsheet file as rows of text, which is all the product import needs.
/// Kept apart so the workbook format is one interchangeable implementation.
/// </summary>
public interface ISpreadsheetReader
{
    /// <summary>The file's rows, in order, each as its cells' text.</summary>
    IReadOnlyList<IReadOnlyList<string>> Read(string path);
}
