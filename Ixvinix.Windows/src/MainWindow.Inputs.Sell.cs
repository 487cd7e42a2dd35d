/*
 * Builds the input controls for the category form, the catalogue search and the sell screen,
 * binding each to a property path on this window through one shared helper. Each factory creates a
 * new control and passes it to BindTwoWay, which resolves dotted paths such as "Sell.TenderedText"
 * against the window's own members. Text boxes bind Text, so the amounts reach the model as
 * strings.
 */
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Media.Imaging;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Expenses;
using Ixvinix.Application.Sales;
using Ixvinix.Hardware;
using Ixvinix.Windows.ViewModels;
using WinRT.Interop;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    private TextBox CreateCategoryDescriptionBox() =>
        BindTwoWay(new TextBox(), TextBox.TextProperty, "Categories.FormDescription");

    private TextBox CreateCatalogueSearchBox() =>
        BindTwoWay(new TextBox(), TextBox.TextProperty, "Catalogue.SearchTerm");

    /// <summary>
    /// The combo box binds only the chosen item, not its list of options.
    /// </summary>
    private ComboBox CreateSellPaymentMethodBox() =>
        BindTwoWay(new ComboBox(), ComboBox.SelectedItemProperty, "Sell.SelectedPaymentMethod");

    private TextBox CreateSellTenderedBox() =>
        BindTwoWay(new TextBox(), TextBox.TextProperty, "Sell.TenderedText");

    private TextBox CreateSellRedeemBox() =>
        BindTwoWay(new TextBox(), TextBox.TextProperty, "Sell.RedeemText");

    private TextBox CreateSellDiscountBox() =>
        BindTwoWay(new TextBox(), TextBox.TextProperty, "Sell.DiscountText");

    private ComboBox CreateSellCustomerBox() =>
        BindTwoWay(new ComboBox(), ComboBox.SelectedItemProperty, "Sell.SelectedCustomer");

    /// <summary>
    /// Binds only the typed query text.
    /// </summary>
    private AutoSuggestBox CreateSellCustomerQueryBox() =>
        BindTwoWay(new AutoSuggestBox(), AutoSuggestBox.TextProperty, "Sell.CustomerQuery");

    private TextBox CreateSellSearchBox() =>
        BindTwoWay(new TextBox(), TextBox.TextProperty, "Sell.SearchTerm");

    /// <summary>
    /// The binding Source is this window, not the control's DataContext.
    /// </summary>
    private T BindTwoWay<T>(T control, DependencyProperty property, string path) where T : FrameworkElement
    {
        // TwoWay makes edits in the control flow back into the screen model, on each keystroke
        // rather than when the box loses focus.
        control.SetBinding(property, new Binding
        {
            Source = this,
            Path = new PropertyPath(path),
            Mode = BindingMode.TwoWay,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        });
        // Returns the same control so each factory can be a single expression.
        return control;
    }
}
