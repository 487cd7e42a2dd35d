/*
 * Answers the XAML framework's type and member questions for this program from fixed tables. App
 * implements IXamlMetadataProvider by forwarding each query to one lazily created
 * XamlTypeInfoProvider. The provider maps a Type or a full name to a table index, builds an
 * XamlUserType or XamlSystemBaseType for that index, and keeps the result in a cache keyed by name
 * or by Type. Each described type resolves its base, item, key and content-property types back
 * through the same provider when asked, so building one type can build its chain of base types
 * first. The name table, the type table and the case labels of CreateXamlType share one set of
 * indices and must change together.
 */
#pragma warning disable 1591

namespace Ixvinix.Windows
{
    /// <summary>
    /// Hands the XAML framework this program's type information, so that markup parsed at run time
    /// (XamlReader.Load included) finds the types and members that the generated tables describe.
    /// </summary>
    public partial class App : global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider
    {
        /// <summary>
        /// Stays null until AppProvider is first read. After that a single provider, and so a
        /// single set of caches, serves every type and member query for the life of this App
        /// instance.
        /// </summary>
        private global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlTypeInfoProvider? _appProvider;

        /// <summary>
        /// The null-coalescing assignment builds the provider, and through it the tables, only when
        /// the framework first asks for a type. No type table exists until markup needs one.
        /// </summary>
        private global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlTypeInfoProvider AppProvider =>
            _appProvider ??= new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlTypeInfoProvider();

        /// <summary>
        /// Forwards to GetXamlTypeByType. The result is null when neither the table nor the
        /// fallback used there describes the type, and the framework receives that null as the
        /// answer.
        /// </summary>
        public global::Microsoft.UI.Xaml.Markup.IXamlType? GetXamlType(global::System.Type type) => AppProvider.GetXamlTypeByType(type);

        /// <summary>
        /// Forwards to GetXamlTypeByName, which returns null for a null or empty name before it
        /// touches any cache.
        /// </summary>
        public global::Microsoft.UI.Xaml.Markup.IXamlType? GetXamlType(string fullName) => AppProvider.GetXamlTypeByName(fullName);

        /// <summary>
        /// No XML namespace definitions are declared through this provider, so the array is always
        /// empty.
        /// </summary>
        public global::Microsoft.UI.Xaml.Markup.XmlnsDefinition[] GetXmlnsDefinitions() => [];
    }
}

