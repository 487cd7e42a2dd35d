using System.Globalization;
using System.Text;
using Ixvinix.Domain.Receipts;

namespace Ixvinix.Hardware.EscPos;

/// <summary>
/// Lays a receipt out as ESC/POS, the command language thermal receipt printers speak: the shop
/// centred and large, then the sale, the lines in columns fitted to the roll, the totals, the
/// payments and the footer, then a feed and a cut. The layout follows the sale history's preview,
/// so the paper and the picture agree.
/// </summary>
/// <remarks>
/// Font A fits 32 characters on a 58 mm roll and 48 on an 80 mm one. Text goes out in code page
/// 437, the table every ESC/POS printer starts in.
/// </remarks>
public static class EscPosReceiptFormatter
{
    private const byte Esc = 0x1B;
    private const byte Gs = 0x1D;
    private const byte Lf = 0x0A;

    // The fixed footer, used when the plan does not allow the shop's own.
    internal const string DefaultFooter = "Asante kwa kununua nasi — Thank you for your business!";
    private const string PoweredBy = "Powered by IxviNix Pro · till-vendor.example";

    // Code page 437 with '?' for whatever it lacks, without registering the provider process-wide.
    private static readonly Encoding Text = CodePagesEncodingProvider.Instance.GetEncoding(
        437, new EncoderReplacementFallback("?"), DecoderFallback.ReplacementFallback)!;

    /// <summary>
    /// Turns the receipt's fixed words ("Receipt", "TOTAL", "Change"…) into the till's language.
    /// English as they are until the language is set.
    /// </summary>
    public static Func<string, string> Words { get; set; } = word => word;

    /// <summary>Characters per line in Font A: 32 on a 58 mm roll, 48 on anything wider.</summary>
    public static int CharsPerLine(int paperWidthMm) => paperWidthMm == 58 ? 32 : 48;

    /// <summary>
    /// The drawer kick, ESC p m t1 t2: a pulse on connector pin 2 (<paramref name="pin"/> 0) or
    /// pin 5 (1), on for 50 ms and off for 500 ms.
    /// </summary>
    public static byte[] DrawerPulse(byte pin) => [Esc, (byte)'p', pin, 25, 250];

