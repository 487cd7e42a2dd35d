/*
 * Builds four views in code (stock counts, reorder, stock adjustments and barcode labels), each a
 * StackPanel tree whose controls get their state only through data bindings to the matching
 * view-model object on the window. Every binding goes through Bind, which names the view-model
 * property with nameof, so a renamed property fails to compile rather than silently unbinding.
 * Visibility toggles are bound to boolean view-model flags through the VisibleWhenTrue converter,
 * so which parts appear is decided entirely by the view model. The source object is captured when
 * each view is built, so replacing StockCounts, Reorder, StockAdjustments or BarcodeLabels
 * afterwards does not rebind an already built view.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Navigation;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.ViewModels;
using Windows.ApplicationModel.DataTransfer;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Puts a list panel and a form panel under one root, each shown by its own flag, IsListShown
    /// or IsFormOpen. Nothing here keeps the two flags exclusive; what the user sees follows
    /// whatever combination the view model sets.
    /// </summary>
    private StackPanel BuildStockCountsView()
    {
        var listPanel = new StackPanel();
        Bind(listPanel, UIElement.VisibilityProperty, StockCounts, nameof(StockCountsViewModel.IsListShown), converter: VisibleWhenTrue);

        var formPanel = new StackPanel();
        Bind(formPanel, UIElement.VisibilityProperty, StockCounts, nameof(StockCountsViewModel.IsFormOpen), converter: VisibleWhenTrue);

        var formTitle = new TextBlock();
        Bind(formTitle, TextBlock.TextProperty, StockCounts, nameof(StockCountsViewModel.FormTitle));

        var note = new TextBox();
        // TwoWay with the PropertyChanged trigger set in Bind pushes every keystroke into Note at
        // once, not only when the box loses focus.
        Bind(note, TextBox.TextProperty, StockCounts, nameof(StockCountsViewModel.Note), BindingMode.TwoWay);

        var formError = new TextBlock();
        Bind(formError, TextBlock.TextProperty, StockCounts, nameof(StockCountsViewModel.FormError));

        var saveDraft = new Button();
        // A Button bound to a command takes its enabled state from the command's CanExecute, so
        // the view model can block saving without touching the button.
        Bind(saveDraft, Button.CommandProperty, StockCounts, nameof(StockCountsViewModel.SaveDraftCommand));

        var cancelForm = new Button();
        Bind(cancelForm, Button.CommandProperty, StockCounts, nameof(StockCountsViewModel.CancelFormCommand));

        // The ring spins permanently once created; only the IsBusy visibility binding decides
        // whether it is seen.
        var busy = new ProgressRing { IsActive = true };
        Bind(busy, UIElement.VisibilityProperty, StockCounts, nameof(StockCountsViewModel.IsBusy), converter: VisibleWhenTrue);

        var lines = new ListView();
        // OneWay ItemsSource picks up a replaced Lines collection; edits inside the same
        // collection show only if that collection raises change notifications itself.
        Bind(lines, ItemsControl.ItemsSourceProperty, StockCounts, nameof(StockCountsViewModel.Lines));

        var searchTerm = new TextBox();
        Bind(searchTerm, TextBox.TextProperty, StockCounts, nameof(StockCountsViewModel.SearchTerm), BindingMode.TwoWay);

        var searchResults = new ListView();
        Bind(searchResults, ItemsControl.ItemsSourceProperty, StockCounts, nameof(StockCountsViewModel.SearchResults));

        // StackPanel stacks children in insertion order, so the order of these Add calls is the
        // on-screen order from top to bottom.
        formPanel.Children.Add(formTitle);
        formPanel.Children.Add(note);
        formPanel.Children.Add(formError);
        formPanel.Children.Add(saveDraft);
        formPanel.Children.Add(cancelForm);
        formPanel.Children.Add(busy);
        formPanel.Children.Add(lines);
        formPanel.Children.Add(searchTerm);
        formPanel.Children.Add(searchResults);

        var status = new TextBlock();
        Bind(status, TextBlock.TextProperty, StockCounts, nameof(StockCountsViewModel.StatusMessage));

        var rows = new ListView();
        Bind(rows, ItemsControl.ItemsSourceProperty, StockCounts, nameof(StockCountsViewModel.Rows));

        var beginCount = new Button();
        Bind(beginCount, Button.CommandProperty, StockCounts, nameof(StockCountsViewModel.BeginCountCommand));

        // Status text sits above the rows and the begin button comes last, below the list.
        listPanel.Children.Add(status);
        listPanel.Children.Add(rows);
        listPanel.Children.Add(beginCount);

        var root = new StackPanel();
        root.Children.Add(listPanel);
        root.Children.Add(formPanel);
        return root;
    }

    /// <summary>
    /// Shows a status line and the rows, with a count footer and choose-all and choose-none buttons
    /// that appear only while HasRows is true.
    /// </summary>
    private StackPanel BuildReorderView()
    {
        var status = new TextBlock();
        Bind(status, TextBlock.TextProperty, Reorder, nameof(ReorderViewModel.StatusMessage));

        var rows = new ListView();
        Bind(rows, ItemsControl.ItemsSourceProperty, Reorder, nameof(ReorderViewModel.Rows));

        var footer = new StackPanel();
        Bind(footer, UIElement.VisibilityProperty, Reorder, nameof(ReorderViewModel.HasRows), converter: VisibleWhenTrue);

        var countText = new TextBlock();
        Bind(countText, TextBlock.TextProperty, Reorder, nameof(ReorderViewModel.CountText));
        footer.Children.Add(countText);

        var chooseAll = new Button();
        // The two buttons are children of root, not of footer, so hiding the footer does not hide
        // them; each needs its own HasRows visibility binding.
        Bind(chooseAll, UIElement.VisibilityProperty, Reorder, nameof(ReorderViewModel.HasRows), converter: VisibleWhenTrue);
        Bind(chooseAll, Button.CommandProperty, Reorder, nameof(ReorderViewModel.ChooseAllCommand));

        var chooseNone = new Button();
        Bind(chooseNone, UIElement.VisibilityProperty, Reorder, nameof(ReorderViewModel.HasRows), converter: VisibleWhenTrue);
        Bind(chooseNone, Button.CommandProperty, Reorder, nameof(ReorderViewModel.ChooseNoneCommand));

        var root = new StackPanel();
        root.Children.Add(status);
        root.Children.Add(rows);
        root.Children.Add(footer);
        root.Children.Add(chooseAll);
        root.Children.Add(chooseNone);
        return root;
    }

    /// <summary>
    /// Lays every control out flat under one root; only byReason, holds and showEveryProduct have
    /// bound visibility, while the filters and totals are always shown.
    /// </summary>
    private StackPanel BuildStockAdjustmentsView()
    {
        var rows = new ListView();
        Bind(rows, ItemsControl.ItemsSourceProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.Rows));

        var browsePanel = new StackPanel();
        Bind(browsePanel, UIElement.VisibilityProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.IsBrowsing), converter: VisibleWhenTrue);

        var byReason = new ListView();
        // byReason is a sibling of browsePanel rather than its child, so it repeats the IsBrowsing
        // binding to appear and hide with it.
        Bind(byReason, UIElement.VisibilityProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.IsBrowsing), converter: VisibleWhenTrue);
        Bind(byReason, ItemsControl.ItemsSourceProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.ByReason));

        var status = new TextBlock();
        Bind(status, TextBlock.TextProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.StatusMessage));

        var listSearch = new TextBox();
        Bind(listSearch, TextBox.TextProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.ListSearch), BindingMode.TwoWay);

        // Periods is reached through the type name, so the choices are fixed when the view is
        // built; only the selection is bound, and ListPeriod must hold an item from that list for
        // the box to show it selected.
        var period = new ComboBox { ItemsSource = StockAdjustmentsViewModel.Periods };
        Bind(period, ComboBox.SelectedItemProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.ListPeriod), BindingMode.TwoWay);

        var reason = new ComboBox();
        // Unlike Periods and Directions, Reasons is read from the instance through a binding, so a
        // new reasons list from the view model reaches the box.
        Bind(reason, ItemsControl.ItemsSourceProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.Reasons));
        Bind(reason, ComboBox.SelectedItemProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.ListReason), BindingMode.TwoWay);

        var direction = new ComboBox { ItemsSource = StockAdjustmentsViewModel.Directions };
        Bind(direction, ComboBox.SelectedItemProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.ListDirection), BindingMode.TwoWay);

        var summaryLabel = new TextBlock();
        Bind(summaryLabel, TextBlock.TextProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.SummaryLabel));

        var holds = new TextBlock();
        // holds and showEveryProduct appear only while IsFocused is true; the removed, added,
        // product and movement texts stay visible in every state.
        Bind(holds, UIElement.VisibilityProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.IsFocused), converter: VisibleWhenTrue);
        Bind(holds, TextBlock.TextProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.HoldsText));

        var removed = new TextBlock();
        Bind(removed, TextBlock.TextProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.RemovedText));

        var added = new TextBlock();
        Bind(added, TextBlock.TextProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.AddedText));

        var products = new TextBlock();
        Bind(products, TextBlock.TextProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.ProductsText));

        var movements = new TextBlock();
        Bind(movements, TextBlock.TextProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.MovementsText));

        var showEveryProduct = new Button();
        Bind(showEveryProduct, UIElement.VisibilityProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.IsFocused), converter: VisibleWhenTrue);
        Bind(showEveryProduct, Button.CommandProperty, StockAdjustments, nameof(StockAdjustmentsViewModel.ShowEveryProductCommand));

        var root = new StackPanel();
        root.Children.Add(rows);
        root.Children.Add(browsePanel);
        root.Children.Add(byReason);
        root.Children.Add(status);
        root.Children.Add(listSearch);
        root.Children.Add(period);
        root.Children.Add(reason);
        root.Children.Add(direction);
        root.Children.Add(summaryLabel);
        root.Children.Add(holds);
        root.Children.Add(removed);
        root.Children.Add(added);
        root.Children.Add(products);
        root.Children.Add(movements);
        root.Children.Add(showEveryProduct);
        return root;
    }

    private StackPanel BuildBarcodeLabelsView()
    {
        // Sizes is read through the type name, so the size choices are fixed at build time and
        // only SelectedSize travels back to the view model.
        var size = new ComboBox { ItemsSource = BarcodeLabelsViewModel.Sizes };
        Bind(size, ComboBox.SelectedItemProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.SelectedSize), BindingMode.TwoWay);

        var showName = new CheckBox();
        // IsChecked is a nullable bool, so the two-way binding writes true or false back into
        // ShowName whenever the box is toggled.
        Bind(showName, CheckBox.IsCheckedProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.ShowName), BindingMode.TwoWay);

        var showPrice = new CheckBox();
        Bind(showPrice, CheckBox.IsCheckedProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.ShowPrice), BindingMode.TwoWay);

        var sheetText = new TextBlock();
        Bind(sheetText, TextBlock.TextProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.SheetText));

        var status = new TextBlock();
        Bind(status, TextBlock.TextProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.StatusMessage));

        var clear = new Button();
        Bind(clear, Button.CommandProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.ClearCommand));

        var lines = new ListView();
        Bind(lines, ItemsControl.ItemsSourceProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.Lines));

        var searchTerm = new TextBox();
        Bind(searchTerm, TextBox.TextProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.SearchTerm), BindingMode.TwoWay);

        var searchResults = new ListView();
        Bind(searchResults, ItemsControl.ItemsSourceProperty, BarcodeLabels, nameof(BarcodeLabelsViewModel.SearchResults));

        var root = new StackPanel();
        root.Children.Add(size);
        root.Children.Add(showName);
        root.Children.Add(showPrice);
        root.Children.Add(sheetText);
        root.Children.Add(status);
        root.Children.Add(clear);
        root.Children.Add(lines);
        root.Children.Add(searchTerm);
        root.Children.Add(searchResults);
        return root;
    }

    /// <summary>
    /// Creates one Binding per call with the given source and property-name path, defaulting to
    /// OneWay with no converter. UpdateSourceTrigger.PropertyChanged only matters for TwoWay
    /// bindings, where it sends each change to the view model immediately; a OneWay binding never
    /// writes back. With converter left null the view-model value is passed to the control
    /// unchanged, so it must already match the target property's type.
    /// </summary>
    private static void Bind(FrameworkElement target, DependencyProperty property, object source, string path, BindingMode mode = BindingMode.OneWay, IValueConverter? converter = null)
    {
        target.SetBinding(property, new Binding
        {
            Source = source,
            Path = new PropertyPath(path),
            Mode = mode,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            Converter = converter
        });
    }
}
