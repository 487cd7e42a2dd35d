namespace Ixvinix.Application.Sales;

/// <summary>The shop's past sales, read straight off the local database.</summary>
public interface ISaleHistory
{
    /// <summary>
    /// One page of sales, built from the period, sort and status held in the filter.
    /// </summary>
    Task<SaleHistoryPage> GetPageAsync(SaleHistoryFilter filter, CancellationToken cancellationToken = default);

    /// <summary>Every line, every refund and every hold on one sale, or null when the uuid is blank.</summary>
    Task<SaleHistoryDetail?> GetDetailAsync(
        string shopUuid, string saleUuid, CancellationToken cancellationToken = default);

    /// <summary>Distinct payment methods used in this shop, newest sale first.</summary>
    Task<IReadOnlyList<string>> GetPaymentMethodsAsync(
        string shopUuid, CancellationToken cancellationToken = default);
}
