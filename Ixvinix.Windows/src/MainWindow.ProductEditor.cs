/*
 * Copies view-model state into the main window's controls for two screens, the product editor and
 * the welcome flow. Both apply methods turn boolean flags into Visible or Collapsed through one
 * shared helper, then write text, selection, enabled and toggle state straight from the view
 * model. The editor method also assigns item sources, commands and static hint texts, but only on
 * a pass with firstPass true. It therefore needs one such pass before its lists and buttons are
 * wired.
 */
using Microsoft.UI.Xaml;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Collapsed removes the control from layout, so hidden panels and hints leave no empty space.
    /// </summary>
    private static Visibility VisibleWhen(bool value) => value ? Visibility.Visible : Visibility.Collapsed;

    // Pushes the product editor's state into its controls; lists, commands and hints are set once.
    private void ApplyEditor(ProductEditorViewModel editor, bool firstPass)
    {
        // A null view model leaves every control showing whatever the previous pass wrote.
        if (editor == null)
        {
            return;
        }

        nameOnlyPanel.Visibility = VisibleWhen(editor.IsNamingUnit);
        title.Text = editor.Title;
        name.Text = editor.Name;
        description.Text = editor.Description;
        servicePricing.Visibility = VisibleWhen(editor.ShowPricingFields);
        serviceOptions.Visibility = VisibleWhen(editor.ShowsPortions);
        editorError.Text = editor.ErrorMessage;
        portionsNote.Text = editor.PortionsNote;
        // Item sources are bound once. Later passes only move the selection within the same
        // collections.
        if (firstPass)
        {
            portionList.ItemsSource = editor.PortionRows;
        }
        customPortionAmount.Visibility = VisibleWhen(editor.IsCustomPortion);
        customPortionAmount.Text = editor.PortionAmount;
        portionError.Text = editor.PortionError;
        if (firstPass)
        {
            servicePortion.ItemsSource = editor.PortionChoices;
        }
        // The selection is written after the item source in the same pass, so on the first pass
        // the chosen item is already in the list.
        servicePortion.SelectedItem = editor.SelectedPortionChoice;
        servicePrice.Text = editor.PortionPrice;
        if (firstPass)
        {
            addPortionButton.Command = editor.AddPortionCommand;
        }
        barcode.Text = editor.Barcode;
        productType.SelectedIndex = editor.ProductTypeIndex;
        // The three stock fields are disabled together, but their text is still written on every
        // pass.
        stock.IsEnabled = editor.TracksStock;
        reorderLevel.IsEnabled = editor.TracksStock;
        reorderQuantity.IsEnabled = editor.TracksStock;
        stock.Text = editor.Stock;
        stockHint.Text = editor.StockHint;
        if (firstPass)
        {
            unitDropdown.ItemsSource = editor.Units;
        }
        unitDropdown.SelectedItem = editor.SelectedUnit;
        if (firstPass)
        {
            createUnitButton.Command = editor.BeginNamingUnitCommand;
            // The hint texts are static, so they are written once; only their visibility follows
            // the view model afterwards.
            noUnitsHint.Text = ProductEditorViewModel.NoUnitsHint;
        }
        noUnitsHint.Visibility = VisibleWhen(editor.HasNoUnits);
        if (firstPass)
        {
            category.ItemsSource = editor.Categories;
            noCategoriesHint.Text = ProductEditorViewModel.NoCategoriesHint;
        }
        category.SelectedItem = editor.SelectedCategory;
        noCategoriesHint.Visibility = VisibleWhen(editor.HasNoCategories);
        reorderLevel.Text = editor.ReorderLevel;
        reorderQuantity.Text = editor.ReorderQuantity;
        wholesalePrice.Text = editor.WholesalePrice;
        expiryDate.Date = editor.ExpiryDate;
        buyingPrice.Text = editor.BuyingPrice;
        retailPrice.Text = editor.RetailPrice;
        if (firstPass)
        {
            newUnitName.ItemsSource = editor.UnitNameChoices;
        }
        newUnitName.SelectedItem = editor.NewUnitNameChoice;
        customUnitName.Visibility = VisibleWhen(editor.IsNamingCustomUnit);
        customUnitName.Text = editor.NewUnitName;
        newUnitSymbol.Text = editor.NewUnitSymbol;
        if (firstPass)
        {
            newUnitType.ItemsSource = editor.UnitTypeChoices;
        }
        newUnitType.SelectedItem = editor.NewUnitType;
        newUnitSplits.IsOn = editor.NewUnitSplits;
        newUnitError.Text = editor.NewUnitError;
        if (firstPass)
        {
            cancelNamingUnitButton.Command = editor.CancelNamingUnitCommand;
            saveNewUnitButton.Command = editor.SaveNewUnitCommand;
        }
    }

    // Shows the welcome step that is current, its messages and the busy row.
    private void ApplyWelcome(WelcomeViewModel welcome)
    {
        // As with the editor, a null view model leaves the welcome controls untouched.
        if (welcome == null)
        {
            return;
        }

        // Each step panel follows its own flag, so which steps show depends only on the flags the
        // view model sets.
        chooseStep.Visibility = VisibleWhen(welcome.IsChoosing);
        businessStep.Visibility = VisibleWhen(welcome.IsMakingBusiness);
        shopStep.Visibility = VisibleWhen(welcome.IsMakingShop);
        registerStep.Visibility = VisibleWhen(welcome.IsMakingAccount);
        verifyStep.Visibility = VisibleWhen(welcome.IsVerifying);
        verifyInfo.Text = welcome.InfoMessage;
        verifyError.Text = welcome.ErrorMessage;
        busyRow.Visibility = VisibleWhen(welcome.IsBusy);
    }
}
