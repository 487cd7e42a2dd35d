using Ixvinix.Application.Catalog;

namespace Ixvinix.Windows.ViewModels;

// The record-shaped rows inside the product editor. Each one is a tiny self-contained
// ComboBox/list row.

/// <summary>A measuring unit for the per-product combo box; <see cref="None"/> = counted.</summary>
public sealed record UnitChoice(ProductUnit? Unit)
{
    /// <summary>
    /// The cast picks the record constructor with a null unit; as a record, any other UnitChoice
    /// built with a null unit compares equal to None.
    /// </summary>
    public static UnitChoice None { get; } = new((ProductUnit?)null);

    public string Label => Unit is null ? "No unit — counted" : $"{Unit.Name} ({Unit.Symbol})";
    public string? Uuid => Unit?.Uuid;
    /// <summary>
    /// Counted products, with no unit, never take fractional quantities.
    /// </summary>
    public bool DecimalAllowed => Unit?.DecimalAllowed ?? false;
}

/// <summary>An editable category for the "Product category" combo box. <see cref="None"/> = uncategorized.</summary>
public sealed record CategoryOption(string? Uuid, string Label)
{
    public static CategoryOption None { get; } = new(null, "No category");
}

/// <summary>One portion row under a product: the portion (preset + price) plus its amount, as the
/// staff would write it.</summary>
public sealed record PortionRow(ProductPortion Portion, string AmountText)
{
    public string Word => ProductPortions.Word(Portion);
    /// <summary>
    /// Price text always goes through the shared money formatter.
    /// </summary>
    public string PriceText => Format.Money(Portion.Price);
}

/// <summary>One pick in a portion combo box: a standard measure, or <see cref="Other"/> — write your
/// own amount.</summary>
public sealed record PortionChoice(PortionPreset? Preset)
{
    /// <summary>
    /// The cast selects the constructor with a null preset, so a null preset is what marks the
    /// custom-amount pick.
    /// </summary>
    public static PortionChoice Other { get; } = new((PortionPreset?)null);

    public string Label => Preset is null ? "Other amount…" : $"{Preset.Word} ({Preset.Label})";
}
