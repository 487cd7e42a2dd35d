
namespace Ixvinix.Application.Shifts;

/// <summary>
/// The shifts-store seam. Every consumer holds only this, so a change of where shifts
/// are kept never reaches past it.
/// </summary>
public interface IShiftRepository
{
    /// <summary>
    /// The user's open shift in this shop, or null when none is open.
    /// </summary>
    Task<ShiftInfo?> GetOpenShiftAsync(
        string shopUuid, int userId, CancellationToken cancellationToken = default);

    /// <summary>
    /// Every shift recorded for the shop.
    /// </summary>
    Task<IReadOnlyList<ShiftInfo>> GetShiftsAsync(
        string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Opens a shift with the cash float counted into the drawer at the start.
    /// </summary>
    Task<ShiftInfo> OpenShiftAsync(
        string shopUuid, int userId, string staffName, decimal openingFloat,
        string? note, CancellationToken cancellationToken = default);

    /// <summary>
    /// closingCash is nullable, so a shift can be closed without a counted cash figure.
    /// </summary>
    Task CloseShiftAsync(
        string uuid, decimal? closingCash, string? note, CancellationToken cancellationToken = default);

    /// <summary>
    /// The cash movement recorded during the given shift.
    /// </summary>
    Task<ShiftMovement> GetMovementAsync(
        ShiftInfo shift, CancellationToken cancellationToken = default);
}
