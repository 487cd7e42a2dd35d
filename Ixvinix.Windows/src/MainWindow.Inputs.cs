/*
 * Holds the main window's input controls and copies what the user enters in them into the window's
 * view models. Each control is created once as a readonly field. WireTwoWayInputs subscribes to
 * each control's change event through small static helpers, and each handler writes the control's
 * current value into one view-model property. Data flows only from control to view model; nothing
 * here writes view-model values back into the controls. Calling WireTwoWayInputs a second time
 * would attach a second handler to every control, so each change would be written twice.
 */
using System;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    // Shift open / close
    private readonly TextBox _closingCashBox = new();
    /// <summary>
    /// These controls exist for the window's whole life, so the handlers attached to them stay
    /// valid even while the Shift view model is absent.
    /// </summary>
    private readonly TextBox _closingNoteBox = new();
    private readonly TextBox _openingFloatBox = new();
    private readonly TextBox _openingNoteBox = new();

    // Product editor
    private readonly TextBox _editorNameBox = new();
    private readonly TextBox _editorDescriptionBox = new();
    private readonly TextBox _editorPortionAmountBox = new();
    /// <summary>
    /// SelectedItem from this box is cast to PortionChoice, so every item placed in it must be a
    /// PortionChoice or the handler throws InvalidCastException.
    /// </summary>
    private readonly ComboBox _editorPortionChoiceBox = new();
    private readonly TextBox _editorPortionPriceBox = new();
    private readonly TextBox _editorBarcodeBox = new();
    private readonly ComboBox _editorProductTypeBox = new();
    private readonly TextBox _editorStockBox = new();
    private readonly ComboBox _editorUnitBox = new();
    private readonly ComboBox _editorCategoryBox = new();
    private readonly TextBox _editorReorderLevelBox = new();
    private readonly TextBox _editorReorderQuantityBox = new();
    private readonly TextBox _editorWholesalePriceBox = new();
    private readonly CalendarDatePicker _editorExpiryDatePicker = new();
    private readonly TextBox _editorBuyingPriceBox = new();
    private readonly TextBox _editorRetailPriceBox = new();
    /// <summary>
    /// These controls define a unit from inside the product editor and mirror the standalone unit
    /// form further down; they write to Editor, not to Units.
    /// </summary>
    private readonly ComboBox _editorNewUnitNameChoiceBox = new();
    private readonly TextBox _editorNewUnitNameBox = new();
    private readonly TextBox _editorNewUnitSymbolBox = new();
    private readonly ComboBox _editorNewUnitTypeBox = new();
    private readonly ToggleSwitch _editorNewUnitSplitsSwitch = new();

    // Sign-in
    private readonly TextBox _loginEmailBox = new();
    /// <summary>
    /// A PasswordBox exposes Password rather than Text, so it is wired through OnPassword instead
    /// of OnText.
    /// </summary>
    private readonly PasswordBox _loginPasswordBox = new();
    private readonly TextBox _loginTwoFactorBox = new();

    // Sign-up
    private readonly TextBox _welcomeCodeBox = new();
    private readonly TextBox _welcomeOwnerNameBox = new();
    private readonly TextBox _welcomeEmailBox = new();
    private readonly TextBox _welcomeOwnerPhoneBox = new();
    private readonly PasswordBox _welcomePasswordBox = new();
    private readonly PasswordBox _welcomeConfirmPasswordBox = new();
    private readonly TextBox _welcomeShopNameBox = new();
    private readonly TextBox _welcomeLocationBox = new();
    private readonly TextBox _welcomePhoneBox = new();
    /// <summary>
    /// The shop type, business type and currency boxes are read as strings, so their items must be
    /// plain strings.
    /// </summary>
    private readonly ComboBox _welcomeShopTypeBox = new();
    private readonly TextBox _welcomeCompanyNameBox = new();
    private readonly ComboBox _welcomeBusinessTypeBox = new();
    private readonly ComboBox _welcomeCurrencyBox = new();
    private readonly TextBox _welcomeCompanyAddressBox = new();
    private readonly TextBox _welcomeCompanyPhoneBox = new();
    private readonly TextBox _welcomeCompanyEmailBox = new();

    // Shift history
    private readonly TextBox _historySearchBox = new();
    private readonly ComboBox _historyTenderBox = new();

    // Units
    private readonly TextBox _unitSearchBox = new();
    private readonly ComboBox _unitNameChoiceBox = new();
    private readonly TextBox _unitNameBox = new();
    private readonly TextBox _unitSymbolBox = new();
    private readonly ComboBox _unitTypeBox = new();
    private readonly ToggleSwitch _unitSplitsSwitch = new();
    private readonly ToggleSwitch _unitActiveSwitch = new();

    // Payment methods
    private readonly TextBox _paymentMethodNameBox = new();
    private readonly ToggleSwitch _paymentMethodActiveSwitch = new();

    // Taxes
    private readonly TextBox _taxNameBox = new();
    private readonly TextBox _taxRateBox = new();
    private readonly ToggleSwitch _taxActiveSwitch = new();

    // Customers
    private readonly TextBox _customerSearchBox = new();
    private readonly TextBox _customerNameBox = new();
    private readonly TextBox _customerPhoneBox = new();
    private readonly TextBox _customerEmailBox = new();
    private readonly TextBox _customerAddressBox = new();

    // Inventory
    private readonly TextBox _inventoryCountedBox = new();
    private readonly TextBox _inventorySearchBox = new();

    // Suppliers
    private readonly TextBox _supplierSearchBox = new();
    private readonly TextBox _supplierNameBox = new();
    private readonly TextBox _supplierPhoneBox = new();
    private readonly TextBox _supplierEmailBox = new();
    private readonly TextBox _supplierAddressBox = new();

    // Purchases
    private readonly ComboBox _purchaseSupplierBox = new();
    private readonly ComboBox _purchasePaymentMethodBox = new();
    private readonly TextBox _purchasePaidBox = new();
    private readonly TextBox _purchaseSearchBox = new();
    private readonly TextBox _purchaseListSearchBox = new();
    /// <summary>
    /// These four list filters are cast to string on change, so each must be filled with string
    /// items.
    /// </summary>
    private readonly ComboBox _purchaseListPeriodBox = new();
    private readonly ComboBox _purchaseListPaidBox = new();
    private readonly ComboBox _purchaseListMethodBox = new();
    private readonly ComboBox _purchaseListSortBox = new();

    // Reports
    private readonly CalendarDatePicker _reportsCustomFromPicker = new();
    private readonly CalendarDatePicker _reportsCustomToPicker = new();

    // Expenses
    private readonly TextBox _expenseNameBox = new();
    private readonly TextBox _expenseAmountBox = new();
    private readonly CalendarDatePicker _expenseDatePicker = new();
    /// <summary>
    /// This box and the filter category box are both cast to ExpenseCategoryOption, so both must
    /// hold that item type.
    /// </summary>
    private readonly ComboBox _expenseCategoryBox = new();
    private readonly TextBox _expenseNewCategoryBox = new();
    private readonly ComboBox _expensePaymentMethodBox = new();
    private readonly TextBox _expenseNotesBox = new();
    private readonly ComboBox _expenseFilterCategoryBox = new();
    private readonly TextBox _expenseSearchBox = new();
    private readonly TextBox _expenseMinAmountBox = new();
    private readonly TextBox _expenseMaxAmountBox = new();
    private readonly ComboBox _expenseSortBox = new();

    // Returns
    private readonly ComboBox _returnCustomerBox = new();
    private readonly ComboBox _returnReasonBox = new();

    /// <summary>
    /// Each helper ignores the event's sender and args and reads the value from the captured
    /// control, so the pushed value is always the control's state at the moment the event fires.
    /// </summary>
    private static void OnText(TextBox box, Action<string> push) =>
        box.TextChanged += (_, _) => push(box.Text);

    private static void OnPassword(PasswordBox box, Action<string> push) =>
        box.PasswordChanged += (_, _) => push(box.Password);

    /// <summary>
    /// OnSelectedItem pushes the selected object itself, which the caller casts to the item type;
    /// OnSelectedIndex pushes the position instead, which is -1 when nothing is selected.
    /// </summary>
    private static void OnSelectedItem(ComboBox box, Action<object> push) =>
        box.SelectionChanged += (_, _) => push(box.SelectedItem);

    private static void OnSelectedIndex(ComboBox box, Action<int> push) =>
        box.SelectionChanged += (_, _) => push(box.SelectedIndex);

    private static void OnToggled(ToggleSwitch toggle, Action<bool> push) =>
        toggle.Toggled += (_, _) => push(toggle.IsOn);

    /// <summary>
    /// The pushed value is null when the picker has no date, for example after the user clears it;
    /// each caller decides whether to keep or drop that null.
    /// </summary>
    private static void OnDate(CalendarDatePicker picker, Action<DateTimeOffset?> push) =>
        picker.DateChanged += (_, _) => push(picker.Date);

    // Pushes what the user enters back into the view models; each write is skipped while the
    // target view model is not there.
    private void WireTwoWayInputs()
    {
        // Amounts are stored as the raw typed text; parsing them, and rejecting text that isn't a
        // number, is left to the view model.
        OnText(_closingCashBox, text => { if (Shift != null) Shift.ClosingCashText = text; });
        // The closing note box and the opening note box both write Shift.NoteText, so whichever
        // was edited last sets the note. For example, typing "late start" when opening and then
        // "all good" when closing leaves "all good".
        OnText(_closingNoteBox, text => { if (Shift != null) Shift.NoteText = text; });
        OnText(_openingFloatBox, text => { if (Shift != null) Shift.OpeningFloatText = text; });
        OnText(_openingNoteBox, text => { if (Shift != null) Shift.NoteText = text; });

        OnText(_editorNameBox, text => { if (Editor != null) Editor.Name = text; });
        OnText(_editorDescriptionBox, text => { if (Editor != null) Editor.Description = text; });
        OnText(_editorPortionAmountBox, text => { if (Editor != null) Editor.PortionAmount = text; });
        // If the box's selection is cleared, SelectedItem is null and that null flows into the
        // cast and on to the view model.
        OnSelectedItem(_editorPortionChoiceBox, item => { if (Editor != null) Editor.SelectedPortionChoice = (PortionChoice)item; });
        OnText(_editorPortionPriceBox, text => { if (Editor != null) Editor.PortionPrice = text; });
        OnText(_editorBarcodeBox, text => { if (Editor != null) Editor.Barcode = text; });
        // The product type is passed by position rather than by item, so the order of items in
        // _editorProductTypeBox must match the index meaning in Editor.ProductTypeIndex; no
        // selection gives -1.
        OnSelectedIndex(_editorProductTypeBox, index => { if (Editor != null) Editor.ProductTypeIndex = index; });
        OnText(_editorStockBox, text => { if (Editor != null) Editor.Stock = text; });
        OnSelectedItem(_editorUnitBox, item => { if (Editor != null) Editor.SelectedUnit = (UnitChoice)item; });
        OnSelectedItem(_editorCategoryBox, item => { if (Editor != null) Editor.SelectedCategory = (CategoryOption)item; });
        OnText(_editorReorderLevelBox, text => { if (Editor != null) Editor.ReorderLevel = text; });
        OnText(_editorReorderQuantityBox, text => { if (Editor != null) Editor.ReorderQuantity = text; });
        OnText(_editorWholesalePriceBox, text => { if (Editor != null) Editor.WholesalePrice = text; });
        // The nullable date is stored as is, so clearing the expiry picker sets Editor.ExpiryDate
        // to null. Contrast the expense date below, where a cleared picker is ignored.
        OnDate(_editorExpiryDatePicker, date => { if (Editor != null) Editor.ExpiryDate = date; });
        OnText(_editorBuyingPriceBox, text => { if (Editor != null) Editor.BuyingPrice = text; });
        OnText(_editorRetailPriceBox, text => { if (Editor != null) Editor.RetailPrice = text; });
        // The chosen unit name and the typed unit name are kept in separate properties, so both
        // can hold a value at once; which one wins is up to Editor.
        OnSelectedItem(_editorNewUnitNameChoiceBox, item => { if (Editor != null) Editor.NewUnitNameChoice = (string)item; });
        OnText(_editorNewUnitNameBox, text => { if (Editor != null) Editor.NewUnitName = text; });
        OnText(_editorNewUnitSymbolBox, text => { if (Editor != null) Editor.NewUnitSymbol = text; });
        OnSelectedItem(_editorNewUnitTypeBox, item => { if (Editor != null) Editor.NewUnitType = (string)item; });
        OnToggled(_editorNewUnitSplitsSwitch, on => { if (Editor != null) Editor.NewUnitSplits = on; });

        OnText(_loginEmailBox, text => { if (Login != null) Login.Email = text; });
        // The password is copied into Login.Password on every keystroke, so the view model always
        // holds the full current password, not just the last character typed.
        OnPassword(_loginPasswordBox, password => { if (Login != null) Login.Password = password; });
        OnText(_loginTwoFactorBox, text => { if (Login != null) Login.TwoFactorCode = text; });

        OnText(_welcomeCodeBox, text => { if (Welcome != null) Welcome.Code = text; });
        OnText(_welcomeOwnerNameBox, text => { if (Welcome != null) Welcome.OwnerName = text; });
        OnText(_welcomeEmailBox, text => { if (Welcome != null) Welcome.Email = text; });
        OnText(_welcomeOwnerPhoneBox, text => { if (Welcome != null) Welcome.OwnerPhone = text; });
        OnPassword(_welcomePasswordBox, password => { if (Welcome != null) Welcome.Password = password; });
        // The password and its confirmation go into separate properties; this wiring does not
        // compare them.
        OnPassword(_welcomeConfirmPasswordBox, password => { if (Welcome != null) Welcome.ConfirmPassword = password; });
        OnText(_welcomeShopNameBox, text => { if (Welcome != null) Welcome.ShopName = text; });
        OnText(_welcomeLocationBox, text => { if (Welcome != null) Welcome.Location = text; });
        OnText(_welcomePhoneBox, text => { if (Welcome != null) Welcome.Phone = text; });
        OnSelectedItem(_welcomeShopTypeBox, item => { if (Welcome != null) Welcome.ShopType = (string)item; });
        OnText(_welcomeCompanyNameBox, text => { if (Welcome != null) Welcome.CompanyName = text; });
        OnSelectedItem(_welcomeBusinessTypeBox, item => { if (Welcome != null) Welcome.BusinessType = (string)item; });
        OnSelectedItem(_welcomeCurrencyBox, item => { if (Welcome != null) Welcome.Currency = (string)item; });
        OnText(_welcomeCompanyAddressBox, text => { if (Welcome != null) Welcome.CompanyAddress = text; });
        OnText(_welcomeCompanyPhoneBox, text => { if (Welcome != null) Welcome.CompanyPhone = text; });
        OnText(_welcomeCompanyEmailBox, text => { if (Welcome != null) Welcome.CompanyEmail = text; });

        OnText(_historySearchBox, text => { if (History != null) History.SearchTerm = text; });
        // The tender filter is read as a string, so the items of _historyTenderBox must be
        // strings.
        OnSelectedItem(_historyTenderBox, item => { if (History != null) History.SelectedTender = (string)item; });

        OnText(_unitSearchBox, text => { if (Units != null) Units.SearchTerm = text; });
        // As in the product editor, the unit form keeps a picked name and a typed name apart:
        // NameChoice from the combo box and FormName from the text box.
        OnSelectedItem(_unitNameChoiceBox, item => { if (Units != null) Units.NameChoice = (string)item; });
        OnText(_unitNameBox, text => { if (Units != null) Units.FormName = text; });
        OnText(_unitSymbolBox, text => { if (Units != null) Units.FormSymbol = text; });
        OnSelectedItem(_unitTypeBox, item => { if (Units != null) Units.FormType = (string)item; });
        // Toggle handlers fire on each change of IsOn and push the new state, so a switch flipped
        // on and back off ends with false in the view model.
        OnToggled(_unitSplitsSwitch, on => { if (Units != null) Units.FormSplits = on; });
        OnToggled(_unitActiveSwitch, on => { if (Units != null) Units.FormActive = on; });

        OnText(_paymentMethodNameBox, text => { if (PaymentMethods != null) PaymentMethods.FormName = text; });
        OnToggled(_paymentMethodActiveSwitch, on => { if (PaymentMethods != null) PaymentMethods.FormActive = on; });

        OnText(_taxNameBox, text => { if (Taxes != null) Taxes.FormName = text; });
        // The tax rate is kept as typed text, for example "16" or "16.5"; turning it into a number
        // happens in Taxes, not here.
        OnText(_taxRateBox, text => { if (Taxes != null) Taxes.FormRate = text; });
        OnToggled(_taxActiveSwitch, on => { if (Taxes != null) Taxes.FormActive = on; });

        OnText(_customerSearchBox, text => { if (Customers != null) Customers.SearchTerm = text; });
        OnText(_customerNameBox, text => { if (Customers != null) Customers.FormName = text; });
        OnText(_customerPhoneBox, text => { if (Customers != null) Customers.FormPhone = text; });
        OnText(_customerEmailBox, text => { if (Customers != null) Customers.FormEmail = text; });
        OnText(_customerAddressBox, text => { if (Customers != null) Customers.FormAddress = text; });

        // The counted quantity is pushed as raw text on each keystroke, so a half-typed value such
        // as "1" on the way to "12" briefly reaches the view model.
        OnText(_inventoryCountedBox, text => { if (Inventory != null) Inventory.CountedText = text; });
        OnText(_inventorySearchBox, text => { if (Inventory != null) Inventory.SearchTerm = text; });

        OnText(_supplierSearchBox, text => { if (Suppliers != null) Suppliers.SearchTerm = text; });
        OnText(_supplierNameBox, text => { if (Suppliers != null) Suppliers.FormName = text; });
        OnText(_supplierPhoneBox, text => { if (Suppliers != null) Suppliers.FormPhone = text; });
        OnText(_supplierEmailBox, text => { if (Suppliers != null) Suppliers.FormEmail = text; });
        OnText(_supplierAddressBox, text => { if (Suppliers != null) Suppliers.FormAddress = text; });

        // The supplier box must hold SupplierRecord items and the payment box PaymentMethodOption
        // items, or the casts throw when the selection changes.
        OnSelectedItem(_purchaseSupplierBox, item => { if (Purchases != null) Purchases.SelectedSupplier = (SupplierRecord)item; });
        OnSelectedItem(_purchasePaymentMethodBox, item => { if (Purchases != null) Purchases.SelectedPaymentMethod = (PaymentMethodOption)item; });
        OnText(_purchasePaidBox, text => { if (Purchases != null) Purchases.PaidText = text; });
        OnText(_purchaseSearchBox, text => { if (Purchases != null) Purchases.SearchTerm = text; });
        // The purchase list has its own search text, ListSearch, separate from SearchTerm, which
        // is fed by _purchaseSearchBox.
        OnText(_purchaseListSearchBox, text => { if (Purchases != null) Purchases.ListSearch = text; });
        OnSelectedItem(_purchaseListPeriodBox, item => { if (Purchases != null) Purchases.ListPeriod = (string)item; });
        OnSelectedItem(_purchaseListPaidBox, item => { if (Purchases != null) Purchases.ListPaid = (string)item; });
        OnSelectedItem(_purchaseListMethodBox, item => { if (Purchases != null) Purchases.ListMethod = (string)item; });
        OnSelectedItem(_purchaseListSortBox, item => { if (Purchases != null) Purchases.ListSort = (string)item; });

        // Each picker writes its own bound independently, including null when cleared; nothing
        // here checks that CustomFrom comes before CustomTo.
        OnDate(_reportsCustomFromPicker, date => { if (Reports != null) Reports.CustomFrom = date; });
        OnDate(_reportsCustomToPicker, date => { if (Reports != null) Reports.CustomTo = date; });

        OnText(_expenseNameBox, text => { if (Expenses != null) Expenses.FormName = text; });
        OnText(_expenseAmountBox, text => { if (Expenses != null) Expenses.FormAmount = text; });
        // A null date is skipped rather than written, so clearing the expense date picker leaves
        // the previous FormDate in place. FormDate therefore only ever receives a real date.
        OnDate(_expenseDatePicker, date => { if (Expenses != null && date.HasValue) Expenses.FormDate = date.Value; });
        // Both expense category boxes write ExpenseCategoryOption values, but into different
        // properties: this one into the entry form and the filter box into the list filter.
        OnSelectedItem(_expenseCategoryBox, item => { if (Expenses != null) Expenses.FormCategory = (ExpenseCategoryOption)item; });
        OnText(_expenseNewCategoryBox, text => { if (Expenses != null) Expenses.FormNewCategory = text; });
        OnSelectedItem(_expensePaymentMethodBox, item => { if (Expenses != null) Expenses.FormPaymentMethod = (string)item; });
        OnText(_expenseNotesBox, text => { if (Expenses != null) Expenses.FormNotes = text; });
        OnSelectedItem(_expenseFilterCategoryBox, item => { if (Expenses != null) Expenses.FilterCategory = (ExpenseCategoryOption)item; });
        OnText(_expenseSearchBox, text => { if (Expenses != null) Expenses.SearchTerm = text; });
        // The minimum and maximum amount filters are stored as text and not checked against each
        // other here; a minimum above the maximum reaches the view model unchanged.
        OnText(_expenseMinAmountBox, text => { if (Expenses != null) Expenses.MinAmount = text; });
        OnText(_expenseMaxAmountBox, text => { if (Expenses != null) Expenses.MaxAmount = text; });
        OnSelectedItem(_expenseSortBox, item => { if (Expenses != null) Expenses.SortChoice = (string)item; });

        // The customer box must hold CustomerRecord items, while the reason box is read as a plain
        // string.
        OnSelectedItem(_returnCustomerBox, item => { if (Returns != null) Returns.SelectedCustomer = (CustomerRecord)item; });
        OnSelectedItem(_returnReasonBox, item => { if (Returns != null) Returns.SelectedReason = (string)item; });
    }
}
