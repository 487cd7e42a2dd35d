/*
 * Relays change notifications from the window's view-model objects into the
 * MainWindow_obj1_Bindings object that feeds the window's bindings. For each source (sale history,
 * its Sales list, units, access, payment methods, taxes and customers) a cache field holds the one
 * instance this tracker is subscribed to, and the matching UpdateChildListeners_* method moves
 * that subscription when a different instance, or null, is passed in. When a source raises
 * PropertyChanged, the matching handler asks TryGetBindingObject for the bindings object, reads
 * the named property (or every tracked property when the name is null or empty), passes the value
 * to the matching Update_* method with DATA_CHANGED, and then calls CompleteUpdate once. If no
 * bindings object is returned, the event is dropped without any call. Changes on the Sales list
 * skip per-property routing and only trigger CompleteUpdate.
 */
#pragma warning disable 169  // CS0169: The field '...' is never used
#pragma warning disable 219  // CS0219: The variable '...' is assigned but its value is never used
#pragma warning disable 414  // CS0414: The field '...' is assigned an initial value, but it is never used
#nullable enable
namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, global::Ixvinix.Windows.MainWindow.IMainWindow_Bindings
        {
            private partial class MainWindow_obj1_BindingsTracking
            {

                /// <summary>
                /// The SaleHistoryViewModel that PropertyChanged_History is currently attached to,
                /// or null when nothing is attached. Only UpdateChildListeners_History writes this
                /// field, and it sets the field in the same step that adds or removes the handler,
                /// so the field always names the instance whose event is hooked.
                /// </summary>
                private global::Ixvinix.Windows.ViewModels.SaleHistoryViewModel? cache_History = default;
                /// <summary>
                /// The IncrementalSaleHistory currently watched through two events at once,
                /// PropertyChanged and CollectionChanged. UpdateChildListeners_History_Sales always
                /// adds and removes both handlers as a pair, so a non-null value here means both
                /// are attached.
                /// </summary>
                private global::Ixvinix.Windows.ViewModels.IncrementalSaleHistory? cache_History_Sales = default;
                /// <summary>
                /// The UnitsViewModel whose PropertyChanged event is routed to
                /// PropertyChanged_Units, or null when none is. It is kept so the old handler can
                /// be removed before a new instance is hooked.
                /// </summary>
                private global::Ixvinix.Windows.ViewModels.UnitsViewModel? cache_Units = default;
                /// <summary>
                /// The Access object whose PropertyChanged event is routed to
                /// PropertyChanged_Access, or null. Only its Session property is relayed by that
                /// handler.
                /// </summary>
                private global::Ixvinix.Windows.ViewModels.Access? cache_Access = default;
                /// <summary>
                /// The PaymentMethodsViewModel currently hooked to PropertyChanged_PaymentMethods,
                /// or null. It is written only by UpdateChildListeners_PaymentMethods.
                /// </summary>
                private global::Ixvinix.Windows.ViewModels.PaymentMethodsViewModel? cache_PaymentMethods = default;
                /// <summary>
                /// The TaxesViewModel currently hooked to PropertyChanged_Taxes, or null. It is
                /// written only by UpdateChildListeners_Taxes.
                /// </summary>
                private global::Ixvinix.Windows.ViewModels.TaxesViewModel? cache_Taxes = default;
                /// <summary>
                /// The CustomersViewModel currently hooked to PropertyChanged_Customers, or null.
                /// It is written only by UpdateChildListeners_Customers.
                /// </summary>
                private global::Ixvinix.Windows.ViewModels.CustomersViewModel? cache_Customers = default;


                /// <summary>
                /// Handles PropertyChanged from the sale history view model. It maps the changed
                /// property name to one Update_History_* call that receives the fresh value read
                /// from the sender. A null or empty name is handled by re-reading all thirty-two
                /// tracked properties. Every path that finds a bindings object ends with a single
                /// CompleteUpdate call.
                /// </summary>
                public void PropertyChanged_History(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // TryGetBindingObject can return null. In that case the whole handler is
                    // skipped, including CompleteUpdate, so an event that arrives when no bindings
                    // object is available has no effect.
                    MainWindow_obj1_Bindings? bindingsBase = this.TryGetBindingObject();
                    if (bindingsBase != null)
                    {
                        // By the INotifyPropertyChanged convention, PropertyName can be null or
                        // empty. That value means "all properties changed" rather than naming a
                        // single property.
                        string? propName = e.PropertyName;
                        // The as cast yields null when the sender is null or not a
                        // SaleHistoryViewModel. Every Update call below is guarded by a null
                        // check, so such an event reaches only the final CompleteUpdate.
                        global::Ixvinix.Windows.ViewModels.SaleHistoryViewModel? typedSender = sender as global::Ixvinix.Windows.ViewModels.SaleHistoryViewModel;
                        // For a null or empty name, all tracked properties are refreshed at once.
                        // Any property added to the switch below also has to be added to this
                        // list, or a blanket notification will leave it stale.
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (typedSender != null)
                            {
                                // The values are read straight from the sender's getters in this
                                // fixed order, one call per property. For example, a
                                // PropertyChangedEventArgs with an empty name produces thirty-two
                                // Update_History_* calls here, followed by one CompleteUpdate.
                                bindingsBase.Update_History_HasSelection(typedSender.HasSelection, DATA_CHANGED);
                                bindingsBase.Update_History_LockedText(typedSender.LockedText, DATA_CHANGED);
                                bindingsBase.Update_History_IsCancelled(typedSender.IsCancelled, DATA_CHANGED);
                                bindingsBase.Update_History_HasDiscount(typedSender.HasDiscount, DATA_CHANGED);
                                bindingsBase.Update_History_HasTax(typedSender.HasTax, DATA_CHANGED);
                                bindingsBase.Update_History_HasBalance(typedSender.HasBalance, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptDue(typedSender.ReceiptDue, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptPaid(typedSender.ReceiptPaid, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptTotal(typedSender.ReceiptTotal, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptTaxLabel(typedSender.ReceiptTaxLabel, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptTax(typedSender.ReceiptTax, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptDiscount(typedSender.ReceiptDiscount, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptSubtotal(typedSender.ReceiptSubtotal, DATA_CHANGED);
                                bindingsBase.Update_History_CancelNote(typedSender.CancelNote, DATA_CHANGED);
                                bindingsBase.Update_History_CanEdit(typedSender.CanEdit, DATA_CHANGED);
                                bindingsBase.Update_History_CanCancel(typedSender.CanCancel, DATA_CHANGED);
                                bindingsBase.Update_History_CanMoveDate(typedSender.CanMoveDate, DATA_CHANGED);
                                bindingsBase.Update_History_CanDelete(typedSender.CanDelete, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptReference(typedSender.ReceiptReference, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptIssuedAt(typedSender.ReceiptIssuedAt, DATA_CHANGED);
                                bindingsBase.Update_History_ReceiptCustomer(typedSender.ReceiptCustomer, DATA_CHANGED);
                                // This passes the Sales list object itself, not its items. Changes
                                // inside the list only reach the bindings through the separate
                                // handlers on IncrementalSaleHistory, after
                                // UpdateChildListeners_History_Sales has attached them.
                                bindingsBase.Update_History_Sales(typedSender.Sales, DATA_CHANGED);
                                bindingsBase.Update_History_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                                bindingsBase.Update_History_SortBy(typedSender.SortBy, DATA_CHANGED);
                                bindingsBase.Update_History_SearchTerm(typedSender.SearchTerm, DATA_CHANGED);
                                bindingsBase.Update_History_SelectedTender(typedSender.SelectedTender, DATA_CHANGED);
                                bindingsBase.Update_History_Status(typedSender.Status, DATA_CHANGED);
                                bindingsBase.Update_History_Period(typedSender.Period, DATA_CHANGED);
                                bindingsBase.Update_History_TotalCountText(typedSender.TotalCountText, DATA_CHANGED);
                                bindingsBase.Update_History_TotalAmountText(typedSender.TotalAmountText, DATA_CHANGED);
                                bindingsBase.Update_History_ChangeText(typedSender.ChangeText, DATA_CHANGED);
                                bindingsBase.Update_History_AverageText(typedSender.AverageText, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            // A C# string switch compares whole strings, ordinally and
                            // case-sensitively. A label must spell the view-model property exactly
                            // as it is raised, or the event falls to default. At most one case
                            // runs for each event.
                            switch (propName)
                            {
                                // Example: a PropertyChanged with name "HasSelection" from a
                                // SaleHistoryViewModel leads to exactly one
                                // Update_History_HasSelection call carrying the sender's current
                                // HasSelection value. CompleteUpdate then follows after the
                                // switch.
                                case "HasSelection":
                                    {
                                        // The sender can still fail the type test even though the
                                        // name matched. Each case therefore repeats the null guard
                                        // instead of relying on the earlier branch.
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_HasSelection(typedSender.HasSelection, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "LockedText":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_LockedText(typedSender.LockedText, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "IsCancelled":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_IsCancelled(typedSender.IsCancelled, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "HasDiscount":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_HasDiscount(typedSender.HasDiscount, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "HasTax":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_HasTax(typedSender.HasTax, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "HasBalance":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_HasBalance(typedSender.HasBalance, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptDue":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptDue(typedSender.ReceiptDue, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptPaid":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptPaid(typedSender.ReceiptPaid, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptTotal":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptTotal(typedSender.ReceiptTotal, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptTaxLabel":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptTaxLabel(typedSender.ReceiptTaxLabel, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptTax":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptTax(typedSender.ReceiptTax, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptDiscount":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptDiscount(typedSender.ReceiptDiscount, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptSubtotal":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptSubtotal(typedSender.ReceiptSubtotal, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "CancelNote":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_CancelNote(typedSender.CancelNote, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "CanEdit":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_CanEdit(typedSender.CanEdit, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "CanCancel":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_CanCancel(typedSender.CanCancel, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "CanMoveDate":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_CanMoveDate(typedSender.CanMoveDate, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "CanDelete":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_CanDelete(typedSender.CanDelete, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptReference":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptReference(typedSender.ReceiptReference, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptIssuedAt":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptIssuedAt(typedSender.ReceiptIssuedAt, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ReceiptCustomer":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ReceiptCustomer(typedSender.ReceiptCustomer, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // "Sales" reports that the list instance was replaced, not that
                                // items changed. The new reference goes to Update_History_Sales.
                                case "Sales":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_Sales(typedSender.Sales, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // "StatusMessage" and "Status" are separate labels. Because the
                                // switch matches whole strings, an event for one never triggers
                                // the other's update.
                                case "StatusMessage":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "SortBy":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_SortBy(typedSender.SortBy, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "SearchTerm":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_SearchTerm(typedSender.SearchTerm, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "SelectedTender":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_SelectedTender(typedSender.SelectedTender, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // This label matches only the exact name "Status". An event named
                                // "StatusMessage" is handled by its own case above.
                                case "Status":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_Status(typedSender.Status, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // Period is forwarded with no conversion here. Any formatting or
                                // conversion is left to Update_History_Period.
                                case "Period":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_Period(typedSender.Period, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "TotalCountText":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_TotalCountText(typedSender.TotalCountText, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "TotalAmountText":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_TotalAmountText(typedSender.TotalAmountText, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "ChangeText":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_ChangeText(typedSender.ChangeText, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "AverageText":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_History_AverageText(typedSender.AverageText, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // Names that are not listed, such as properties the window does
                                // not read or misspelled names, make no Update call. Control still
                                // continues to CompleteUpdate below.
                                default:
                                    break;
                            }
                        }

                        // CompleteUpdate runs once per event, whichever branch ran and even when
                        // no Update call was made. This holds as long as a bindings object exists.
                        bindingsBase.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Moves the PropertyChanged subscription from the cached SaleHistoryViewModel to
                /// obj. Passing the cached instance again does nothing. Passing null only detaches
                /// the old one, so the tracker holds at most one subscription for this source.
                /// </summary>
                public void UpdateChildListeners_History(global::Ixvinix.Windows.ViewModels.SaleHistoryViewModel? obj)
                {
                    // Skipping the work when the object is unchanged prevents a second += on the
                    // same instance. A second subscription would make each of its events run
                    // PropertyChanged_History twice.
                    if (obj != this.cache_History)
                    {
                        // The old instance is detached before anything else. Without this step it
                        // would keep calling this tracker after being replaced.
                        if (this.cache_History != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_History).PropertyChanged -= ((global::System.ComponentModel.PropertyChangedEventHandler)PropertyChanged_History);
                            // The cache is cleared before the new object is considered, so a null
                            // obj leaves the field null rather than pointing at an instance that
                            // is no longer hooked.
                            this.cache_History = null;
                        }

                        // A null obj stops here with nothing subscribed.
                        if (obj != null)
                        {
                            // The field is set to the new instance in the same step as the +=,
                            // which keeps the cache and the live subscription matching for the
                            // next call.
                            this.cache_History = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_History;
                        }
                    }
                }

                /// <summary>
                /// Any PropertyChanged from the Sales list, whatever its name or sender, triggers
                /// only CompleteUpdate. No value is read or passed to an Update method.
                /// </summary>
                public void PropertyChanged_History_Sales(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // As in the other handlers, nothing happens when no bindings object is
                    // returned.
                    MainWindow_obj1_Bindings? bindingsBase = this.TryGetBindingObject();
                    if (bindingsBase != null)
                    {
                        bindingsBase.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Handles CollectionChanged on the Sales list. The event args (action, old items
                /// and new items) are not inspected, so adds, removes, moves, replaces and resets
                /// all lead to the same single CompleteUpdate call.
                /// </summary>
                public void CollectionChanged_History_Sales(object? sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
                {
                    MainWindow_obj1_Bindings? bindingsBase = this.TryGetBindingObject();
                    if (bindingsBase != null)
                    {
                        bindingsBase.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Keeps both Sales list handlers attached to exactly one IncrementalSaleHistory.
                /// The object is used through two interfaces, INotifyPropertyChanged and
                /// INotifyCollectionChanged, so each swap removes two handlers and adds two.
                /// </summary>
                public void UpdateChildListeners_History_Sales(global::Ixvinix.Windows.ViewModels.IncrementalSaleHistory? obj)
                {
                    // Passing the same instance twice leaves everything as it is. This avoids
                    // doubled PropertyChanged and CollectionChanged handlers on that list.
                    if(obj != this.cache_History_Sales)
                    {
                        // Both handlers come off the old list before the cache is cleared.
                        // Delegate removal matches on target and method, so the new delegate
                        // instances built for -= still remove the ones added earlier.
                        if(this.cache_History_Sales != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_History_Sales).PropertyChanged -= ((global::System.ComponentModel.PropertyChangedEventHandler)PropertyChanged_History_Sales);
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)this.cache_History_Sales).CollectionChanged -= ((global::System.Collections.Specialized.NotifyCollectionChangedEventHandler)CollectionChanged_History_Sales);
                            // Clearing the field here means a null obj ends with no list tracked.
                            this.cache_History_Sales = null;
                        }

                        // Both subscriptions are attached only for a non-null list, so a null
                        // Sales value leaves the list unwatched until a real instance arrives.
                        if(obj != null)
                        {
                            // The field is set in the same step that both events are subscribed,
                            // so the next swap knows which list to detach.
                            this.cache_History_Sales = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_History_Sales;
                            ((global::System.Collections.Specialized.INotifyCollectionChanged)obj).CollectionChanged += CollectionChanged_History_Sales;
                        }
                    }
                }

                /// <summary>
                /// Handles PropertyChanged from the units view model in the same way as the history
                /// handler. The name is routed to one of fourteen Update_Units_* calls, and a null
                /// or empty name re-reads all of them. A single CompleteUpdate follows.
                /// </summary>
                public void PropertyChanged_Units(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // When no bindings object is returned, the event is ignored entirely.
                    MainWindow_obj1_Bindings? bindingsBase = this.TryGetBindingObject();
                    if (bindingsBase != null)
                    {
                        // A null or empty name is treated as a refresh of every property listed
                        // below.
                        string? propName = e.PropertyName;
                        // A sender of any other type becomes null here. Only CompleteUpdate then
                        // runs, because every Update call is guarded.
                        global::Ixvinix.Windows.ViewModels.UnitsViewModel? typedSender = sender as global::Ixvinix.Windows.ViewModels.UnitsViewModel;
                        // This is the refresh-all path for units. It has to stay in line with the
                        // switch cases below so that a blanket notification covers the same
                        // properties.
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (typedSender != null)
                            {
                                // For example, an event with a null PropertyName leads to fourteen
                                // Update_Units_* calls in this order, each with the current getter
                                // value, and then CompleteUpdate.
                                bindingsBase.Update_Units_SearchTerm(typedSender.SearchTerm, DATA_CHANGED);
                                bindingsBase.Update_Units_IsFormOpen(typedSender.IsFormOpen, DATA_CHANGED);
                                bindingsBase.Update_Units_FormTitle(typedSender.FormTitle, DATA_CHANGED);
                                bindingsBase.Update_Units_IsAdding(typedSender.IsAdding, DATA_CHANGED);
                                bindingsBase.Update_Units_NameChoice(typedSender.NameChoice, DATA_CHANGED);
                                bindingsBase.Update_Units_ShowsNameBox(typedSender.ShowsNameBox, DATA_CHANGED);
                                bindingsBase.Update_Units_FormName(typedSender.FormName, DATA_CHANGED);
                                bindingsBase.Update_Units_FormSymbol(typedSender.FormSymbol, DATA_CHANGED);
                                bindingsBase.Update_Units_FormType(typedSender.FormType, DATA_CHANGED);
                                bindingsBase.Update_Units_FormSplits(typedSender.FormSplits, DATA_CHANGED);
                                bindingsBase.Update_Units_FormActive(typedSender.FormActive, DATA_CHANGED);
                                bindingsBase.Update_Units_FormError(typedSender.FormError, DATA_CHANGED);
                                bindingsBase.Update_Units_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                                bindingsBase.Update_Units_CountText(typedSender.CountText, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            // The match is exact and case-sensitive. An event named "searchTerm"
                            // would go to default and update nothing.
                            switch (propName)
                            {
                                case "SearchTerm":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_SearchTerm(typedSender.SearchTerm, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "IsFormOpen":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_IsFormOpen(typedSender.IsFormOpen, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormTitle":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_FormTitle(typedSender.FormTitle, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "IsAdding":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_IsAdding(typedSender.IsAdding, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "NameChoice":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_NameChoice(typedSender.NameChoice, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // Example: when the view model raises "ShowsNameBox", only
                                // Update_Units_ShowsNameBox is called, with the sender's current
                                // ShowsNameBox value. Related properties such as NameChoice are
                                // not re-read unless they raise their own events.
                                case "ShowsNameBox":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_ShowsNameBox(typedSender.ShowsNameBox, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormName":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_FormName(typedSender.FormName, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormSymbol":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_FormSymbol(typedSender.FormSymbol, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormType":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_FormType(typedSender.FormType, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // FormSplits is passed through as the sender returns it. This
                                // handler does not parse or check it.
                                case "FormSplits":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_FormSplits(typedSender.FormSplits, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormActive":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_FormActive(typedSender.FormActive, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormError":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_FormError(typedSender.FormError, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // The same name appears in the other handlers. Routing depends on
                                // which handler the event reached, not on the name alone, so a
                                // units event named "StatusMessage" updates only the units status.
                                case "StatusMessage":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "CountText":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Units_CountText(typedSender.CountText, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // Unlisted names cause no Update call but still reach
                                // CompleteUpdate.
                                default:
                                    break;
                            }
                        }

                        // This is the single completion call for the units event, made on every
                        // branch once a bindings object exists.
                        bindingsBase.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Moves the units PropertyChanged subscription to obj. An unchanged instance is
                /// left alone, the old instance is detached, and a null obj leaves nothing
                /// attached.
                /// </summary>
                public void UpdateChildListeners_Units(global::Ixvinix.Windows.ViewModels.UnitsViewModel? obj)
                {
                    // Skipping identical instances avoids subscribing PropertyChanged_Units twice
                    // to one object.
                    if (obj != this.cache_Units)
                    {
                        // The handler is removed before the cache is reset, so the replaced view
                        // model no longer reaches this tracker.
                        if (this.cache_Units != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_Units).PropertyChanged -= ((global::System.ComponentModel.PropertyChangedEventHandler)PropertyChanged_Units);
                            // The cache stays null if obj turns out to be null.
                            this.cache_Units = null;
                        }

                        // Only a real instance is subscribed.
                        if (obj != null)
                        {
                            // The field and the += change together, so the next call can detach
                            // correctly.
                            this.cache_Units = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Units;
                        }
                    }
                }

                /// <summary>
                /// Handles PropertyChanged from Access. Session is its only tracked property, so an
                /// if is used instead of a switch. Both a blanket notification and a "Session"
                /// notification lead to the same single update.
                /// </summary>
                public void PropertyChanged_Access(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // No bindings object means no update and no CompleteUpdate.
                    MainWindow_obj1_Bindings? bindingsBase = this.TryGetBindingObject();
                    if (bindingsBase != null)
                    {
                        string? propName = e.PropertyName;
                        // A sender that is not an Access object yields null. The event then
                        // reaches only CompleteUpdate.
                        global::Ixvinix.Windows.ViewModels.Access? typedSender = sender as global::Ixvinix.Windows.ViewModels.Access;
                        // A null or empty name counts as "everything changed", which for Access
                        // means re-reading Session.
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (typedSender != null)
                            {
                                bindingsBase.Update_Access_Session(typedSender.Session, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            // The exact, case-sensitive name "Session" is the only one acted on.
                            // Any other name falls through to CompleteUpdate with no update.
                            if (propName == "Session")
                            {
                                if (typedSender != null)
                                {
                                    bindingsBase.Update_Access_Session(typedSender.Session, DATA_CHANGED);
                                }
                            }
                        }

                        // CompleteUpdate runs for every Access event once a bindings object
                        // exists, including events for names this handler ignores.
                        bindingsBase.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Keeps at most one Access object hooked to PropertyChanged_Access. It swaps the
                /// subscription when a different instance or null is passed.
                /// </summary>
                public void UpdateChildListeners_Access(global::Ixvinix.Windows.ViewModels.Access? obj)
                {
                    // Repeating the current instance changes nothing, which prevents a duplicate
                    // handler.
                    if (obj != this.cache_Access)
                    {
                        // The old Access object is unhooked first, so its later Session changes no
                        // longer reach the bindings.
                        if (this.cache_Access != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_Access).PropertyChanged -= ((global::System.ComponentModel.PropertyChangedEventHandler)PropertyChanged_Access);
                            // The cache is reset so that a null obj ends with nothing tracked.
                            this.cache_Access = null;
                        }

                        // Only a non-null Access is subscribed.
                        if (obj != null)
                        {
                            // Cache and subscription are updated together.
                            this.cache_Access = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Access;
                        }
                    }
                }

                /// <summary>
                /// Handles PropertyChanged from the payment methods view model. A name is mapped to
                /// one of six Update_PaymentMethods_* calls, a null or empty name refreshes all
                /// six, and CompleteUpdate follows.
                /// </summary>
                public void PropertyChanged_PaymentMethods(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // The handler does nothing when no bindings object is returned.
                    MainWindow_obj1_Bindings? bindingsBase = this.TryGetBindingObject();
                    if (bindingsBase != null)
                    {
                        // An empty or null name means every listed property below is re-read.
                        string? propName = e.PropertyName;
                        // A mistyped or null sender becomes null, so the guarded Update calls are
                        // skipped.
                        global::Ixvinix.Windows.ViewModels.PaymentMethodsViewModel? typedSender = sender as global::Ixvinix.Windows.ViewModels.PaymentMethodsViewModel;
                        // This is the refresh-all branch. Its six calls mirror the six cases of
                        // the switch.
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (typedSender != null)
                            {
                                // Example: an event with an empty name gives six
                                // Update_PaymentMethods_* calls, from IsFormOpen through
                                // StatusMessage, followed by one CompleteUpdate.
                                bindingsBase.Update_PaymentMethods_IsFormOpen(typedSender.IsFormOpen, DATA_CHANGED);
                                bindingsBase.Update_PaymentMethods_FormTitle(typedSender.FormTitle, DATA_CHANGED);
                                bindingsBase.Update_PaymentMethods_FormName(typedSender.FormName, DATA_CHANGED);
                                bindingsBase.Update_PaymentMethods_FormActive(typedSender.FormActive, DATA_CHANGED);
                                bindingsBase.Update_PaymentMethods_FormError(typedSender.FormError, DATA_CHANGED);
                                bindingsBase.Update_PaymentMethods_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            // Names are matched exactly and case-sensitively, and one case runs at
                            // most.
                            switch (propName)
                            {
                                // A change to IsFormOpen updates only that value. FormTitle and
                                // the other form fields are refreshed only by their own events or
                                // a blanket notification.
                                case "IsFormOpen":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_PaymentMethods_IsFormOpen(typedSender.IsFormOpen, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormTitle":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_PaymentMethods_FormTitle(typedSender.FormTitle, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormName":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_PaymentMethods_FormName(typedSender.FormName, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormActive":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_PaymentMethods_FormActive(typedSender.FormActive, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormError":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_PaymentMethods_FormError(typedSender.FormError, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "StatusMessage":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_PaymentMethods_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // Unknown names make no Update call and continue to
                                // CompleteUpdate.
                                default:
                                    break;
                            }
                        }

                        // There is one CompleteUpdate per payment methods event, on every branch
                        // that found a bindings object.
                        bindingsBase.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Keeps PropertyChanged_PaymentMethods attached to exactly one
                /// PaymentMethodsViewModel, or to none when null is passed.
                /// </summary>
                public void UpdateChildListeners_PaymentMethods(global::Ixvinix.Windows.ViewModels.PaymentMethodsViewModel? obj)
                {
                    // The same instance is not subscribed twice, so each event runs the handler
                    // once.
                    if (obj != this.cache_PaymentMethods)
                    {
                        // The previous instance is detached before the cache changes.
                        if (this.cache_PaymentMethods != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_PaymentMethods).PropertyChanged -= ((global::System.ComponentModel.PropertyChangedEventHandler)PropertyChanged_PaymentMethods);
                            // Resetting the field means a null obj leaves no payment methods
                            // object tracked.
                            this.cache_PaymentMethods = null;
                        }

                        // Only a real instance is hooked.
                        if (obj != null)
                        {
                            // The field and subscription change together for the next swap.
                            this.cache_PaymentMethods = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_PaymentMethods;
                        }
                    }
                }

                /// <summary>
                /// Handles PropertyChanged from the taxes view model. A name is mapped to one of
                /// seven Update_Taxes_* calls, a null or empty name refreshes all seven, and
                /// CompleteUpdate follows.
                /// </summary>
                public void PropertyChanged_Taxes(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // No bindings object means the event is dropped without CompleteUpdate.
                    MainWindow_obj1_Bindings? bindingsBase = this.TryGetBindingObject();
                    if (bindingsBase != null)
                    {
                        // A null or empty name is handled as a blanket change.
                        string? propName = e.PropertyName;
                        // A sender that is not a TaxesViewModel is treated as null, and only
                        // CompleteUpdate then runs.
                        global::Ixvinix.Windows.ViewModels.TaxesViewModel? typedSender = sender as global::Ixvinix.Windows.ViewModels.TaxesViewModel;
                        // The refresh-all list has to match the switch cases, or a blanket
                        // notification will miss a property.
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (typedSender != null)
                            {
                                // Example: a PropertyChangedEventArgs with a null name causes
                                // seven Update_Taxes_* calls in the listed order, then
                                // CompleteUpdate.
                                bindingsBase.Update_Taxes_IsFormOpen(typedSender.IsFormOpen, DATA_CHANGED);
                                bindingsBase.Update_Taxes_FormTitle(typedSender.FormTitle, DATA_CHANGED);
                                bindingsBase.Update_Taxes_FormName(typedSender.FormName, DATA_CHANGED);
                                bindingsBase.Update_Taxes_FormRate(typedSender.FormRate, DATA_CHANGED);
                                bindingsBase.Update_Taxes_FormActive(typedSender.FormActive, DATA_CHANGED);
                                bindingsBase.Update_Taxes_FormError(typedSender.FormError, DATA_CHANGED);
                                bindingsBase.Update_Taxes_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            // The match is exact and case-sensitive, so a property must raise its
                            // name as spelled in the labels below.
                            switch (propName)
                            {
                                case "IsFormOpen":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Taxes_IsFormOpen(typedSender.IsFormOpen, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormTitle":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Taxes_FormTitle(typedSender.FormTitle, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormName":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Taxes_FormName(typedSender.FormName, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // FormRate is forwarded as the getter returns it. No range check
                                // or conversion happens here, so any validation has to live in the
                                // view model or in Update_Taxes_FormRate.
                                case "FormRate":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Taxes_FormRate(typedSender.FormRate, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormActive":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Taxes_FormActive(typedSender.FormActive, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormError":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Taxes_FormError(typedSender.FormError, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "StatusMessage":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Taxes_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // Unlisted names update nothing but still lead to CompleteUpdate.
                                default:
                                    break;
                            }
                        }

                        // There is one completion call per taxes event, after whichever branch
                        // ran.
                        bindingsBase.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Moves the taxes subscription to obj. The current instance is left alone, the old
                /// one is detached, and null leaves nothing attached.
                /// </summary>
                public void UpdateChildListeners_Taxes(global::Ixvinix.Windows.ViewModels.TaxesViewModel? obj)
                {
                    // This guard stops a second += on the same TaxesViewModel, which would
                    // otherwise run every event twice.
                    if (obj != this.cache_Taxes)
                    {
                        // The old instance loses its handler before the cache is reset.
                        if (this.cache_Taxes != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_Taxes).PropertyChanged -= ((global::System.ComponentModel.PropertyChangedEventHandler)PropertyChanged_Taxes);
                            // The field becomes null here so that a null obj ends untracked.
                            this.cache_Taxes = null;
                        }

                        // Only a non-null obj is hooked.
                        if (obj != null)
                        {
                            // Cache and handler are set together.
                            this.cache_Taxes = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Taxes;
                        }
                    }
                }

                /// <summary>
                /// Handles PropertyChanged from the customers view model. A name is mapped to one
                /// of ten Update_Customers_* calls, a null or empty name refreshes all ten, and
                /// CompleteUpdate follows.
                /// </summary>
                public void PropertyChanged_Customers(object? sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // When no bindings object is returned, nothing below runs.
                    MainWindow_obj1_Bindings? bindingsBase = this.TryGetBindingObject();
                    if (bindingsBase != null)
                    {
                        // A null or empty name means all customer properties below are re-read.
                        string? propName = e.PropertyName;
                        // A sender of another type, or null, disables every guarded update for
                        // this event.
                        global::Ixvinix.Windows.ViewModels.CustomersViewModel? typedSender = sender as global::Ixvinix.Windows.ViewModels.CustomersViewModel;
                        // This is the blanket-refresh branch. Its ten calls match the ten switch
                        // cases.
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (typedSender != null)
                            {
                                // Example: an empty-name event gives ten Update_Customers_* calls,
                                // from SearchTerm through CountText, then one CompleteUpdate.
                                bindingsBase.Update_Customers_SearchTerm(typedSender.SearchTerm, DATA_CHANGED);
                                bindingsBase.Update_Customers_IsFormOpen(typedSender.IsFormOpen, DATA_CHANGED);
                                bindingsBase.Update_Customers_FormTitle(typedSender.FormTitle, DATA_CHANGED);
                                bindingsBase.Update_Customers_FormName(typedSender.FormName, DATA_CHANGED);
                                bindingsBase.Update_Customers_FormPhone(typedSender.FormPhone, DATA_CHANGED);
                                bindingsBase.Update_Customers_FormEmail(typedSender.FormEmail, DATA_CHANGED);
                                bindingsBase.Update_Customers_FormAddress(typedSender.FormAddress, DATA_CHANGED);
                                bindingsBase.Update_Customers_FormError(typedSender.FormError, DATA_CHANGED);
                                bindingsBase.Update_Customers_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                                bindingsBase.Update_Customers_CountText(typedSender.CountText, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            // The name must match a label exactly, including case. At most one
                            // Update call results.
                            switch (propName)
                            {
                                case "SearchTerm":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_SearchTerm(typedSender.SearchTerm, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "IsFormOpen":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_IsFormOpen(typedSender.IsFormOpen, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormTitle":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_FormTitle(typedSender.FormTitle, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormName":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_FormName(typedSender.FormName, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // Each form field has its own label. A change to FormPhone
                                // re-reads only FormPhone and leaves FormEmail and FormAddress as
                                // they were last passed.
                                case "FormPhone":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_FormPhone(typedSender.FormPhone, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormEmail":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_FormEmail(typedSender.FormEmail, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormAddress":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_FormAddress(typedSender.FormAddress, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "FormError":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_FormError(typedSender.FormError, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                case "StatusMessage":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_StatusMessage(typedSender.StatusMessage, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // CountText is refreshed only when its own name or a blanket
                                // change is raised. A change to SearchTerm does not re-read it
                                // here.
                                case "CountText":
                                    {
                                        if (typedSender != null)
                                        {
                                            bindingsBase.Update_Customers_CountText(typedSender.CountText, DATA_CHANGED);
                                        }
                                    }
                                    break;


                                // Names not listed cause no Update call and continue to
                                // CompleteUpdate.
                                default:
                                    break;
                            }
                        }

                        // There is one CompleteUpdate per customers event on every branch, once a
                        // bindings object exists.
                        bindingsBase.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Keeps PropertyChanged_Customers attached to at most one CustomersViewModel,
                /// swapping it when a different instance or null is passed.
                /// </summary>
                public void UpdateChildListeners_Customers(global::Ixvinix.Windows.ViewModels.CustomersViewModel? obj)
                {
                    // An unchanged instance is left alone, so the handler is never added twice to
                    // the same object.
                    if (obj != this.cache_Customers)
                    {
                        // The previous instance is detached first, so its events stop reaching
                        // this tracker.
                        if (this.cache_Customers != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)this.cache_Customers).PropertyChanged -= ((global::System.ComponentModel.PropertyChangedEventHandler)PropertyChanged_Customers);
                            // The cache is reset before the new object is checked, so a null obj
                            // leaves it null.
                            this.cache_Customers = null;
                        }

                        // Only a real CustomersViewModel is subscribed.
                        if (obj != null)
                        {
                            // The field and the += happen together, so the next call detaches the
                            // right object.
                            this.cache_Customers = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Customers;
                        }
                    }
                }
            }
        }
    }
}
