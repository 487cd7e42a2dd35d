namespace Ixvinix.Application.Debts;

/// <summary>Customers who owe for sales, and the sales that say so.</summary>
public interface IDebts
{
    /// <summary>Every customer with at least one live sale still to be collected, owing the most first.</summary>
    Task<IReadOnlyList<CustomerDebt>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>The sales that make up one customer's debt, oldest first.</summary>
    Task<IReadOnlyList<UnpaidSale>> UnpaidSalesAsync(
        string shopUuid, string customerUuid, CancellationToken cancellationToken = default);

    /// <summary>Every payment this customer has made against a credit sale, newest first.</summary>
    Task<IReadOnlyList<DebtPayment>> PaymentsAsync(
        string shopUuid, string customerUuid, CancellationToken cancellationToken = default);

    /// <summary>Every live credit sale of this customer's, paid or not, oldest first — for reconciling a collected total.</summary>
    Task<IReadOnlyList<UnpaidSale>> CustomerSalesAsync(
        string shopUuid, string customerUuid, CancellationToken cancellationToken = default);

    /// <summary>Records collected payments and clears off the sales they cover.</summary>
    Task<SettleResult> SettleAsync(SettleRequest request, CancellationToken cancellationToken = default);

    /// <summary>Every supplier the shop has bought on credit from and still owes, owing the most first.</summary>
    Task<IReadOnlyList<CustomerDebt>> SupplierDebtsAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>The purchases that make up one supplier's debt, oldest first.</summary>
    Task<IReadOnlyList<UnpaidSale>> UnpaidPurchasesAsync(
        string shopUuid, string supplierUuid, CancellationToken cancellationToken = default);

    /// <summary>Records paid amounts against a supplier's credit purchases, skipping whatever no longer needs them.</summary>
    Task<SettleResult> SettleSupplierAsync(SupplierSettleRequest request, CancellationToken cancellationToken = default);
}
