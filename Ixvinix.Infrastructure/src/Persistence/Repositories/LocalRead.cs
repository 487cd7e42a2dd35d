using System;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

internal static class LocalRead
{
    /// <summary>
    /// A timestamp column, parsed as written (<c>yyyy-MM-dd HH:mm:ss</c>, or any offset form)
    /// and taken as UTC when it carries no offset; a NULL or unparseable value reads as
    /// <c>null</c> — never as now.
    /// </summary>
    public static DateTimeOffset? When(SqliteDataReader reader, int ordinal) =>
        !reader.IsDBNull(ordinal) &&
        DateTimeOffset.TryParse(
            reader.GetString(ordinal), CultureInfo.InvariantCulture,
            DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var value)
            ? value
            : null;
}
