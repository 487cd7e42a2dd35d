/*
 * PurchaseModels.cs — transfer shapes for recording a purchase (procurement stock‑in).
 * -----------------------------------------------------------------------------------
 * PurchaseRequest is what a shop submits: a supplier, who is recording it, and the
 * goods. PurchaseResult reports whether it posted and how much is now owed.
 */

using System;
using System.Collections.Generic;

namespace Ixvinix.Application.Purchasing;

/// <summary>
/// A supplier to create from the purchase screen (the "Add New" flyout).
/// </summary>
public sealed record SupplierDraft(string Name, string Phone, string Email, string Address);

/// <summary>
/// The purchase domain's "no supplier" rule. "Walk‑in Supplier" is a built‑in row,
/// not an absence: a purchase with no supplier is recorded against it.
/// </summary>
public static class SupplierRules
{
	public const string WalkInName = "Walk-in Supplier";

	/// <summary>
	/// Null counts as an empty name, and surrounding spaces and letter case are ignored, so "
	/// walk-in supplier " matches but null or "" never does.
	/// </summary>
	public static bool IsWalkIn(string name) => string.Equals((name ?? string.Empty).Trim(), WalkInName, StringComparison.OrdinalIgnoreCase);
}

/// <summary>One line of goods into stock.</summary>
public sealed record PurchaseLine
{
	public required string ProductUuid { get; init; }
	public required string ProductName { get; init; }
	public required decimal Quantity { get; init; }
	/// <summary>
	/// Quantity times this gives LineCost, e.g. 2.5 × 4.00 = 10.00; neither value is checked for
	/// sign or range here.
	/// </summary>
	public required decimal UnitCost { get; init; }

	/// <summary>
	/// Retail price to refresh alongside cost. <c>null</c> = leave the catalog price
	/// untouched.
	/// </summary>
	public decimal? RetailPrice { get; init; }

	/// <summary>
	/// Wholesale price to refresh alongside cost, same rule as <see cref="RetailPrice"/>.
	/// </summary>
	public decimal? WholesalePrice { get; init; }

	/// <summary>The product accepts fractional quantities.</summary>
	public bool DecimalAllowed { get; init; }

	/// <summary>Stocked cost for this line.</summary>
	public decimal LineCost => Quantity * UnitCost;
}

/// <summary>
/// One tax on the purchase, with its rate and amount.
/// </summary>
public sealed record PurchaseTaxRow(string TaxUuid, string Name, decimal RatePercent, decimal Amount);

/// <summary>Everything the operator fixed on the purchase screen, in one hand‑off to the generator.</summary>
public sealed record PurchaseRequest
{
	public required string ShopUuid { get; init; }

	/// <summary>
	/// The shop's name, for references to which shop took the stock.
	/// </summary>
	public string ShopName { get; init; } = string.Empty;
	public required int UserId { get; init; }

	/// <summary>The supplier the goods come from.</summary>
	public string SupplierUuid { get; init; }
	public required IReadOnlyList<PurchaseLine> Lines { get; init; }
	/// <summary>
	/// Defaults to an empty list, so a request with no taxes never carries a null list.
	/// </summary>
	public IReadOnlyList<PurchaseTaxRow> Taxes { get; init; } = [];
	/// <summary>
	/// Null means no amount was entered, which is distinct from an explicit zero.
	/// </summary>
	public decimal? PaidAmount { get; init; }
	public string? PaymentMethodName { get; init; }
}

/// <summary>What the purchase did.</summary>
public sealed record PurchaseResult
{
	public required bool Succeeded { get; init; }
	public string? Uuid { get; init; }
	public string? PurchaseName { get; init; }
	public string? Error { get; init; }
	/// <summary>
	/// Set only when a purchase posts; on failure it stays zero.
	/// </summary>
	public decimal TotalAmount { get; init; }
	public decimal AmountOwed { get; init; }

	/// <summary>
	/// Only the error is set; Uuid and PurchaseName stay null, and TotalAmount and AmountOwed stay
	/// zero.
	/// </summary>
	public static PurchaseResult Failed(string error) => new() { Succeeded = false, Error = error };
}
