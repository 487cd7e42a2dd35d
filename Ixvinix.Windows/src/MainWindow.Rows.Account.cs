/*
 * Builds the rows that list an account's permission groups, members, devices and payments, each as
 * a small control tree made in code. Every factory first creates all its child controls and puts
 * them in the container, then fills them from the row object only when it is not null, so a null
 * row still gives a fully built but blank element. The methods share no state. Their only inputs
 * are the row objects and the Format helpers for the role list and the status brush.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    internal static StackPanel CreatePermissionGroupItem(PermissionGroup? group)
    {
        var title = new TextBlock();
        var choices = new ItemsControl();

        var panel = new StackPanel { Children = { title, choices } };

        // With no group, the panel keeps an empty title and a choices list with no source.
        if (group is null)
        {
            return panel;
        }

        title.Text = group.Title;
        choices.ItemsSource = group.Choices;
        return panel;
    }

    internal static Grid CreateMemberRowItem(MemberRow? member)
    {
        var name = new TextBlock();
        var email = new TextBlock();
        // The roles are the items before any is selected, so even an empty row offers them and a
        // member's role is among them when it is chosen.
        var role = new ComboBox { ItemsSource = Format.AssignableRoles };
        var status = new TextBlock();
        var shops = new TextBlock();
        var activate = new Button();

        var grid = new Grid { Children = { name, email, role, status, shops, activate } };

        if (member is not null)
        {
            AutomationProperties.SetName(grid, member.Name);
            name.Text = member.Name;
            email.Text = member.EmailText;
            // Without an underlying member the combo box lists the roles but leaves none selected.
            if (member.Member is not null)
            {
                role.SelectedItem = member.Member.Role;
            }

            role.IsEnabled = member.CanChangeRole;
            status.Text = member.StatusText;
            shops.Text = member.Shops;
            activate.Content = member.ActivateLabel;
            activate.IsEnabled = member.CanActivate;
        }

        if (member is not null)
        {
            // The status colour depends only on whether the member is inactive.
            status.Foreground = Format.ShortBrush(member.IsInactive);
        }

        return grid;
    }

    internal static Grid CreateDeviceRowItem(DeviceRow? device)
    {
        var signOut = new Button();
        var line = new TextBlock();
        var name = new TextBlock();
        var glyph = new FontIcon();
        var current = new Border { Child = glyph };

        var grid = new Grid { Children = { signOut, line, name, current } };

        if (device is null)
        {
            return grid;
        }

        AutomationProperties.SetName(grid, device.Name);
        name.Text = device.Name;
        // Collapsed rather than hidden, so a device that cannot be signed out leaves no gap for
        // the button.
        signOut.Visibility = device.CanSignOut ? Visibility.Visible : Visibility.Collapsed;
        line.Text = device.Line;
        // The glyph sits inside this border, so collapsing the border hides the icon with it.
        current.Visibility = device.IsCurrent ? Visibility.Visible : Visibility.Collapsed;
        glyph.Glyph = device.Glyph;
        return grid;
    }

    internal static StackPanel CreatePaymentRowItem(PaymentRow? payment)
    {
        var title = new TextBlock();
        var status = new Run();
        var when = new Run();

        var details = new TextBlock();
        // Status comes before the time in one text line. No separator is added, so any spacing
        // must come from the strings themselves.
        details.Inlines.Add(status);
        details.Inlines.Add(when);

        var panel = new StackPanel { Children = { title, details } };

        if (payment is null)
        {
            return panel;
        }

        title.Text = payment.Title;
        status.Text = payment.Status;
        when.Text = payment.When;
        return panel;
    }
}
