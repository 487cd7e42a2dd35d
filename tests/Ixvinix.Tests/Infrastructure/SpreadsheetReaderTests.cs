using Ixvinix.Application.Catalog;
using Ixvinix.Infrastructure.Import;

namespace Ixvinix.Tests.Infrastructure;

public sealed class SpreadsheetReaderTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("ixvinix-sheet-").FullName;

    public void Dispose() => Directory.Delete(_folder, recursive: true);

    [Fact]
    public void A_csv_file_reads_as_rows_of_cell_text_and_an_unreadable_file_is_refused()
    {
        var csv = Path.Combine(_folder, "products.csv");
        File.WriteAllText(csv, ProductImportFormat.TemplateCsv);

        var rows = new SpreadsheetReader().Read(csv);

        Assert.Equal("name", rows[0][0]);
        Assert.Equal(["Azam Juice 1L", "Drinks", "2500"], rows[1].Take(3));
        Assert.Equal("Litre", rows[1][8]);
        Assert.Single(ProductImportFormat.Parse(rows).Rows);

        foreach (var name in new[] { "customers.pdf", "customers.xlsx" })
        {
            File.WriteAllText(Path.Combine(_folder, name), "not a workbook");
            Assert.Throws<SpreadsheetException>(() => new SpreadsheetReader().Read(Path.Combine(_folder, name)));
        }
    }
}
