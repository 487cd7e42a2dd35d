/*
 * Checks the till's hardware side. EscPosReceiptFormatter turns one fixed sale into an ESC/POS
 * byte job, and EscPos.Lines strips the commands back out so the printed lines can be compared as
 * plain text. Other tests give address text to NetworkPrinter.TryParse. They also feed timed
 * keystrokes to KeyboardWedgeDetector through the Type helper, which stamps each key with its own
 * time. Tests that change Strings.Language join the TillLanguage collection, so xUnit runs them
 * one at a time, and each puts English back in a finally block.
 */
using System.Text;
using Ixvinix.Domain.Receipts;
using Ixvinix.Hardware.EscPos;
using Ixvinix.Hardware.Printing;
using Ixvinix.Hardware.Scanning;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Tests.Windows;

/// <summary>
/// The tests that set or read the till's language, and with it the receipt's words, which are
/// process-wide: they run one after another.
/// </summary>
[CollectionDefinition(Name)]
public sealed class TillLanguage
{
    /// <summary>
    /// The name that [Collection] attributes refer to; xUnit runs the tests of one collection one
    /// after another, never in parallel.
    /// </summary>
    public const string Name = "Till language";
}

[Collection(TillLanguage.Name)]
public sealed class HardwareTests
{
    /// <summary>
    /// One shared sale with no customer set, so the receipt is expected to name a walk-in customer;
    /// the first line's 28-character name is longer than the description column of the narrow roll.
    /// </summary>
    private static readonly Receipt Sale = new()
    {
        Shop = new ReceiptShop { Name = "Duka la Mama", AddressLines = ["Kariakoo, Dar es Salaam"], Phone = "0712 345 678" },
        SaleNumber = "DLM-0001",
        IssuedAt = new DateTimeOffset(2025, 3, 14, 9, 30, 0, TimeSpan.Zero),
        CashierName = "Asha",
        Lines =
        [
            new ReceiptLine { Description = "Mchele Super Kyela grade one", Quantity = 2, Unit = "kg", UnitPrice = 3000, LineTotal = 6000 },
            new ReceiptLine { Description = "Sugar", Quantity = 1, UnitPrice = 2500, LineTotal = 2500 },
        ],
        Subtotal = 8500,
        Total = 8500,
        Payments = [new ReceiptPayment { Method = "Cash", Amount = 10000 }],
        AmountPaid = 8500,
        ChangeDue = 1500,
    };

    [Fact]
    public void A_sale_receipt_is_laid_out_in_columns_to_the_width_of_the_roll()
    {
        // Roll width in millimetres, paired with the characters that fit on one printed line.
        foreach (var (paper, width) in new[] { (80, 48), (58, 32) })
        {
            byte[] job = EscPosReceiptFormatter.Format(Sale, paper);
            List<string> lines = EscPos.Lines(job);

            // ESC @ resets the printer and ESC t 0 selects character table 0; the job ends with
            // ESC d 4 to feed four lines, then GS V 1 to cut.
            Assert.Equal([0x1B, (byte)'@', 0x1B, (byte)'t', 0], job[..5]);
            Assert.Equal([0x1B, (byte)'d', 4, 0x1D, (byte)'V', 1], job[^6..]);
            Assert.All(lines, line => Assert.True(line.Length <= width, line));
            Assert.Contains(new string('-', width), lines);
            Assert.Contains("Receipt: DLM-0001", lines);
            Assert.Contains("Customer: Walk-in Customer", lines);
            // Item rows end in three right-hand columns of 5, 9 and 9 characters, 23 in all, so
            // the description column is 48 - 23 = 25 wide on 80 mm and 32 - 23 = 9 on 58 mm.
            Assert.Contains("Sugar".PadRight(width - 23) + "    1 2,500.00 2,500.00", lines);
            // Totals are right-aligned in the last 8 characters, the length of 8,500.00.
            Assert.Contains("TOTAL".PadRight(width - 8) + "8,500.00", lines);
            Assert.Contains("Change".PadRight(width - 8) + "1,500.00", lines);
        }

        // On the narrow roll the long name has a line of its own, its figures under it.
        List<string> narrow = EscPos.Lines(EscPosReceiptFormatter.Format(Sale, 58));
        int name = narrow.IndexOf("Mchele Super Kyela grade one");
        // Nine blank description places, then quantity with its unit in the 5-wide column and the
        // two 9-wide amounts: 9 + 23 = 32, the full narrow width.
        Assert.Equal(new string(' ', 9) + " 2 kg 3,000.00 6,000.00", narrow[name + 1]);
    }

