/*
 * Seeds a shop's default rows: payment methods, taxes, a walk-in customer and supplier, and
 * product units. Missing reports which of these kinds the shop lacks, and Seed writes the
 * requested kinds. Seed puts each row into its table as a pending row and passes a matching record
 * to LocalWrite.Enqueue. Both calls use the caller's connection and transaction. Missing looks
 * only at kinds whose entity has a sync_metadata row for the shop.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
///     Writes the rows a shop should always have: payment methods, taxes, a walk-in customer
///     and supplier, and product units.
///     <para>
///     A kind is written only once the shop's data for it has come down in a pull, so an empty
///     table means the server had none rather than that nothing has been fetched yet.
///     </para>
///     <para>
///     Rows are written as ordinary pending rows and queued for upload like any other local change.
///     </para>
/// </summary>
internal static class ShopDefaults
{
    /// <summary>
    /// Missing finds these rows by the prefix 'Walk-in%', so a name that stops starting with
    /// "Walk-in" would make the walk-in row count as missing again even after it was seeded.
    /// </summary>
    public const string WalkInCustomer = "Walk-in Customer";
    public const string WalkInSupplier = "Walk-in Supplier";

    /// <summary>Name, Rate, Is Active.</summary>
    public static readonly (string Name, decimal Rate, bool Active)[] Taxes =
    [
        ("VAT", 18m, true),
        ("Zero-Rated", 0m, false),
        ("Exempt", 0m, false),
        ("Service Charge", 5m, false)
    ];

    /// <summary>
    /// Each method is written with status 1 and the record's status set to true.
    /// </summary>
    public static readonly string[] PaymentMethods = ["Cash", "Card", "Mobile Money"];

    /// <summary>
    /// Each kind is its own bit, so kinds combine with |; for example, PaymentMethods | Units is 1
    /// + 16 = 17.
    /// </summary>
    [Flags]
    public enum Kinds
    {
        None = 0,
        PaymentMethods = 1,
        Taxes = 2,
        Customer = 4,
        Supplier = 8,
        Units = 16,
        /// <summary>
        /// 1 + 2 + 4 + 8 + 16 = 31.
        /// </summary>
        All = PaymentMethods | Taxes | Customer | Supplier | Units
    }

    /// <summary>
    ///     Writes the requested kinds as ordinary pending rows and queues each for upload.
    ///     Returns how many it queued.
    /// </summary>
    public static int Seed(SqliteConnection connection, SqliteTransaction transaction, string shopUuid,
        string at, Kinds kinds)
    {
        var queued = 0;

        // HasFlag is true for every bit set in kinds; with Kinds.None nothing is written and Seed
        // returns 0.
        if (kinds.HasFlag(Kinds.PaymentMethods))
            foreach (var name in PaymentMethods)
            {
                // Every call makes fresh uuids and checks for no existing rows, so seeding a kind
                // twice writes a second set; Missing is what tells which kinds are absent.
                var uuid = Guid.NewGuid().ToString();
                // created_at and updated_at both take at, and the row starts as 'pending' and not
                // deleted.
                LocalWrite.Execute(connection, transaction,
                    "INSERT INTO payment_methods (uuid, name, status, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, 1, $shop, $at, $at, 'pending', 0);",
                    ("$uuid", uuid), ("$name", name), ("$shop", shopUuid), ("$at", at));

                // The entity name here is the same one Missing looks up in sync_metadata; the
                // record repeats the row's values under camelCase keys.
                var record = LocalWrite.Record("PaymentMethods", uuid, shopUuid, at, at, false);
                record["name"] = name;
                record["status"] = true;
                // Enqueue gets the same transaction as the insert above it.
                LocalWrite.Enqueue(connection, transaction, "PaymentMethods", shopUuid, record);
                queued++;
            }

        if (kinds.HasFlag(Kinds.Taxes))
            foreach (var (name, rate, active) in Taxes)
            {
                var uuid = Guid.NewGuid().ToString();
                // The rate goes to SQLite as a double and the flag as 1 or 0, while the queued
                // record keeps the decimal rate and the bool.
                LocalWrite.Execute(connection, transaction,
                    "INSERT INTO taxes (uuid, name, rate, is_active, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, $rate, $active, $shop, $at, $at, 'pending', 0);",
                    ("$uuid", uuid), ("$name", name), ("$rate", (double)rate), ("$active", active ? 1 : 0),
                    ("$shop", shopUuid), ("$at", at));

                var record = LocalWrite.Record("Taxes", uuid, shopUuid, at, at, false);
                record["name"] = name;
                record["rate"] = rate;
                record["isActive"] = active;
                LocalWrite.Enqueue(connection, transaction, "Taxes", shopUuid, record);
                queued++;
            }

        if (kinds.HasFlag(Kinds.Customer))
        {
            var uuid = Guid.NewGuid().ToString();
            // Phone, email and address are stored as empty text and loyalty points as 0, the same
            // values the record carries.
            LocalWrite.Execute(connection, transaction,
                "INSERT INTO customers (uuid, name, phone, email, address, loyalty_points, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, '', '', '', 0, $shop, $at, $at, 'pending', 0);",
                ("$uuid", uuid), ("$name", WalkInCustomer), ("$shop", shopUuid), ("$at", at));

            var record = LocalWrite.Record("Customers", uuid, shopUuid, at, at, false);
            record["name"] = WalkInCustomer;
            record["phone"] = string.Empty;
            record["email"] = string.Empty;
            record["address"] = string.Empty;
            record["loyaltyPoints"] = 0;
            LocalWrite.Enqueue(connection, transaction, "Customers", shopUuid, record);
            queued++;
        }

        if (kinds.HasFlag(Kinds.Supplier))
        {
            var uuid = Guid.NewGuid().ToString();
            LocalWrite.Execute(connection, transaction,
                "INSERT INTO suppliers (uuid, name, phone, email, address, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, '', '', '', $shop, $at, $at, 'pending', 0);",
                ("$uuid", uuid), ("$name", WalkInSupplier), ("$shop", shopUuid), ("$at", at));

            var record = LocalWrite.Record("Suppliers", uuid, shopUuid, at, at, false);
            record["name"] = WalkInSupplier;
            record["phone"] = string.Empty;
            record["email"] = string.Empty;
            record["address"] = string.Empty;
            LocalWrite.Enqueue(connection, transaction, "Suppliers", shopUuid, record);
            queued++;
        }

        // One row per entry in IProductUnits.Defaults, so this part's count is the length of that
        // list.
        if (kinds.HasFlag(Kinds.Units))
            foreach (var unit in IProductUnits.Defaults)
            {
                var uuid = Guid.NewGuid().ToString();
                LocalWrite.Execute(connection, transaction,
                    "INSERT INTO product_units (uuid, name, symbol, type, decimal_allowed, active, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, $symbol, $type, $decimal, 1, $shop, $at, $at, 'pending', 0);",
                    ("$uuid", uuid), ("$name", unit.Name), ("$symbol", unit.Symbol), ("$type", unit.Type),
                    ("$decimal", unit.DecimalAllowed ? 1 : 0), ("$shop", shopUuid), ("$at", at));

                var record = LocalWrite.Record("ProductUnits", uuid, shopUuid, at, at, false);
                record["name"] = unit.Name;
                record["symbol"] = unit.Symbol;
                record["type"] = unit.Type;
                record["decimalAllowed"] = unit.DecimalAllowed;
                record["active"] = true;
                LocalWrite.Enqueue(connection, transaction, "ProductUnits", shopUuid, record);
                queued++;
            }

        // With Kinds.All this is 3 payment methods + 4 taxes + 1 customer + 1 supplier = 9, plus
        // one per default unit.
        return queued;
    }

    /// <summary>
    ///     Which defaults this shop lacks.
    ///     <para>
    ///     A kind counts only once its entity has been pulled for the shop, so an empty table
    ///     reflects the server rather than a device that has not synced yet. The customer and
    ///     supplier checks look for a name starting with "Walk-in".
    ///     </para>
    /// </summary>
    public static Kinds Missing(SqliteConnection connection, SqliteTransaction transaction, string shopUuid)
    {
        // An entity counts as pulled when the shop has a sync_metadata row for it; with no such
        // row the scalar is null.
        bool Pulled(string entity) =>
            LocalWrite.Scalar(connection, transaction,
                "SELECT 1 FROM sync_metadata WHERE sync_entity_name = $entity AND shop_uuid = $shop;",
                ("$entity", entity), ("$shop", shopUuid)) is not null;

        // The queries do not filter on is_deleted, so rows marked deleted still count as present.
        bool Empty(string sql) =>
            Convert.ToInt64(LocalWrite.Scalar(connection, transaction, sql, ("$shop", shopUuid)),
                CultureInfo.InvariantCulture) == 0;

        // && stops before the count query when the entity has not been pulled, so an unsynced kind
        // is never reported.
        var missing = Kinds.None;
        if (Pulled("PaymentMethods") &&
            Empty("SELECT COUNT(*) FROM payment_methods WHERE shop_uuid = $shop;"))
            missing |= Kinds.PaymentMethods;
        if (Pulled("Taxes") && Empty("SELECT COUNT(*) FROM taxes WHERE shop_uuid = $shop;"))
            missing |= Kinds.Taxes;
        // Only customers whose name starts with "Walk-in" count; a shop with other customers but
        // no walk-in one is still missing it.
        if (Pulled("Customers") && Empty(
                "SELECT COUNT(*) FROM customers WHERE shop_uuid = $shop AND name LIKE 'Walk-in%';"))
            missing |= Kinds.Customer;
        if (Pulled("Suppliers") && Empty(
                "SELECT COUNT(*) FROM suppliers WHERE shop_uuid = $shop AND name LIKE 'Walk-in%';"))
            missing |= Kinds.Supplier;
        if (Pulled("ProductUnits") &&
            Empty("SELECT COUNT(*) FROM product_units WHERE shop_uuid = $shop;"))
            missing |= Kinds.Units;

        // For example, if payment methods and units have both been pulled and both tables are
        // empty for the shop, this returns 1 | 16 = 17.
        return missing;
    }
}
