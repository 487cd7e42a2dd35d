using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The SQLite <see cref="IProductSearch"/>. The cashier wants the answer
/// instantly, so the query leans on the schema's indexes - the barcode equality
/// match for a scan, the FTS5 index for an ordinary typed search.
/// </summary>
/// <remarks>
/// <para>
/// <b>Why no <see cref="CancellationToken"/> reaches the database.</b> Search is
/// now debounced, so a call is only ever in flight when the operator has paused
/// for a keystroke - short enough that a query which is still running has already
/// earned its answer. The token is kept on the interface: it still lets a
/// transport pass through without a cast, and binding it to the command is a
/// one-line change if a slow read ever warrants it.
/// </para>
/// </remarks>
public sealed class SqliteProductSearch : IProductSearch
{
    /// <summary>
    /// Left-joined so a product can still be sold with no unit / category. Uses
    /// the database <b>name</b> columns now that <c>product_units</c> and
    /// <c>product_categories</c> carry the upstream <c>uuid</c>/<c>name</c>
    /// shape.
    /// </summary>
    internal const string Projection =
        """
        p.uuid, p.name, p.barcode, p.retail_price, p.wholesale_price, p.stock,
        p.category_uuid, p.image, p.unit_uuid, u.symbol, u.name, u.decimal_allowed,
        c.name, p.portions, p.tracks_stock, p.reorder_level, p.reorder_quantity
        """;

    /// <summary>
    /// The unit and category deleted checks sit in the ON clause, not the WHERE. A deleted unit or
    /// category just yields NULL names, and the product row is kept.
    /// </summary>
    internal const string FromProducts =
        """
        FROM products p
        LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
        LEFT JOIN product_categories c ON c.uuid = p.category_uuid AND c.is_deleted = 0
        """;

    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteProductSearch(ISqliteConnectionFactory connectionFactory) =>
        _connectionFactory = connectionFactory;

    public Task<ProductSummary?> FindByBarcodeAsync(
        string shopUuid, string barcode, CancellationToken cancellationToken = default)
    {
        // A blank barcode returns null without opening a connection.
        if (string.IsNullOrWhiteSpace(barcode))
        {
            return Task.FromResult<ProductSummary?>(null);
        }

        // Account-scoped.

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // This is an exact equality on the stored barcode, comparing case and whitespace as
        // stored. LIMIT 1 means at most one product comes back even if a barcode repeats.
        command.CommandText =
            $"""
            SELECT {Projection}
            {FromProducts}
            WHERE p.shop_uuid = $shop AND p.barcode = $barcode AND p.is_deleted = 0
            LIMIT 1;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$barcode", barcode);

        using SqliteDataReader reader = command.ExecuteReader();
        // Read maps columns by position, so the order of Projection must match Read's indexes.
        return Task.FromResult(reader.Read() ? Read(reader) : null);
    }

    public async Task<ProductSearchResult> SearchAsync(
        string shopUuid, string term, int limit = 50, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(term))
        {
            // A blank or whitespace-only term returns None without touching the database.
            return ProductSearchResult.None;
        }

        // The term is trimmed before the barcode lookup, so a scan with a trailing newline or
        // spaces still matches exactly. FindByBarcodeAsync on its own does not trim.
        term = term.Trim();

        // A barcode is the strictest interpretation and the most valuable: a scanner
        // that fires mid-typing should land on the exact product, not list near-misses.
        ProductSummary? byBarcode = await FindByBarcodeAsync(shopUuid, term, cancellationToken)
            .ConfigureAwait(false);
        if (byBarcode is not null)
        {
            // A barcode hit is always a single-element result marked Barcode, regardless of the
            // limit.
            return new ProductSearchResult(new[] { byBarcode }, ProductMatchKind.ExactBarcode);
        }

        // Prefix first - it is explainable and fast, and matches how people search a
        // catalogue by name. Only when it finds nothing do we reach for FTS5, which
        // matches any word in the name and so is the "remind me of the rest" answer.
        List<ProductSummary> byName = QueryPrefix(shopUuid, term, limit);
        // Any prefix hit wins, even a single row below the limit. Full-text results are only tried
        // when the prefix search finds nothing.
        if (byName.Count > 0)
        {
            return new ProductSearchResult(byName, ProductMatchKind.NamePrefix);
        }

        List<ProductSummary> byWord = QueryFullText(shopUuid, term, limit);
        // When neither prefix nor full-text finds anything, the result is None, the same value
        // returned for a blank term.
        return byWord.Count > 0
            ? new ProductSearchResult(byWord, ProductMatchKind.FullText)
            : ProductSearchResult.None;
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<ProductSummary>> ListAsync(
        string shopUuid, int offset, int limit,
        ProductFilter? filter = null, CancellationToken cancellationToken = default)
    {
        // A null filter behaves as All, so both splice helpers return empty strings and only the
        // shop and deleted checks apply.
        filter ??= ProductFilter.All;

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // The stock and category clauses are spliced into the SQL text, and only the category
        // value is a parameter. CategoryClause and BindCategory must agree: $category is bound
        // exactly when the clause mentions it.
        command.CommandText =
            $"""
            SELECT {Projection}
            {FromProducts}
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0
              {StockStatusClause(filter.StockStatus)}
              {CategoryClause(filter.CategoryUuid)}
            ORDER BY p.name
            LIMIT $limit OFFSET $offset;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        // LIMIT and OFFSET are bound as parameters. Ordering by name keeps the pages stable
        // between calls, as long as names are distinct.
        command.Parameters.AddWithValue("$limit", limit);
        command.Parameters.AddWithValue("$offset", offset);
        BindCategory(command, filter.CategoryUuid);

        IReadOnlyList<ProductSummary> page = ReadAll(command);
        return Task.FromResult(page);
    }

