/*
 * Choice records for filters; tax choices also carry a percentage rate.
 */
namespace Ixvinix.Application.Sales;

public sealed record PaymentMethodOption(string Uuid, string Name);

public sealed record TaxOption(string Uuid, string Name, decimal RatePercent);
