namespace Ixvinix.Application.Catalog;

// A product image is stored as a string: either an absolute http(s) URL, or a relative path
// that is resolved against a base address.
public static class ProductImage
{
    // The browsable location, or null when the image can't be shown (nothing stored, a
    // relative path with no absolute base to hang it on, or something that isn't http(s)).
    public static Uri? Resolve(string? storedPath, Uri? baseUri)
    {
        if (string.IsNullOrWhiteSpace(storedPath)) return null;

        // The stored string is trimmed before parsing, so stray spaces around a path do not cause
        // a rejection.
        if (!Uri.TryCreate(storedPath.Trim(), UriKind.RelativeOrAbsolute, out var uri)) return null;
        if (!uri.IsAbsoluteUri)
        {
            // A relative base cannot anchor a relative path, so both must fail to resolve.
            if (baseUri is null || !baseUri.IsAbsoluteUri) return null;
            if (!Uri.TryCreate(baseUri, uri, out var combined)) return null;
            uri = combined;
        }

        // Absolute URLs with other schemes, such as file or data, return null.
        return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps ? uri : null;
    }
}
