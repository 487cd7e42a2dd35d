using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

// Returns only: the sale and purchase screens wire their own rows.
public sealed partial class MainWindow
{
    public ReturnsViewModel Returns { get; private set; } = null!;

    /// <summary>
    /// Subscribes to changes so the dashboard and pending count follow each return; calling this
    /// twice would subscribe twice.
    /// </summary>
    private void AttachReturnsScreen(ReturnsViewModel returns)
    {
        Returns = returns;
        Returns.Changed += OnReturnsChanged;
    }
}