    /// <summary>The receipt as the bytes of one print job, ending in a feed and a cut.</summary>
    public static byte[] Format(Receipt receipt, int paperWidthMm)
    {
        var slip = new Slip(CharsPerLine(paperWidthMm));
        ReceiptShop shop = receipt.Shop;

        slip.Center();
        slip.Heading(shop.Name);
        foreach (string line in shop.AddressLines)
        {
            slip.Line(line);
        }
        if (!string.IsNullOrEmpty(shop.Phone))
        {
            slip.Line($"{Words("Tel")}: {shop.Phone}");
        }
        if (!string.IsNullOrEmpty(shop.Email))
        {
            slip.Line(shop.Email);
        }
        if (!string.IsNullOrEmpty(shop.TaxNumber))
        {
            slip.Line($"{Words("Tax ID")}: {shop.TaxNumber}");
        }
        if (receipt.IsReprint)
        {
            slip.Bold($"*** {Words("REPRINT")} ***");
        }

        slip.Left();
        slip.Rule();
        slip.Line($"{Words("Receipt")}: {receipt.SaleNumber}");
        slip.Line($"{Words("Date")}: {receipt.IssuedAt.ToLocalTime().ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture)}");
        slip.Line($"{Words("Customer")}: {receipt.CustomerName ?? Words("Walk-in Customer")}");
        if (!string.IsNullOrEmpty(receipt.CashierName))
        {
            // A reprint carries whoever printed it again, not who made the sale.
            slip.Line($"{Words(receipt.IsReprint ? "Printed by" : "Cashier")}: {receipt.CashierName}");
        }
        slip.Rule();

        // The number columns are as wide as their widest entry; the item name has the rest.
        string[][] rows = [.. receipt.Lines.Select(line => new[]
        {
            line.Description, Quantity(line.Quantity, line.Unit), Money(line.UnitPrice), Money(line.LineTotal),
        })];
        string[] header = [Words("Item"), Words("Qty"), Words("Price"), Words("Total")];
        int[] widths = [.. Enumerable.Range(1, 3).Select(column => rows.Append(header).Max(row => row[column].Length))];
        slip.Columns(header, widths, bold: true);
        foreach (string[] row in rows)
        {
            slip.Columns(row, widths, bold: false);
        }
        slip.Rule();

        slip.Pair(Words("Subtotal"), Money(receipt.Subtotal));
        if (receipt.DiscountTotal > 0)
        {
            slip.Pair(Words("Discount"), "- " + Money(receipt.DiscountTotal));
        }
        foreach (ReceiptTax tax in receipt.Taxes)
        {
            slip.Pair(tax.Label, Money(tax.Amount));
        }
        slip.Total(Words("TOTAL"), Money(receipt.Total));
        foreach (ReceiptPayment payment in receipt.Payments)
        {
            slip.Pair(payment.Method, Money(payment.Amount));
        }
        if (receipt.AmountPaid is decimal paid)
        {
            slip.Pair(Words("Paid"), Money(paid));
        }
        if (receipt.ChangeDue > 0)
        {
            slip.Pair(Words("Change"), Money(receipt.ChangeDue));
        }
        if (receipt.AmountDue > 0)
        {
            slip.Pair(Words("Balance due"), Money(receipt.AmountDue), bold: true);
        }
        slip.Rule();

        // The shop's own footer only where its plan allows custom branding.
        slip.Center();
        slip.Line(receipt.BrandingAllowed && !string.IsNullOrEmpty(receipt.FooterText) ? receipt.FooterText : DefaultFooter);
        if (!receipt.WhiteLabel)
        {
            slip.Line(PoweredBy);
        }
        slip.End();
        return slip.ToArray();
    }

