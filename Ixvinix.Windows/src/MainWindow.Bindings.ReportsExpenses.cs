/*
 * Connects the main window's report and expense controls to view-model values in code, not markup.
 * BindReportsAndExpenses sends each control through the Bind helper, which uses the window itself
 * as the binding source, so every path starts at the window's Reports or Expenses property.
 * Boolean flags drive panel visibility through one shared converter. Input controls bind two-way
 * and write back on each change. Buttons take their commands from the view models the same way.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// The converter holds no state, so this one static instance serves every visibility binding in
    /// the window.
    /// </summary>
    private static readonly IValueConverter VisibleWhenTrue = new BoolToVisibilityConverter();

    private void BindReportsAndExpenses()
    {
        // Reports
        Bind(ReportRangeText, TextBlock.TextProperty, "Reports.RangeText");
        Bind(ReportStatusText, TextBlock.TextProperty, "Reports.StatusMessage");
        // Each panel shows only while its flag is true. A false flag, or a value that is not a
        // bool, collapses it.
        Bind(EngineReportPanel, UIElement.VisibilityProperty, "Reports.ShowEngineReport", converter: VisibleWhenTrue);
        Bind(SummaryPanel, UIElement.VisibilityProperty, "Reports.ShowSummary", converter: VisibleWhenTrue);
        // Both summary panels follow the same ShowSummary flag, so they always appear and
        // disappear together.
        Bind(SummaryFiguresPanel, UIElement.VisibilityProperty, "Reports.ShowSummary", converter: VisibleWhenTrue);
        Bind(ProductsPanel, UIElement.VisibilityProperty, "Reports.ShowProducts", converter: VisibleWhenTrue);
        Bind(DeadStockPanel, UIElement.VisibilityProperty, "Reports.ShowDeadStock", converter: VisibleWhenTrue);
        Bind(DeadStockList, ItemsControl.ItemsSourceProperty, "Reports.DeadStock");
        Bind(ProductReportList, ItemsControl.ItemsSourceProperty, "Reports.Products");
        Bind(PaymentsPanel, UIElement.VisibilityProperty, "Reports.ShowPayments", converter: VisibleWhenTrue);
        Bind(ReportCategoriesPanel, UIElement.VisibilityProperty, "Reports.ShowCategories", converter: VisibleWhenTrue);
        Bind(ValuationPanel, UIElement.VisibilityProperty, "Reports.ShowValuation", converter: VisibleWhenTrue);
        Bind(ValuationDetailText, TextBlock.TextProperty, "Reports.ValuationDetail");
        Bind(ValuationAtRetailText, TextBlock.TextProperty, "Reports.ValuationAtRetail");
        Bind(ValuationAtCostText, TextBlock.TextProperty, "Reports.ValuationAtCost");
        Bind(CategoryShareList, ItemsControl.ItemsSourceProperty, "Reports.Categories");
        Bind(PaymentShareList, ItemsControl.ItemsSourceProperty, "Reports.Payments");
        Bind(StatementList, ItemsControl.ItemsSourceProperty, "Reports.Statement");
        Bind(AverageSaleText, TextBlock.TextProperty, "Reports.AverageSale");
        Bind(OrdersText, TextBlock.TextProperty, "Reports.OrdersText");
        Bind(NetRevenueText, TextBlock.TextProperty, "Reports.NetRevenue");
        Bind(NetProfitText, TextBlock.TextProperty, "Reports.NetProfit");
        Bind(ReportTitleText, TextBlock.TextProperty, "Reports.ReportTitle");
        Bind(ReportFiguresRepeater, ItemsRepeater.ItemsSourceProperty, "Reports.ReportFigures");
        Bind(ReportMessageText, TextBlock.TextProperty, "Reports.ReportMessage");
        Bind(ReportHeadersList, ItemsControl.ItemsSourceProperty, "Reports.ReportHeaders");
        Bind(ReportRowsList, ItemsControl.ItemsSourceProperty, "Reports.ReportRows");
        // All six period buttons take the same SetPeriodCommand, so pressing any of them runs one
        // command.
        foreach (ButtonBase button in new ButtonBase[] { ReportPeriodTodayButton, ReportPeriodYesterdayButton, ReportPeriodWeekButton, ReportPeriodMonthButton, ReportPeriodAllButton, ReportPeriodCustomButton })
        {
            Bind(button, ButtonBase.CommandProperty, "Reports.SetPeriodCommand");
        }
        // Because Bind sets the PropertyChanged trigger, picking a date writes CustomFrom or
        // CustomTo back straight away rather than waiting for focus to leave the picker.
        Bind(ReportCustomFromPicker, CalendarDatePicker.DateProperty, "Reports.CustomFrom", BindingMode.TwoWay);
        Bind(ReportCustomToPicker, CalendarDatePicker.DateProperty, "Reports.CustomTo", BindingMode.TwoWay);
        Bind(ReportPlanNoteText, TextBlock.TextProperty, "Reports.ReportPlanNote");
        Bind(ReportGroupsList, ItemsControl.ItemsSourceProperty, "Reports.Groups");
        Bind(ReportBackButton, ButtonBase.CommandProperty, "Reports.BackCommand");
        Bind(ReportOpenTitleText, TextBlock.TextProperty, "Reports.OpenTitle");

        // Expenses
        Bind(ExpenseFormPanel, UIElement.VisibilityProperty, "Expenses.IsFormOpen", converter: VisibleWhenTrue);
        Bind(ExpenseByCategoryList, ItemsControl.ItemsSourceProperty, "Expenses.ByCategory");
        Bind(ExpenseFormTitleText, TextBlock.TextProperty, "Expenses.FormTitle");
        // These two-way text boxes push their text into the view model on every keystroke. Typing
        // "12" into the amount box sets FormAmount first to "1", then to "12".
        Bind(ExpenseFormNameBox, TextBox.TextProperty, "Expenses.FormName", BindingMode.TwoWay);
        Bind(ExpenseFormAmountBox, TextBox.TextProperty, "Expenses.FormAmount", BindingMode.TwoWay);
        Bind(ExpenseFormDatePicker, CalendarDatePicker.DateProperty, "Expenses.FormDate", BindingMode.TwoWay);
        // The items list is bound before the selection, so the bound category can be looked up
        // among the loaded items.
        Bind(ExpenseFormCategoryBox, ItemsControl.ItemsSourceProperty, "Expenses.FormCategories");
        Bind(ExpenseFormCategoryBox, Selector.SelectedItemProperty, "Expenses.FormCategory", BindingMode.TwoWay);
        Bind(ExpenseFormNewCategoryBox, TextBox.TextProperty, "Expenses.FormNewCategory", BindingMode.TwoWay);
        Bind(ExpenseFormPaymentMethodBox, ItemsControl.ItemsSourceProperty, "Expenses.PaymentMethods");
        Bind(ExpenseFormPaymentMethodBox, Selector.SelectedItemProperty, "Expenses.FormPaymentMethod", BindingMode.TwoWay);
        Bind(ExpenseFormNotesBox, TextBox.TextProperty, "Expenses.FormNotes", BindingMode.TwoWay);
        Bind(ExpenseFormErrorText, TextBlock.TextProperty, "Expenses.FormError");
        Bind(ExpenseFormCancelButton, ButtonBase.CommandProperty, "Expenses.CancelFormCommand");
        Bind(ExpenseRowsList, ItemsControl.ItemsSourceProperty, "Expenses.Rows");
        Bind(ExpenseStatusText, TextBlock.TextProperty, "Expenses.StatusMessage");
        Bind(ExpenseFilterCategoryBox, ItemsControl.ItemsSourceProperty, "Expenses.FilterCategories");
        Bind(ExpenseFilterCategoryBox, Selector.SelectedItemProperty, "Expenses.FilterCategory", BindingMode.TwoWay);
        Bind(ExpenseSearchBox, TextBox.TextProperty, "Expenses.SearchTerm", BindingMode.TwoWay);
        Bind(ExpenseMinAmountBox, TextBox.TextProperty, "Expenses.MinAmount", BindingMode.TwoWay);
        Bind(ExpenseMaxAmountBox, TextBox.TextProperty, "Expenses.MaxAmount", BindingMode.TwoWay);
        // The sort list comes straight from the static ExpensesViewModel.SortChoices, not through
        // a window path. It is read once, so later changes to that collection are not shown.
        BindingOperations.SetBinding(ExpenseSortBox, ItemsControl.ItemsSourceProperty, new Binding { Source = ExpensesViewModel.SortChoices, Mode = BindingMode.OneTime });
        Bind(ExpenseSortBox, Selector.SelectedItemProperty, "Expenses.SortChoice", BindingMode.TwoWay);
        foreach (ButtonBase button in new ButtonBase[] { ExpensePeriodTodayButton, ExpensePeriodWeekButton, ExpensePeriodMonthButton, ExpensePeriodLastMonthButton, ExpensePeriodAllButton })
        {
            Bind(button, ButtonBase.CommandProperty, "Expenses.SetPeriodCommand");
        }
        Bind(ExpenseAddButton, ButtonBase.CommandProperty, "Expenses.BeginAddCommand");
    }

    /// <summary>
    /// Every binding made here resolves its path from this window, for example "Expenses.FormName"
    /// reads this.Expenses.FormName. Mode defaults to one-way, where the trigger setting has no
    /// effect. A null converter passes values through unchanged.
    /// </summary>
    private void Bind(DependencyObject target, DependencyProperty property, string path, BindingMode mode = BindingMode.OneWay, IValueConverter? converter = null)
    {
        BindingOperations.SetBinding(target, property, new Binding
        {
            Source = this,
            Path = new PropertyPath(path),
            Mode = mode,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            Converter = converter
        });
    }

    private sealed class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Only a boxed true gives Visible. For example, false, null or the string "true" all give
        /// Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string language) =>
            value is true ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// ConvertBack is the reverse of Convert: Visible maps to true, while Collapsed or any
        /// non-Visibility value maps to false.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            value is Visibility visibility && visibility == Visibility.Visible;
    }
}
