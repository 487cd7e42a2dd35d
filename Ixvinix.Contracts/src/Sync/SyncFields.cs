namespace Ixvinix.Contracts.Sync;

/// <summary>
/// Field names used by the delta-pull sync contract. Uses <c>uuid</c> (not <c>id</c>)
/// as the identity column.
/// </summary>
public static class SyncFields
{
    /// <summary>
    /// These string values must match the JSON keys exactly; renaming them breaks sync payloads.
    /// </summary>
    public const string Uuid = "uuid";
    public const string SyncVersion = "syncVersion";
    public const string IsDeleted = "isDeleted";
    public const string CreatedAt = "createdAt";
    public const string UpdatedAt = "updatedAt";
    public const string ShopUuid = "shopUuid";
    public const string CompanyUuid = "companyUuid";

    /// <summary>Where-clause column names, <i>without</i> the alias — for
    /// consumers that build their own filtered queries.</summary>
    public const string ShopUuidColumn = "shop_uuid";
    public const string CompanyUuidColumn = "company_uuid";
}
