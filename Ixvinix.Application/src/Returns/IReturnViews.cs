namespace Ixvinix.Application.Returns;

/// <summary>The view screens the sales and purchase returns lists open into.</summary>
public interface IReturnViews
{
    /// <summary>Returns null when the uuid is blank or names no live sale return.</summary>
    Task<ReturnView?> SaleReturnAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);

    /// <summary>Returns null when the uuid is blank or names no live purchase return.</summary>
    Task<ReturnView?> PurchaseReturnAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);
}

/// <summary>Which returns a list shows by status.</summary>
public enum ReturnStatusFilter
{
    /// <summary>
    /// All applies no status filter to the returns list.
    /// </summary>
    All,
    Completed,
    Cancelled,
}
