/*
 * Wraps the server's trash endpoints, which list removed records and restore one of them, and
 * mirrors a successful restore into the local SQLite copy. Both calls turn network errors,
 * timeouts and API errors into failed results with a message instead of throwing. A listing is
 * parsed by Parse into groups of items plus a can_restore flag. A restore first asks the server,
 * and only after the server reports success does it clear is_deleted on the matching local row,
 * using Tables to find the table.
 */
using System.Globalization;
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Trash;
using Ixvinix.Contracts.Api;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Infrastructure.Persistence.Repositories;

namespace Ixvinix.Infrastructure.Trash;

/// <summary>
/// Trash: <c>trash/list</c> and <c>trash/restore</c>, which bring back a row this shop removed
/// but that is still on the server.
/// </summary>
public sealed class ApiTrash : ITrash
{
    private const string ListPath = "trash/list";
    private const string RestorePath = "trash/restore";

    /// <summary>
    /// Both endpoints share this message, and a cancelled token also lands on it, because
    /// TaskCanceledException is caught together with the network errors.
    /// </summary>
    private const string Offline =
        "No connection. The trash is kept on the server, so it needs the internet.";

    /// <summary>
    /// Maps the trash's record types to local tables. After a restore the local copy still
    /// carries is_deleted = 1, so the restored row has to be undeleted locally, or the POS hides
    /// a record the server now considers alive. Types not listed here are left untouched locally.
    /// </summary>
    private static readonly Dictionary<string, string> Tables = new(StringComparer.Ordinal)
    {
        ["products"] = "products",
        ["customers"] = "customers",
        ["sales"] = "sales",
        ["purchases"] = "purchases",
        ["sale-returns"] = "sale_returns",
        ["stock-adjustments"] = "stock_adjustments",
        ["product-categories"] = "product_categories",
        ["expense-categories"] = "expense_categories",
        ["expenses"] = "expenses",
        ["taxes"] = "taxes",
        ["payment-methods"] = "payment_methods",
        ["shops"] = "shops",
    };

    private readonly IIxvinixApiClient _api;
    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public ApiTrash(
        IIxvinixApiClient api,
        ISqliteConnectionFactory connectionFactory,
        IClock clock)
    {
        _api = api;
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public async Task<TrashListing> ListAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // The list call sends no body, and the envelope's Data is handed to Parse unchanged.
            var envelope = await _api
                .PostEnvelopeAsync<JsonElement>(ListPath, body: null, cancellationToken)
                .ConfigureAwait(false);

            if (!envelope.IsSuccess)
                return TrashListing.Failed(string.IsNullOrEmpty(envelope.Message)
                    ? "The trash could not be loaded."
                    : envelope.Message);

            return Parse(envelope.Data);
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
        {
            return TrashListing.Failed(Offline);
        }
        catch (IxvinixApiException ex)
        {
            return TrashListing.Failed(ex.Message);
        }
    }

    public async Task<TrashRestoreResult> RestoreAsync(
        string type, string uuid, CancellationToken cancellationToken = default)
    {
        try
        {
            var envelope = await _api
                .PostEnvelopeAsync<JsonElement>(
                    RestorePath, new Dictionary<string, string> { ["type"] = type, ["uuid"] = uuid }, cancellationToken)
                .ConfigureAwait(false);

            // A rejection returns before UndeleteLocally runs, so the local row keeps is_deleted =
            // 1 whenever the server refuses.
            if (!envelope.IsSuccess)
                return TrashRestoreResult.Failed(string.IsNullOrEmpty(envelope.Message)
                    ? "The record could not be restored."
                    : envelope.Message);
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
        {
            return TrashRestoreResult.Failed(Offline);
        }
        catch (IxvinixApiException ex)
        {
            return TrashRestoreResult.Failed(ex.Message);
        }

        // Without this the row would stay hidden by the POS's own is_deleted = 0 filters
        // — see the note on Tables.
        UndeleteLocally(type, uuid);
        return new TrashRestoreResult(true, null);
    }

    /// <summary>Reads the <c>trash/list</c> body; missing pieces are filled with defaults and empty groups are skipped.</summary>
    public static TrashListing Parse(JsonElement data)
    {
        // Anything other than a JSON object, such as null or an array, yields a successful but
        // empty listing with restoring disabled.
        if (data.ValueKind != JsonValueKind.Object)
            return new TrashListing(true, [], false, null);

        // Only the JSON literal true enables restoring; a string "true", the number 1 or a missing
        // property all give false.
        var canRestore = data.TryGetProperty("can_restore", out var restore)
            && restore.ValueKind == JsonValueKind.True;

        var groups = new List<TrashGroup>();
        if (data.TryGetProperty("groups", out var groupsElement)
            && groupsElement.ValueKind == JsonValueKind.Array)
        {
            foreach (var group in groupsElement.EnumerateArray())
            {
                var items = new List<TrashItem>();
                if (group.TryGetProperty("items", out var itemsElement)
                    && itemsElement.ValueKind == JsonValueKind.Array)
                {
                    foreach (var item in itemsElement.EnumerateArray())
                    {
                        var rawDeletedAt = Text(item, "deleted_at");
                        // A missing, null or unparseable deleted_at becomes null instead of
                        // failing the whole listing, and a value with no offset is taken as UTC.
                        DateTimeOffset? deletedAt = rawDeletedAt is not null
                            && DateTimeOffset.TryParse(rawDeletedAt, CultureInfo.InvariantCulture,
                                DateTimeStyles.AssumeUniversal, out var parsed)
                            ? parsed
                            : null;

                        // A missing uuid falls back to an empty string and a missing name to a
                        // dash, so one incomplete item still shows.
                        items.Add(new TrashItem(
                            Text(item, "uuid") ?? string.Empty,
                            Text(item, "name") ?? "—",
                            deletedAt));
                    }
                }

                // A group with nothing to restore has no place on screen.
                if (items.Count > 0)
                    groups.Add(new TrashGroup(
                        Text(group, "type") ?? string.Empty,
                        Text(group, "label") ?? string.Empty,
                        items));
            }
        }

        return new TrashListing(true, groups, canRestore, null);
    }

    /// <summary>
    /// Clears the soft-delete flag on the row with this uuid and stamps updated_at with the clock's
    /// current time, inside its own transaction. The table name comes only from Tables' values and
    /// never from the caller's type, so type "sale-returns" updates sale_returns, while the uuid
    /// travels as a parameter.
    /// </summary>
    private void UndeleteLocally(string type, string uuid)
    {
        // Types not in the map do nothing here, including ones that differ only by case, because
        // the lookup is ordinal.
        if (!Tables.TryGetValue(type, out var table))
            return;

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        LocalWrite.Execute(
            connection,
            transaction,
            $"UPDATE {table} SET is_deleted = 0, updated_at = $at WHERE uuid = $uuid;",
            ("$at", LocalWrite.Iso(_clock.Now)),
            ("$uuid", uuid));
        // Without Commit the transaction is disposed uncommitted and rolls back, so the row stays
        // hidden.
        transaction.Commit();
    }

    /// <summary>
    /// Returns null for a missing property or a JSON null. Strings come back unquoted, and other
    /// kinds such as numbers come back as their raw JSON text, so a value of 42 reads as "42".
    /// </summary>
    private static string? Text(JsonElement element, string property) =>
        element.TryGetProperty(property, out var value) && value.ValueKind != JsonValueKind.Null
            ? value.ToString()
            : null;
}