    /// <inheritdoc />
    public Task<int> CountAsync(
        string shopUuid, ProductFilter? filter = null, CancellationToken cancellationToken = default)
    {
        // The null filter is handled the same way as in ListAsync, so CountAsync and ListAsync
        // read the same filter.
        filter ??= ProductFilter.All;

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // There are no joins here, but the WHERE is the same as ListAsync's. The count therefore
        // matches the total the pages walk through for the same filter.
        command.CommandText =
            $"""
            SELECT COUNT(*) FROM products p
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0
              {StockStatusClause(filter.StockStatus)}
              {CategoryClause(filter.CategoryUuid)};
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        BindCategory(command, filter.CategoryUuid);

        // SQLite returns COUNT(*) as a 64-bit integer, so it is converted rather than cast.
        int count = Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture);
        return Task.FromResult(count);
    }

    /// <summary>
    /// The stock-status predicate, expressed over the <b>canonical rules</b>
    /// rather than raw comparisons - so the list, the stat card and this
    /// badge can never disagree about what "low stock" means.
    /// </summary>
    private static string StockStatusClause(StockStatus stockStatus) => stockStatus switch
    {
        StockStatus.OutOfStock => "AND " + StockRules.Out("p"),
        StockStatus.LowStock => "AND " + StockRules.Low("p"),
        StockStatus.InStock => "AND " + StockRules.In("p"),
        _ => "",
    };

    /// <summary>
    /// A concrete category, or the uncategorised bucket (a null <i>or empty</i>
    /// reference in either import shape, or a category that has been deleted, as the
    /// category tallies count it). The sentinel never reaches here as data -
    /// only as the explicit meaning of this branch.
    /// </summary>
    private static string CategoryClause(string? categoryUuid) => categoryUuid switch
    {
        null => "",
        "(uncategorised)" => "AND (p.category_uuid IS NULL OR p.category_uuid = ''"
            + " OR NOT EXISTS (SELECT 1 FROM product_categories k WHERE k.uuid = p.category_uuid AND k.is_deleted = 0))",
        _ => "AND p.category_uuid = $category",
    };

    /// <summary>
    /// Binds the category parameter for a concrete category only. The uncategorised
    /// predicate takes no parameter, so the sentinel is never bound.
    /// </summary>
    private static void BindCategory(SqliteCommand command, string? categoryUuid)
    {
        // This mirrors the conditions in CategoryClause. If one changes without the other, the
        // command either references an unbound $category or binds a parameter the SQL never uses.
        if (categoryUuid is not null && categoryUuid != "(uncategorised)")
        {
            command.Parameters.AddWithValue("$category", categoryUuid);
        }
    }

    public Task<decimal?> FindBuyingPriceAsync(
        string shopUuid, string productUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText = """
            SELECT buying_price FROM products
            WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$uuid", productUuid);
        command.Parameters.AddWithValue("$shop", shopUuid);

        // No row and a NULL column both come back null from the driver, and are treated alike
        // below.
        object? value = command.ExecuteScalar();
        // A null value means no matching row, and DBNull means the row exists with no buying
        // price. Both map to null.
        return Task.FromResult(value is null or DBNull
            ? null
            : (decimal?)Convert.ToDecimal(value, CultureInfo.InvariantCulture));
    }