    [Fact]
    public void A_swahili_till_prints_the_receipt_words_in_swahili()
    {
        Strings.Language = Strings.Swahili;
        try
        {
            List<string> lines = EscPos.Lines(EscPosReceiptFormatter.Format(Sale, 80));

            Assert.Contains("Risiti: DLM-0001", lines);
            Assert.Contains("Mteja: Mteja wa kawaida", lines);
            Assert.Contains("Keshia: Asha", lines);
            Assert.Contains("Simu: 0712 345 678", lines);
            Assert.Contains("JUMLA".PadRight(40) + "8,500.00", lines);
            Assert.Contains("Chenji".PadRight(40) + "1,500.00", lines);
        }
        finally
        {
            Strings.Language = Strings.English;
        }

        Assert.Contains("Receipt: DLM-0001", EscPos.Lines(EscPosReceiptFormatter.Format(Sale, 80)));
    }

    [Fact]
    public void A_printer_address_is_read_with_or_without_a_port()
    {
        // With no port given, the port is 9100, and a bare IPv6 address comes back in brackets.
        var read = new[] { "192.168.1.50", "printer.local:9101", "fe80::1", "[fe80::1]:9200" }
            .Select(text => NetworkPrinter.TryParse(text, out string host, out int port) ? $"{host} {port}" : "refused");

        Assert.Equal(["192.168.1.50 9100", "printer.local 9101", "[fe80::1] 9100", "[fe80::1] 9200"], read);
    }

    [Fact]
    public void Text_that_is_no_printer_address_is_refused()
    {
        // Refused: empty text, text with a space, ports 0 and 65536, a port with a letter, an
        // unclosed bracket, no colon after the bracket, and brackets round an IPv4 address.
        string[] refused = ["", "till printer", "host:0", "host:65536", "host:91a", "[fe80::1", "[fe80::1]9100", "[10.0.0.5]:9100"];

        Assert.All(refused, text => Assert.False(NetworkPrinter.TryParse(text, out _, out _), text));
    }

    [Fact]
    public void A_fast_burst_closed_by_enter_is_a_scan()
    {
        var scanner = new KeyboardWedgeDetector();

        Assert.Equal("6201234567890", Type(scanner, "6201234567890\r", start: 1000, gap: 8));
    }

    [Fact]
    public void Typing_at_human_speed_is_no_scan()
    {
        var scanner = new KeyboardWedgeDetector();

        Assert.Null(Type(scanner, "sugar\r", start: 1000, gap: 180));
    }

    [Fact]
    public void A_scan_after_typing_keeps_only_the_burst_and_a_short_burst_is_no_scan()
    {
        var scanner = new KeyboardWedgeDetector();

        // Slow keys return nothing and are not carried into the later burst, whose code has no
        // leading r or i.
        Assert.Null(Type(scanner, "ri", start: 1000, gap: 200));
        Assert.Equal("4006381333931", Type(scanner, "4006381333931\r", start: 2000, gap: 10));
        // Fast and closed by enter, but only two characters long.
        Assert.Null(Type(scanner, "12\r", start: 3000, gap: 5));
    }

    /// <summary>Feeds the keys <paramref name="gap"/> ms apart; what the last key returned.</summary>
    private static string? Type(KeyboardWedgeDetector scanner, string keys, int start, int gap)
    {
        string? code = null;
        for (int i = 0; i < keys.Length; i++)
        {
            // Key i is stamped start + i × gap ms; for start 1000 and gap 8, the enter after a
            // 13-digit code is key 13 and lands at 1104.
            code = scanner.Accept(keys[i], TimeSpan.FromMilliseconds(start + (i * gap)));
        }

        return code;
    }
}

/// <summary>The printed text of an ESC/POS job: its lines, without the commands between them.</summary>
internal static class EscPos
{
    public static List<string> Lines(byte[] job)
    {
        var lines = new List<string>();
        var line = new StringBuilder();
        for (int i = 0; i < job.Length; i++)
        {
            switch (job[i])
            {
                case 0x1B:
                    // ESC @ takes no argument, ESC p three, the others one.
                    i += job[i + 1] switch { (byte)'@' => 1, (byte)'p' => 4, _ => 2 };
                    break;
                case 0x1D:
                    // Every GS command is read as taking one argument, as GS V 1 does.
                    i += 2;
                    break;
                case 0x0A:
                    // A line is kept only once its line feed arrives; text after the last line
                    // feed is not returned.
                    lines.Add(line.ToString());
                    line.Clear();
                    break;
                default:
                    // Each byte becomes the char with the same code, so only single-byte text
                    // reads back as written.
                    line.Append((char)job[i]);
                    break;
            }
        }

        return lines;
    }
}
