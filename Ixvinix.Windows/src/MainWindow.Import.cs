using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// The product import screen: hosts the import view model and reloads the stock screens
/// after an import.
/// </summary>
public sealed partial class MainWindow
{
    public ProductImportViewModel ProductImport { get; private set; } = null!;

    private void AttachImportScreen(ProductImportViewModel import)
    {
        ProductImport = import;
        ProductImport.Changed += OnProductsImported;
    }

    /// <summary>The catalogue and stock screens read the same rows; reload them after a change.</summary>
    private async void OnProductsImported(object? sender, EventArgs e)
    {
        // Loads run one after another; a failure in one skips the rest and, in an async void
        // handler, is raised on the UI context.
        await Catalogue.LoadAsync();
        await Categories.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    private void OnOpenImport(object sender, RoutedEventArgs e)
    {
        // Selecting the navigation item switches screens; if no item named Import exists nothing
        // happens.
        if (NavItem("Import") is { } item)
            MainNav.SelectedItem = item;
    }
}