    public Task<string?> FindDescriptionAsync(
        string shopUuid, string productUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText = """
            SELECT description FROM products
            WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$uuid", productUuid);
        command.Parameters.AddWithValue("$shop", shopUuid);

        object? value = command.ExecuteScalar();
        // The cast assumes the description column holds text when it is not NULL.
        return Task.FromResult(value is null or DBNull ? null : (string)value);
    }

    public Task<ProductKeys> KeysAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        // Normalisation - case and surrounding whitespace - happens here, once.
        // Account-scoped so "duplicate" reflects this account's catalogue only.
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText = """
            SELECT name, barcode FROM products WHERE shop_uuid = $shop AND is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        // The sets use ordinal comparison because any case folding has already been applied to the
        // values.
        var names = new HashSet<string>(StringComparer.Ordinal);
        var barcodes = new HashSet<string>(StringComparer.Ordinal);

        using SqliteDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            // Names are trimmed and lower-cased, so "Milk " and "milk" count as the same key.
            // Barcodes are only trimmed, so their comparison stays case-sensitive. GetString
            // throws if a stored name is NULL.
            names.Add(reader.GetString(0).Trim().ToLowerInvariant());

            if (!reader.IsDBNull(1))
            {
                string barcode = reader.GetString(1).Trim();
                // Whitespace-only barcodes are skipped, so products with no real barcode never
                // collide with each other.
                if (barcode.Length > 0)
                {
                    barcodes.Add(barcode);
                }
            }
        }

