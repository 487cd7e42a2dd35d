using System.Globalization;
using System.Text;
using ExcelDataReader;
using ExcelDataReader.Exceptions;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Infrastructure.Import;

/// <summary>
/// Reads the first sheet of an .xlsx or .xls workbook, or a .csv file, as rows of cell text.
/// Numbers are written the invariant way (2500, 12.5), dates as <c>yyyy-MM-dd</c>, so the
/// import formats parse them as they would typed text.
/// </summary>
public sealed class SpreadsheetReader : ISpreadsheetReader
{
    static SpreadsheetReader()
    {
        // The old .xls format and some CSV files name Windows code pages that .NET does not carry
        // by default.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    /// <inheritdoc />
    public IReadOnlyList<IReadOnlyList<string>> Read(string path)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);

        var extension = Path.GetExtension(path).ToLowerInvariant();
        if (extension is not (".xlsx" or ".xls" or ".csv"))
        {
            throw new SpreadsheetException("Choose an .xlsx, .xls or .csv file.");
        }

        // Opened for reading while letting Excel keep it open; a file locked outright still
        // surfaces as an IOException for the caller to explain.
        using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        try
        {
            using var reader = extension == ".csv"
                ? ExcelReaderFactory.CreateCsvReader(stream)
                : ExcelReaderFactory.CreateReader(stream);

            var rows = new List<IReadOnlyList<string>>();
            while (reader.Read())
            {
                var cells = new string[reader.FieldCount];
                for (var column = 0; column < cells.Length; column++)
                {
                    cells[column] = Text(reader.GetValue(column));
                }

                rows.Add(cells);
            }

            return rows;
        }
        catch (Exception failure) when (failure is ExcelReaderException or InvalidDataException or NotSupportedException
                                            or ArgumentException or FormatException)
        {
            throw new SpreadsheetException($"{Path.GetFileName(path)} could not be read as a spreadsheet: {failure.Message}");
        }
    }

    private static string Text(object? value) => value switch
    {
        null => string.Empty,
        string text => text,
        DateTime date when date.TimeOfDay == TimeSpan.Zero => date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
        DateTime date => date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        double number => number.ToString("R", CultureInfo.InvariantCulture),
        bool flag => flag ? "TRUE" : "FALSE",
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString() ?? string.Empty,
    };
}
