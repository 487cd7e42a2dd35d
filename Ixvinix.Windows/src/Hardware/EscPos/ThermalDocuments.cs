using System.Globalization;
using Ixvinix.Application.Transfers;

namespace Ixvinix.Hardware.EscPos;

/// <summary>
/// The till's paper documents other than receipts, laid out as ESC/POS in the receipt's style. Each
/// is set for the narrower 58 mm roll, so it fits whichever roll the printer has.
/// </summary>
public static class ThermalDocuments
{
    /// <summary>
    /// The ticket that goes with a stock transfer: its reference and time, the shop it leaves and the
    /// shop it goes to, each product with its quantity, the note, then the footer (the fixed one when
    /// <paramref name="footer"/> is empty).
    /// </summary>
    public static byte[] StockTransfer(TransferRecord record, string? footer)
    {
        var words = EscPosReceiptFormatter.Words;
        var slip = new EscPosReceiptFormatter.Slip(EscPosReceiptFormatter.CharsPerLine(58));
        slip.Center();
        slip.Heading(words("Stock transfer"));
        slip.Bold(record.Reference);
        slip.Line(record.At.ToLocalTime().ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture));
        slip.Left();
        slip.Rule();
        slip.Line($"{words("From")}: {record.FromShopName}");
        slip.Line($"{words("To")}: {record.ToShopName}");
        slip.Rule();

        string[][] rows = [.. record.Lines.Select(line => new[] { line.ProductName, EscPosReceiptFormatter.Quantity(line.Quantity, null) })];
        string[] header = [words("Item"), words("Qty")];
        int[] widths = [rows.Append(header).Max(row => row[1].Length)];
        slip.Columns(header, widths, bold: true);
        foreach (string[] row in rows)
        {
            slip.Columns(row, widths, bold: false);
        }
        slip.Rule();
        if (!string.IsNullOrWhiteSpace(record.Note))
        {
            slip.Line($"{words("Note")}: {record.Note}");
        }

        slip.Center();
        slip.Line(string.IsNullOrEmpty(footer) ? EscPosReceiptFormatter.DefaultFooter : footer);
        slip.End();
        return slip.ToArray();
    }
}
