namespace Ixvinix.Application.Debts;

/// <summary>The request to pay a supplier down: how much, by what method, against whose book.</summary>
public sealed record SupplierSettleRequest
{
    /// <summary>The shop touched.</summary>
    public required string ShopUuid { get; init; }

    /// <summary>The supplier whose account is being paid down.</summary>
    public required string SupplierUuid { get; init; }

    /// <summary>The amount paid out.</summary>
    public required decimal Amount { get; init; }

    /// <summary>The payment method it was made from, by name — may be <c>null</c>.</summary>
    public string? PaymentMethodName { get; init; }
}
