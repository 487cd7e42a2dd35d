
namespace Ixvinix.Application.Account;
/// <summary>
/// Editing the shop the device is standing in. The server's answer comes
/// first and the local row follows it: the HTTP round trip cannot live inside
/// a local transaction, so the local half applies only after the server has
/// acknowledged its half, and a refused change leaves the device as it was.
/// </summary>
public interface IShopEditor
{
    /// <param name="currentShopUuid">The shop the local activation is about,
    /// so a save is refused up front when the device has moved onto a
    /// different shop since the screen showed this one: the server call and
    /// the local write must share one notion of what is being edited.</param>
    Task<ShopEditResult> SaveAsync(ShopEdit edit, string currentShopUuid,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Creates local copies for the named shops beyond the ones already here.
    /// Missing only, so a shop this device already holds keeps its name and
    /// everything the cashier typed.
    /// </summary>
    Task<int> EnsureDefaultsAsync(IEnumerable<string> shopUuids,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Deletes a shop on the server <i>first</i> and <i>then</i> applies the
    /// local change, so the local delete lands only once the server has
    /// settled its answer. A delete of the shop the device is standing in is
    /// refused, and a refused delete has changed nothing.
    /// </summary>
    Task<ShopEditResult> DeleteAsync(string shopUuid, string currentShopUuid,
        CancellationToken cancellationToken = default);
}
