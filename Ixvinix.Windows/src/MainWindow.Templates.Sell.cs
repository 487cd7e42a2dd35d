/*
 * Builds, in code, the item templates for the sale screen's lists: payment methods, tax choices,
 * customers and customer suggestions. Each factory returns controls bound to properties of the
 * item set as their data context. Customer rows share one text helper.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Microsoft.UI.Xaml.Window
{
    /// <summary>
    /// The OneTime binding reads the name once, when the data context arrives, so later changes to
    /// it are not shown.
    /// </summary>
    private static TextBlock CreatePaymentMethodOptionItem()
    {
        var name = new TextBlock();
        name.SetBinding(TextBlock.TextProperty, new Binding
        {
            Path = new PropertyPath(nameof(PaymentMethodOption.Name)),
            Mode = BindingMode.OneTime
        });
        return name;
    }

    private static CheckBox CreateTaxChoiceItem()
    {
        var checkBox = new CheckBox();
        // The string path reads the Name of the choice's Option property.
        checkBox.SetBinding(ContentControl.ContentProperty, new Binding
        {
            Path = new PropertyPath("Option.Name"),
            Mode = BindingMode.OneTime
        });
        // TwoWay binding writes the box's checked state back to the choice's IsSelected.
        checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding
        {
            Path = new PropertyPath(nameof(SellTaxChoice.IsSelected)),
            Mode = BindingMode.TwoWay
        });
        return checkBox;
    }

    private static StackPanel CreateCustomerItem()
    {
        var panel = new StackPanel();
        panel.Children.Add(CreateBoundText(nameof(CustomerRecord.Name)));
        panel.Children.Add(CreateBoundText(nameof(CustomerRecord.Phone)));
        return panel;
    }

    private static StackPanel CreateCustomerSuggestionItem()
    {
        var panel = new StackPanel();
        var phone = CreateBoundText(nameof(CustomerRecord.Phone));
        panel.Children.Add(CreateBoundText(nameof(CustomerRecord.Name)));
        panel.Children.Add(phone);
        // Reruns on every data context change, so the phone line's visibility follows the current
        // customer. A non-customer value leaves it as it was.
        panel.DataContextChanged += (sender, args) =>
        {
            if (args.NewValue is CustomerRecord customer)
            {
                phone.Visibility = Format.WhenText(customer.Phone);
            }
        };
        return panel;
    }

    /// <summary>
    /// Shared by both customer templates. It binds once to a path relative to the data context.
    /// </summary>
    private static TextBlock CreateBoundText(string path)
    {
        var text = new TextBlock();
        text.SetBinding(TextBlock.TextProperty, new Binding
        {
            Path = new PropertyPath(path),
            Mode = BindingMode.OneTime
        });
        return text;
    }
}