namespace Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        /// <summary>
        /// Holds every type found by full name, whether it came from the table or from the
        /// fallback. The dictionary is also the lock object that Cached takes for name lookups.
        /// </summary>
        private readonly global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new();
        /// <summary>
        /// Receives only types the table does not describe. A described Type is routed to the name
        /// cache, so that Type and its name share one IXamlType instance.
        /// </summary>
        private readonly global::System.Collections.Generic.Dictionary<global::System.Type, global::Microsoft.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new();
        /// <summary>
        /// Keyed by long member names of the form "Microsoft.UI.Xaml.Controls.NumberBox.Value",
        /// which are built from a type's full name, a dot and the member name.
        /// </summary>
        private readonly global::System.Collections.Generic.Dictionary<string, global::Microsoft.UI.Xaml.Markup.IXamlMember> _xamlMembers = new();
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>? _otherProviders;
        /// <summary>
        /// Null until InitTypeTables runs. Entry i is the exact full name of the type at
        /// _typeTable[i] and of case i in CreateXamlType.
        /// </summary>
        private string[]? _typeNameTable;
        /// <summary>
        /// Built in the same call as _typeNameTable and indexed the same way, so an index found in
        /// one table is valid in the other.
        /// </summary>
        private global::System.Type[]? _typeTable;

        public global::Microsoft.UI.Xaml.Markup.IXamlType? GetXamlTypeByType(global::System.Type type)
        {
            // The lookup builds both tables on first use. That is why the `!` on the next line
            // holds even when this is the very first query.
            int typeIndex = LookupTypeIndexByType(type);
            // A described Type goes through its name, so typeof(NumberBox) finds index 13, then
            // "Microsoft.UI.Xaml.Controls.NumberBox", and then one cached instance under that
            // name. Any other Type is cached under the Type itself and is resolved by the
            // fallback.
            return typeIndex != -1 ? GetXamlTypeByName(_typeNameTable![typeIndex]) : Cached(_xamlTypeCacheByType, type, CheckOtherMetadataProvidersForType);
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlType? GetXamlTypeByName(string? typeName)
        {
            // Returns null before the dictionary is used, because Dictionary rejects a null key
            // with ArgumentNullException. This check is also what makes an unset item, key or
            // content name resolve to null.
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            // The lambda runs only on a cache miss and runs inside the lock on the name cache. A
            // type it returns is stored, and a null is not.
            return Cached(_xamlTypeCacheByName, typeName, name =>
            {
                // Array.IndexOf compares strings exactly and by case, so "numberbox" or a name
                // with extra spaces gets -1 and goes to the fallback.
                int typeIndex = LookupTypeIndexByName(name);
                // The index chooses between building the type from the table and asking the
                // fallback. Either way, a null result is not kept, so the same name is looked up
                // again on its next request.
                return typeIndex != -1 ? CreateXamlType(typeIndex) : CheckOtherMetadataProvidersForName(name);
            });
        }

        /// <summary>
        /// A null or empty name yields null with no cache access. Every other name is created once
        /// through CreateXamlMember and then served from _xamlMembers, unless the creation returned
        /// null.
        /// </summary>
        public global::Microsoft.UI.Xaml.Markup.IXamlMember? GetMemberByLongName(string? longMemberName) =>
            string.IsNullOrEmpty(longMemberName) ? null : Cached(_xamlMembers, longMemberName, CreateXamlMember);

        /// <summary>
        /// Finds an entry in a cache, creating and keeping it the first time; a key that nothing
        /// describes is not kept, so it is asked again next time.
        /// </summary>
        private static TValue? Cached<TKey, TValue>(global::System.Collections.Generic.Dictionary<TKey, TValue> cache, TKey key, global::System.Func<TKey, TValue?> create)
            where TKey : notnull
            where TValue : class
        {
            // Each cache is its own lock, so lookups by name, by Type and by member do not block
            // one another. Monitor locks are reentrant, so when CreateXamlType resolves a base
            // type by name while holding the name-cache lock, the same thread enters that lock
            // again without deadlock.
            lock (cache)
            {
                // `create` runs only when TryGetValue misses, and its result is assigned to
                // `value` inside the condition. A hit skips creation, and a miss whose creation
                // returns null leaves `value` null and stores nothing.
                if (!cache.TryGetValue(key, out TValue? value) && (value = create(key)) != null)
                {
                    // Only non-null results are stored, so an undescribed key costs a fresh
                    // creation attempt on every call.
                    cache.Add(key, value);
                }
                // The value is a cached entry, a newly created one, or null. It is returned while
                // the lock is still held, and the lock is released on the way out, even if
                // `create` throws.
                return value;
            }
        }

        /// <summary>
        /// MemberNotNull tells nullable analysis that both tables are non-null after the call. The
        /// lookup methods rely on this to pass the tables to Array.IndexOf without `!`.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(_typeNameTable), nameof(_typeTable))]
        private void InitTypeTables()
        {
            // There are 121 entries, indices 0 to 120, and the length must match _typeTable. Base
            // and item names used in CreateXamlType, such as "Object", "System.Enum" and
            // "Microsoft.UI.Xaml.Controls.ContentControl", must appear here with the same
            // spelling, or those lookups miss the table.
            _typeNameTable = new string[121];
            _typeNameTable[0] = "Microsoft.UI.Xaml.Controls.XamlControlsResources";
            _typeNameTable[1] = "Windows.UI.Color";
            _typeNameTable[2] = "Microsoft.UI.Xaml.Controls.NavigationView";
            _typeNameTable[3] = "Microsoft.UI.Xaml.Controls.NavigationViewItemBase";
            _typeNameTable[4] = "Microsoft.UI.Xaml.Controls.NavigationViewItem";
            _typeNameTable[5] = "Microsoft.UI.Xaml.Controls.InfoBar";
            _typeNameTable[6] = "Microsoft.UI.Xaml.Controls.ProgressBar";
            _typeNameTable[7] = "Microsoft.UI.Xaml.Controls.ProgressRing";
            _typeNameTable[8] = "Microsoft.UI.Xaml.Controls.ItemsRepeater";
            _typeNameTable[9] = "Microsoft.UI.Xaml.Controls.Layout";
            _typeNameTable[10] = "Microsoft.UI.Xaml.Controls.UniformGridLayout";
            _typeNameTable[11] = "Microsoft.UI.Xaml.Controls.PersonPicture";
            _typeNameTable[12] = "Microsoft.UI.Xaml.Controls.Expander";
            _typeNameTable[13] = "Microsoft.UI.Xaml.Controls.NumberBox";
            _typeNameTable[14] = "Microsoft.UI.Xaml.Controls.RadioButtons";
            _typeNameTable[15] = "Microsoft.UI.Xaml.Controls.TreeViewNode";
            _typeNameTable[16] = "Ixvinix.Windows.MainWindow";
            // A generic interface is named with its arity mark and short argument names,
            // "IList`1<Object>". Item and member lookups must ask for this exact text to reach
            // index 17.
            _typeNameTable[17] = "System.Collections.Generic.IList`1<Object>";
            _typeNameTable[18] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>";
            _typeNameTable[19] = "CommunityToolkit.Mvvm.ComponentModel.ObservableObject";
            _typeNameTable[20] = "Ixvinix.Windows.ViewModels.Toasts";
            _typeNameTable[21] = "Ixvinix.Windows.ShortBrushConverter";
            _typeNameTable[22] = "Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible";
            _typeNameTable[23] = "Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode";
            _typeNameTable[24] = "Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode";
            _typeNameTable[25] = "Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode";
            _typeNameTable[26] = "Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus";
            _typeNameTable[27] = "Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled";
            _typeNameTable[28] = "Microsoft.UI.Xaml.Controls.InfoBarSeverity";
            _typeNameTable[29] = "Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch";
            _typeNameTable[30] = "Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification";
            _typeNameTable[31] = "Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation";
            _typeNameTable[32] = "Microsoft.UI.Xaml.Controls.ExpandDirection";
            _typeNameTable[33] = "Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode";
            _typeNameTable[34] = "Microsoft.UI.Xaml.Controls.NumberBoxValidationMode";
            _typeNameTable[35] = "Ixvinix.Windows.ViewModels.Access";
            _typeNameTable[36] = "Ixvinix.Windows.ViewModels.AccountViewModel";
            _typeNameTable[37] = "Ixvinix.Windows.ViewModels.BackupViewModel";
            _typeNameTable[38] = "Ixvinix.Windows.ViewModels.BarcodeLabelsViewModel";
            _typeNameTable[39] = "Ixvinix.Windows.ViewModels.CatalogueViewModel";
            _typeNameTable[40] = "Ixvinix.Windows.ViewModels.CategoriesViewModel";
            _typeNameTable[41] = "Ixvinix.Windows.ViewModels.CustomersViewModel";
            _typeNameTable[42] = "Ixvinix.Windows.ViewModels.DashboardViewModel";
            _typeNameTable[43] = "Ixvinix.Windows.ViewModels.DebtsViewModel";
            _typeNameTable[44] = "Ixvinix.Windows.ViewModels.DevicesViewModel";
            _typeNameTable[45] = "Ixvinix.Windows.ViewModels.ExpenseCategoriesViewModel";
            _typeNameTable[46] = "Ixvinix.Windows.ViewModels.ExpensesViewModel";
            _typeNameTable[47] = "Ixvinix.Windows.ViewModels.InventoryViewModel";
            _typeNameTable[48] = "Ixvinix.Windows.ViewModels.LoginViewModel";
            _typeNameTable[49] = "Ixvinix.Windows.ViewModels.LoyaltyViewModel";
            _typeNameTable[50] = "Ixvinix.Windows.ViewModels.NotificationsViewModel";
            _typeNameTable[51] = "Ixvinix.Windows.ViewModels.PaymentMethodsViewModel";
            _typeNameTable[52] = "Ixvinix.Windows.ViewModels.PlansViewModel";
            _typeNameTable[53] = "Ixvinix.Windows.ViewModels.ProductEditorViewModel";
            _typeNameTable[54] = "Ixvinix.Windows.ViewModels.ProductImportViewModel";
            _typeNameTable[55] = "Ixvinix.Windows.ViewModels.PurchaseReturnsViewModel";
            _typeNameTable[56] = "Ixvinix.Windows.ViewModels.PurchasesViewModel";
            _typeNameTable[57] = "Ixvinix.Windows.ViewModels.QuotationsViewModel";
            _typeNameTable[58] = "Ixvinix.Windows.ViewModels.ReorderViewModel";
            _typeNameTable[59] = "Ixvinix.Windows.ViewModels.ReportsViewModel";
            _typeNameTable[60] = "Ixvinix.Windows.ViewModels.ReturnsViewModel";
            _typeNameTable[61] = "Ixvinix.Windows.ViewModels.SaleHistoryViewModel";
            _typeNameTable[62] = "Ixvinix.Windows.ViewModels.SellViewModel";
            _typeNameTable[63] = "Ixvinix.Windows.ViewModels.SettingsViewModel";
            _typeNameTable[64] = "Ixvinix.Windows.ViewModels.ShellViewModel";
            _typeNameTable[65] = "Ixvinix.Windows.ViewModels.ShiftHistoryViewModel";
            _typeNameTable[66] = "Ixvinix.Windows.ViewModels.ShiftViewModel";
            _typeNameTable[67] = "Ixvinix.Windows.ViewModels.ShopsViewModel";
            _typeNameTable[68] = "Ixvinix.Windows.ViewModels.StockAdjustmentsViewModel";
            _typeNameTable[69] = "Ixvinix.Windows.ViewModels.StockCountsViewModel";
            _typeNameTable[70] = "Ixvinix.Windows.ViewModels.SuppliersViewModel";
            _typeNameTable[71] = "Ixvinix.Windows.ViewModels.TaxesViewModel";
            _typeNameTable[72] = "Ixvinix.Windows.ViewModels.TransfersViewModel";
            _typeNameTable[73] = "Ixvinix.Windows.ViewModels.TrashViewModel";
            _typeNameTable[74] = "Ixvinix.Windows.ViewModels.UnitsViewModel";
            _typeNameTable[75] = "Ixvinix.Windows.ViewModels.UpdatesViewModel";
            _typeNameTable[76] = "Ixvinix.Windows.ViewModels.WakalaViewModel";
            _typeNameTable[77] = "Ixvinix.Windows.ViewModels.WelcomeViewModel";
            // Primitive and root types use short names, "Object", "Boolean", "Int32" and so on.
            // CreateXamlType asks for "Object" in this form when it sets the base of
            // ObservableObject and others.
            _typeNameTable[78] = "Object";
            _typeNameTable[79] = "Boolean";
            _typeNameTable[80] = "Byte";
            _typeNameTable[81] = "Double";
            _typeNameTable[82] = "Int32";
            _typeNameTable[83] = "String";
            _typeNameTable[84] = "System.ValueType";
            _typeNameTable[85] = "System.Enum";
            _typeNameTable[86] = "Microsoft.UI.Xaml.DependencyObject";
            _typeNameTable[87] = "Microsoft.UI.Xaml.UIElement";
            _typeNameTable[88] = "Microsoft.UI.Xaml.FrameworkElement";
            _typeNameTable[89] = "Microsoft.UI.Xaml.ResourceDictionary";
            _typeNameTable[90] = "Microsoft.UI.Xaml.Window";
            _typeNameTable[91] = "Microsoft.UI.Xaml.DataTemplate";
            _typeNameTable[92] = "Microsoft.UI.Xaml.Style";
            _typeNameTable[93] = "Microsoft.UI.Xaml.TextReadingOrder";
            _typeNameTable[94] = "Microsoft.UI.Xaml.Media.Brush";
            _typeNameTable[95] = "Microsoft.UI.Xaml.Media.SolidColorBrush";
            _typeNameTable[96] = "Microsoft.UI.Xaml.Media.ImageSource";
            _typeNameTable[97] = "Microsoft.UI.Xaml.Controls.Control";
            _typeNameTable[98] = "Microsoft.UI.Xaml.Controls.ContentControl";
            _typeNameTable[99] = "Microsoft.UI.Xaml.Controls.Primitives.RangeBase";
            _typeNameTable[100] = "Microsoft.UI.Xaml.Controls.Primitives.ButtonBase";
            _typeNameTable[101] = "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase";
            _typeNameTable[102] = "Microsoft.UI.Xaml.Controls.VirtualizingLayout";
            _typeNameTable[103] = "Microsoft.UI.Xaml.Controls.AutoSuggestBox";
            _typeNameTable[104] = "Microsoft.UI.Xaml.Controls.DataTemplateSelector";
            _typeNameTable[105] = "Microsoft.UI.Xaml.Controls.StyleSelector";
            _typeNameTable[106] = "Microsoft.UI.Xaml.Controls.IconElement";
            _typeNameTable[107] = "Microsoft.UI.Xaml.Controls.IconSource";
            _typeNameTable[108] = "Microsoft.UI.Xaml.Controls.Orientation";
            _typeNameTable[109] = "Microsoft.UI.Xaml.Controls.InfoBadge";
            _typeNameTable[110] = "Microsoft.UI.Xaml.Controls.ItemsSourceView";
            _typeNameTable[111] = "Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider";
            _typeNameTable[112] = "Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings";
            _typeNameTable[113] = "Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings";
            _typeNameTable[114] = "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings";
            _typeNameTable[115] = "Microsoft.UI.Xaml.Controls.PersonPictureTemplateSettings";
            _typeNameTable[116] = "Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings";
            _typeNameTable[117] = "Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings";
            _typeNameTable[118] = "System.Windows.Input.ICommand";
            _typeNameTable[119] = "Windows.ApplicationModel.Contacts.Contact";
            _typeNameTable[120] = "Windows.Globalization.NumberFormatting.INumberFormatter2";

            // Entry i must be the runtime type named at _typeNameTable[i]. GetXamlTypeByType turns
            // a Type into an index and then into that name, so a mismatch would return another
            // type's description.
            _typeTable = new global::System.Type[121];
            _typeTable[0] = typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources);
            _typeTable[1] = typeof(global::Windows.UI.Color);
            _typeTable[2] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationView);
            _typeTable[3] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewItemBase);
            _typeTable[4] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewItem);
            _typeTable[5] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBar);
            _typeTable[6] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar);
            _typeTable[7] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRing);
            _typeTable[8] = typeof(global::Microsoft.UI.Xaml.Controls.ItemsRepeater);
            _typeTable[9] = typeof(global::Microsoft.UI.Xaml.Controls.Layout);
            _typeTable[10] = typeof(global::Microsoft.UI.Xaml.Controls.UniformGridLayout);
            _typeTable[11] = typeof(global::Microsoft.UI.Xaml.Controls.PersonPicture);
            _typeTable[12] = typeof(global::Microsoft.UI.Xaml.Controls.Expander);
            _typeTable[13] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBox);
            _typeTable[14] = typeof(global::Microsoft.UI.Xaml.Controls.RadioButtons);
            _typeTable[15] = typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode);
            _typeTable[16] = typeof(global::Ixvinix.Windows.MainWindow);
            // The entry is the interface type itself. Array.IndexOf compares Type values for
            // equality, so only a query for exactly typeof(IList<object>) finds index 17, and a
            // concrete list class does not.
            _typeTable[17] = typeof(global::System.Collections.Generic.IList<object>);
            _typeTable[18] = typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>);
            _typeTable[19] = typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableObject);
            _typeTable[20] = typeof(global::Ixvinix.Windows.ViewModels.Toasts);
            _typeTable[21] = typeof(global::Ixvinix.Windows.ShortBrushConverter);
            _typeTable[22] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible);
            _typeTable[23] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode);
            _typeTable[24] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode);
            _typeTable[25] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode);
            _typeTable[26] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus);
            _typeTable[27] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled);
            _typeTable[28] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBarSeverity);
            _typeTable[29] = typeof(global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch);
            _typeTable[30] = typeof(global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification);
            _typeTable[31] = typeof(global::Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation);
            _typeTable[32] = typeof(global::Microsoft.UI.Xaml.Controls.ExpandDirection);
            _typeTable[33] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode);
            _typeTable[34] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode);
            _typeTable[35] = typeof(global::Ixvinix.Windows.ViewModels.Access);
            _typeTable[36] = typeof(global::Ixvinix.Windows.ViewModels.AccountViewModel);
            _typeTable[37] = typeof(global::Ixvinix.Windows.ViewModels.BackupViewModel);
            _typeTable[38] = typeof(global::Ixvinix.Windows.ViewModels.BarcodeLabelsViewModel);
            _typeTable[39] = typeof(global::Ixvinix.Windows.ViewModels.CatalogueViewModel);
            _typeTable[40] = typeof(global::Ixvinix.Windows.ViewModels.CategoriesViewModel);
            _typeTable[41] = typeof(global::Ixvinix.Windows.ViewModels.CustomersViewModel);
            _typeTable[42] = typeof(global::Ixvinix.Windows.ViewModels.DashboardViewModel);
            _typeTable[43] = typeof(global::Ixvinix.Windows.ViewModels.DebtsViewModel);
            _typeTable[44] = typeof(global::Ixvinix.Windows.ViewModels.DevicesViewModel);
            _typeTable[45] = typeof(global::Ixvinix.Windows.ViewModels.ExpenseCategoriesViewModel);
            _typeTable[46] = typeof(global::Ixvinix.Windows.ViewModels.ExpensesViewModel);
            _typeTable[47] = typeof(global::Ixvinix.Windows.ViewModels.InventoryViewModel);
            _typeTable[48] = typeof(global::Ixvinix.Windows.ViewModels.LoginViewModel);
            _typeTable[49] = typeof(global::Ixvinix.Windows.ViewModels.LoyaltyViewModel);
            _typeTable[50] = typeof(global::Ixvinix.Windows.ViewModels.NotificationsViewModel);
            _typeTable[51] = typeof(global::Ixvinix.Windows.ViewModels.PaymentMethodsViewModel);
            _typeTable[52] = typeof(global::Ixvinix.Windows.ViewModels.PlansViewModel);
            _typeTable[53] = typeof(global::Ixvinix.Windows.ViewModels.ProductEditorViewModel);
            _typeTable[54] = typeof(global::Ixvinix.Windows.ViewModels.ProductImportViewModel);
            _typeTable[55] = typeof(global::Ixvinix.Windows.ViewModels.PurchaseReturnsViewModel);
            _typeTable[56] = typeof(global::Ixvinix.Windows.ViewModels.PurchasesViewModel);
            _typeTable[57] = typeof(global::Ixvinix.Windows.ViewModels.QuotationsViewModel);
            _typeTable[58] = typeof(global::Ixvinix.Windows.ViewModels.ReorderViewModel);
            _typeTable[59] = typeof(global::Ixvinix.Windows.ViewModels.ReportsViewModel);
            _typeTable[60] = typeof(global::Ixvinix.Windows.ViewModels.ReturnsViewModel);
            _typeTable[61] = typeof(global::Ixvinix.Windows.ViewModels.SaleHistoryViewModel);
            _typeTable[62] = typeof(global::Ixvinix.Windows.ViewModels.SellViewModel);
            _typeTable[63] = typeof(global::Ixvinix.Windows.ViewModels.SettingsViewModel);
            _typeTable[64] = typeof(global::Ixvinix.Windows.ViewModels.ShellViewModel);
            _typeTable[65] = typeof(global::Ixvinix.Windows.ViewModels.ShiftHistoryViewModel);
            _typeTable[66] = typeof(global::Ixvinix.Windows.ViewModels.ShiftViewModel);
            _typeTable[67] = typeof(global::Ixvinix.Windows.ViewModels.ShopsViewModel);
            _typeTable[68] = typeof(global::Ixvinix.Windows.ViewModels.StockAdjustmentsViewModel);
            _typeTable[69] = typeof(global::Ixvinix.Windows.ViewModels.StockCountsViewModel);
            _typeTable[70] = typeof(global::Ixvinix.Windows.ViewModels.SuppliersViewModel);
            _typeTable[71] = typeof(global::Ixvinix.Windows.ViewModels.TaxesViewModel);
            _typeTable[72] = typeof(global::Ixvinix.Windows.ViewModels.TransfersViewModel);
            _typeTable[73] = typeof(global::Ixvinix.Windows.ViewModels.TrashViewModel);
            _typeTable[74] = typeof(global::Ixvinix.Windows.ViewModels.UnitsViewModel);
            _typeTable[75] = typeof(global::Ixvinix.Windows.ViewModels.UpdatesViewModel);
            _typeTable[76] = typeof(global::Ixvinix.Windows.ViewModels.WakalaViewModel);
            _typeTable[77] = typeof(global::Ixvinix.Windows.ViewModels.WelcomeViewModel);
            _typeTable[78] = typeof(global::System.Object);
            _typeTable[79] = typeof(global::System.Boolean);
            _typeTable[80] = typeof(global::System.Byte);
            _typeTable[81] = typeof(global::System.Double);
            _typeTable[82] = typeof(global::System.Int32);
            _typeTable[83] = typeof(global::System.String);
            _typeTable[84] = typeof(global::System.ValueType);
            _typeTable[85] = typeof(global::System.Enum);
            _typeTable[86] = typeof(global::Microsoft.UI.Xaml.DependencyObject);
            _typeTable[87] = typeof(global::Microsoft.UI.Xaml.UIElement);
            _typeTable[88] = typeof(global::Microsoft.UI.Xaml.FrameworkElement);
            _typeTable[89] = typeof(global::Microsoft.UI.Xaml.ResourceDictionary);
            _typeTable[90] = typeof(global::Microsoft.UI.Xaml.Window);
            _typeTable[91] = typeof(global::Microsoft.UI.Xaml.DataTemplate);
            _typeTable[92] = typeof(global::Microsoft.UI.Xaml.Style);
            _typeTable[93] = typeof(global::Microsoft.UI.Xaml.TextReadingOrder);
            _typeTable[94] = typeof(global::Microsoft.UI.Xaml.Media.Brush);
            _typeTable[95] = typeof(global::Microsoft.UI.Xaml.Media.SolidColorBrush);
            _typeTable[96] = typeof(global::Microsoft.UI.Xaml.Media.ImageSource);
            _typeTable[97] = typeof(global::Microsoft.UI.Xaml.Controls.Control);
            _typeTable[98] = typeof(global::Microsoft.UI.Xaml.Controls.ContentControl);
            _typeTable[99] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.RangeBase);
            _typeTable[100] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase);
            _typeTable[101] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase);
            _typeTable[102] = typeof(global::Microsoft.UI.Xaml.Controls.VirtualizingLayout);
            _typeTable[103] = typeof(global::Microsoft.UI.Xaml.Controls.AutoSuggestBox);
            _typeTable[104] = typeof(global::Microsoft.UI.Xaml.Controls.DataTemplateSelector);
            _typeTable[105] = typeof(global::Microsoft.UI.Xaml.Controls.StyleSelector);
            _typeTable[106] = typeof(global::Microsoft.UI.Xaml.Controls.IconElement);
            _typeTable[107] = typeof(global::Microsoft.UI.Xaml.Controls.IconSource);
            _typeTable[108] = typeof(global::Microsoft.UI.Xaml.Controls.Orientation);
            _typeTable[109] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBadge);
            _typeTable[110] = typeof(global::Microsoft.UI.Xaml.Controls.ItemsSourceView);
            _typeTable[111] = typeof(global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider);
            _typeTable[112] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings);
            _typeTable[113] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings);
            _typeTable[114] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings);
            _typeTable[115] = typeof(global::Microsoft.UI.Xaml.Controls.PersonPictureTemplateSettings);
            _typeTable[116] = typeof(global::Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings);
            _typeTable[117] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings);
            _typeTable[118] = typeof(global::System.Windows.Input.ICommand);
            _typeTable[119] = typeof(global::Windows.ApplicationModel.Contacts.Contact);
            _typeTable[120] = typeof(global::Windows.Globalization.NumberFormatting.INumberFormatter2);
        }

        /// <summary>
        /// Linear search through 121 names. A hit is cached by the caller, but a miss returns -1
        /// and is searched again on the next request for that name.
        /// </summary>
        private int LookupTypeIndexByName(string typeName)
        {
            // Only the name table is tested. InitTypeTables fills both tables together, so a
            // non-null name table implies a built type table.
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }
            return global::System.Array.IndexOf(_typeNameTable, typeName);
        }

        /// <summary>
        /// Linear search by Type equality through the same 121 indices. GetXamlTypeByType turns the
        /// index it returns into a name.
        /// </summary>
        private int LookupTypeIndexByType(global::System.Type type)
        {
            // Builds both tables on first use if a Type query arrives before any name query.
            if (_typeTable == null)
            {
                InitTypeTables();
            }
            return global::System.Array.IndexOf(_typeTable, type);
        }

        /// <summary>
        /// Installed as DictionaryAdd for index 0, so keyed children of a XamlControlsResources
        /// element go through here. An instance that does not implement IDictionary&lt;object,
        /// object?&gt; throws InvalidCastException at the cast.
        /// </summary>
        private void MapAdd_XamlControlsResources(object instance, object key, object? item)
        {
            ((global::System.Collections.Generic.IDictionary<object, object?>)instance).Add(key, item);
        }

        /// <summary>
        /// Installed as CollectionAdd for index 17. The instance must implement
        /// ICollection&lt;object?&gt;, and the item is added as given, null included.
        /// </summary>
        private void VectorAdd_IList_Object(object instance, object? item)
        {
            ((global::System.Collections.Generic.ICollection<object?>)instance).Add(item);
        }

        /// <summary>
        /// Installed for index 18. A null item passes the reference cast and reaches Add as null;
        /// an item of any other type throws InvalidCastException before Add is called.
        /// </summary>
        private void VectorAdd_IList_TreeViewNode(object instance, object? item)
        {
            ((global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)instance).Add((global::Microsoft.UI.Xaml.Controls.TreeViewNode)item!);
        }

        /// <summary>
        /// Called only from GetXamlTypeByName with an index that LookupTypeIndexByName has just
        /// found. So both tables are built, and the index is between 0 and 120.
        /// </summary>
        private global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlSystemBaseType xamlType;
            global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType userType;
            // The `!` holds because the lookup that produced typeIndex built both tables.
            string typeName = _typeNameTable![typeIndex];
            global::System.Type type = _typeTable![typeIndex];

            // A case decides four things: the base type name, whether an Activator exists, which
            // collection or dictionary adder is used, and which content, item or key names are
            // set. Cases that differ only in their base share one body.
            switch (typeIndex)
            {
            case 0:   //  Microsoft.UI.Xaml.Controls.XamlControlsResources
                // Resolving the base re-enters GetXamlTypeByName.
                // "Microsoft.UI.Xaml.ResourceDictionary" is index 89, which falls to the default
                // case, so this base is an XamlSystemBaseType with no members of its own.
                userType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                userType.Activator = () => new global::Microsoft.UI.Xaml.Controls.XamlControlsResources();
                // Setting DictionaryAdd makes IsDictionary true. The next two lines make KeyType
                // and ItemType resolve "Object" to index 78.
                userType.DictionaryAdd = MapAdd_XamlControlsResources;
                userType.SetKeyTypeName("Object");
                userType.SetItemTypeName("Object");
                xamlType = userType;
                break;

            case 1:   //  Windows.UI.Color
                // No Activator is set, so IsConstructible is false and ActivateInstance throws
                // InvalidOperationException. The base System.ValueType is index 84, a system base.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                break;

            case 2:   //  Microsoft.UI.Xaml.Controls.NavigationView
                // The object initializer sets Activator, so markup can create a NavigationView
                // with no arguments through ActivateInstance.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.NavigationView() };
                break;

            case 3:   //  Microsoft.UI.Xaml.Controls.NavigationViewItemBase
                // Not constructible here. It serves as the described base of NavigationViewItem in
                // case 4.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
                break;

            case 4:   //  Microsoft.UI.Xaml.Controls.NavigationViewItem
                // The base chain is NavigationViewItem, then NavigationViewItemBase from case 3,
                // then ContentControl from index 98. ContentControl is a system base whose
                // BaseType is null, so the described chain ends there.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.NavigationViewItem() };
                break;

            case 5:   //  Microsoft.UI.Xaml.Controls.InfoBar
                userType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                userType.Activator = () => new global::Microsoft.UI.Xaml.Controls.InfoBar();
                // The name is a long member name. ContentProperty passes it to
                // GetMemberByLongName, so child content written inside an InfoBar element is
                // assigned through that member.
                userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.InfoBar.Content");
                xamlType = userType;
                break;

            case 6:   //  Microsoft.UI.Xaml.Controls.ProgressBar
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.ProgressBar() };
                break;

            case 7:   //  Microsoft.UI.Xaml.Controls.ProgressRing
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.ProgressRing() };
                break;

            case 8:   //  Microsoft.UI.Xaml.Controls.ItemsRepeater
                userType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));
                userType.Activator = () => new global::Microsoft.UI.Xaml.Controls.ItemsRepeater();
                // The content property is ItemTemplate, so an element written directly inside an
                // ItemsRepeater becomes its item template rather than an item.
                userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate");
                xamlType = userType;
                break;

            case 9:   //  Microsoft.UI.Xaml.Controls.Layout
                // Layout is described only as a base. It has no Activator, and get_86 reads its
                // one described member from any Layout instance.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                break;

            case 10:   //  Microsoft.UI.Xaml.Controls.UniformGridLayout
                // The described base is VirtualizingLayout, index 102, a system base. BaseType
                // therefore never passes through Layout from case 9, even though get_86 casts to
                // Layout.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.VirtualizingLayout")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.UniformGridLayout() };
                break;

            case 11:   //  Microsoft.UI.Xaml.Controls.PersonPicture
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.PersonPicture() };
                break;

            case 12:   //  Microsoft.UI.Xaml.Controls.Expander
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.Expander() };
                break;

            case 13:   //  Microsoft.UI.Xaml.Controls.NumberBox
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.NumberBox() };
                break;

            case 14:   //  Microsoft.UI.Xaml.Controls.RadioButtons
                userType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                userType.Activator = () => new global::Microsoft.UI.Xaml.Controls.RadioButtons();
                // Items is the content property. get_129 hands Items out as IList<object>, whose
                // entry at index 17 has VectorAdd_IList_Object, so child elements written inside
                // RadioButtons are added one by one through that adder.
                userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.RadioButtons.Items");
                xamlType = userType;
                break;

            case 15:   //  Microsoft.UI.Xaml.Controls.TreeViewNode
                // Constructible with no arguments. get_181 exposes Children as the
                // IList<TreeViewNode> that index 18 describes.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject")) { Activator = () => new global::Microsoft.UI.Xaml.Controls.TreeViewNode() };
                break;

            case 16:   //  Ixvinix.Windows.MainWindow
                // No Activator is set, so this description cannot create the window;
                // ActivateInstance on it throws. Its members are the read-only get_137 to get_180.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                break;

            case 17:   //  System.Collections.Generic.IList`1<Object>
                // The base is null, so BaseType is null. Setting only CollectionAdd makes
                // IsCollection true while IsConstructible stays false: the list is filled in
                // place, never created here.
                userType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.CollectionAdd = VectorAdd_IList_Object;
                userType.SetItemTypeName("Object");
                xamlType = userType;
                break;

            case 18:   //  System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>
                userType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                // The item type name resolves to index 15, the TreeViewNode case, when ItemType is
                // read.
                userType.CollectionAdd = VectorAdd_IList_TreeViewNode;
                userType.SetItemTypeName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                xamlType = userType;
                break;

            case 19:   //  CommunityToolkit.Mvvm.ComponentModel.ObservableObject
                // Object is index 78, a system base, so this chain has two links. All view model
                // cases use ObservableObject as their base.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                break;

            case 20:   //  Ixvinix.Windows.ViewModels.Toasts
                // Not constructible here. It has only a name, a runtime type and a base.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                break;

            case 21:   //  Ixvinix.Windows.ShortBrushConverter
                // The only type from this program that has an Activator, so markup can create a
                // ShortBrushConverter, for example as a resource.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object")) { Activator = () => new global::Ixvinix.Windows.ShortBrushConverter() };
                break;

            case 22:   //  Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible
            case 23:   //  Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode
            case 24:   //  Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode
            case 25:   //  Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode
            case 26:   //  Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus
            case 27:   //  Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled
            case 28:   //  Microsoft.UI.Xaml.Controls.InfoBarSeverity
            case 29:   //  Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch
            case 30:   //  Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification
            case 31:   //  Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation
            case 32:   //  Microsoft.UI.Xaml.Controls.ExpandDirection
            case 33:   //  Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode
            case 34:   //  Microsoft.UI.Xaml.Controls.NumberBoxValidationMode
                // All thirteen enums share this body. They have no Activator, and values written
                // as text go through the inherited CreateFromString, which calls Enum.Parse. A
                // name that is not a member of the enumeration throws ArgumentException.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                break;

            case 35:   //  Ixvinix.Windows.ViewModels.Access
            case 36:   //  Ixvinix.Windows.ViewModels.AccountViewModel
            case 37:   //  Ixvinix.Windows.ViewModels.BackupViewModel
            case 38:   //  Ixvinix.Windows.ViewModels.BarcodeLabelsViewModel
            case 39:   //  Ixvinix.Windows.ViewModels.CatalogueViewModel
            case 40:   //  Ixvinix.Windows.ViewModels.CategoriesViewModel
            case 41:   //  Ixvinix.Windows.ViewModels.CustomersViewModel
            case 42:   //  Ixvinix.Windows.ViewModels.DashboardViewModel
            case 43:   //  Ixvinix.Windows.ViewModels.DebtsViewModel
            case 44:   //  Ixvinix.Windows.ViewModels.DevicesViewModel
            case 45:   //  Ixvinix.Windows.ViewModels.ExpenseCategoriesViewModel
            case 46:   //  Ixvinix.Windows.ViewModels.ExpensesViewModel
            case 47:   //  Ixvinix.Windows.ViewModels.InventoryViewModel
            case 48:   //  Ixvinix.Windows.ViewModels.LoginViewModel
            case 49:   //  Ixvinix.Windows.ViewModels.LoyaltyViewModel
            case 50:   //  Ixvinix.Windows.ViewModels.NotificationsViewModel
            case 51:   //  Ixvinix.Windows.ViewModels.PaymentMethodsViewModel
            case 52:   //  Ixvinix.Windows.ViewModels.PlansViewModel
            case 53:   //  Ixvinix.Windows.ViewModels.ProductEditorViewModel
            case 54:   //  Ixvinix.Windows.ViewModels.ProductImportViewModel
            case 55:   //  Ixvinix.Windows.ViewModels.PurchaseReturnsViewModel
            case 56:   //  Ixvinix.Windows.ViewModels.PurchasesViewModel
            case 57:   //  Ixvinix.Windows.ViewModels.QuotationsViewModel
            case 58:   //  Ixvinix.Windows.ViewModels.ReorderViewModel
            case 59:   //  Ixvinix.Windows.ViewModels.ReportsViewModel
            case 60:   //  Ixvinix.Windows.ViewModels.ReturnsViewModel
            case 61:   //  Ixvinix.Windows.ViewModels.SaleHistoryViewModel
            case 62:   //  Ixvinix.Windows.ViewModels.SellViewModel
            case 63:   //  Ixvinix.Windows.ViewModels.SettingsViewModel
            case 64:   //  Ixvinix.Windows.ViewModels.ShellViewModel
            case 65:   //  Ixvinix.Windows.ViewModels.ShiftHistoryViewModel
            case 66:   //  Ixvinix.Windows.ViewModels.ShiftViewModel
            case 67:   //  Ixvinix.Windows.ViewModels.ShopsViewModel
            case 68:   //  Ixvinix.Windows.ViewModels.StockAdjustmentsViewModel
            case 69:   //  Ixvinix.Windows.ViewModels.StockCountsViewModel
            case 70:   //  Ixvinix.Windows.ViewModels.SuppliersViewModel
            case 71:   //  Ixvinix.Windows.ViewModels.TaxesViewModel
            case 72:   //  Ixvinix.Windows.ViewModels.TransfersViewModel
            case 73:   //  Ixvinix.Windows.ViewModels.TrashViewModel
            case 74:   //  Ixvinix.Windows.ViewModels.UnitsViewModel
            case 75:   //  Ixvinix.Windows.ViewModels.UpdatesViewModel
            case 76:   //  Ixvinix.Windows.ViewModels.WakalaViewModel
            case 77:   //  Ixvinix.Windows.ViewModels.WelcomeViewModel
                // Every view model from index 35 to 77 has ObservableObject as its described base
                // and no Activator. The chain for SellViewModel, for example, is index 62, then
                // 19, then Object at 78.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableObject"));
                break;

            default:   //  Object, Boolean, ... : the types the framework describes itself
                // Indices 78 to 120 land here. They become XamlSystemBaseType, with a null
                // BaseType, no members, no adders and no Activator, so ActivateInstance, AddToMap
                // and AddToVector all throw InvalidOperationException.
                xamlType = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            }
            // The caller, GetXamlTypeByName, stores this result under its name, so a given index
            // is built at most once per provider unless creation throws.
            return xamlType;
        }

        /// <summary>
        /// The cast unboxes, so Value must be a boxed Double. A boxed Int32 such as 4 throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        void set_81_UniformGridLayout_MinRowSpacing(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinRowSpacing = (global::System.Double)Value;
        }
        /// <summary>
        /// Value-type and enum properties come back boxed as object. The markup side receives an
        /// object, never the typed value.
        /// </summary>
        object? get_82_UniformGridLayout_ItemsStretch(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).ItemsStretch;
        }
        /// <summary>
        /// The unboxing cast requires a boxed UniformGridLayoutItemsStretch value. Strings from
        /// markup must already have been converted, for example by CreateFromString on the enum's
        /// described type.
        /// </summary>
        void set_82_UniformGridLayout_ItemsStretch(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).ItemsStretch = (global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch)Value;
        }
        object? get_83_UniformGridLayout_ItemsJustification(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).ItemsJustification;
        }
        void set_83_UniformGridLayout_ItemsJustification(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).ItemsJustification = (global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification)Value;
        }
        /// <summary>
        /// Returns a boxed Int32. The matching setter accepts only a boxed Int32, so a Double of
        /// 3.0 throws InvalidCastException.
        /// </summary>
        object? get_84_UniformGridLayout_MaximumRowsOrColumns(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MaximumRowsOrColumns;
        }
        void set_84_UniformGridLayout_MaximumRowsOrColumns(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MaximumRowsOrColumns = (global::System.Int32)Value;
        }
        object? get_85_UniformGridLayout_Orientation(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).Orientation;
        }
        void set_85_UniformGridLayout_Orientation(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).Orientation = (global::Microsoft.UI.Xaml.Controls.Orientation)Value;
        }
        /// <summary>
        /// Getter only. The cast is to Layout, so the getter works on any Layout instance,
        /// UniformGridLayout included, and a non-Layout instance throws InvalidCastException.
        /// </summary>
        object? get_86_Layout_IndexBasedLayoutOrientation(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.Layout)instance).IndexBasedLayoutOrientation;
        }
        object? get_87_PersonPicture_DisplayName(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).DisplayName;
        }
        /// <summary>
        /// A reference-type cast: null passes through and clears DisplayName, and a non-string
        /// value throws InvalidCastException.
        /// </summary>
        void set_87_PersonPicture_DisplayName(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).DisplayName = (global::System.String)Value;
        }
        object? get_88_PersonPicture_BadgeGlyph(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).BadgeGlyph;
        }
        void set_88_PersonPicture_BadgeGlyph(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).BadgeGlyph = (global::System.String)Value;
        }
        object? get_89_PersonPicture_BadgeImageSource(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).BadgeImageSource;
        }
        /// <summary>
        /// ImageSource is abstract, so any subclass instance passes the cast, and so does null.
        /// </summary>
        void set_89_PersonPicture_BadgeImageSource(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).BadgeImageSource = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        object? get_90_PersonPicture_BadgeNumber(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).BadgeNumber;
        }
        /// <summary>
        /// BadgeNumber takes a boxed Int32 only. A boxed Int64 or a Double throws
        /// InvalidCastException at the unboxing.
        /// </summary>
        void set_90_PersonPicture_BadgeNumber(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).BadgeNumber = (global::System.Int32)Value;
        }
        object? get_91_PersonPicture_BadgeText(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).BadgeText;
        }
        void set_91_PersonPicture_BadgeText(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).BadgeText = (global::System.String)Value;
        }
        object? get_92_PersonPicture_Contact(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).Contact;
        }
        /// <summary>
        /// Contact is a Windows Runtime class; the cast accepts an instance of it or null.
        /// </summary>
        void set_92_PersonPicture_Contact(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).Contact = (global::Windows.ApplicationModel.Contacts.Contact)Value;
        }
        object? get_93_PersonPicture_Initials(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).Initials;
        }
        void set_93_PersonPicture_Initials(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).Initials = (global::System.String)Value;
        }
        object? get_94_PersonPicture_IsGroup(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).IsGroup;
        }
        void set_94_PersonPicture_IsGroup(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).IsGroup = (global::System.Boolean)Value;
        }
        object? get_95_PersonPicture_PreferSmallImage(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).PreferSmallImage;
        }
        void set_95_PersonPicture_PreferSmallImage(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).PreferSmallImage = (global::System.Boolean)Value;
        }
        object? get_96_PersonPicture_ProfilePicture(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).ProfilePicture;
        }
        void set_96_PersonPicture_ProfilePicture(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).ProfilePicture = (global::Microsoft.UI.Xaml.Media.ImageSource)Value;
        }
        /// <summary>
        /// Getter only, with no set_97 counterpart, so this value can be read from markup but never
        /// assigned.
        /// </summary>
        object? get_97_PersonPicture_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.PersonPicture)instance).TemplateSettings;
        }
        object? get_98_Expander_Header(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.Expander)instance).Header;
        }
        /// <summary>
        /// Header is typed object, so the cast accepts any value, null included, and cannot fail.
        /// </summary>
        void set_98_Expander_Header(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.Expander)instance).Header = (global::System.Object)Value;
        }
        object? get_99_Expander_ExpandDirection(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.Expander)instance).ExpandDirection;
        }
        void set_99_Expander_ExpandDirection(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.Expander)instance).ExpandDirection = (global::Microsoft.UI.Xaml.Controls.ExpandDirection)Value;
        }
        object? get_100_Expander_HeaderTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.Expander)instance).HeaderTemplate;
        }
        void set_100_Expander_HeaderTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.Expander)instance).HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        object? get_101_Expander_HeaderTemplateSelector(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.Expander)instance).HeaderTemplateSelector;
        }
        /// <summary>
        /// The value must be a DataTemplateSelector or a subclass of it, or null.
        /// </summary>
        void set_101_Expander_HeaderTemplateSelector(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.Expander)instance).HeaderTemplateSelector = (global::Microsoft.UI.Xaml.Controls.DataTemplateSelector)Value;
        }
        object? get_102_Expander_IsExpanded(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.Expander)instance).IsExpanded;
        }
        /// <summary>
        /// Boolean unboxing: a boxed bool passes, while the string "True" or null fails. Text must
        /// be converted to bool before it reaches this setter.
        /// </summary>
        void set_102_Expander_IsExpanded(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.Expander)instance).IsExpanded = (global::System.Boolean)Value;
        }
        object? get_103_Expander_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.Expander)instance).TemplateSettings;
        }
        /// <summary>
        /// ProgressRing values arrive as boxed Boolean and Double; each setter below unboxes the
        /// exact type it expects.
        /// </summary>
        object? get_104_ProgressRing_IsActive(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsActive;
        }
        void set_104_ProgressRing_IsActive(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsActive = (global::System.Boolean)Value;
        }
        object? get_105_ProgressRing_IsIndeterminate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsIndeterminate;
        }
        void set_105_ProgressRing_IsIndeterminate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsIndeterminate = (global::System.Boolean)Value;
        }
        object? get_106_ProgressRing_Maximum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Maximum;
        }
        void set_106_ProgressRing_Maximum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Maximum = (global::System.Double)Value;
        }
        object? get_107_ProgressRing_Minimum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Minimum;
        }
        void set_107_ProgressRing_Minimum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Minimum = (global::System.Double)Value;
        }
        /// <summary>
        /// Getter only, like the other TemplateSettings readers get_97 and get_103.
        /// </summary>
        object? get_108_ProgressRing_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).TemplateSettings;
        }
        object? get_109_ProgressRing_Value(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Value;
        }
        void set_109_ProgressRing_Value(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Value = (global::System.Double)Value;
        }
        object? get_110_NumberBox_Header(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Header;
        }
        void set_110_NumberBox_Header(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Header = (global::System.Object)Value;
        }
        object? get_111_NumberBox_Description(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Description;
        }
        void set_111_NumberBox_Description(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Description = (global::System.Object)Value;
        }
        object? get_112_NumberBox_SpinButtonPlacementMode(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SpinButtonPlacementMode;
        }
        void set_112_NumberBox_SpinButtonPlacementMode(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SpinButtonPlacementMode = (global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode)Value;
        }
        object? get_113_NumberBox_Minimum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Minimum;
        }
        void set_113_NumberBox_Minimum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Minimum = (global::System.Double)Value;
        }
        object? get_114_NumberBox_Value(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Value;
        }
        /// <summary>
        /// Value is a Double, so an integer typed into markup must arrive as a boxed Double, such
        /// as 5.0, for this unboxing to succeed.
        /// </summary>
        void set_114_NumberBox_Value(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Value = (global::System.Double)Value;
        }
        object? get_115_NumberBox_AcceptsExpression(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).AcceptsExpression;
        }
        void set_115_NumberBox_AcceptsExpression(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).AcceptsExpression = (global::System.Boolean)Value;
        }
        object? get_116_NumberBox_HeaderTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).HeaderTemplate;
        }
        void set_116_NumberBox_HeaderTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        object? get_117_NumberBox_IsWrapEnabled(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).IsWrapEnabled;
        }
        void set_117_NumberBox_IsWrapEnabled(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).IsWrapEnabled = (global::System.Boolean)Value;
        }
        object? get_118_NumberBox_LargeChange(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).LargeChange;
        }
        void set_118_NumberBox_LargeChange(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).LargeChange = (global::System.Double)Value;
        }
        object? get_119_NumberBox_Maximum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Maximum;
        }
        void set_119_NumberBox_Maximum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Maximum = (global::System.Double)Value;
        }
        object? get_120_NumberBox_NumberFormatter(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).NumberFormatter;
        }
        /// <summary>
        /// An interface cast: any object that implements INumberFormatter2 is accepted, and null
        /// passes as well.
        /// </summary>
        void set_120_NumberBox_NumberFormatter(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).NumberFormatter = (global::Windows.Globalization.NumberFormatting.INumberFormatter2)Value;
        }
        object? get_121_NumberBox_PlaceholderText(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).PlaceholderText;
        }
        void set_121_NumberBox_PlaceholderText(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).PlaceholderText = (global::System.String)Value;
        }
        object? get_122_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).PreventKeyboardDisplayOnProgrammaticFocus;
        }
        void set_122_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).PreventKeyboardDisplayOnProgrammaticFocus = (global::System.Boolean)Value;
        }
        object? get_123_NumberBox_SelectionFlyout(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SelectionFlyout;
        }
        void set_123_NumberBox_SelectionFlyout(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SelectionFlyout = (global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase)Value;
        }
        object? get_124_NumberBox_SelectionHighlightColor(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SelectionHighlightColor;
        }
        /// <summary>
        /// The cast is to SolidColorBrush, not to Brush. Another Brush subclass, such as a gradient
        /// brush, throws InvalidCastException even though the property belongs to a brush family.
        /// </summary>
        void set_124_NumberBox_SelectionHighlightColor(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SelectionHighlightColor = (global::Microsoft.UI.Xaml.Media.SolidColorBrush)Value;
        }
        object? get_125_NumberBox_SmallChange(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SmallChange;
        }
        void set_125_NumberBox_SmallChange(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).SmallChange = (global::System.Double)Value;
        }
        object? get_126_NumberBox_Text(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Text;
        }
        void set_126_NumberBox_Text(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).Text = (global::System.String)Value;
        }
        object? get_127_NumberBox_TextReadingOrder(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).TextReadingOrder;
        }
        void set_127_NumberBox_TextReadingOrder(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).TextReadingOrder = (global::Microsoft.UI.Xaml.TextReadingOrder)Value;
        }
        object? get_128_NumberBox_ValidationMode(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).ValidationMode;
        }
        void set_128_NumberBox_ValidationMode(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NumberBox)instance).ValidationMode = (global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode)Value;
        }
        /// <summary>
        /// The cast presents Items as IList&lt;object&gt;, the interface at index 17. That
        /// description carries the CollectionAdd used when RadioButtons content is added, and there
        /// is no setter because the list is filled in place.
        /// </summary>
        object? get_129_RadioButtons_Items(object instance)
        {
            return (global::System.Collections.Generic.IList<object>)((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).Items;
        }
        object? get_130_RadioButtons_MaxColumns(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).MaxColumns;
        }
        void set_130_RadioButtons_MaxColumns(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).MaxColumns = (global::System.Int32)Value;
        }
        object? get_131_RadioButtons_SelectedIndex(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).SelectedIndex;
        }
        void set_131_RadioButtons_SelectedIndex(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).SelectedIndex = (global::System.Int32)Value;
        }
        object? get_132_RadioButtons_Header(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).Header;
        }
        void set_132_RadioButtons_Header(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).Header = (global::System.Object)Value;
        }
        object? get_133_RadioButtons_HeaderTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).HeaderTemplate;
        }
        void set_133_RadioButtons_HeaderTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).HeaderTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }
        object? get_134_RadioButtons_ItemTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).ItemTemplate;
        }
        /// <summary>
        /// ItemTemplate is typed object, so any value is accepted here without a failing cast.
        /// </summary>
        void set_134_RadioButtons_ItemTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).ItemTemplate = (global::System.Object)Value;
        }
        object? get_135_RadioButtons_ItemsSource(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).ItemsSource;
        }
        /// <summary>
        /// ItemsSource takes any object; whether it can be enumerated is left to the control.
        /// </summary>
        void set_135_RadioButtons_ItemsSource(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).ItemsSource = (global::System.Object)Value;
        }
        object? get_136_RadioButtons_SelectedItem(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).SelectedItem;
        }
        void set_136_RadioButtons_SelectedItem(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.RadioButtons)instance).SelectedItem = (global::System.Object)Value;
        }
        /// <summary>
        /// get_137 to get_180 each read one property of MainWindow. None of them has a set_
        /// counterpart, so markup can read these values, for example to bind to them, but cannot
        /// assign them.
        /// </summary>
        object? get_137_MainWindow_Account(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Account;
        }
        object? get_138_MainWindow_Backup(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Backup;
        }
        object? get_139_MainWindow_BarcodeLabels(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).BarcodeLabels;
        }
        object? get_140_MainWindow_Categories(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Categories;
        }
        object? get_141_MainWindow_Units(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Units;
        }
        object? get_142_MainWindow_Debts(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Debts;
        }
        object? get_143_MainWindow_Devices(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Devices;
        }
        object? get_144_MainWindow_ExpenseCategories(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).ExpenseCategories;
        }
        object? get_145_MainWindow_Expenses(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Expenses;
        }
        object? get_146_MainWindow_Inventory(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Inventory;
        }
        object? get_147_MainWindow_Loyalty(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Loyalty;
        }
        object? get_148_MainWindow_Notifications(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Notifications;
        }
        object? get_149_MainWindow_Plans(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Plans;
        }
        object? get_150_MainWindow_ProductImport(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).ProductImport;
        }
        object? get_151_MainWindow_PurchaseReturns(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).PurchaseReturns;
        }
        object? get_152_MainWindow_Suppliers(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Suppliers;
        }
        object? get_153_MainWindow_Purchases(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Purchases;
        }
        object? get_154_MainWindow_Reports(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Reports;
        }
        object? get_155_MainWindow_Quotations(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Quotations;
        }
        object? get_156_MainWindow_Reorder(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Reorder;
        }
        object? get_157_MainWindow_StockAdjustments(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).StockAdjustments;
        }
        object? get_158_MainWindow_Returns(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Returns;
        }
        object? get_159_MainWindow_Settings(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Settings;
        }
        object? get_160_MainWindow_ShiftHistory(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).ShiftHistory;
        }
        object? get_161_MainWindow_Customers(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Customers;
        }
        object? get_162_MainWindow_Taxes(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Taxes;
        }
        object? get_163_MainWindow_PaymentMethods(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).PaymentMethods;
        }
        object? get_164_MainWindow_Shops(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Shops;
        }
        object? get_165_MainWindow_StockCounts(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).StockCounts;
        }
        object? get_166_MainWindow_Toasts(object instance)
        {
            // Returns the Toasts property as object. Its type's description is index 20, which
            // markup cannot construct.
            return ((global::Ixvinix.Windows.MainWindow)instance).Toasts;
        }
        object? get_167_MainWindow_Transfers(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Transfers;
        }
        object? get_168_MainWindow_Trash(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Trash;
        }
        object? get_169_MainWindow_Wakala(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Wakala;
        }
        object? get_170_MainWindow_Welcome(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Welcome;
        }
        object? get_171_MainWindow_Shell(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Shell;
        }
        object? get_172_MainWindow_Access(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Access;
        }
        object? get_173_MainWindow_Updates(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Updates;
        }
        object? get_174_MainWindow_Catalogue(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Catalogue;
        }
        object? get_175_MainWindow_Dashboard(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Dashboard;
        }
        object? get_176_MainWindow_Login(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Login;
        }
        object? get_177_MainWindow_Editor(object instance)
        {
            // Reads the Editor property as it stands; the value is returned boxed as object,
            // whatever its declared type.
            return ((global::Ixvinix.Windows.MainWindow)instance).Editor;
        }
        object? get_178_MainWindow_Sell(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Sell;
        }
        object? get_179_MainWindow_Shift(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).Shift;
        }
        /// <summary>
        /// The last MainWindow reader. Like the others, a non-MainWindow instance throws
        /// InvalidCastException at the cast.
        /// </summary>
        object? get_180_MainWindow_History(object instance)
        {
            return ((global::Ixvinix.Windows.MainWindow)instance).History;
        }
        /// <summary>
        /// The cast presents Children as the IList&lt;TreeViewNode&gt; that index 18 describes, so
        /// child nodes are added through VectorAdd_IList_TreeViewNode.
        /// </summary>
        object? get_181_TreeViewNode_Children(object instance)
        {
            return (global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Children;
        }
        object? get_182_TreeViewNode_Content(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Content;
        }
        /// <summary>
        /// Content is typed object, so every value is accepted, null included.
        /// </summary>
        void set_182_TreeViewNode_Content(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Content = (global::System.Object)Value;
        }
        /// <summary>
        /// Depth and HasChildren have no setters; they are read as boxed values only.
        /// </summary>
        object? get_183_TreeViewNode_Depth(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Depth;
        }
        object? get_184_TreeViewNode_HasChildren(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).HasChildren;
        }
        object? get_185_TreeViewNode_HasUnrealizedChildren(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).HasUnrealizedChildren;
        }
        /// <summary>
        /// HasUnrealizedChildren is one of the few TreeViewNode members that can be both read and
        /// written here.
        /// </summary>
        void set_185_TreeViewNode_HasUnrealizedChildren(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).HasUnrealizedChildren = (global::System.Boolean)Value;
        }
        object? get_186_TreeViewNode_IsExpanded(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).IsExpanded;
        }
        void set_186_TreeViewNode_IsExpanded(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).IsExpanded = (global::System.Boolean)Value;
        }
        object? get_187_TreeViewNode_Parent(object instance)
        {
            // Parent has only a getter; the value is returned as object and may be null.
            return ((global::Microsoft.UI.Xaml.Controls.TreeViewNode)instance).Parent;
        }
    }

    /// <summary>
    /// A type that the framework itself describes: this table gives only its name and run-time type.
    /// </summary>
    internal partial class XamlSystemBaseType : global::Microsoft.UI.Xaml.Markup.IXamlType
    {
        /// <summary>
        /// Set once by the constructor. It is the text that the provider's caches and lookups use
        /// as the key for this type.
        /// </summary>
        private readonly string _fullName;
        /// <summary>
        /// Used by RunInitializer and CreateFromString. It is never replaced after construction.
        /// </summary>
        private readonly global::System.Type _underlyingType;

        /// <summary>
        /// Only the default case of CreateXamlType and the XamlUserType constructor call this.
        /// Neither argument is checked for null.
        /// </summary>
        public XamlSystemBaseType(string fullName, global::System.Type underlyingType)
        {
            _fullName = fullName;
            _underlyingType = underlyingType;
        }

        public string FullName => _fullName;

        public global::System.Type UnderlyingType => _underlyingType;

        /// <summary>
        /// The framework's own types start a chain with no described base, so walking BaseType
        /// stops here.
        /// </summary>
        public virtual global::Microsoft.UI.Xaml.Markup.IXamlType? BaseType => null;

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlType? BoxedType => null;

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlMember? ContentProperty => null;

        /// <summary>
        /// No members are described for framework types, so every name yields null.
        /// </summary>
        public virtual global::Microsoft.UI.Xaml.Markup.IXamlMember? GetMember(string name) => null;

        public virtual bool IsArray => false;

        public virtual bool IsCollection => false;

        /// <summary>
        /// These flags all default to false. XamlUserType recomputes IsCollection, IsConstructible
        /// and IsDictionary from its adders and Activator.
        /// </summary>
        public virtual bool IsConstructible => false;

        public virtual bool IsDictionary => false;

        public virtual bool IsMarkupExtension => false;

        public virtual bool IsBindable => false;

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlType? ItemType => null;

        public virtual global::Microsoft.UI.Xaml.Markup.IXamlType? KeyType => null;

        /// <summary>
        /// Reached for every system type, and from XamlUserType when it has no Activator or its
        /// Activator returns null. The message names the type.
        /// </summary>
        public virtual object ActivateInstance() => throw new global::System.InvalidOperationException(FullName + " cannot be created from this type information.");

        /// <summary>
        /// Reached when a dictionary add is requested for a type that has no DictionaryAdd.
        /// </summary>
        public virtual void AddToMap(object instance, object key, object value) => throw new global::System.InvalidOperationException(FullName + " is not a dictionary.");

        /// <summary>
        /// Reached when a collection add is requested for a type that has no CollectionAdd.
        /// </summary>
        public virtual void AddToVector(object instance, object value) => throw new global::System.InvalidOperationException(FullName + " is not a collection.");

        /// <summary>
        /// RuntimeHelpers.RunClassConstructor runs the type's static constructor if it has not run
        /// yet. It does nothing more for a type without one or with one that has already run.
        /// </summary>
        public void RunInitializer() => global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(UnderlyingType.TypeHandle);

        /// <summary>
        /// An enumeration takes a member name, names joined by commas, or a number; any other type
        /// has no conversion from markup text here.
        /// </summary>
        public object CreateFromString(string input) =>
            UnderlyingType.IsEnum ? global::System.Enum.Parse(UnderlyingType, input) : throw new global::System.ArgumentException(input, FullName);
    }

    /// <summary>
    /// A type that this table describes: its base type, how it is created, what it collects, and its
    /// members, which come from <see cref="XamlTypeInfoProvider.GetMemberByLongName"/>.
    /// </summary>
    internal partial class XamlUserType : global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlSystemBaseType, global::Microsoft.UI.Xaml.Markup.IXamlType
    {
        /// <summary>
        /// The provider that created this type. Later base, item, key and member lookups go back
        /// through its caches.
        /// </summary>
        private readonly global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlTypeInfoProvider _provider;
        /// <summary>
        /// Resolved when this type is built, before it is cached, so the base chain exists before
        /// the derived type is handed out.
        /// </summary>
        private readonly global::Microsoft.UI.Xaml.Markup.IXamlType? _baseType;
        /// <summary>
        /// These three names stay null unless a Set method is called; a null name resolves to null
        /// through the provider's empty-name check.
        /// </summary>
        private string? _contentPropertyName;
        private string? _itemTypeName;
        private string? _keyTypeName;

        /// <summary>
        /// The base is passed in already resolved. It may be null, as for the two IList cases.
        /// </summary>
        public XamlUserType(global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlTypeInfoProvider provider, string fullName, global::System.Type fullType, global::Microsoft.UI.Xaml.Markup.IXamlType? baseType)
            : base(fullName, fullType)
        {
            _provider = provider;
            _baseType = baseType;
        }

        /// <summary>
        /// Its presence alone decides IsConstructible. CreateXamlType assigns it either directly or
        /// with an object initializer.
        /// </summary>
        public global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Activator? Activator { get; set; }

        /// <summary>
        /// Non-null only for indices 17 and 18. That makes those two the only described
        /// collections.
        /// </summary>
        public global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.AddToCollection? CollectionAdd { get; set; }

        /// <summary>
        /// Non-null only for index 0, XamlControlsResources, the only described dictionary.
        /// </summary>
        public global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.AddToDictionary? DictionaryAdd { get; set; }

        public override global::Microsoft.UI.Xaml.Markup.IXamlType? BaseType => _baseType;

        /// <summary>
        /// Resolved on each read; after the first read the provider's member cache answers. It is
        /// null when no content property name was set.
        /// </summary>
        public override global::Microsoft.UI.Xaml.Markup.IXamlMember? ContentProperty => _provider.GetMemberByLongName(_contentPropertyName);

        /// <summary>
        /// Builds a long name from this type's own full name, so "Value" on NumberBox becomes
        /// "Microsoft.UI.Xaml.Controls.NumberBox.Value". Base types are not searched, so a member
        /// is found only under this exact type's name.
        /// </summary>
        public override global::Microsoft.UI.Xaml.Markup.IXamlMember? GetMember(string name) => _provider.GetMemberByLongName(FullName + "." + name);

        /// <summary>
        /// These three flags follow the delegates. Setting an adder or Activator in CreateXamlType
        /// is what turns the flag on.
        /// </summary>
        public override bool IsCollection => CollectionAdd != null;

        public override bool IsConstructible => Activator != null;

        public override bool IsDictionary => DictionaryAdd != null;

        /// <summary>
        /// ItemType and KeyType resolve their names through the provider. For index 0, both
        /// "Object" names give index 78.
        /// </summary>
        public override global::Microsoft.UI.Xaml.Markup.IXamlType? ItemType => _provider.GetXamlTypeByName(_itemTypeName);

        public override global::Microsoft.UI.Xaml.Markup.IXamlType? KeyType => _provider.GetXamlTypeByName(_keyTypeName);

        /// <summary>
        /// If Activator is missing or returns null, the base method throws
        /// InvalidOperationException. A created instance is returned as object.
        /// </summary>
        public override object ActivateInstance() => Activator?.Invoke() ?? base.ActivateInstance();

        public override void AddToMap(object instance, object key, object value)
        {
            // Without an adder, this delegates to the base method, which throws
            // InvalidOperationException naming the type.
            if (DictionaryAdd == null)
            {
                base.AddToMap(instance, key, value);
                return;
            }
            // The adder receives the instance, key and value unchanged. For index 0 that is
            // MapAdd_XamlControlsResources.
            DictionaryAdd(instance, key, value);
        }

        public override void AddToVector(object instance, object value)
        {
            // Without an adder, the base method throws, as it does for every described type except
            // indices 17 and 18.
            if (CollectionAdd == null)
            {
                base.AddToVector(instance, value);
                return;
            }
            // The adder casts the instance to the collection interface, so a wrong instance fails
            // with InvalidCastException there.
            CollectionAdd(instance, value);
        }

        /// <summary>
        /// Each setter stores the name only. Nothing is resolved until ContentProperty, ItemType or
        /// KeyType is read.
        /// </summary>
        public void SetContentPropertyName(string contentPropertyName) => _contentPropertyName = contentPropertyName;

        public void SetItemTypeName(string itemTypeName) => _itemTypeName = itemTypeName;

        public void SetKeyTypeName(string keyTypeName) => _keyTypeName = keyTypeName;
    }

    /// <summary>
    /// A member of a described type: its name, its type by name, and the getter and setter that
    /// reach it on an instance.
    /// </summary>
    internal partial class XamlMember : global::Microsoft.UI.Xaml.Markup.IXamlMember
    {
        private readonly global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlTypeInfoProvider _provider;
        /// <summary>
        /// The bare member name that GetValue and SetValue put in their messages.
        /// </summary>
        private readonly string _name;
        /// <summary>
        /// A full type name that Type resolves through the provider, so it must use the same
        /// spelling as the name table.
        /// </summary>
        private readonly string _typeName;
        /// <summary>
        /// Both flags start false. The Set methods can turn them on, but nothing here turns them
        /// off again.
        /// </summary>
        private bool _isDependencyProperty;
        private bool _isReadOnly;

        /// <summary>
        /// Getter and Setter are assigned after construction; until then, GetValue and SetValue
        /// throw.
        /// </summary>
        public XamlMember(global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlTypeInfoProvider provider, string name, string typeName)
        {
            _provider = provider;
            _name = name;
            _typeName = typeName;
        }

        public string Name => _name;

        /// <summary>
        /// Resolved on each read through the cached name lookup. It is null when neither the table
        /// nor the fallback knows the name.
        /// </summary>
        public global::Microsoft.UI.Xaml.Markup.IXamlType? Type => _provider.GetXamlTypeByName(_typeName);

        /// <summary>None of the described members is attached, so none has a target type.</summary>
        public global::Microsoft.UI.Xaml.Markup.IXamlType? TargetType => null;

        /// <summary>
        /// Always false, which agrees with TargetType being null.
        /// </summary>
        public bool IsAttachable => false;

        public bool IsDependencyProperty => _isDependencyProperty;

        public bool IsReadOnly => _isReadOnly;

        /// <summary>
        /// Getter and Setter take the untyped form of the get_ and set_ methods above; each casts
        /// the instance and value itself.
        /// </summary>
        public global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter? Getter { get; set; }

        public global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter? Setter { get; set; }

        /// <summary>
        /// These setters raise the flags only; they do not check the member against the real
        /// property.
        /// </summary>
        public void SetIsDependencyProperty() => _isDependencyProperty = true;

        public void SetIsReadOnly() => _isReadOnly = true;

        /// <summary>
        /// With no Getter, this throws InvalidOperationException that names the member. Otherwise
        /// it returns the getter's result, boxed for value types.
        /// </summary>
        public object? GetValue(object instance) =>
            Getter != null ? Getter(instance) : throw new global::System.InvalidOperationException("GetValue: " + _name + " has no getter.");

        public void SetValue(object instance, object? value)
        {
            // Whether a write is allowed depends only on whether a Setter is present. The
            // IsReadOnly flag is not consulted on this path.
            if (Setter == null)
            {
                throw new global::System.InvalidOperationException("SetValue: " + _name + " is read-only.");
            }
            // The value is passed through unconverted. The setter's cast decides what is accepted,
            // for example a boxed Double and never an Int32 for NumberBox.Value.
            Setter(instance, value);
        }
    }
}

#pragma warning restore 1591
