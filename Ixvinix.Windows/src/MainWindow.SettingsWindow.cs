/*
 * Builds the window's settings sections in code instead of markup, and sets up the window's chrome
 * once it is created. Every control is bound through Bind with the window itself as the binding
 * source, so a path such as "Shops.SaveCommand" is resolved against properties reached from this
 * window. Each section method creates fresh controls, wires their bindings, and returns them
 * stacked in argument order. The only state shared across calls is the static visibility converter
 * and the flag that keeps the backdrop from being assigned more than once.
 */
#nullable enable
using System;
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Windows.ViewModels;
using Windows.Storage.Pickers;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    public MainWindow()
    {
        // InitializeComponent has to run first, because AppTitleBar comes from the markup and
        // would not exist yet for SetTitleBar.
        InitializeComponent();
        ExtendsContentIntoTitleBar = true;
        SetTitleBar(AppTitleBar);
        Activated += OnActivated;

        ((App)Application.Current).Settings.Attach(this);
        this.SetWindowIcon();
    }

    private bool _backdropSet;

    /// <summary>
    /// Activated is raised on every activation and deactivation, so the flag limits the backdrop
    /// assignment to the first one.
    /// </summary>
    private void OnActivated(object sender, WindowActivatedEventArgs args)
    {
        if (_backdropSet) return;
        _backdropSet = true;
        SystemBackdrop = new MicaBackdrop(); // Fluent Mica
    }

    /// <summary>
    /// A single converter instance is shared by every visibility binding in every section.
    /// </summary>
    private static readonly IValueConverter VisibleWhenTrue = new BoolToVisibilityConverter();

    /// <summary>
    /// Returns the target so a control can be created and bound in one expression; a control that
    /// needs two bound properties is bound with two calls. OneTime reads the source once, so a
    /// property bound that way is not read again if it is later replaced. Lists bound OneTime only
    /// show changes when the same collection instance reports them.
    /// </summary>
    private T Bind<T>(T target, DependencyProperty property, string path, BindingMode mode, IValueConverter? converter = null)
        where T : DependencyObject
    {
        BindingOperations.SetBinding(target, property, new Binding
        {
            Source = this,
            Path = new PropertyPath(path),
            Mode = mode,
            Converter = converter,
        });
        return target;
    }

    /// <summary>
    /// Children are added in argument order, so the order of the arguments is the vertical order on
    /// screen.
    /// </summary>
    private static StackPanel Stack(params UIElement[] children)
    {
        var panel = new StackPanel();
        foreach (var child in children)
            panel.Children.Add(child);
        return panel;
    }

    /// <summary>Shop list with its add/save/cancel form.</summary>
    private StackPanel BuildShopsSection()
    {
        // Commands are bound OneTime, so each button keeps the command object that existed when
        // the section was built.
        var save = Bind(new Button(), ButtonBase.CommandProperty, "Shops.SaveCommand", BindingMode.OneTime);
        var cancel = Bind(new Button(), ButtonBase.CommandProperty, "Shops.CancelFormCommand", BindingMode.OneTime);
        var status = Bind(new TextBlock(), TextBlock.TextProperty, "Shops.StatusMessage", BindingMode.OneWay);
        var rows = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Shops.Rows", BindingMode.OneTime);
        var add = new Button();
        // The add button is bound twice: its visibility follows Shops.CanAdd through the
        // converter, and its command is bound separately below.
        Bind(add, UIElement.VisibilityProperty, "Shops.CanAdd", BindingMode.OneWay, VisibleWhenTrue);
        Bind(add, ButtonBase.CommandProperty, "Shops.BeginAddCommand", BindingMode.OneTime);
        return Stack(save, cancel, status, rows, add);
    }

    /// <summary>Company details printed on receipts.</summary>
    private StackPanel BuildCompanySection()
    {
        var panel = new StackPanel();
        // Each name becomes the path "Account." plus the name, for example "Account.CompanyPhone".
        // TwoWay lets edits in the text box flow back to that property.
        foreach (var field in new[] { "CompanyName", "CompanyPhone", "CompanyEmail", "CompanyAddress", "CompanyTaxNumber", "CompanyReceiptFooter" })
            panel.Children.Add(Bind(new TextBox(), TextBox.TextProperty, "Account." + field, BindingMode.TwoWay));

        var save = new Button();
        // The save button is collapsed whenever Account.CanEditCompany is anything other than
        // true.
        Bind(save, UIElement.VisibilityProperty, "Account.CanEditCompany", BindingMode.OneWay, VisibleWhenTrue);
        Bind(save, ButtonBase.CommandProperty, "Account.SaveCompanyCommand", BindingMode.OneTime);
        panel.Children.Add(save);
        return panel;
    }

    /// <summary>Backup: run history, pending items and the pull interval.</summary>
    private StackPanel BuildBackupSection()
    {
        var busy = Bind(new ProgressRing(), UIElement.VisibilityProperty, "Backup.IsBusy", BindingMode.OneWay, VisibleWhenTrue);
        var status = Bind(new InfoBar(), InfoBar.MessageProperty, "Backup.StatusMessage", BindingMode.OneWay);
        var history = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Backup.History", BindingMode.OneTime);
        var problemsOnly = Bind(new ToggleSwitch(), ToggleSwitch.IsOnProperty, "Backup.ProblemsOnly", BindingMode.TwoWay);
        var clearHistory = Bind(new Button(), ButtonBase.CommandProperty, "Backup.ClearHistoryCommand", BindingMode.OneTime);
        var pending = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Backup.Pending", BindingMode.OneTime);

        // The interval choices come directly from the static BackupViewModel.Intervals rather than
        // from a binding. A bound SelectedInterval is only shown as selected when it matches one
        // of those items.
        var intervals = new ComboBox { ItemsSource = BackupViewModel.Intervals };
        Bind(intervals, Selector.SelectedItemProperty, "Backup.SelectedInterval", BindingMode.TwoWay);

        var lastPulled = new TextBlock();
        // The last-pulled text is bound on a Run inside the text block's inlines rather than on
        // the block's Text.
        lastPulled.Inlines.Add(Bind(new Run(), Run.TextProperty, "Backup.LastPulledText", BindingMode.OneWay));
        var pendingText = Bind(new TextBlock(), TextBlock.TextProperty, "Backup.PendingText", BindingMode.OneWay);

        return Stack(busy, status, history, problemsOnly, clearHistory, pending, intervals, lastPulled, pendingText);
    }

    /// <summary>Sync progress: shops being synced and the current step.</summary>
    private StackPanel BuildSyncStatus()
    {
        var shops = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Shell.SyncShops", BindingMode.OneTime);
        var step = Bind(new TextBlock(), TextBlock.TextProperty, "Shell.SyncStep", BindingMode.OneWay);
        // The same step text is shown twice: once as the text block's text and once as the
        // border's tooltip.
        var badge = Bind(new Border(), ToolTipService.ToolTipProperty, "Shell.SyncStep", BindingMode.OneWay);
        return Stack(shops, step, badge);
    }

    /// <summary>Deleted receipts with a type filter.</summary>
    private StackPanel BuildTrashSection()
    {
        var hint = Bind(new TextBlock(), TextBlock.TextProperty, "Trash.Hint", BindingMode.OneWay);
        var rows = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Trash.Rows", BindingMode.OneTime);
        var busy = Bind(new ProgressRing(), UIElement.VisibilityProperty, "Trash.IsBusy", BindingMode.OneWay, VisibleWhenTrue);
        var status = Bind(new TextBlock(), TextBlock.TextProperty, "Trash.StatusMessage", BindingMode.OneWay);

        var types = new ComboBox();
        // The items are bound before the selection, so the bound selection has a matching item to
        // select.
        Bind(types, ItemsControl.ItemsSourceProperty, "Trash.Types", BindingMode.OneTime);
        Bind(types, Selector.SelectedItemProperty, "Trash.SelectedType", BindingMode.TwoWay);

        var load = Bind(new Button(), ButtonBase.CommandProperty, "Trash.LoadCommand", BindingMode.OneTime);
        return Stack(hint, rows, busy, status, types, load);
    }

    /// <summary>Agent ledger: shift history, period report and wallets.</summary>
    private StackPanel BuildWakalaSection()
    {
        var historyTotals = Bind(new TextBlock(), TextBlock.TextProperty, "Wakala.HistoryTotals", BindingMode.OneWay);
        var history = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Wakala.History", BindingMode.OneTime);

        var historyPeriod = new ComboBox();
        Bind(historyPeriod, ItemsControl.ItemsSourceProperty, "Wakala.Periods", BindingMode.OneTime);
        // This period selector and the report selector further down are both bound TwoWay to
        // Wakala.SelectedPeriod, so changing either one moves the other.
        Bind(historyPeriod, Selector.SelectedItemProperty, "Wakala.SelectedPeriod", BindingMode.TwoWay);

        var walletMoves = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Wakala.WalletMoves", BindingMode.OneTime);
        var income = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Wakala.IncomeByCategory", BindingMode.OneTime);
        var spending = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Wakala.SpendingByCategory", BindingMode.OneTime);

        var reportNet = Bind(new TextBlock(), TextBlock.TextProperty, "Wakala.ReportNet", BindingMode.OneWay);
        var reportOut = Bind(new TextBlock(), TextBlock.TextProperty, "Wakala.ReportOut", BindingMode.OneWay);
        var reportIn = Bind(new TextBlock(), TextBlock.TextProperty, "Wakala.ReportIn", BindingMode.OneWay);
        var reportOperators = Bind(new TextBlock(), TextBlock.TextProperty, "Wakala.ReportOperators", BindingMode.OneWay);
        var reportShifts = Bind(new TextBlock(), TextBlock.TextProperty, "Wakala.ReportShifts", BindingMode.OneWay);

        var reportPeriod = new ComboBox();
        Bind(reportPeriod, ItemsControl.ItemsSourceProperty, "Wakala.Periods", BindingMode.OneTime);
        Bind(reportPeriod, Selector.SelectedItemProperty, "Wakala.SelectedPeriod", BindingMode.TwoWay);

        var wallets = Bind(new ListView(), ItemsControl.ItemsSourceProperty, "Wakala.Wallets", BindingMode.OneTime);
        // This list is bound OneWay rather than OneTime, so it is read again if SuggestedWallets
        // raises a change for a new collection.
        var suggestedWallets = Bind(new ItemsControl(), ItemsControl.ItemsSourceProperty, "Wakala.SuggestedWallets", BindingMode.OneWay);
        var walletError = Bind(new TextBlock(), TextBlock.TextProperty, "Wakala.ErrorMessage", BindingMode.OneWay);
        // Both error text blocks display the same Wakala.ErrorMessage.
        var shiftError = Bind(new TextBlock(), TextBlock.TextProperty, "Wakala.ErrorMessage", BindingMode.OneWay);

        return Stack(historyTotals, history, historyPeriod, walletMoves, income, spending,
            reportNet, reportOut, reportIn, reportOperators, reportShifts, reportPeriod,
            wallets, suggestedWallets, walletError, shiftError);
    }

    private sealed class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Only a boxed true becomes Visible. False, null and values that are not booleans all
        /// become Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string language)
            => value is true ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Returns true only for Visible and false for anything else, including Collapsed.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
            => value is Visibility.Visible;
    }
}