        return Task.FromResult(new ProductKeys(names, barcodes));
    }

    public Task<ProductStats> GetStatsAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        // One pass over the table: every figure is a conditional aggregate of the
        // same scan. COUNT(*) over the LEFT JOIN would count rows lost to a missing
        // unit or category, so the join is dropped entirely - stats need none.
        //
        // The stock predicates come from StockRules - the SAME ones that
        // filter the product list and decide the row badge - so these three numbers
        // and the status the operator then filters on can never disagree.
        //
        // Account-scoped to the cashier's own shop uuid.
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText =
            $"""
            SELECT
                COUNT(*),
                COALESCE(SUM(CASE WHEN {StockRules.In("p")} THEN 1 ELSE 0 END), 0),
                COALESCE(SUM(CASE WHEN {StockRules.Low("p")} THEN 1 ELSE 0 END), 0),
                COALESCE(SUM(CASE WHEN {StockRules.Out("p")} THEN 1 ELSE 0 END), 0),
                COALESCE(SUM(CASE WHEN {StockRules.Tracked("p")} THEN p.retail_price * p.stock ELSE 0 END), 0)
            FROM products p
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0;
            """;
        // This is the only parameter. The stock predicates from StockRules are plain SQL text over
        // alias p.
        command.Parameters.AddWithValue("$shop", shopUuid);

        using SqliteDataReader reader = command.ExecuteReader();
        // An aggregate without GROUP BY yields one row even for an empty shop, and COALESCE turns
        // the sums into zeros. The zero result here only covers a reader that returns no row.
        if (!reader.Read())
        {
            return Task.FromResult(new ProductStats(0, 0, 0, 0, 0m));
        }

        // SUM(retail_price * stock) comes back as a REAL, so it is read as a double and then
        // converted. Cents may carry binary rounding from the double.
        return Task.FromResult(new ProductStats(
            reader.GetInt32(0), reader.GetInt32(1), reader.GetInt32(2),
            reader.GetInt32(3), (decimal)reader.GetDouble(4)));
    }

    // ---------- Queries ----------

    private List<ProductSummary> QueryPrefix(string shopUuid, string term, int limit)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText =
            $"""
            SELECT {Projection}
            {FromProducts}
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0
              AND p.name LIKE $prefix ESCAPE '\'
            ORDER BY p.name
            LIMIT $limit;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        // Prefix example: "50%" becomes "50\%%", so the typed % is literal and only the trailing %
        // is a wildcard.
        command.Parameters.AddWithValue("$prefix", EscapeLike(term) + "%");
        command.Parameters.AddWithValue("$limit", limit);

        return ReadAll(command);
    }

    private List<ProductSummary> QueryFullText(string shopUuid, string term, int limit)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // This joins the FTS table to products on rowid, so each products_fts row must share its
        // rowid with its product. ORDER BY rank puts FTS5's best matches first, not alphabetical
        // order.
        command.CommandText =
            $"""
            SELECT {Projection}
            FROM products_fts f
            JOIN products p ON p.rowid = f.rowid
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
            LEFT JOIN product_categories c ON c.uuid = p.category_uuid AND c.is_deleted = 0
            WHERE products_fts MATCH $match
              AND p.shop_uuid = $shop AND p.is_deleted = 0
            ORDER BY rank
            LIMIT $limit;
            """;
        // The closing quote comes before the star, so the whole phrase becomes a prefix query.
        // "choc bar" becomes "\"choc bar\"*", which matches "choc" followed by a word starting
        // "bar". A typed quote is doubled first, so ab"c becomes "\"ab\"\"c\"*".
        command.Parameters.AddWithValue("$match", EscapeFullText(term) + "*");
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$limit", limit);

        // Only the query itself is guarded. Failures opening the connection or building the
        // command still propagate to the caller.
        try
        {
            return ReadAll(command);
        }
        catch (SqliteException)
        {
            // FTS5 still raises errors for some term shapes that survive
            // EscapeFullText. Treat as no match instead of failing the search.
            return [];
        }
    }

    private static List<ProductSummary> ReadAll(SqliteCommand command)
    {
        using SqliteDataReader reader = command.ExecuteReader();
        // Rows keep the order given by the query's ORDER BY.
        var results = new List<ProductSummary>();
        while (reader.Read())
        {
            // A NULL in the uuid, name, retail_price or stock columns throws here, because those
            // columns are read without a null check.
            results.Add(Read(reader));
        }

        return results;
    }

    /// <summary>
    /// Maps one row of <see cref="Projection"/> to a summary. A missing
    /// <c>tracks_stock</c> counts as tracked.
    /// </summary>
    internal static ProductSummary Read(SqliteDataReader reader) => new()
    {
        Uuid = reader.GetString(0),
        Name = reader.GetString(1),
        Barcode = reader.IsDBNull(2) ? null : reader.GetString(2),
        RetailPrice = (decimal)reader.GetDouble(3),
        WholesalePrice = reader.IsDBNull(4) ? null : (decimal)reader.GetDouble(4),
        Stock = (decimal)reader.GetDouble(5),
        CategoryUuid = reader.IsDBNull(6) ? null : reader.GetString(6),
        ImagePath = reader.IsDBNull(7) ? null : reader.GetString(7),
        UnitUuid = reader.IsDBNull(8) ? null : reader.GetString(8),
        UnitSymbol = reader.IsDBNull(9) ? null : reader.GetString(9),
        UnitName = reader.IsDBNull(10) ? null : reader.GetString(10),
        DecimalAllowed = !reader.IsDBNull(11) && reader.GetInt64(11) != 0,
        CategoryName = reader.IsDBNull(12) ? null : reader.GetString(12),
        Portions = reader.IsDBNull(13) ? null : reader.GetString(13),
        TracksStock = reader.IsDBNull(14) || reader.GetInt64(14) != 0,
        ReorderLevel = reader.IsDBNull(15) ? null : (decimal)reader.GetDouble(15),
        ReorderQuantity = reader.IsDBNull(16) ? null : (decimal)reader.GetDouble(16),
    };

    /// <summary>
    /// Escapes the LIKE-wildcards in user input before it is used as a prefix.
    /// Without this, a search for "50%" or "a_b" would match on the typed
    /// characters being wildcards.
    /// </summary>
    private static string EscapeLike(string term) =>
        term.Replace("\\", "\\\\", StringComparison.Ordinal)
            .Replace("%", "\\%", StringComparison.Ordinal)
            .Replace("_", "\\_", StringComparison.Ordinal);

    /// <summary>
    /// Quotes FTS5 user input as a single phrase. FTS5 has its own query syntax
    /// (AND, OR, NEAR, column filters), and without quoting a stray "(" or "-"
    /// from a cashier's typing is a parse error - and even where it parses, it
    /// lets a user search for a query rather than for text.
    /// </summary>
    private static string EscapeFullText(string term) =>
        "\"" + term.Replace("\"", "\"\"", StringComparison.Ordinal) + "\"";
}
