namespace Ixvinix.Application.Sales;

/// <summary>A payment method and the number of payments made with it.</summary>
public sealed record PaymentMethodRecord(string Uuid, string Name, bool IsActive, int PaymentCount);
