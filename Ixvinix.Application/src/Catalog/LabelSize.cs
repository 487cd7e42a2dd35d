namespace Ixvinix.Application.Catalog;

/// <summary>
/// The fixed A4 label KIT the printer sheets out — an operator pre-cuts a
/// label sheet to one of these stickers, then prints many product labels onto it.
/// </summary>
public sealed record LabelSize(string Name, decimal Width, decimal Height)
{
    /// <summary>On-sheet page margin and gap between cells, in millimetres — fixed, not per size.</summary>
    public const decimal Margin = 8;

    /// <summary>
    /// Gap is added once to the usable width because n cells need only n−1 gaps. Small gets
    /// (210−16+2)/(38+2) = 4.9, so 4 columns.
    /// </summary>
    public const decimal Gap = 2;

    /// <summary>
    /// All geometry is in millimetres and shares these page constants, so every size uses the same
    /// fixed A4 page.
    /// </summary>
    private const decimal PageWidth = 210;
    private const decimal PageHeight = 297;

    /// <summary>38 × 25 mm — the small sheet kit.</summary>
    public static LabelSize Small { get; } = new("Small · 38 × 25 mm", 38, 25);

    /// <summary>50 × 30 mm.</summary>
    public static LabelSize Medium { get; } = new("Medium · 50 × 30 mm", 50, 30);

    /// <summary>64 × 38 mm — the large sheet kit.</summary>
    public static LabelSize Large { get; } = new("Large · 64 × 38 mm", 64, 38);

    /// <summary>All offered moulds, smallest first — the picker's order.</summary>
    public static IReadOnlyList<LabelSize> All { get; } = [Small, Medium, Large];

    /// <summary>How many cells fit across the page at this mould.</summary>
    public int Columns => (int)((PageWidth - (2 * Margin) + Gap) / (Width + Gap));

    /// <summary>How many cells fit down the page at this mould.</summary>
    public int Rows => (int)((PageHeight - (2 * Margin) + Gap) / (Height + Gap));

    /// <summary>Cells per printed sheet — the next-sheet boundary is N+1.</summary>
    public int PerPage => Columns * Rows;

    /// <summary>
    /// The picker shows Name, which already includes the dimensions.
    /// </summary>
    public override string ToString() => Name;
}
