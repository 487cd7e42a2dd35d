namespace Ixvinix.Application.Sales;

/// <summary>The two active-only dropdown lists the wizard's review step reads, row by row.</summary>
public interface ISaleLookups
{
    /// <summary>Active-only, sorted by name — each row's payment method dropdown.</summary>
    Task<IReadOnlyList<PaymentMethodOption>> PaymentMethodsAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>Active-only, sorted by name — each row's tax dropdown.</summary>
    Task<IReadOnlyList<TaxOption>> ActiveTaxesAsync(string shopUuid, CancellationToken cancellationToken = default);
}
