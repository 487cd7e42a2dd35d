/*
 * Carries a tax's identifier, name, rate and active flag as an immutable record.
 */
namespace Ixvinix.Application.Sales;

public sealed record TaxRecord(string Uuid, string Name, decimal Rate, bool IsActive);
