using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Ixvinix.Windows.ViewModels;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using WinRT;

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj1_Bindings :
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            private partial class MainWindow_obj1_BindingsTracking
            {
                // Update methods for each path node used in binding steps.
                public void UpdateChildListeners_Devices(global::Ixvinix.Windows.ViewModels.DevicesViewModel obj)
                {
                    // Swapping in the same view model does nothing, so a handler is never attached
                    // twice to one source. A null argument only detaches the old source and leaves
                    // the cache empty.
                    if (obj != cache_Devices)
                    {
                        // The old source is unhooked before the new one is hooked, so a view model
                        // that was replaced can no longer push updates into this window.
                        if (cache_Devices != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Devices).PropertyChanged -= PropertyChanged_Devices;
                            // The cache is cleared before the null check below, so if the new
                            // value is null no stale reference stays behind to be unhooked again
                            // later.
                            cache_Devices = null;
                        }

                        if (obj != null)
                        {
                            // The cache always holds the source that has the handler attached. The
                            // next swap relies on that to know which source to unhook.
                            cache_Devices = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Devices;
                        }
                    }
                }

                /// <summary>
                /// Forwards one Plans property change into the matching binding update. The switch
                /// turns property names into typed reads, so a name with no case is ignored and its
                /// bound element stays as it is.
                /// </summary>
                public void PropertyChanged_Plans(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // The tracker holds the bindings only loosely. If they are gone, the event is
                    // dropped and nothing is updated or completed.
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        // Names are matched exactly and case-sensitively. A view model that raises
                        // a name spelled differently from its property never reaches the screen.
                        switch(e.PropertyName)
                        {
                                // Each case checks the sender type again before reading, so an
                                // event raised by a sender of another type is skipped rather than
                                // cast.
                                case "IsBusy":
                                    if (sender is global::Ixvinix.Windows.ViewModels.PlansViewModel unboxed_IsBusy)
                                    {
                                        // The value is read fresh from the sender when the event
                                        // arrives, not taken from the event args, so the screen
                                        // gets the value current at that moment.
                                        bindings.Update_Plans_IsBusy(unboxed_IsBusy.IsBusy, DATA_CHANGED);}
                                    break;
                                case "StatusMessage":
                                    if (sender is global::Ixvinix.Windows.ViewModels.PlansViewModel unboxed_StatusMessage)
                                    {
                                        bindings.Update_Plans_StatusMessage(unboxed_StatusMessage.StatusMessage, DATA_CHANGED);}
                                    break;
                                case "HasTrial":
                                    if (sender is global::Ixvinix.Windows.ViewModels.PlansViewModel unboxed_HasTrial)
                                    {
                                        bindings.Update_Plans_HasTrial(unboxed_HasTrial.HasTrial, DATA_CHANGED);}
                                    break;
                                case "TrialText":
                                    if (sender is global::Ixvinix.Windows.ViewModels.PlansViewModel unboxed_TrialText)
                                    {
                                        bindings.Update_Plans_TrialText(unboxed_TrialText.TrialText, DATA_CHANGED);}
                                    break;
                                case "HasPayments":
                                    if (sender is global::Ixvinix.Windows.ViewModels.PlansViewModel unboxed_HasPayments)
                                    {
                                        bindings.Update_Plans_HasPayments(unboxed_HasPayments.HasPayments, DATA_CHANGED);}
                                    break;
                            // A null or empty property name means "everything changed", as
                            // INotifyPropertyChanged defines it. Every bound Plans property is
                            // then read again.
                            case null:
                            case "":
                                if (sender is global::Ixvinix.Windows.ViewModels.PlansViewModel unboxed_all_properties)
                                {
                                    // This list must track the single cases above. A property
                                    // bound in markup but left out here would go stale when the
                                    // view model raises a blanket refresh.
                                    bindings.Update_Plans_IsBusy(unboxed_all_properties.IsBusy, DATA_CHANGED);
                                    bindings.Update_Plans_StatusMessage(unboxed_all_properties.StatusMessage, DATA_CHANGED);
                                    bindings.Update_Plans_HasTrial(unboxed_all_properties.HasTrial, DATA_CHANGED);
                                    bindings.Update_Plans_TrialText(unboxed_all_properties.TrialText, DATA_CHANGED);
                                    bindings.Update_Plans_HasPayments(unboxed_all_properties.HasPayments, DATA_CHANGED);
                                }
                                break;
                        }
                        // Runs once per event after the updates, even when no case matched, so any
                        // queued work is flushed a single time instead of once per property.
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Same attach and detach contract as the Devices listener, here for the Plans view
                /// model.
                /// </summary>
                public void UpdateChildListeners_Plans(global::Ixvinix.Windows.ViewModels.PlansViewModel obj)
                {
                    if (obj != cache_Plans)
                    {
                        if (cache_Plans != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Plans).PropertyChanged -= PropertyChanged_Plans;
                            cache_Plans = null;
                        }

                        if (obj != null)
                        {
                            cache_Plans = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Plans;
                        }
                    }
                }

                /// <summary>
                /// Same contract as the Plans handler, across the shop form fields. Unknown names
                /// fall through with no update except the final completion call.
                /// </summary>
                public void PropertyChanged_Shops(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    // Updates are skipped when the bindings object can no longer be reached.
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        switch(e.PropertyName)
                        {
                                case "IsListShown":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_IsListShown)
                                    {
                                        bindings.Update_Shops_IsListShown(unboxed_IsListShown.IsListShown, DATA_CHANGED);}
                                    break;
                                case "IsFormOpen":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_IsFormOpen)
                                    {
                                        bindings.Update_Shops_IsFormOpen(unboxed_IsFormOpen.IsFormOpen, DATA_CHANGED);}
                                    break;
                                case "FormTitle":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_FormTitle)
                                    {
                                        bindings.Update_Shops_FormTitle(unboxed_FormTitle.FormTitle, DATA_CHANGED);}
                                    break;
                                // Name and Type are matched as plain strings. A Name change on any
                                // other object hooked to this handler would not pass the
                                // ShopsViewModel type check.
                                case "Name":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_Name)
                                    {
                                        bindings.Update_Shops_Name(unboxed_Name.Name, DATA_CHANGED);}
                                    break;
                                case "Type":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_Type)
                                    {
                                        bindings.Update_Shops_Type(unboxed_Type.Type, DATA_CHANGED);}
                                    break;
                                case "Location":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_Location)
                                    {
                                        bindings.Update_Shops_Location(unboxed_Location.Location, DATA_CHANGED);}
                                    break;
                                case "PhoneNumber":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_PhoneNumber)
                                    {
                                        bindings.Update_Shops_PhoneNumber(unboxed_PhoneNumber.PhoneNumber, DATA_CHANGED);}
                                    break;
                                case "Currency":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_Currency)
                                    {
                                        bindings.Update_Shops_Currency(unboxed_Currency.Currency, DATA_CHANGED);}
                                    break;
                                case "Email":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_Email)
                                    {
                                        bindings.Update_Shops_Email(unboxed_Email.Email, DATA_CHANGED);}
                                    break;
                                case "TaxNumber":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_TaxNumber)
                                    {
                                        bindings.Update_Shops_TaxNumber(unboxed_TaxNumber.TaxNumber, DATA_CHANGED);}
                                    break;
                                case "BrandingAllowed":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_BrandingAllowed)
                                    {
                                        bindings.Update_Shops_BrandingAllowed(unboxed_BrandingAllowed.BrandingAllowed, DATA_CHANGED);}
                                    break;
                                case "ReceiptFooter":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_ReceiptFooter)
                                    {
                                        bindings.Update_Shops_ReceiptFooter(unboxed_ReceiptFooter.ReceiptFooter, DATA_CHANGED);}
                                    break;
                                case "FormError":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_FormError)
                                    {
                                        bindings.Update_Shops_FormError(unboxed_FormError.FormError, DATA_CHANGED);}
                                    break;
                                case "StatusMessage":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_StatusMessage)
                                    {
                                        bindings.Update_Shops_StatusMessage(unboxed_StatusMessage.StatusMessage, DATA_CHANGED);}
                                    break;
                                case "CanAdd":
                                    if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_CanAdd)
                                    {
                                        bindings.Update_Shops_CanAdd(unboxed_CanAdd.CanAdd, DATA_CHANGED);}
                                    break;
                            // A blanket refresh reads all fifteen shop properties. Keep this list
                            // in step with the single cases when adding a bound field.
                            case null:
                            case "":
                                if (sender is global::Ixvinix.Windows.ViewModels.ShopsViewModel unboxed_all_properties)
                                {
                                    bindings.Update_Shops_IsListShown(unboxed_all_properties.IsListShown, DATA_CHANGED);
                                    bindings.Update_Shops_IsFormOpen(unboxed_all_properties.IsFormOpen, DATA_CHANGED);
                                    bindings.Update_Shops_FormTitle(unboxed_all_properties.FormTitle, DATA_CHANGED);
                                    bindings.Update_Shops_Name(unboxed_all_properties.Name, DATA_CHANGED);
                                    bindings.Update_Shops_Type(unboxed_all_properties.Type, DATA_CHANGED);
                                    bindings.Update_Shops_Location(unboxed_all_properties.Location, DATA_CHANGED);
                                    bindings.Update_Shops_PhoneNumber(unboxed_all_properties.PhoneNumber, DATA_CHANGED);
                                    bindings.Update_Shops_Currency(unboxed_all_properties.Currency, DATA_CHANGED);
                                    bindings.Update_Shops_Email(unboxed_all_properties.Email, DATA_CHANGED);
                                    bindings.Update_Shops_TaxNumber(unboxed_all_properties.TaxNumber, DATA_CHANGED);
                                    bindings.Update_Shops_BrandingAllowed(unboxed_all_properties.BrandingAllowed, DATA_CHANGED);
                                    bindings.Update_Shops_ReceiptFooter(unboxed_all_properties.ReceiptFooter, DATA_CHANGED);
                                    bindings.Update_Shops_FormError(unboxed_all_properties.FormError, DATA_CHANGED);
                                    bindings.Update_Shops_StatusMessage(unboxed_all_properties.StatusMessage, DATA_CHANGED);
                                    bindings.Update_Shops_CanAdd(unboxed_all_properties.CanAdd, DATA_CHANGED);
                                }
                                break;
                        }
                        // Called once per event, after whichever updates ran.
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Same attach and detach contract as the Devices listener, here for the Shops view
                /// model.
                /// </summary>
                public void UpdateChildListeners_Shops(global::Ixvinix.Windows.ViewModels.ShopsViewModel obj)
                {
                    if (obj != cache_Shops)
                    {
                        if (cache_Shops != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Shops).PropertyChanged -= PropertyChanged_Shops;
                            cache_Shops = null;
                        }

                        if (obj != null)
                        {
                            cache_Shops = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Shops;
                        }
                    }
                }

                /// <summary>
                /// Backup view model handler. History is itself a collection with its own listener,
                /// so this case only reports that the collection instance was swapped.
                /// </summary>
                public void PropertyChanged_Backup(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        switch(e.PropertyName)
                        {
                                case "IsBusy":
                                    if (sender is global::Ixvinix.Windows.ViewModels.BackupViewModel unboxed_IsBusy)
                                    {
                                        bindings.Update_Backup_IsBusy(unboxed_IsBusy.IsBusy, DATA_CHANGED);}
                                    break;
                                case "StatusMessage":
                                    if (sender is global::Ixvinix.Windows.ViewModels.BackupViewModel unboxed_StatusMessage)
                                    {
                                        bindings.Update_Backup_StatusMessage(unboxed_StatusMessage.StatusMessage, DATA_CHANGED);}
                                    break;
                                // Replacing the History instance goes through
                                // Update_Backup_History. Adding or removing rows in the existing
                                // instance is handled by the collection listeners instead.
                                case "History":
                                    if (sender is global::Ixvinix.Windows.ViewModels.BackupViewModel unboxed_History)
                                    {
                                        bindings.Update_Backup_History(unboxed_History.History, DATA_CHANGED);}
                                    break;
                                case "ProblemsOnly":
                                    if (sender is global::Ixvinix.Windows.ViewModels.BackupViewModel unboxed_ProblemsOnly)
                                    {
                                        bindings.Update_Backup_ProblemsOnly(unboxed_ProblemsOnly.ProblemsOnly, DATA_CHANGED);}
                                    break;
                                case "SelectedInterval":
                                    if (sender is global::Ixvinix.Windows.ViewModels.BackupViewModel unboxed_SelectedInterval)
                                    {
                                        bindings.Update_Backup_SelectedInterval(unboxed_SelectedInterval.SelectedInterval, DATA_CHANGED);}
                                    break;
                                case "LastPulledText":
                                    if (sender is global::Ixvinix.Windows.ViewModels.BackupViewModel unboxed_LastPulledText)
                                    {
                                        bindings.Update_Backup_LastPulledText(unboxed_LastPulledText.LastPulledText, DATA_CHANGED);}
                                    break;
                                case "PendingText":
                                    if (sender is global::Ixvinix.Windows.ViewModels.BackupViewModel unboxed_PendingText)
                                    {
                                        bindings.Update_Backup_PendingText(unboxed_PendingText.PendingText, DATA_CHANGED);}
                                    break;
                            // A blanket refresh re-reads all seven Backup properties, History
                            // included.
                            case null:
                            case "":
                                if (sender is global::Ixvinix.Windows.ViewModels.BackupViewModel unboxed_all_properties)
                                {
                                    bindings.Update_Backup_IsBusy(unboxed_all_properties.IsBusy, DATA_CHANGED);
                                    bindings.Update_Backup_StatusMessage(unboxed_all_properties.StatusMessage, DATA_CHANGED);
                                    bindings.Update_Backup_History(unboxed_all_properties.History, DATA_CHANGED);
                                    bindings.Update_Backup_ProblemsOnly(unboxed_all_properties.ProblemsOnly, DATA_CHANGED);
                                    bindings.Update_Backup_SelectedInterval(unboxed_all_properties.SelectedInterval, DATA_CHANGED);
                                    bindings.Update_Backup_LastPulledText(unboxed_all_properties.LastPulledText, DATA_CHANGED);
                                    bindings.Update_Backup_PendingText(unboxed_all_properties.PendingText, DATA_CHANGED);
                                }
                                break;
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Same attach and detach contract as the Devices listener, here for the Backup
                /// view model.
                /// </summary>
                public void UpdateChildListeners_Backup(global::Ixvinix.Windows.ViewModels.BackupViewModel obj)
                {
                    if (obj != cache_Backup)
                    {
                        if (cache_Backup != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Backup).PropertyChanged -= PropertyChanged_Backup;
                            cache_Backup = null;
                        }

                        if (obj != null)
                        {
                            cache_Backup = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Backup;
                        }
                    }
                }

                /// <summary>
                /// The only collection property bound here is Count. Other property names on the
                /// collection are ignored.
                /// </summary>
                public void PropertyChanged_Shell_SyncShops(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        switch(e.PropertyName)
                        {
                                case "Count":
                                    // The sender must be exactly this generic collection type. A
                                    // collection of another element type fails the check and is
                                    // skipped.
                                    if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SyncShopGroup> unboxed_Count)
                                    {
                                        bindings.Update_Shell_SyncShops_Count(unboxed_Count.Count, DATA_CHANGED);}
                                    break;
                            case null:
                            case "":
                                if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SyncShopGroup> unboxed_all_properties)
                                {
                                    bindings.Update_Shell_SyncShops_Count(unboxed_all_properties.Count, DATA_CHANGED);
                                }
                                break;
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Any collection change re-reads Count, whatever the kind of change. For example,
                /// a Reset that empties three groups sends 0 in one update.
                /// </summary>
                public void CollectionChanged_Shell_SyncShops(object sender, NotifyCollectionChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SyncShopGroup> unboxed_Count)
                        {
                            bindings.Update_Shell_SyncShops_Count(unboxed_Count.Count, DATA_CHANGED);
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Collections are hooked for both PropertyChanged and CollectionChanged. The two
                /// subscriptions are always added and removed together.
                /// </summary>
                public void UpdateChildListeners_Shell_SyncShops(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SyncShopGroup> obj)
                {
                    if (obj != cache_Shell_SyncShops)
                    {
                        if (cache_Shell_SyncShops != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Shell_SyncShops).PropertyChanged -= PropertyChanged_Shell_SyncShops;
                            // Both handlers come off before the cache is cleared. Leaving one
                            // attached would keep the old collection feeding Count into the
                            // window.
                            cache_Shell_SyncShops.CollectionChanged -= CollectionChanged_Shell_SyncShops;
                            cache_Shell_SyncShops = null;
                        }

                        if (obj != null)
                        {
                            cache_Shell_SyncShops = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Shell_SyncShops;
                            // Subscribed after the PropertyChanged handler, and removed in the
                            // same pairing above.
                            obj.CollectionChanged += CollectionChanged_Shell_SyncShops;
                        }
                    }
                }

                /// <summary>
                /// Count handler for the backup history rows. It mirrors the sync shops handler,
                /// with SyncRunRow elements.
                /// </summary>
                public void PropertyChanged_Backup_History(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        switch(e.PropertyName)
                        {
                                case "Count":
                                    if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SyncRunRow> unboxed_Count)
                                    {
                                        bindings.Update_Backup_History_Count(unboxed_Count.Count, DATA_CHANGED);}
                                    break;
                            case null:
                            case "":
                                if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SyncRunRow> unboxed_all_properties)
                                {
                                    bindings.Update_Backup_History_Count(unboxed_all_properties.Count, DATA_CHANGED);
                                }
                                break;
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Re-reads the history Count on every collection change. For example, adding one
                /// row to four gives 5.
                /// </summary>
                public void CollectionChanged_Backup_History(object sender, NotifyCollectionChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SyncRunRow> unboxed_Count)
                        {
                            bindings.Update_Backup_History_Count(unboxed_Count.Count, DATA_CHANGED);
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// The paired subscription contract again, for the backup history collection.
                /// </summary>
                public void UpdateChildListeners_Backup_History(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SyncRunRow> obj)
                {
                    if (obj != cache_Backup_History)
                    {
                        if (cache_Backup_History != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Backup_History).PropertyChanged -= PropertyChanged_Backup_History;
                            // Removed together with the PropertyChanged handler so neither event
                            // keeps reaching this tracker.
                            cache_Backup_History.CollectionChanged -= CollectionChanged_Backup_History;
                            cache_Backup_History = null;
                        }

                        if (obj != null)
                        {
                            cache_Backup_History = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Backup_History;
                            obj.CollectionChanged += CollectionChanged_Backup_History;
                        }
                    }
                }

                /// <summary>
                /// Recycle bin view model handler, with the same dispatch and completion rules as
                /// the others.
                /// </summary>
                public void PropertyChanged_Trash(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        switch(e.PropertyName)
                        {
                                case "Hint":
                                    if (sender is global::Ixvinix.Windows.ViewModels.TrashViewModel unboxed_Hint)
                                    {
                                        bindings.Update_Trash_Hint(unboxed_Hint.Hint, DATA_CHANGED);}
                                    break;
                                case "IsBusy":
                                    if (sender is global::Ixvinix.Windows.ViewModels.TrashViewModel unboxed_IsBusy)
                                    {
                                        bindings.Update_Trash_IsBusy(unboxed_IsBusy.IsBusy, DATA_CHANGED);}
                                    break;
                                case "StatusMessage":
                                    if (sender is global::Ixvinix.Windows.ViewModels.TrashViewModel unboxed_StatusMessage)
                                    {
                                        bindings.Update_Trash_StatusMessage(unboxed_StatusMessage.StatusMessage, DATA_CHANGED);}
                                    break;
                                case "SelectedType":
                                    if (sender is global::Ixvinix.Windows.ViewModels.TrashViewModel unboxed_SelectedType)
                                    {
                                        bindings.Update_Trash_SelectedType(unboxed_SelectedType.SelectedType, DATA_CHANGED);}
                                    break;
                            // A blanket refresh re-reads all four Trash properties.
                            case null:
                            case "":
                                if (sender is global::Ixvinix.Windows.ViewModels.TrashViewModel unboxed_all_properties)
                                {
                                    bindings.Update_Trash_Hint(unboxed_all_properties.Hint, DATA_CHANGED);
                                    bindings.Update_Trash_IsBusy(unboxed_all_properties.IsBusy, DATA_CHANGED);
                                    bindings.Update_Trash_StatusMessage(unboxed_all_properties.StatusMessage, DATA_CHANGED);
                                    bindings.Update_Trash_SelectedType(unboxed_all_properties.SelectedType, DATA_CHANGED);
                                }
                                break;
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Same attach and detach contract as the Devices listener, here for the Trash view
                /// model.
                /// </summary>
                public void UpdateChildListeners_Trash(global::Ixvinix.Windows.ViewModels.TrashViewModel obj)
                {
                    if (obj != cache_Trash)
                    {
                        if (cache_Trash != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Trash).PropertyChanged -= PropertyChanged_Trash;
                            cache_Trash = null;
                        }

                        if (obj != null)
                        {
                            cache_Trash = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Trash;
                        }
                    }
                }

                /// <summary>
                /// Handler for the mobile-money agent view model, the largest set of bindings.
                /// Collection-valued properties such as WalletMoves only report that the instance
                /// was replaced. Their item changes arrive through the collection listeners.
                /// </summary>
                public void PropertyChanged_Wakala(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        switch(e.PropertyName)
                        {
                                case "HistoryTotals":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_HistoryTotals)
                                    {
                                        bindings.Update_Wakala_HistoryTotals(unboxed_HistoryTotals.HistoryTotals, DATA_CHANGED);}
                                    break;
                                case "SelectedPeriod":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_SelectedPeriod)
                                    {
                                        bindings.Update_Wakala_SelectedPeriod(unboxed_SelectedPeriod.SelectedPeriod, DATA_CHANGED);}
                                    break;
                                // A new WalletMoves instance is passed to the binding update.
                                // Watching its Count needs the collection listener further below.
                                case "WalletMoves":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_WalletMoves)
                                    {
                                        bindings.Update_Wakala_WalletMoves(unboxed_WalletMoves.WalletMoves, DATA_CHANGED);}
                                    break;
                                case "ReportNet":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ReportNet)
                                    {
                                        bindings.Update_Wakala_ReportNet(unboxed_ReportNet.ReportNet, DATA_CHANGED);}
                                    break;
                                case "ReportOut":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ReportOut)
                                    {
                                        bindings.Update_Wakala_ReportOut(unboxed_ReportOut.ReportOut, DATA_CHANGED);}
                                    break;
                                case "ReportIn":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ReportIn)
                                    {
                                        bindings.Update_Wakala_ReportIn(unboxed_ReportIn.ReportIn, DATA_CHANGED);}
                                    break;
                                case "ReportOperators":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ReportOperators)
                                    {
                                        bindings.Update_Wakala_ReportOperators(unboxed_ReportOperators.ReportOperators, DATA_CHANGED);}
                                    break;
                                case "ReportShifts":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ReportShifts)
                                    {
                                        bindings.Update_Wakala_ReportShifts(unboxed_ReportShifts.ReportShifts, DATA_CHANGED);}
                                    break;
                                case "SuggestedWallets":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_SuggestedWallets)
                                    {
                                        bindings.Update_Wakala_SuggestedWallets(unboxed_SuggestedWallets.SuggestedWallets, DATA_CHANGED);}
                                    break;
                                case "ErrorMessage":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ErrorMessage)
                                    {
                                        bindings.Update_Wakala_ErrorMessage(unboxed_ErrorMessage.ErrorMessage, DATA_CHANGED);}
                                    break;
                                case "NewWalletName":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_NewWalletName)
                                    {
                                        bindings.Update_Wakala_NewWalletName(unboxed_NewWalletName.NewWalletName, DATA_CHANGED);}
                                    break;
                                case "StatusMessage":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_StatusMessage)
                                    {
                                        bindings.Update_Wakala_StatusMessage(unboxed_StatusMessage.StatusMessage, DATA_CHANGED);}
                                    break;
                                case "HasNoShift":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_HasNoShift)
                                    {
                                        bindings.Update_Wakala_HasNoShift(unboxed_HasNoShift.HasNoShift, DATA_CHANGED);}
                                    break;
                                case "ShiftTitle":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ShiftTitle)
                                    {
                                        bindings.Update_Wakala_ShiftTitle(unboxed_ShiftTitle.ShiftTitle, DATA_CHANGED);}
                                    break;
                                case "TotalsText":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_TotalsText)
                                    {
                                        bindings.Update_Wakala_TotalsText(unboxed_TotalsText.TotalsText, DATA_CHANGED);}
                                    break;
                                case "IsOpen":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_IsOpen)
                                    {
                                        bindings.Update_Wakala_IsOpen(unboxed_IsOpen.IsOpen, DATA_CHANGED);}
                                    break;
                                case "IsCounted":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_IsCounted)
                                    {
                                        bindings.Update_Wakala_IsCounted(unboxed_IsCounted.IsCounted, DATA_CHANGED);}
                                    break;
                                case "Movements":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_Movements)
                                    {
                                        bindings.Update_Wakala_Movements(unboxed_Movements.Movements, DATA_CHANGED);}
                                    break;
                                case "EmployeeName":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_EmployeeName)
                                    {
                                        bindings.Update_Wakala_EmployeeName(unboxed_EmployeeName.EmployeeName, DATA_CHANGED);}
                                    break;
                                case "ShiftLabel":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ShiftLabel)
                                    {
                                        bindings.Update_Wakala_ShiftLabel(unboxed_ShiftLabel.ShiftLabel, DATA_CHANGED);}
                                    break;
                                case "TotalNow":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_TotalNow)
                                    {
                                        bindings.Update_Wakala_TotalNow(unboxed_TotalNow.TotalNow, DATA_CHANGED);}
                                    break;
                                case "ShiftStartedLine":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ShiftStartedLine)
                                    {
                                        bindings.Update_Wakala_ShiftStartedLine(unboxed_ShiftStartedLine.ShiftStartedLine, DATA_CHANGED);}
                                    break;
                                case "ShiftStatusText":
                                    if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_ShiftStatusText)
                                    {
                                        bindings.Update_Wakala_ShiftStatusText(unboxed_ShiftStatusText.ShiftStatusText, DATA_CHANGED);}
                                    break;
                            // A blanket refresh re-reads all twenty-three Wakala properties, in
                            // the same order as the cases. This list must grow with every newly
                            // bound property.
                            case null:
                            case "":
                                if (sender is global::Ixvinix.Windows.ViewModels.WakalaViewModel unboxed_all_properties)
                                {
                                    bindings.Update_Wakala_HistoryTotals(unboxed_all_properties.HistoryTotals, DATA_CHANGED);
                                    bindings.Update_Wakala_SelectedPeriod(unboxed_all_properties.SelectedPeriod, DATA_CHANGED);
                                    bindings.Update_Wakala_WalletMoves(unboxed_all_properties.WalletMoves, DATA_CHANGED);
                                    bindings.Update_Wakala_ReportNet(unboxed_all_properties.ReportNet, DATA_CHANGED);
                                    bindings.Update_Wakala_ReportOut(unboxed_all_properties.ReportOut, DATA_CHANGED);
                                    bindings.Update_Wakala_ReportIn(unboxed_all_properties.ReportIn, DATA_CHANGED);
                                    bindings.Update_Wakala_ReportOperators(unboxed_all_properties.ReportOperators, DATA_CHANGED);
                                    bindings.Update_Wakala_ReportShifts(unboxed_all_properties.ReportShifts, DATA_CHANGED);
                                    bindings.Update_Wakala_SuggestedWallets(unboxed_all_properties.SuggestedWallets, DATA_CHANGED);
                                    bindings.Update_Wakala_ErrorMessage(unboxed_all_properties.ErrorMessage, DATA_CHANGED);
                                    bindings.Update_Wakala_NewWalletName(unboxed_all_properties.NewWalletName, DATA_CHANGED);
                                    bindings.Update_Wakala_StatusMessage(unboxed_all_properties.StatusMessage, DATA_CHANGED);
                                    bindings.Update_Wakala_HasNoShift(unboxed_all_properties.HasNoShift, DATA_CHANGED);
                                    bindings.Update_Wakala_ShiftTitle(unboxed_all_properties.ShiftTitle, DATA_CHANGED);
                                    bindings.Update_Wakala_TotalsText(unboxed_all_properties.TotalsText, DATA_CHANGED);
                                    bindings.Update_Wakala_IsOpen(unboxed_all_properties.IsOpen, DATA_CHANGED);
                                    bindings.Update_Wakala_IsCounted(unboxed_all_properties.IsCounted, DATA_CHANGED);
                                    bindings.Update_Wakala_Movements(unboxed_all_properties.Movements, DATA_CHANGED);
                                    bindings.Update_Wakala_EmployeeName(unboxed_all_properties.EmployeeName, DATA_CHANGED);
                                    bindings.Update_Wakala_ShiftLabel(unboxed_all_properties.ShiftLabel, DATA_CHANGED);
                                    bindings.Update_Wakala_TotalNow(unboxed_all_properties.TotalNow, DATA_CHANGED);
                                    bindings.Update_Wakala_ShiftStartedLine(unboxed_all_properties.ShiftStartedLine, DATA_CHANGED);
                                    bindings.Update_Wakala_ShiftStatusText(unboxed_all_properties.ShiftStatusText, DATA_CHANGED);
                                }
                                break;
                        }
                        // Runs once per event, after whichever updates ran.
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Same attach and detach contract as the Devices listener, here for the Wakala
                /// view model.
                /// </summary>
                public void UpdateChildListeners_Wakala(global::Ixvinix.Windows.ViewModels.WakalaViewModel obj)
                {
                    if (obj != cache_Wakala)
                    {
                        if (cache_Wakala != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Wakala).PropertyChanged -= PropertyChanged_Wakala;
                            cache_Wakala = null;
                        }

                        if (obj != null)
                        {
                            cache_Wakala = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Wakala;
                        }
                    }
                }

                /// <summary>
                /// Count handler for the wallet move lines. It only reacts to Count or a blanket
                /// refresh.
                /// </summary>
                public void PropertyChanged_Wakala_WalletMoves(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        switch(e.PropertyName)
                        {
                                case "Count":
                                    if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.WakalaReportLine> unboxed_Count)
                                    {
                                        bindings.Update_Wakala_WalletMoves_Count(unboxed_Count.Count, DATA_CHANGED);}
                                    break;
                            case null:
                            case "":
                                if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.WakalaReportLine> unboxed_all_properties)
                                {
                                    bindings.Update_Wakala_WalletMoves_Count(unboxed_all_properties.Count, DATA_CHANGED);
                                }
                                break;
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                /// <summary>
                /// Any add, remove, move, replace or reset of the wallet moves re-reads Count. For
                /// example, clearing a list of two lines sends 0.
                /// </summary>
                public void CollectionChanged_Wakala_WalletMoves(object sender, NotifyCollectionChangedEventArgs e)
                {
                    if (TryGetBindingObject() is MainWindow_obj1_Bindings bindings)
                    {
                        if (sender is global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.WakalaReportLine> unboxed_Count)
                        {
                            bindings.Update_Wakala_WalletMoves_Count(unboxed_Count.Count, DATA_CHANGED);
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
            }
        }
    }
}
