/*
 * Reads and settles the money customers owe on completed sales and the money the shop owes
 * suppliers on completed purchases, all from a SQLite store. The list and detail reads run plain
 * queries, keep only rows whose remainder is above Residue, and return completed tasks.
 * SettleAsync and SettleSupplierAsync open one transaction, re-read the unpaid rows oldest first
 * through Unpaid or UnpaidPurchases, and check the amount against that fresh total. They then
 * spread the amount over those rows in order, writing each change and queuing a sync record
 * through LocalWrite before a single commit. Doubles read from the database go through Money,
 * which rounds them to two places before they are compared or added.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Debts;
using Ixvinix.Application.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Debts and taking the money for them: what customers owe the shop and what the
/// shop owes its suppliers. A settlement is checked against the outstanding total
/// read inside the settling transaction, never against a figure a client computed
/// for itself. Each payment is recorded <i>here</i>, in the
/// same transaction, and queued for sync as <c>pending</c>. <b>Reads</b> are
/// straight SQL; <b>settling</b> is a transaction.
/// </summary>
public sealed class SqliteDebts : IDebts
{
    /// <summary>
    /// A sale whose remainder has shrunk to a <i>residue</i> — dust left by
    /// rounding — is not charged on and no longer appears as owed.
    /// </summary>
    private const double Residue = 0.001;

    /// <summary>
    /// Each method opens its own connection from this factory and disposes of it before returning.
    /// </summary>
    private readonly ISqliteConnectionFactory _connectionFactory;
    /// <summary>
    /// Supplies the single timestamp that a settlement stamps on every row it writes.
    /// </summary>
    private readonly IClock _clock;

    public SqliteDebts(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<CustomerDebt>> ListAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        // The connection is disposed when the method returns, so the reader is fully drained into
        // the list first.
        using var connection = _connectionFactory.Open();

        using var command = connection.CreateCommand();
        // Groups one customer's completed, undeleted sales in this shop whose amount_due is above
        // Residue. SUM is the outstanding total, COUNT the number of unpaid sales and MIN the
        // oldest created_at. For example, dues of 10, 5 and 0.0005 give Outstanding 15 and
        // UnpaidCount 2. The largest debtor comes first, and ties are broken by name.
        command.CommandText =
            """
            SELECT c.uuid, c.name, c.phone, SUM(s.amount_due), COUNT(*), MIN(s.created_at)
            FROM sales s
            JOIN customers c ON c.uuid = s.customer_uuid
            WHERE s.shop_uuid = $shop AND s.is_deleted = 0 AND s.sale_status = 'completed'
              AND s.amount_due > $residue
            GROUP BY c.uuid, c.name, c.phone
            ORDER BY SUM(s.amount_due) DESC, c.name;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$residue", Residue);

        using var reader = command.ExecuteReader();
        var debts = new List<CustomerDebt>();
        while (reader.Read())
        {
            // The name is read first because the walk-in test has to see it before the row is
            // turned into a debt.
            var name = reader.GetString(1);

            // The walk-in account is where unnamed cash sales are recorded. They
            // are not money anyone owes, so they do not turn up
            // on the debt screen.
            if (CustomerRules.IsWalkIn(name)) continue;
            // A NULL phone becomes null. The summed double is rounded to two places, and the
            // oldest timestamp is parsed as UTC.
            debts.Add(new CustomerDebt(
                CustomerUuid: reader.GetString(0),
                Name: name,
                Phone: reader.IsDBNull(2) ? null : reader.GetString(2),
                Outstanding: Money(reader.GetDouble(3)),
                UnpaidCount: reader.GetInt32(4),
                OldestAt: Parse(reader.GetString(5))));
        }
        return Task.FromResult<IReadOnlyList<CustomerDebt>>(debts);
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<UnpaidSale>> CustomerSalesAsync(
        string shopUuid, string customerUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        // Passing unpaidOnly false sets $all to 1, so every completed sale comes back, settled
        // ones included. The null transaction makes this a plain read.
        return Task.FromResult<IReadOnlyList<UnpaidSale>>(Unpaid(connection, null, shopUuid, customerUuid, unpaidOnly: false)
            .Select(sale => new UnpaidSale(
                sale.SaleUuid, sale.Name, Parse(sale.CreatedAt),
                Money(sale.Total), Money(sale.Paid), Money(sale.Due)))
            .ToList());
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<UnpaidSale>> UnpaidSalesAsync(
        string shopUuid, string customerUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        // With the default unpaidOnly, only sales with amount_due above Residue come back, oldest
        // first, which is the same order SettleAsync pays them in.
        return Task.FromResult<IReadOnlyList<UnpaidSale>>(Unpaid(connection, null, shopUuid, customerUuid)
            .Select(sale => new UnpaidSale(
                sale.SaleUuid, sale.Name, Parse(sale.CreatedAt),
                Money(sale.Total), Money(sale.Paid), Money(sale.Due)))
            .ToList());
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<DebtPayment>> PaymentsAsync(
        string shopUuid, string customerUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();

        using var command = connection.CreateCommand();
        // Lists every undeleted payment line on this customer's undeleted sales in this shop,
        // newest first; rowid breaks ties between equal paid_at values. The LEFT JOIN keeps a line
        // whose method uuid matches no payment_methods row, and its method name is then NULL,
        // which is read as null.
        command.CommandText =
            """
            SELECT sp.amount, sp.paid_at, pm.name, s.sale_name
            FROM sale_payments sp
            JOIN sales s ON s.uuid = sp.sale_uuid
            LEFT JOIN payment_methods pm ON pm.uuid = sp.payment_method_uuid
            WHERE s.shop_uuid = $shop AND s.customer_uuid = $customer
              AND s.is_deleted = 0 AND sp.is_deleted = 0
            ORDER BY datetime(sp.paid_at) DESC, sp.rowid DESC;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$customer", customerUuid);

        using var reader = command.ExecuteReader();
        var payments = new List<DebtPayment>();
        while (reader.Read())
        {
            payments.Add(new DebtPayment(
                Money(reader.GetDouble(0)),
                Parse(reader.GetString(1)),
                reader.IsDBNull(2) ? null : reader.GetString(2),
                reader.GetString(3)));
        }
        return Task.FromResult<IReadOnlyList<DebtPayment>>(payments);
    }

    /// <inheritdoc />
    public Task<SettleResult> SettleAsync(
        SettleRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);
        // Taken once, so every payment line, sale update and sync record in this settlement
        // carries the same time.
        var now = LocalWrite.Iso(_clock.Now);

        using var connection = _connectionFactory.Open();
        // The read of the balance and all the writes share this transaction, so the check is made
        // against exactly the rows that will be changed.
        using var transaction = connection.BeginTransaction();
        try
        {
            var unpaid = Unpaid(connection, transaction, request.ShopUuid, request.CustomerUuid);
            // Sums the raw dues and then rounds the total once; this rounded total is the ceiling
            // for the amount taken.
            var owed = Money(unpaid.Sum(sale => sale.Due));

            // A debt can have been settled from another terminal since the list
            // was drawn, so the amount is taken against the outstanding balance
            // now rather than against the customer row.
            if (owed <= 0m)
            {
                // Nothing has been written yet. The rollback closes the transaction before the
                // early return.
                transaction.Rollback();
                return Task.FromResult(SettleResult.Failed("Nothing is owed any more."));
            }
            // For example, if 120 is owed and 150 is offered, the settlement is refused with "Only
            // 120 is owed." The format groups thousands and drops trailing zeros, so 1234.50
            // prints as 1,234.5.
            if (request.Amount > owed)
            {
                transaction.Rollback();
                return Task.FromResult(SettleResult.Failed(
                    $"Only {owed.ToString("#,##0.##", CultureInfo.InvariantCulture)} is owed. " +
                    "Take that, and give the rest back as change."));
            }

            // Pays the oldest sale first. With 70 offered against dues of 50 and 40, the first
            // sale gets 50 and is counted as settled, the second gets 20 and stays partial, and
            // the loop ends with remaining at 0.
            var remaining = request.Amount;
            var settled = 0;
            foreach (var sale in unpaid)
            {
                if (remaining <= 0m) break;
                var due = Money(sale.Due);
                var payment = Math.Min(remaining, due);
                Pay(connection, transaction, request, sale, payment, now);
                remaining -= payment;
                // A sale counts as settled only when this payment covered its whole rounded due.
                if (payment >= due) settled++;
            }

            // The commit happens only after every Pay call has succeeded; a SqliteException from
            // any write skips it and lands in the catch.
            transaction.Commit();
            // Reports success with the amount taken, the number of sales cleared and the balance
            // still owed, worked out from the total read above.
            return Task.FromResult(new SettleResult(true, null, request.Amount, settled, owed - request.Amount));
        }
        catch (SqliteException exception)
        {
            // Undoes every payment line, sale update and queued record written through this
            // transaction, and passes the driver's message on to the caller.
            transaction.Rollback();
            return Task.FromResult(SettleResult.Failed(
                $"The payment could not be saved and nothing was recorded: {exception.Message}"));
        }
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<CustomerDebt>> SupplierDebtsAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();

        using var command = connection.CreateCommand();
        // This is the same shape as the customer list, but the outstanding amount is total_amount
        // minus paid_amount. The Residue filter and the ordering use that same difference.
        command.CommandText =
            """
            SELECT s.uuid, s.name, s.phone, SUM(p.total_amount - p.paid_amount), COUNT(*), MIN(p.created_at)
            FROM purchases p
            JOIN suppliers s ON s.uuid = p.supplier_uuid
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND p.purchase_status = 'completed'
              AND p.total_amount - p.paid_amount > $residue
            GROUP BY s.uuid, s.name, s.phone
            ORDER BY SUM(p.total_amount - p.paid_amount) DESC, s.name;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$residue", Residue);

        using var reader = command.ExecuteReader();
        var debts = new List<CustomerDebt>();
        while (reader.Read())
        {
            var name = reader.GetString(1);

            // "Walk-in supplier" is just as much a holding account as the walk-in
            // customer.
            if (name.Contains("walk-in", StringComparison.OrdinalIgnoreCase)) continue;
            // Supplier names are skipped by a case-insensitive substring match on "walk-in", not
            // by CustomerRules, so any supplier whose name contains those words is left out.
            debts.Add(new CustomerDebt(
                CustomerUuid: reader.GetString(0),
                Name: name,
                Phone: reader.IsDBNull(2) ? null : reader.GetString(2),
                Outstanding: Money(reader.GetDouble(3)),
                UnpaidCount: reader.GetInt32(4),
                OldestAt: Parse(reader.GetString(5))));
        }
        return Task.FromResult<IReadOnlyList<CustomerDebt>>(debts);
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<UnpaidSale>> UnpaidPurchasesAsync(
        string shopUuid, string supplierUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        // The due is worked out in double as Total minus Paid and then rounded, because purchases
        // have no due column.
        return Task.FromResult<IReadOnlyList<UnpaidSale>>(UnpaidPurchases(connection, null, shopUuid, supplierUuid)
            .Select(p => new UnpaidSale(
                p.PurchaseUuid, p.Name, Parse(p.CreatedAt),
                Money(p.Total), Money(p.Paid), Money(p.Total - p.Paid)))
            .ToList());
    }

    /// <inheritdoc />
    public Task<SettleResult> SettleSupplierAsync(
        SupplierSettleRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);
        var now = LocalWrite.Iso(_clock.Now);
        // When method is null, the UPDATE below keeps the purchase's existing payment_method and
        // the sync record leaves the key out.
        var method = LocalWrite.Blank(request.PaymentMethodName);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        try
        {
            var unpaid = UnpaidPurchases(connection, transaction, request.ShopUuid, request.SupplierUuid);
            // The total still owed, rounded once, read inside the transaction so it reflects any
            // payment already made from elsewhere.
            var owed = Money(unpaid.Sum(p => p.Total - p.Paid));

            if (owed <= 0m)
            {
                transaction.Rollback();
                return Task.FromResult(SettleResult.Failed("Nothing is owed any more."));
            }
            // Unlike the customer message, this one does not mention giving change.
            if (request.Amount > owed)
            {
                transaction.Rollback();
                return Task.FromResult(SettleResult.Failed(
                    $"Only {owed.ToString("#,##0.##", CultureInfo.InvariantCulture)} is owed to this supplier."));
            }

            var remaining = request.Amount;
            var settled = 0;
            foreach (var purchase in unpaid)
            {
                if (remaining <= 0m) break;
                // For example, a purchase with total 100 and paid 30 has a due of 70. An offer of
                // 50 pays 50, raises paid to 80, and is not counted as settled.
                var due = Money(purchase.Total - purchase.Paid);
                var payment = Math.Min(remaining, due);
                var paid = Money(purchase.Paid) + payment;

                // The paying-out side of the book: the purchase records what has
                // been paid, and names the method the money came out of where the
                // terminal knew one. A null method keeps whatever
                // the purchase already said rather than blanking it.
                LocalWrite.Execute(connection, transaction,
                    """
                    UPDATE purchases SET paid_amount = $paid, payment_method = COALESCE($method, payment_method),
                                         updated_at = $at, sync_status = 'pending'
                    WHERE uuid = $uuid;
                    """,
                    ("$paid", (double)paid), ("$method", method), ("$at", now), ("$uuid", purchase.PurchaseUuid));

                // The sync record keeps the purchase's original created_at and uses now as the
                // update time.
                var record = LocalWrite.Record("Purchases", purchase.PurchaseUuid, request.ShopUuid, purchase.CreatedAt, now);
                record["paidAmount"] = paid;
                if (method is not null)
                {
                    record["paymentMethod"] = method;
                }
                // It is queued through the same transaction, so a rollback also drops the queued
                // record.
                LocalWrite.Enqueue(connection, transaction, "Purchases", request.ShopUuid, record);

                remaining -= payment;
                if (payment >= due) settled++;
            }

            transaction.Commit();
            // Same result shape as the customer settlement.
            return Task.FromResult(new SettleResult(true, null, request.Amount, settled, owed - request.Amount));
        }
        catch (SqliteException exception)
        {
            transaction.Rollback();
            return Task.FromResult(SettleResult.Failed(
                $"The payment could not be saved and nothing was recorded: {exception.Message}"));
        }
    }

    /// <summary>The purchases still owed to <paramref name="supplierUuid"/> in this shop, oldest first.</summary>
    private static List<(string PurchaseUuid, string Name, string CreatedAt, double Total, double Paid)> UnpaidPurchases(
        SqliteConnection connection, SqliteTransaction? transaction,
        string shopUuid, string supplierUuid)
    {
        using var command = connection.CreateCommand();
        // Microsoft.Data.Sqlite requires a command on a connection with an open transaction to
        // name that transaction. Plain reads pass null.
        command.Transaction = transaction;
        // Oldest first by parsed time, with rowid breaking ties. This is the order
        // SettleSupplierAsync pays purchases in.
        command.CommandText =
            """
            SELECT uuid, purchase_name, created_at, total_amount, paid_amount
            FROM purchases
            WHERE shop_uuid = $shop AND supplier_uuid = $supplier AND is_deleted = 0
              AND purchase_status = 'completed' AND total_amount - paid_amount > $residue
            ORDER BY datetime(created_at), rowid;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$supplier", supplierUuid);
        command.Parameters.AddWithValue("$residue", Residue);

        using var reader = command.ExecuteReader();
        var purchases = new List<(string, string, string, double, double)>();
        while (reader.Read())
        {
            purchases.Add((
                reader.GetString(0), reader.GetString(1), reader.GetString(2),
                reader.GetDouble(3), reader.GetDouble(4)));
        }
        return purchases;
    }

    /// <summary>
    /// Records one settlement line and raises the parent sale's paid amount.
    /// </summary>
    private static void Pay(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        SettleRequest request,
        (string SaleUuid, string Name, string CreatedAt, double Total, double Paid, double Due) sale,
        decimal amount,
        string at)
    {
        // Each payment line gets a fresh uuid; it is both the row key and the key of its sync
        // record.
        var uuid = Guid.NewGuid().ToString();
        // paid_at, created_at and updated_at all take the settlement time, and the line starts
        // unsynced and undeleted.
        LocalWrite.Execute(connection, transaction,
            """
            INSERT INTO sale_payments (uuid, sale_uuid, payment_method_uuid, amount, paid_at,
                                   shop_uuid, created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $sale, $method, $amount, $at, $shop, $at, $at, 'pending', 0);
            """,
            ("$uuid", uuid), ("$sale", sale.SaleUuid), ("$method", request.PaymentMethodUuid),
            ("$amount", (double)amount), ("$shop", request.ShopUuid), ("$at", at));

        // The line carries its parent sale and its payment method by uuid.
        var record = LocalWrite.Record("SalePayments", uuid, request.ShopUuid, at, at);
        // The amount goes into the record as a decimal, not as the double written to the table.
        record["saleUuid"] = sale.SaleUuid;
        record["paymentMethodUuid"] = request.PaymentMethodUuid;
        record["amount"] = amount;
        record["paidAt"] = at;
        LocalWrite.Enqueue(connection, transaction, "SalePayments", request.ShopUuid, record);

        // The parent's figures are re-sent in full with it, so a server that has
        // not yet applied this line arrives at the same balance.
        var total = Money(sale.Total);
        // Builds on the stored paid amount, rounded, so several lines written to the same sale in
        // one call would each need a fresh read.
        var paid = Money(sale.Paid) + amount;
        // A remainder at or below Residue is written as zero and the sale becomes paid; anything
        // above it is partial. For example, total 100, paid 60 and a payment of 25 give paid 85,
        // due 15 and "partial".
        var due = total - paid <= new decimal(Residue)
            ? 0m : total - paid;
        var status = due == 0m ? "paid" : "partial";

        LocalWrite.Execute(connection, transaction,
            """
            UPDATE sales SET amount_paid = $paid, amount_due = $due, payment_status = $status,
                             updated_at = $at, sync_status = 'pending'
            WHERE uuid = $uuid;
            """,
            ("$paid", (double)paid), ("$due", (double)due), ("$status", status),
            ("$at", at), ("$uuid", sale.SaleUuid));

        // The header keeps the sale's original created_at, and its figures match what the UPDATE
        // just wrote.
        var header = LocalWrite.Record("Sales", sale.SaleUuid, request.ShopUuid, sale.CreatedAt, at);
        header["amountPaid"] = paid;
        header["amountDue"] = due;
        header["paymentStatus"] = status;
        LocalWrite.Enqueue(connection, transaction, "Sales", request.ShopUuid, header);
    }

    /// <summary>
    /// The completed sales of one customer in one shop — only the unsettled ones
    /// unless <paramref name="unpaidOnly"/> is false — oldest first.
    /// </summary>
    private static List<(string SaleUuid, string Name, string CreatedAt, double Total,
        double Paid, double Due)> Unpaid(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        string shopUuid,
        string customerUuid,
        bool unpaidOnly = true)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        // When $all is 1 the residue test is bypassed and every completed sale of the customer is
        // returned. Oldest first, with rowid breaking ties.
        command.CommandText =
            """
            SELECT uuid, sale_name, created_at, total_amount, amount_paid, amount_due
            FROM sales
            WHERE shop_uuid = $shop AND customer_uuid = $customer AND is_deleted = 0
              AND sale_status = 'completed' AND ($all = 1 OR amount_due > $residue)
            ORDER BY datetime(created_at), rowid;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$customer", customerUuid);
        command.Parameters.AddWithValue("$residue", Residue);
        // The flag is inverted here: unpaidOnly true sends 0, which leaves the residue filter in
        // force.
        command.Parameters.AddWithValue("$all", unpaidOnly ? 0 : 1);

        using var reader = command.ExecuteReader();
        var sales = new List<(string SaleUuid, string Name, string CreatedAt, double Total,
            double Paid, double Due)>();
        while (reader.Read())
        {
            sales.Add((reader.GetString(0), reader.GetString(1), reader.GetString(2),
                reader.GetDouble(3), reader.GetDouble(4), reader.GetDouble(5)));
        }
        return sales;
    }

    /// <summary>Currency, two decimal places — the rule used throughout the till.</summary>
    private static decimal Money(double value) =>
        Math.Round((decimal)value, 2, MidpointRounding.AwayFromZero);

    /// <summary>Parses a <c>…Z</c> timestamp written by this register.</summary>
    private static DateTimeOffset Parse(string value) =>
        DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
}
