using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>Release notes as What's new shows them: the Markdown made readable, in a scrolling block.</summary>
public static class ReleaseNotesView
{
    public static UIElement Render(string? markdown) => new ScrollViewer
    {
        MaxHeight = 480,
        Content = new TextBlock
        {
            Text = UpdatesViewModel.ReadableNotes(markdown) ?? string.Empty,
            TextWrapping = TextWrapping.Wrap,
            IsTextSelectionEnabled = true,
        },
    };
}

/// <summary>An SVG image set up in one expression: its raster size, then its content.</summary>
public static class SvgImageSources
{
    /// <summary>Rasterises the image at <paramref name="pixels"/> square.</summary>
    public static SvgImageSource WithRasterization(this SvgImageSource source, double pixels)
    {
        source.RasterizePixelWidth = pixels;
        source.RasterizePixelHeight = pixels;
        return source;
    }

    /// <summary>Loads the SVG markup into the image.</summary>
    public static async Task<SvgImageSource> WithContent(this SvgImageSource source, string svg)
    {
        using var stream = new global::Windows.Storage.Streams.InMemoryRandomAccessStream();
        using (var writer = new global::Windows.Storage.Streams.DataWriter(stream))
        {
            writer.WriteString(svg);
            await writer.StoreAsync();
            writer.DetachStream();
        }
        stream.Seek(0);
        await source.SetSourceAsync(stream);
        return source;
    }
}
