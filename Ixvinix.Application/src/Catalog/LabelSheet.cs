using System.Globalization;
using System.Net;
using System.Text;
using Ixvinix.Domain.Barcodes;

namespace Ixvinix.Application.Catalog;

// Builds a printable A4 sheet of barcode labels. A code uses the product's own barcode when
// it has one, otherwise a stable 12-digit number is derived from the product's UUID, so every
// label scans back to its product. Pure: no I/O.
public static class LabelSheet
{
    // The code a label carries.
    public static string CodeFor(ProductSummary product)
    {
        ArgumentNullException.ThrowIfNull(product);

        // A barcode of only whitespace counts as none and falls through to the derived code.
        var barcode = product.Barcode?.Trim();
        if (barcode is { Length: > 0 }) return barcode;

        // Each hex character of the UUID becomes one decimal digit, padded or cut to 12.
        var digits = new StringBuilder();
        // Non-hex characters such as hyphens are skipped. Hex a–f map to 0–5, so "a" and "0" give
        // the same digit and two UUIDs can share a code.
        foreach (var c in product.Uuid)
        {
            if (Uri.IsHexDigit(c))
                digits.Append((char)('0' + (int.Parse(c.ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture) % 10)));
        }
        // A string with fewer than 12 hex digits is padded with zeros on the right; longer ones
        // keep the first 12. An empty UUID yields "000000000000".
        return digits.ToString().PadRight(12, '0')[..12];
    }

    public static string Build(IReadOnlyList<LabelJob> jobs, LabelSize size, bool showName, bool showPrice, string currency = "TZS")
    {
        ArgumentNullException.ThrowIfNull(jobs);
        ArgumentNullException.ThrowIfNull(size);

        // Dimensions come from the chosen label size, so they are written into the style block.
        // Two decimals: metric rolls come in half-millimetre steps.
        string mm(decimal value) => value.ToString("0.##", CultureInfo.InvariantCulture) + "mm";

        var html = new StringBuilder();
        // Double braces mark the interpolation holes so the single braces of the CSS stay literal.
        html.Append(CultureInfo.InvariantCulture,
            $$"""
            <!doctype html>
            <html lang="en">
            <head>
            <meta charset="utf-8">
            <title>Barcode labels</title>
            <style>
              @page { size: A4; margin: {{mm(LabelSize.Margin)}}; }
              * { box-sizing: border-box; }
              html, body { margin: 0; background: #fff; color: #000; font-family: "Segoe UI", Arial, sans-serif; }
              .hint { font-size: 13px; margin: 12px 16px; color: #444; }
              .sheet { display: grid; grid-template-columns: repeat({{size.Columns}}, {{mm(size.Width)}}); grid-auto-rows: {{mm(size.Height)}}; gap: {{mm(LabelSize.Gap)}}; }
              .label { border: 0.2mm dashed #bbb; padding: 1.2mm; display: flex; flex-direction: column; justify-content: space-between; align-items: center; overflow: hidden; break-inside: avoid; }
              .name { font-size: 2.6mm; font-weight: 600; text-align: center; line-height: 1.15; max-height: 6.2mm; overflow: hidden; width: 100%; }
              .code { width: 100%; flex: 1; min-height: 0; display: flex; flex-direction: column; align-items: center; justify-content: center; }
              .code svg { width: 100%; height: 100%; }
              .digits { font-size: 2.3mm; letter-spacing: 0.2mm; }
              .price { font-size: 3mm; font-weight: 700; }
              @media print { .hint { display: none; } .label { border-color: transparent; } }
            </style>
            </head>
            <body>
            <p class="hint">Print at 100% (actual size) on A4. The dashed outlines do not print.</p>
            <div class="sheet">
            """);

        foreach (var job in jobs)
        {
            var code = CodeFor(job.Product);
            var svg = Svg(code);
            // The name is encoded once per job and reused for every copy.
            var name = WebUtility.HtmlEncode(job.Product.Name);
            // The price is rounded to whole units with comma grouping, for example 12500.4 gives
            // "TZS 12,500".
            var price = currency + " " + job.Product.RetailPrice.ToString("#,##0", CultureInfo.InvariantCulture);
            // A job with zero or negative copies adds no labels.
            for (var n = 0; n < job.Copies; n++)
            {
                html.Append("<div class=\"label\">");
                if (showName) html.Append(CultureInfo.InvariantCulture, $"<div class=\"name\">{name}</div>");
                html.Append(CultureInfo.InvariantCulture, $"<div class=\"code\">{svg}<div class=\"digits\">{WebUtility.HtmlEncode(code)}</div></div>");
                if (showPrice) html.Append(CultureInfo.InvariantCulture, $"<div class=\"price\">{WebUtility.HtmlEncode(price)}</div>");
                html.Append("</div>\n");
            }
        }

        html.Append("</div>\n</body>\n</html>\n");
        return html.ToString();
    }

    // Inline vector bars, not an image: the label stays crisp at any print resolution and the
    // file stays self-contained.
    public static string Svg(string code)
    {
        var bars = Code128.Bars(code, out var modules);
        // The viewBox width covers the bars plus both quiet zones. With 68 modules it is 88 wide.
        var width = modules + 20; // 10-module quiet zone on each side
        var svg = new StringBuilder();
        // preserveAspectRatio="none" stretches the bars to fill the label box; crispEdges keeps
        // bar edges from being anti-aliased.
        svg.Append(CultureInfo.InvariantCulture, $"<svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 {width} 40\" preserveAspectRatio=\"none\" shape-rendering=\"crispEdges\">");
        foreach (var (x, w) in bars)
            svg.Append(CultureInfo.InvariantCulture, $"<rect x=\"{x + 10}\" y=\"0\" width=\"{w}\" height=\"40\"/>");
        svg.Append("</svg>");
        return svg.ToString();
    }
}
