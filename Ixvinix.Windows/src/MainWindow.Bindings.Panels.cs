/*
 * Connects the wallet shift, notifications, loyalty and shift-history panels of the main window to
 * view-model properties named by dotted path strings. One method does all the work. It mostly
 * makes repeated calls to the Bind helper, each pairing a control property with a path, an
 * optional binding mode and an optional converter. Boolean flags reach Visibility through the
 * VisibleWhenTrue converter, while lists and commands are bound once. A few values are copied
 * straight onto controls instead of bound, so they are not refreshed afterwards.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// Bindings of the wallet, notifications, loyalty and shift-history panels.
/// </summary>
public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Each path begins with its panel's segment (Wakala, Notifications, Loyalty or ShiftHistory).
    /// The paths are plain strings the compiler does not check, so renaming a view-model property
    /// means editing the matching string here by hand.
    /// </summary>
    private void BindPanels()
    {
        // Wallet (agency) shift panel
        Bind(WakalaNewWalletNameBox, TextBox.TextProperty, "Wakala.NewWalletName", BindingMode.TwoWay);
        Bind(WakalaStatusText, TextBlock.TextProperty, "Wakala.StatusMessage");
        // The same HasNoShift flag drives both the panel and its hint, so they appear and
        // disappear together. A converter is needed because Visibility is not a bool.
        Bind(WakalaNoShiftPanel, UIElement.VisibilityProperty, "Wakala.HasNoShift", converter: VisibleWhenTrue);
        Bind(WakalaNoShiftHint, UIElement.VisibilityProperty, "Wakala.HasNoShift", converter: VisibleWhenTrue);
        Bind(WakalaShiftTitleText, TextBlock.TextProperty, "Wakala.ShiftTitle");
        Bind(WakalaShiftTitleHeader, TextBlock.TextProperty, "Wakala.ShiftTitle");
        Bind(WakalaTotalsText, TextBlock.TextProperty, "Wakala.TotalsText");
        Bind(WakalaOpenPanel, UIElement.VisibilityProperty, "Wakala.IsOpen", converter: VisibleWhenTrue);
        Bind(WakalaOpenActions, UIElement.VisibilityProperty, "Wakala.IsOpen", converter: VisibleWhenTrue);
        Bind(WakalaCountedPanel, UIElement.VisibilityProperty, "Wakala.IsCounted", converter: VisibleWhenTrue);
        // InfoBar.IsOpen is itself a bool, so IsCounted binds directly without the Visibility
        // converter used elsewhere.
        Bind(WakalaCountedInfoBar, InfoBar.IsOpenProperty, "Wakala.IsCounted");
        // OneTime reads the Balances object once, so a collection assigned later would not reach
        // either list. Both lists see only changes made inside that same collection object, and
        // only if it reports them.
        Bind(WakalaBalancesList, ItemsControl.ItemsSourceProperty, "Wakala.Balances", BindingMode.OneTime);
        Bind(WakalaBalancesSummaryList, ItemsControl.ItemsSourceProperty, "Wakala.Balances", BindingMode.OneTime);
        Bind(WakalaMovementsList, ItemsControl.ItemsSourceProperty, "Wakala.Movements", BindingMode.OneTime);
        // Commands are read once too, so a different command object assigned to this property
        // later is not picked up by the button.
        Bind(WakalaReconcileButton, ButtonBase.CommandProperty, "Wakala.ReconcileCommand", BindingMode.OneTime);
        Bind(WakalaEmployeeNameBox, TextBox.TextProperty, "Wakala.EmployeeName", BindingMode.TwoWay);
        Bind(WakalaShiftLabelBox, TextBox.TextProperty, "Wakala.ShiftLabel", BindingMode.TwoWay);
        Bind(WakalaOpeningsList, ItemsControl.ItemsSourceProperty, "Wakala.Openings", BindingMode.OneTime);
        Bind(WakalaStartButton, ButtonBase.CommandProperty, "Wakala.StartCommand", BindingMode.OneTime);
        Bind(WakalaTotalNowText, TextBlock.TextProperty, "Wakala.TotalNow");
        Bind(WakalaShiftStartedText, TextBlock.TextProperty, "Wakala.ShiftStartedLine");
        Bind(WakalaShiftStatusText, TextBlock.TextProperty, "Wakala.ShiftStatusText");
        // Greeting and Today are assigned rather than bound, so these texts keep the values read
        // here and later changes never reach them.
        WakalaGreetingText.Text = WakalaViewModel.Greeting;
        WakalaTodayText.Text = WakalaViewModel.Today;

        // Notifications panel
        Bind(NotificationsPeoplePanel, UIElement.VisibilityProperty, "Notifications.ChoosingPeople", converter: VisibleWhenTrue);
        Bind(NotificationTitleBox, TextBox.TextProperty, "Notifications.MessageTitle", BindingMode.TwoWay);
        Bind(NotificationBodyBox, TextBox.TextProperty, "Notifications.MessageBody", BindingMode.TwoWay);
        Bind(NotificationAttachmentPanel, UIElement.VisibilityProperty, "Notifications.HasAttached", converter: VisibleWhenTrue);
        Bind(NotificationErrorText, TextBlock.TextProperty, "Notifications.MessageError");
        Bind(NotificationSendButton, ButtonBase.CommandProperty, "Notifications.SendCommand", BindingMode.OneTime);
        Bind(NotificationAttachedText, TextBlock.TextProperty, "Notifications.AttachedText");
        Bind(NotificationRemoveAttachmentButton, ButtonBase.CommandProperty, "Notifications.RemoveAttachmentCommand", BindingMode.OneTime);
        Bind(NotificationTeamList, ItemsControl.ItemsSourceProperty, "Notifications.Team", BindingMode.OneTime);
        Bind(NotificationsList, ItemsControl.ItemsSourceProperty, "Notifications.Rows", BindingMode.OneTime);
        // This button takes two bindings: HasMore controls whether it shows, and LoadMoreCommand
        // is what it runs when clicked.
        Bind(NotificationsLoadMoreButton, UIElement.VisibilityProperty, "Notifications.HasMore", converter: VisibleWhenTrue);
        Bind(NotificationsLoadMoreButton, ButtonBase.CommandProperty, "Notifications.LoadMoreCommand", BindingMode.OneTime);
        Bind(NotificationsBusyRing, UIElement.VisibilityProperty, "Notifications.IsBusy", converter: VisibleWhenTrue);
        Bind(NotificationsStatusText, TextBlock.TextProperty, "Notifications.StatusMessage");
        Bind(NotificationsRefreshButton, ButtonBase.CommandProperty, "Notifications.LoadCommand", BindingMode.OneTime);
        Bind(NotificationsMarkAllReadButton, ButtonBase.CommandProperty, "Notifications.MarkAllReadCommand", BindingMode.OneTime);

        // Loyalty panel
        Bind(LoyaltyStatusText, TextBlock.TextProperty, "Loyalty.StatusMessage");
        Bind(LoyaltySearchBox, TextBox.TextProperty, "Loyalty.SearchTerm", BindingMode.TwoWay);
        Bind(LoyaltyMembersList, ItemsControl.ItemsSourceProperty, "Loyalty.Rows", BindingMode.OneTime);
        // TwoWay pushes the user's row choice back into Loyalty.Selected, while the detail panel
        // below follows HasSelection.
        Bind(LoyaltyMembersList, Selector.SelectedItemProperty, "Loyalty.Selected", BindingMode.TwoWay);
        Bind(LoyaltyDetailPanel, UIElement.VisibilityProperty, "Loyalty.HasSelection", converter: VisibleWhenTrue);
        Bind(LoyaltyHistoryList, ItemsControl.ItemsSourceProperty, "Loyalty.History", BindingMode.OneTime);
        // The choices are set directly and before the SelectedItem binding, so the bound Kind can
        // be matched against items already present in the box.
        LoyaltyKindBox.ItemsSource = LoyaltyViewModel.Kinds;
        Bind(LoyaltyKindBox, Selector.SelectedItemProperty, "Loyalty.Kind", BindingMode.TwoWay);
        Bind(LoyaltyPointsBox, TextBox.TextProperty, "Loyalty.PointsText", BindingMode.TwoWay);
        Bind(LoyaltyNoteBox, TextBox.TextProperty, "Loyalty.Note", BindingMode.TwoWay);
        Bind(LoyaltyFormErrorText, TextBlock.TextProperty, "Loyalty.FormError");
        Bind(LoyaltyApplyButton, ButtonBase.CommandProperty, "Loyalty.ApplyCommand", BindingMode.OneTime);
        Bind(LoyaltySummaryText, TextBlock.TextProperty, "Loyalty.SummaryText");

        // Shift history panel
        Bind(ShiftHistoryStatusText, TextBlock.TextProperty, "ShiftHistory.StatusMessage");
        Bind(ShiftHistoryList, ItemsControl.ItemsSourceProperty, "ShiftHistory.Rows", BindingMode.OneTime);
        // As with loyalty members, the selected shift row flows back to the view model through a
        // two-way binding.
        Bind(ShiftHistoryList, Selector.SelectedItemProperty, "ShiftHistory.Selected", BindingMode.TwoWay);
    }
}
