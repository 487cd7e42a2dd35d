namespace Ixvinix.Application.Catalog;

/// <summary>Saves product maintenance changes and queues them for sync.</summary>
public interface IProductWriter
{
    /// <summary>
    /// Inserts or updates the product from the draft and queues it for sync. A refusal comes back
    /// in the result rather than as an exception.
    /// </summary>
    Task<ProductSaveResult> SaveAsync(ProductDraft draft, string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Marks the product for deletion rather than erasing it, so RestoreAsync can put it back.
    /// </summary>
    Task<ProductSaveResult> DeleteAsync(string uuid, string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>Puts a product marked for deletion back in use.</summary>
    Task<ProductSaveResult> RestoreAsync(string uuid, string shopUuid, CancellationToken cancellationToken = default);
}