    /// <summary>
    /// A slip to check the printer with: the shop, the time, the settings in force and a ruler the
    /// width of the roll, so a line that wraps shows the wrong paper width is chosen.
    /// </summary>
    public static byte[] TestSlip(string shopName, string queueName, int paperWidthMm, byte drawerPin, DateTimeOffset at)
    {
        int width = CharsPerLine(paperWidthMm);
        var slip = new Slip(width);
        slip.Center();
        slip.Heading(shopName);
        slip.Bold(Words("Test slip"));
        slip.Line(at.ToLocalTime().ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture));
        slip.Left();
        slip.Rule();
        slip.Line($"{Words("Printer")}: {queueName}");
        slip.Line($"{Words("Paper width")}: {paperWidthMm.ToString(CultureInfo.InvariantCulture)} mm");
        slip.Line($"{Words("Drawer wired to")}: {(drawerPin == 1 ? "pin 5" : "pin 2")}");
        slip.Line(string.Concat(Enumerable.Range(1, width).Select(i => (char)('0' + (i % 10)))));
        slip.Rule();
        slip.End();
        return slip.ToArray();
    }

    /// <summary>Two decimals with comma grouping, the same in every culture: 1234.5 is "1,234.50".</summary>
    private static string Money(decimal amount) => amount.ToString("#,##0.00", CultureInfo.InvariantCulture);

    /// <summary>Up to three decimals with trailing zeros dropped, and the unit after it when there is one.</summary>
    internal static string Quantity(decimal quantity, string? unit)
    {
        string figure = quantity.ToString("0.###", CultureInfo.InvariantCulture);
        return string.IsNullOrWhiteSpace(unit) ? figure : $"{figure} {unit.Trim()}";
    }

    /// <summary>The job being written: text lines of a fixed width between ESC/POS commands.</summary>
    internal sealed class Slip
    {
        private readonly List<byte> _bytes = [Esc, (byte)'@', Esc, (byte)'t', 0];
        private readonly int _width;

        public Slip(int width) => _width = width;

        public byte[] ToArray() => [.. _bytes];

        public void Center() => _bytes.AddRange([Esc, (byte)'a', 1]);

        public void Left() => _bytes.AddRange([Esc, (byte)'a', 0]);

        /// <summary>Bold at double width and height: half as many characters fit a line.</summary>
        public void Heading(string text)
        {
            _bytes.AddRange([Esc, (byte)'E', 1, Gs, (byte)'!', 0x11]);
            foreach (string line in Wrap(text, _width / 2))
            {
                Raw(line);
            }
            _bytes.AddRange([Gs, (byte)'!', 0, Esc, (byte)'E', 0]);
        }

        public void Bold(string text)
        {
            _bytes.AddRange([Esc, (byte)'E', 1]);
            Line(text);
            _bytes.AddRange([Esc, (byte)'E', 0]);
        }

        /// <summary>The text, wrapped at word breaks to the width of the roll.</summary>
        public void Line(string text)
        {
            foreach (string line in Wrap(text, _width))
            {
                Raw(line);
            }
        }

        public void Rule() => Raw(new string('-', _width));

        /// <summary>
        /// A name and three right-aligned figures. A name longer than its column goes on lines of
        /// its own, with the figures below it.
        /// </summary>
        public void Columns(string[] row, int[] widths, bool bold)
        {
            int nameWidth = _width - widths.Sum() - widths.Length;
            string figures = string.Concat(row.Skip(1).Zip(widths, (text, width) => " " + text.PadLeft(width)));
            if (bold)
            {
                _bytes.AddRange([Esc, (byte)'E', 1]);
            }
            if (row[0].Length <= nameWidth)
            {
                Raw(row[0].PadRight(nameWidth) + figures);
            }
            else
            {
                Line(row[0]);
                Raw(new string(' ', Math.Max(0, nameWidth)) + figures);
            }
            if (bold)
            {
                _bytes.AddRange([Esc, (byte)'E', 0]);
            }
        }

        /// <summary>A label on the left and its amount on the right edge.</summary>
        public void Pair(string label, string value, bool bold = false)
        {
            if (bold)
            {
                _bytes.AddRange([Esc, (byte)'E', 1]);
            }
            if (label.Length + 1 + value.Length <= _width)
            {
                Raw(label + value.PadLeft(_width - label.Length));
            }
            else
            {
                Line(label);
                Raw(value.PadLeft(_width));
            }
            if (bold)
            {
                _bytes.AddRange([Esc, (byte)'E', 0]);
            }
        }

        /// <summary>The grand total: bold at double height, which keeps the characters per line.</summary>
        public void Total(string label, string value)
        {
            _bytes.AddRange([Gs, (byte)'!', 0x01]);
            Pair(label, value, bold: true);
            _bytes.AddRange([Gs, (byte)'!', 0]);
        }

        /// <summary>Feeds the last lines past the cutter, then a partial cut.</summary>
        public void End() => _bytes.AddRange([Esc, (byte)'d', 4, Gs, (byte)'V', 1]);

        private void Raw(string line)
        {
            // Dashes and quotes that code page 437 lacks are written as their plain forms.
            string plain = line.Replace('—', '-').Replace('–', '-').Replace('‘', '\'').Replace('’', '\'')
                .Replace('“', '"').Replace('”', '"');
            _bytes.AddRange(Text.GetBytes(plain));
            _bytes.Add(Lf);
        }

        /// <summary>Word-wrapped lines no longer than <paramref name="width"/>; an overlong word is cut.</summary>
        private static IEnumerable<string> Wrap(string text, int width)
        {
            var line = new StringBuilder();
            foreach (string word in text.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string rest = word;
                if (line.Length > 0 && line.Length + 1 + rest.Length > width)
                {
                    yield return line.ToString();
                    line.Clear();
                }
                while (rest.Length > width)
                {
                    yield return rest[..width];
                    rest = rest[width..];
                }
                if (line.Length > 0)
                {
                    line.Append(' ');
                }
                line.Append(rest);
            }
            if (line.Length > 0)
            {
                yield return line.ToString();
            }
        }
    }
}
