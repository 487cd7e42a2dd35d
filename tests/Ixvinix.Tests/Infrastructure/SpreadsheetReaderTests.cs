/*
 * Writes plain text under a .pdf name and under an .xlsx name in a temporary folder and checks
 * that SpreadsheetReader.Read throws SpreadsheetException for both; the folder is deleted on
 * dispose.
 */
using Ixvinix.Application.Catalog;
using Ixvinix.Infrastructure.Import;

namespace Ixvinix.Tests.Infrastructure;

public sealed class SpreadsheetReaderTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("ixvinix-sheet-").FullName;

    public void Dispose() => Directory.Delete(_folder, recursive: true);

    [Fact]
    public void A_file_that_is_no_spreadsheet_is_refused()
    {
        foreach (var name in new[] { "customers.pdf", "customers.xlsx" })
        {
            File.WriteAllText(Path.Combine(_folder, name), "not a workbook");
            Assert.Throws<SpreadsheetException>(() => new SpreadsheetReader().Read(Path.Combine(_folder, name)));
        }
    }
}
