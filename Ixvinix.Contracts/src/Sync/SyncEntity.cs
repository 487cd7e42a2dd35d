namespace Ixvinix.Contracts.Sync;

/// <summary>
/// One sync entity declaration. Public surface is the device-side field
/// names; the local column name is always device-field-name in snake_case
/// (computed by ToLocalColumn at the consumer).
///
/// ScopeColumn is the *local* column that identifies the row's owning
/// shop_uuid (or its ancestor company_uuid). It can be a real local column
/// like "stock_shop_uuid" — it is never a synthetic "shop_uuid" key.
/// Officer entities with no shop scope use ScopeColumn = null.
/// </summary>
public sealed record SyncEntity
{
    public required string Name { get; init; }
    public required string Table { get; init; }
    public required int Level { get; init; }
    public required string PushPermission { get; init; }

    /// <summary>
    /// Local column the consumer's session value (shopUuid or companyUuid)
    /// filters on. Null for officer-level entities that are always full-pull.
    /// </summary>
    public required string? ScopeColumn { get; init; }

    /// <summary>
    /// If ScopeColumn == "company_uuid", the session key used to filter is
    /// "companyUuid"; otherwise "shopUuid". Officer entities ignore this.
    /// </summary>
    public bool IsCompanyScoped => ScopeColumn == "company_uuid";

    /// <summary>
    /// Any non-company scope, including a null ScopeColumn, yields "shopUuid", so officer entities
    /// still get a value here.
    /// </summary>
    public string ScopeDeviceKey => IsCompanyScoped ? "companyUuid" : "shopUuid";

    /// <summary>
    /// Device-visible field names → local column names. The Uuid and
    /// SyncVersion fields are not included; the consumer always inserts
    /// (uuid, sync_version, deleted_by, deleted_at) framework columns
    /// alongside the entity-specific columns.
    /// </summary>
    public required IReadOnlyDictionary<string, string> DeviceToColumn { get; init; }

    /// <summary>
    /// local column name → device field name. Inverse of DeviceToColumn.
    /// Pre-computed at SyncRegistry construction for O(1) push lookup.
    /// </summary>
    public required IReadOnlyDictionary<string, string> ColumnToDevice { get; init; }
}
