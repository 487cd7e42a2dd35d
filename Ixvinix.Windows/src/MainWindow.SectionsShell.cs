/*
 * Hosts the main window shell: it builds the title from the view model, defers startup until first
 * activation, holds the splash screen, initialises the view model, and then shows the selected
 * section and starts a background heartbeat. Section changes go through one handler. When leaving
 * the shops page, it copies the shop form into draft fields on the long-lived AppViewModel. When
 * arriving, it replays that draft into ShopsViewModel and then clears it. The remaining handlers
 * cover theme and brand pickers and image picking or dropping for shops. Several pages are built
 * in code, each control bound to a view-model path through BindTo and a small lambda-based
 * converter.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Windows.Services;
using Ixvinix.Windows.ViewModels;
using Windows.ApplicationModel;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage.Streams;

namespace Ixvinix.Windows;

/// <summary>
/// The main application window.
/// </summary>
public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Set once the splash wait has finished, so the startup sequence below runs at most once even
    /// if AwaitSplashAsync were started again.
    /// </summary>
    private bool _splashDone;
    private bool _heartbeatStarted;

    /// <summary>Initialises the window and loads the initial screen.</summary>
    public MainWindow()
    {
        InitializeComponent();
        // The view model comes from the application's service container and is shared by every
        // handler and panel builder in this window.
        _vm = App.Services.GetRequiredService<AppViewModel>();
        // With a tagline "Point of sale" the title reads "Ixvinix  ·  Point of sale"; a null or
        // empty tagline leaves just the window title with no separator.
        Title = _vm.WindowTitle + (string.IsNullOrEmpty(_vm.Tagline) ? "" : "  ·  " + _vm.Tagline);
        // Content must already exist here, so this has to follow InitializeComponent.
        ContentRef.Root = Content!;
        // Startup work is deferred to the first activation rather than done in the constructor.
        Activated += OnFirstActivated;
    }

    /// <summary>Runs the once-only startup work when the window is first shown.</summary>
    private void OnFirstActivated(object sender, WindowActivatedEventArgs args)
    {
        // Activated fires on every activation change, so the handler detaches itself first to make
        // the printer check and splash wait run once.
        Activated -= OnFirstActivated;
        App.Services.GetRequiredService<IPrinterRegistrar>().EnsurePrintSupport();
        // Fire-and-forget: the handler returns at once and the splash wait continues on its own.
        _ = AwaitSplashAsync();
    }

    /// <summary>
    /// Holds the splash screen for the remainder of its configured duration, then initialises
    /// the app and switches to its real content.
    /// </summary>
    private async Task AwaitSplashAsync()
    {
        // Completes when the splash has shown for its configured time; only after that is the real
        // content initialised.
        await _splash.WaitUntilDoneAsync();
        if (_splashDone) return;
        _splashDone = true;
        // Any exception from branding, InitAsync or navigation is logged rather than rethrown.
        // Startup then carries on without a selected page.
        try
        {
            IntroBehaviors.ReduceHostBrandingClarity(this);
            await _vm.InitAsync();
            // The selector is set to the view model's section before navigating, so the
            // highlighted item and the shown page agree from the start.
            RootSelector.SelectedItem = _vm.SelectedSection;
            Navigate(_vm.SelectedSection);
        }
        catch (Exception ex)
        {
            App.Services.GetRequiredService<ILoggerFactory>()
                .CreateLogger("window")
                .LogError(ex, "Ixvinix.Windows failed while starting.");
        }

        // Runs whether or not initialisation succeeded, and is not awaited.
        _ = RunHeartbeatAsync();
    }

    /// <summary>
    /// Opens the Ixvinix account site in the user's browser using their session URL.
    /// </summary>
    private async void OnAccountSiteClick(object sender, RoutedEventArgs e)
    {
        // The URL comes from the view model, and null means it could not be produced. In that case
        // a status message replaces the launch.
        var url = await _vm.GetAccountSiteUrlAsync();
        if (url == null)
        {
            _vm.Status = IxvinixBrand.UserMessages.AccountSiteCouldNotOpen;
            return;
        }
        // A malformed URL makes the Uri constructor throw and a launch failure throws too. Both
        // end in the empty catch, so the click never surfaces an error.
        try
        {
            await global::Windows.System.Launcher.LaunchUriAsync(new Uri(url));
        }
        catch
        {
            // if the browser cannot be launched, leave the signed-in status visible
        }
    }

    /// <summary>
    /// Closes the web preview overlay.
    /// </summary>
    private void CloseWebOverlay_Click(object sender, RoutedEventArgs e) =>
        _vm.WebOverlay.Close();

    /// <summary>
    /// Handles navigation selection, saving the just-left page's draft and restoring the target page's.
    /// </summary>
    private void OnSectionSelected(object sender, SelectionChangedEventArgs e)
    {
        // Ignores selection changes that add no Section, such as a pure deselection.
        if (e.AddedItems.FirstOrDefault() is not Section next) return;

        var previous = _vm.SelectedSection;
        // The draft is captured only when moving from the shops page to a different section.
        // Reselecting the same item, or leaving another page, keeps whatever draft already exists.
        if (previous != null && !ReferenceEquals(previous, next) && IsShopsPage(previous))
            CaptureShopDraft();

        _vm.SelectedSection = next;
        // Keeps the selector and the view model pointing at the same Section object.
        RootSelector.SelectedItem = next;
        Navigate(next);
        // Runs on every section change, not only at startup.
        CheckForAppUpdates();

        // Not awaited. The restore returns early unless a draft exists and the newly selected
        // section is the shops page.
        _ = RestoreShopsPageDraftAsync();
    }

    /// <summary>
    /// Identifies the shops page from its navigation item tag.
    /// </summary>
    private static bool IsShopsPage(Section section) => section.Icon == "\uE718";

    /// <summary>
    /// Hands the basic-theme flag to every icon so their palette matches the shell HEX targets.
    /// </summary>
    private void ApplyThemeFlagToIcons() =>
        WinUITheme.ApplyToIcons(Root!, _vm.UseBasicTheme);

    #region Themes overlay


    /// <summary>
    /// Handles the theme picker opening so a reinforcement refresh catches any palette change since launch.
    /// </summary>
    private void OnThemePickerOpening(object? sender, object e)
    {
        // Passes the current theme id so the picker's marked option matches the active theme.
        WinUITheme.RefreshPicker(ThemePickerPopup, _vm.SelectedThemeId);
    }

    private void OnThemeChecked(object sender, RoutedEventArgs e)
    {
        // Only radio buttons whose Tag is a string react; that string is passed on as the theme
        // id, and the switch is not awaited.
        if (sender is not RadioButton { Tag: string themeId }) return;
        _ = _vm.SelectThemeAsync(themeId);
    }

    #endregion

    #region Brand picker overlay

    /// <summary>
    /// Records that a long-press landed, so the click that usually follows it is swallowed.
    /// </summary>
    private void OnRootLongPressed(object sender, RoutedEventArgs e)
    {
        // The flag stays set until the next call to OnRootDoubleTapped consumes it.
        _rootLongPressJustFired = true;
    }

    /// <summary>
    /// Opens the secret sidebar brand picker; double-click and the pointer-held long-press both route here.
    /// </summary>
    private void OnRootDoubleTapped(object sender, RoutedEventArgs e)
    {
        // The first call after a long press only clears the flag and returns, so exactly one call
        // is swallowed per long press.
        if (_rootLongPressJustFired) { _rootLongPressJustFired = false; return; }
        _vm.BrandChooserOpen = true;
        // The chooser opens at once and the brand list refreshes in the background, so it may
        // briefly show older entries.
        _ = _vm.RefreshBrandsAsync();
    }

    #endregion

    #region Shops — photo picking and drag/drop

    /// <summary>
    /// Opens a file picker for a logo or header image and hands the chosen file to the view model.
    /// </summary>
    private async void OnPickShopImage(object sender, RoutedEventArgs e)
    {
        // A Tag of exactly "Header" targets the header image. Any other string, for example
        // "Logo", targets the logo, because the tag is reduced to target == "Header".
        if (sender is not Button { Tag: string target }) return;

        var picker = new global::Windows.Storage.Pickers.FileOpenPicker { SuggestedStartLocation = global::Windows.Storage.Pickers.PickerLocationId.PicturesLibrary };
        picker.FileTypeFilter.Add(".png");
        picker.FileTypeFilter.Add(".jpg");
        picker.FileTypeFilter.Add(".jpeg");
        picker.FileTypeFilter.Add(".bmp");
        // In a desktop WinUI app the picker has no owner window of its own, so it is tied to this
        // window's handle before it is shown.
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));

        var file = await picker.PickSingleFileAsync();
        // A cancelled picker returns null and nothing is assigned.
        if (file is not null)
            await _vm.Shops.AssignImageFromPathAsync(file.Path, target == "Header");
    }

    /// <summary>
    /// Accepts an image file dragged onto a logo or header drop area.
    /// </summary>
    private void OnImageDragOver(object sender, DragEventArgs e)
    {
        // When the data is not acceptable, neither the operation nor the visual state is changed,
        // so the drop area gives no feedback.
        if (AcceptsImageDrop(e.DataView))
        {
            e.AcceptedOperation = global::Windows.ApplicationModel.DataTransfer.DataPackageOperation.Copy;
            // A sender that is not a Control falls back to AppRoot for the visual state change.
            VisualStateManager.GoToState(sender as Control ?? AppRoot, "DropActive", true);
        }
    }

    /// <summary>
    /// Restores the drop area when a drag leaves it.
    /// </summary>
    private void OnImageDragLeave(object sender, DragEventArgs e)
    {
        VisualStateManager.GoToState(sender as Control ?? AppRoot, "DropIdle", true);
    }

    /// <summary>
    /// Reads the first dropped image file and hands it to the view model for the matching slot.
    /// </summary>
    private async void OnImageDrop(object sender, DragEventArgs e)
    {
        // The idle state is restored before any early return, so a rejected drop never leaves the
        // area showing DropActive.
        VisualStateManager.GoToState(sender as Control ?? AppRoot, "DropIdle", true);
        if (sender is not Button { Tag: string target }) return;
        if (!AcceptsImageDrop(e.DataView)) return;

        var items = await e.DataView.GetStorageItemsAsync();
        // Skips folders and other non-file items, and takes the first file whose extension appears
        // in AcceptedImageExtensions. The match ignores case, so "LOGO.JPG" matches a ".jpg"
        // entry; later files in the same drop are ignored.
        var file = items.OfType<global::Windows.Storage.StorageFile>().FirstOrDefault(f =>
            ShopsViewModel.AcceptedImageExtensions.Contains(Path.GetExtension(f.Name), StringComparer.OrdinalIgnoreCase));
        if (file is not null)
            await _vm.Shops.AssignImageFromPathAsync(file.Path, target == "Header");
    }

    #endregion

    #region Shops — draft memory (survive navigation within the session)

    /// <summary>
    /// Remembers whether the shop form is open and copies its field edits onto the long-lived view model.
    /// </summary>
    private void CaptureShopDraft()
    {
        // Everything is copied from the page's view model onto AppViewModel, which outlives page
        // changes. This includes the loaded brushes, so restoring does not have to rebuild them.
        var vm = _vm.Shops;
        _vm.ShopFormWasOpen = vm.IsFormOpen;
        _vm.ShopDraftMode = vm.IsEditMode;
        _vm.ShopDraftId = vm.EditingId;
        _vm.ShopDraftName = vm.Name;
        _vm.ShopDraftType = vm.Type;
        _vm.ShopDraftLocation = vm.Location;
        _vm.ShopDraftPhoneNumber = vm.PhoneNumber;
        _vm.ShopDraftCurrency = vm.Currency;
        _vm.ShopDraftEmail = vm.Email;
        _vm.ShopDraftTaxNumber = vm.TaxNumber;
        _vm.ShopDraftLogoPath = vm.LogoPath;
        _vm.ShopDraftHeaderImagePath = vm.HeaderImagePath;
        _vm.ShopDraftBrandColorHex = vm.BrandColorHex;
        _vm.ShopDraftBrandColorSelected = vm.BrandColorSelected;
        _vm.ShopDraftLetterheadStyle = vm.LetterheadStyle;
        _vm.ShopDraftReceiptFooter = vm.ReceiptFooter;
        _vm.ShopDraftLogoBrush = vm.LogoBrush;
        _vm.ShopDraftHeaderBrush = vm.HeaderBrush;
        _vm.ShopDraftBrandingAllowed = vm.BrandingAllowed;

        // Rather than storing a separate list, it marks each existing draft template as selected
        // or not. Keys are matched without regard to case.
        var selected = new HashSet<string>(vm.SelectedTemplateKeys, StringComparer.OrdinalIgnoreCase);
        foreach (var template in _vm.ShopDraftTemplates)
            template.Selected = selected.Contains(template.Key);
    }

    /// <summary>
    /// Puts a remembered shop form back on screen when the user opens the shops page again in this session.
    /// </summary>
    private async Task RestoreShopsPageDraftAsync()
    {
        // Gives up when the window content is not yet in place, as can happen before startup has
        // finished.
        if (Root == null || Content is not Grid) return;
        // Requires a stored draft and the shops section still selected at the moment this runs.
        if (!_vm.HasShopDraft || _vm.SelectedSection is not { } section || !IsShopsPage(section)) return;

        // Rows are reloaded first, so that an edited shop can be found by its id below.
        await _vm.Shops.RefreshAsync();

        var vm = _vm.Shops;
        if (_vm.ShopFormWasOpen)
        {
            if (_vm.ShopDraftMode)
            {
                var row = vm.Rows.FirstOrDefault(r => r.Id == _vm.ShopDraftId);
                // If the shop being edited no longer exists, no edit starts, the form stays closed
                // and the draft is dropped.
                if (row != null) vm.EditCommand.Execute(row);
            }
            else
            {
                vm.BeginAddCommand.Execute(null);
            }

            // Field values are written back only once the form has actually opened, whether for
            // edit or add.
            if (vm.IsFormOpen)
            {
                vm.Name = _vm.ShopDraftName;
                vm.Type = _vm.ShopDraftType;
                vm.Location = _vm.ShopDraftLocation;
                vm.PhoneNumber = _vm.ShopDraftPhoneNumber;
                vm.Currency = _vm.ShopDraftCurrency;
                vm.Email = _vm.ShopDraftEmail;
                vm.TaxNumber = _vm.ShopDraftTaxNumber;
                vm.BrandingAllowed = _vm.ShopDraftBrandingAllowed;

                // A choice is selected only if the draft holds an entry with the same key marked
                // selected. Choices missing from the draft end up unselected.
                foreach (var template in vm.TemplateChoices)
                {
                    var selected = _vm.ShopDraftTemplates.Any(t => t.Key == template.Key && t.Selected);
                    template.Selected = selected;
                }

                vm.LogoPath = _vm.ShopDraftLogoPath;
                // The path is always restored, but an image is loaded only for a non-empty path;
                // the header below follows the same rule.
                if (!string.IsNullOrEmpty(_vm.ShopDraftLogoPath))
                    vm.LogoImage = await Services.BrandImageLoader.LoadAsync(_vm.ShopDraftLogoPath);

                vm.ClearImageToken++;
                var headerPath = _vm.ShopDraftHeaderImagePath;
                vm.HeaderImagePath = headerPath;
                if (!string.IsNullOrEmpty(headerPath))
                    vm.HeaderImage = await Services.BrandImageLoader.LoadAsync(headerPath);

                vm.BrandColorHex = _vm.ShopDraftBrandColorHex;
                vm.BrandColorSelected = _vm.ShopDraftBrandColorSelected;
                vm.LetterheadStyle = _vm.ShopDraftLetterheadStyle;
                vm.ReceiptFooter = _vm.ShopDraftReceiptFooter;
                vm.LogoBrush = _vm.ShopDraftLogoBrush;
                vm.HeaderBrush = _vm.ShopDraftHeaderBrush;
            }
        }

        // Runs on every path past the guards, so a draft is replayed at most once, even when the
        // form could not be reopened.
        _vm.ClearShopDraft();
    }

    #endregion

    #region Account, devices, plans and shop form layout

    /// <summary>
    /// Only a boxed true gives Visible. False, null or any non-bool value collapses the element.
    /// </summary>
    private static readonly IValueConverter VisibleWhenTrue =
        new FormatConverter(value => value is true ? Visibility.Visible : Visibility.Collapsed);

    /// <summary>
    /// Non-string values reach Format.HasText as null through the as cast; WhenTextConverter below
    /// does the same.
    /// </summary>
    private static readonly IValueConverter HasTextConverter =
        new FormatConverter(value => Format.HasText(value as string));

    private static readonly IValueConverter WhenTextConverter =
        new FormatConverter(value => Format.WhenText(value as string));

    /// <summary>
    /// Binds a property of an element to a path on a view model.
    /// </summary>
    private static void BindTo(FrameworkElement target, DependencyProperty property, object source, string path,
        BindingMode mode = BindingMode.OneWay, IValueConverter? converter = null) =>
        target.SetBinding(property, new Binding { Source = source, Path = new PropertyPath(path), Mode = mode, Converter = converter });

    /// <summary>
    /// Builds the account page: server notice, status, subscription, members and permissions.
    /// </summary>
    private FrameworkElement BuildAccountPanel()
    {
        var account = Account;

        var serverMessage = new InfoBar();
        BindTo(serverMessage, InfoBar.MessageProperty, account, "ServerMessage");
        // The bar is bound to the same ServerMessage twice: once for its text and once, through
        // HasTextConverter, for whether it is open.
        BindTo(serverMessage, InfoBar.IsOpenProperty, account, "ServerMessage", converter: HasTextConverter);

        var status = new TextBlock { TextWrapping = TextWrapping.Wrap };
        BindTo(status, TextBlock.TextProperty, account, "StatusMessage");
        BindTo(status, UIElement.VisibilityProperty, account, "StatusMessage", converter: WhenTextConverter);

        var subscription = new ItemsControl { ItemsSource = account.Subscription };
        var planFeatures = new ItemsControl { ItemsSource = account.PlanFeatures };
        var subscriptionSection = new StackPanel { Spacing = 8, Children = { subscription, planFeatures } };
        BindTo(subscriptionSection, UIElement.VisibilityProperty, account, "CanSeeSubscription", converter: VisibleWhenTrue);

        var addMemberSection = new StackPanel { Spacing = 8 };
        BindTo(addMemberSection, UIElement.VisibilityProperty, account, "CanAddMembers", converter: VisibleWhenTrue);
        var memberList = new ItemsControl { ItemsSource = account.Members };
        var membersSection = new StackPanel { Spacing = 8, Children = { memberList, addMemberSection } };
        BindTo(membersSection, UIElement.VisibilityProperty, account, "CanSeeMembers", converter: VisibleWhenTrue);

        var memberPicker = new ListView { ItemsSource = account.Members };
        // Two-way, so picking a member in the list writes SelectedPermissionMember back to the
        // account view model.
        BindTo(memberPicker, ListView.SelectedItemProperty, account, "SelectedPermissionMember", BindingMode.TwoWay);
        var permissionGroups = new ItemsRepeater { ItemsSource = account.PermissionGroups };
        var savePermissions = new Button { Content = "Save permissions", Command = account.SavePermissionsCommand };
        // Bound directly to a bool, with no converter, so the button is disabled whenever editing
        // is not allowed.
        BindTo(savePermissions, Control.IsEnabledProperty, account, "CanEditPermissions");
        var permissionsSection = new StackPanel { Spacing = 8, Children = { memberPicker, permissionGroups, savePermissions } };
        BindTo(permissionsSection, UIElement.VisibilityProperty, account, "CanSeePermissions", converter: VisibleWhenTrue);

        var accountDetails = new StackPanel { Spacing = 16, Children = { subscriptionSection, membersSection, permissionsSection } };
        // The three sections sit inside this panel, so a false HasAccount hides them all whatever
        // their own visibility flags say.
        BindTo(accountDetails, UIElement.VisibilityProperty, account, "HasAccount", converter: VisibleWhenTrue);

        return new StackPanel { Spacing = 12, Children = { serverMessage, status, accountDetails } };
    }

    /// <summary>
    /// Builds the devices page: the device list, a busy indicator, a message and the other-devices area.
    /// </summary>
    private FrameworkElement BuildDevicesPanel()
    {
        var devices = Devices;

        var rows = new ItemsControl { ItemsSource = devices.Rows };

        var busy = new ProgressRing { IsActive = true };
        // The ring is always active; only its visibility follows IsBusy.
        BindTo(busy, UIElement.VisibilityProperty, devices, "IsBusy", converter: VisibleWhenTrue);

        var message = new TextBlock { TextWrapping = TextWrapping.Wrap };
        BindTo(message, TextBlock.TextProperty, devices, "Message");
        BindTo(message, UIElement.VisibilityProperty, devices, "Message", converter: WhenTextConverter);

        var othersSection = new StackPanel { Spacing = 8 };
        BindTo(othersSection, UIElement.VisibilityProperty, devices, "HasOthers", converter: VisibleWhenTrue);

        return new StackPanel { Spacing = 12, Children = { rows, busy, message, othersSection } };
    }

    /// <summary>
    /// Builds the plans page: status, trial notice, available plans and the payment history.
    /// </summary>
    private FrameworkElement BuildPlansPanel()
    {
        var plans = Plans;

        var busy = new ProgressRing { IsActive = true };
        BindTo(busy, UIElement.VisibilityProperty, plans, "IsBusy", converter: VisibleWhenTrue);

        var status = new TextBlock { TextWrapping = TextWrapping.Wrap };
        BindTo(status, TextBlock.TextProperty, plans, "StatusMessage");
        BindTo(status, UIElement.VisibilityProperty, plans, "StatusMessage", converter: WhenTextConverter);

        var trial = new InfoBar();
        // IsOpen takes HasTrial directly with no converter, while the message comes from
        // TrialText.
        BindTo(trial, InfoBar.IsOpenProperty, plans, "HasTrial");
        BindTo(trial, InfoBar.MessageProperty, plans, "TrialText");

        var planList = new ItemsControl { ItemsSource = plans.Plans };

        var payments = new ItemsControl { ItemsSource = plans.Payments };
        var paymentsSection = new StackPanel { Spacing = 8, Children = { payments } };
        BindTo(paymentsSection, UIElement.VisibilityProperty, plans, "HasPayments", converter: VisibleWhenTrue);

        // Always visible; whether it can run is left to StartTrialCommand.
        var startTrial = new Button { Content = "Start trial", Command = plans.StartTrialCommand };

        return new StackPanel { Spacing = 12, Children = { busy, status, trial, planList, paymentsSection, startTrial } };
    }

    /// <summary>
    /// Builds the profile area: picture, name, contact details, role and two-step verification state.
    /// </summary>
    private FrameworkElement BuildProfilePanel()
    {
        var account = Account;

        var picture = new PersonPicture();
        BindTo(picture, PersonPicture.DisplayNameProperty, account, "ProfileName");

        var name = new TextBox { Header = "Name" };
        // Only the name is two-way. Email, phone, role and two-step verification are one-way, so
        // edits in those boxes are never written back.
        BindTo(name, TextBox.TextProperty, account, "ProfileName", BindingMode.TwoWay);
        var email = new TextBox { Header = "Email" };
        BindTo(email, TextBox.TextProperty, account, "Email");
        var phone = new TextBox { Header = "Phone" };
        BindTo(phone, TextBox.TextProperty, account, "Phone");
        var role = new TextBox { Header = "Role" };
        BindTo(role, TextBox.TextProperty, account, "Role");
        var twoFactor = new TextBox { Header = "Two-step verification" };
        BindTo(twoFactor, TextBox.TextProperty, account, "TwoFactor");

        var saveName = new Button { Content = "Save name", Command = account.SaveNameCommand };

        var twoFactorOff = new StackPanel { Spacing = 8 };
        BindTo(twoFactorOff, UIElement.VisibilityProperty, account, "IsTwoFactorOff", converter: VisibleWhenTrue);
        var twoFactorOn = new StackPanel { Spacing = 8 };
        BindTo(twoFactorOn, UIElement.VisibilityProperty, account, "IsTwoFactorOn", converter: VisibleWhenTrue);

        var status = new TextBlock { TextWrapping = TextWrapping.Wrap };
        BindTo(status, TextBlock.TextProperty, account, "StatusMessage");
        BindTo(status, UIElement.VisibilityProperty, account, "StatusMessage", converter: WhenTextConverter);

        var profile = new StackPanel
        {
            Spacing = 12,
            Children = { picture, name, email, phone, role, twoFactor, saveName, twoFactorOff, twoFactorOn, status }
        };
        // A false HasProfile hides the whole profile, including the save button and status text.
        BindTo(profile, UIElement.VisibilityProperty, account, "HasProfile", converter: VisibleWhenTrue);
        return profile;
    }

    /// <summary>
    /// Builds the shops page: the list area and the add/edit form.
    /// </summary>
    private FrameworkElement BuildShopsPanel()
    {
        var shops = Shops;

        var list = new StackPanel { Spacing = 8 };
        BindTo(list, UIElement.VisibilityProperty, shops, "IsListShown", converter: VisibleWhenTrue);

        var title = new TextBlock();
        BindTo(title, TextBlock.TextProperty, shops, "FormTitle");

        var name = new TextBox { Header = "Name" };
        BindTo(name, TextBox.TextProperty, shops, "Name", BindingMode.TwoWay);

        // The type and currency options come from static lists on ShopsViewModel, and the current
        // value is bound two-way through SelectedItem.
        var type = new ComboBox { Header = "Type", ItemsSource = ShopsViewModel.ShopTypes };
        BindTo(type, ComboBox.SelectedItemProperty, shops, "Type", BindingMode.TwoWay);

        var location = new TextBox { Header = "Location" };
        BindTo(location, TextBox.TextProperty, shops, "Location", BindingMode.TwoWay);

        var phone = new TextBox { Header = "Phone number" };
        BindTo(phone, TextBox.TextProperty, shops, "PhoneNumber", BindingMode.TwoWay);

        var currency = new ComboBox { Header = "Currency", ItemsSource = ShopsViewModel.Currencies };
        BindTo(currency, ComboBox.SelectedItemProperty, shops, "Currency", BindingMode.TwoWay);

        var email = new TextBox { Header = "Email" };
        BindTo(email, TextBox.TextProperty, shops, "Email", BindingMode.TwoWay);

        var taxNumber = new TextBox { Header = "Tax number" };
        BindTo(taxNumber, TextBox.TextProperty, shops, "TaxNumber", BindingMode.TwoWay);

        var receiptFooter = new TextBox { Header = "Receipt footer", AcceptsReturn = true, TextWrapping = TextWrapping.Wrap };
        // The footer box appears only when branding is allowed, but its text stays bound either
        // way.
        BindTo(receiptFooter, UIElement.VisibilityProperty, shops, "BrandingAllowed", converter: VisibleWhenTrue);
        BindTo(receiptFooter, TextBox.TextProperty, shops, "ReceiptFooter", BindingMode.TwoWay);

        var formError = new TextBlock { TextWrapping = TextWrapping.Wrap };
        BindTo(formError, TextBlock.TextProperty, shops, "FormError");
        BindTo(formError, UIElement.VisibilityProperty, shops, "FormError", converter: WhenTextConverter);

        var form = new StackPanel
        {
            Spacing = 12,
            Children = { title, name, type, location, phone, currency, email, taxNumber, receiptFooter, formError }
        };
        BindTo(form, UIElement.VisibilityProperty, shops, "IsFormOpen", converter: VisibleWhenTrue);

        // List and form share the grid's single cell. Which one shows depends on IsListShown and
        // IsFormOpen.
        return new Grid { Children = { list, form } };
    }

    /// <summary>
    /// Turns a bound value into the value shown on screen.
    /// </summary>
    private sealed class FormatConverter : IValueConverter
    {
        /// <summary>
        /// Holds the lambda that produces the displayed value from the source value.
        /// </summary>
        private readonly Func<object?, object> _format;

        public FormatConverter(Func<object?, object> format) => _format = format;

        public object Convert(object value, Type targetType, object parameter, string language) => _format(value);

        /// <summary>
        /// Returning UnsetValue sends nothing back to the source. Every binding in this file that
        /// uses one of these converters is one-way, so this direction is not reached here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            DependencyProperty.UnsetValue;
    }

    #endregion
}
