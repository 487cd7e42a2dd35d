/*
 * Checks Code128.Bars against hand-built symbols by turning its bars back into the alternating bar
 * and space widths of each symbol character, and checks which texts CanEncode accepts.
 */
using System.Text;
using Ixvinix.Domain.Barcodes;

namespace Ixvinix.Tests.Domain;

public class Code128Tests
{
    // The symbol's element widths, bar and space alternating, read back from its bars.
    private static string Widths(string code, out int modules)
    {
        var bars = Code128.Bars(code, out modules).ToList();
        var widths = new StringBuilder();
        for (var i = 0; i < bars.Count; i++)
        {
            widths.Append(bars[i].W);
            // The space after a bar is the gap to the next bar's X minus this bar's width; the
            // last bar has no space after it, so the string ends on the stop's final bar.
            if (i + 1 < bars.Count) widths.Append(bars[i + 1].X - bars[i].X - bars[i].W);
        }
        return widths.ToString();
    }

    [Fact]
    public void Text_is_written_in_code_set_b()
    {
        // Start B (104), "A" (33), "b" (66), check (104 + 33 + 2×66) mod 103 = 63, stop.
        var widths = Widths("Ab", out var modules);

        Assert.Equal("211214" + "111323" + "121421" + "111224" + "2331112", widths);
        // Four six-element characters of 11 modules each plus the 13-module stop give 4 × 11 + 13
        // = 57.
        Assert.Equal(57, modules);
    }

    [Fact]
    public void Digits_are_packed_in_pairs_in_code_set_c()
    {
        // Start C (105), 12, 34, 56, check (105 + 12 + 2×34 + 3×56) mod 103 = 44, stop.
        var widths = Widths("123456", out var modules);

        Assert.Equal("211232" + "112232" + "131123" + "331121" + "132131" + "2331112", widths);
        // Five characters this time: 5 × 11 + 13 = 68.
        Assert.Equal(68, modules);
    }

    [Fact]
    public void A_trailing_run_of_digits_switches_to_code_set_c_after_an_odd_digit()
    {
        // Start B, "A" (33), "1" (17), Code C (99), 23, 45,
        // check (104 + 33 + 2×17 + 3×99 + 4×23 + 5×45) mod 103 = 64, stop.
        var widths = Widths("A12345", out _);

        Assert.Equal("211214" + "111323" + "123221" + "113141" + "312131" + "113123" + "111422" + "2331112", widths);
    }

    [Fact]
    public void Digits_followed_by_text_switch_back_to_code_set_b()
    {
        // Start C, 12, 34, Code B (100), "A" (33), check (105 + 12 + 2×34 + 3×100 + 4×33) mod 103 = 102, stop.
        var widths = Widths("1234A", out _);

        Assert.Equal("211232" + "112232" + "131123" + "114131" + "111323" + "411131" + "2331112", widths);
    }

    [Fact]
    public void Only_printable_ascii_can_be_encoded()
    {
        Assert.True(Code128.CanEncode("AB-12 x~"));
        // Empty text, an accented letter and a tab are all refused, while space and tilde, at the
        // two ends of the printable range, pass.
        Assert.False(Code128.CanEncode(""));
        Assert.False(Code128.CanEncode("Café"));
        Assert.False(Code128.CanEncode("A\tB"));
    }
}
