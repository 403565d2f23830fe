/*
 * Declares the contracts shared by the journal module's views, view models and services, plus two
 * view-mode enums, a collection-change event args type that carries a sender, and a Prism region
 * adapter for StackPanel. IModuleAPIService puts patient actions, saving, configuration,
 * permissions, localized text and dialogs behind one interface, and IViewDialog opens windows for
 * view models. IView and IViewModel refer to each other through settable properties.
 * StackPanelRegionAdapter copies region views into a StackPanel's children each time the region's
 * view collection changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Modules.Receiver;
using DialogInterop.DialogForm;
using Privevex.Noah.JournalModule.Business;
using log4net;
using Microsoft.Practices.Prism.Regions;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    /// <summary>
    /// Gives callers a log4net ILog through one read-only property.
    /// </summary>
    public interface ILog4NetService
    {
        ILog Log { get; }
    }

    public interface IModuleAPIService
    {
        ObservableCollection<NoahAction> GetActionsForPatient();

        bool DeleteAction(NoahAction action);
        bool IsEditOldActionsAllowed();
        bool IsActionFromToday(NoahAction action);
        bool IsActionEditable(NoahAction action);
        ObservableCollection<NoahAction> GetAttachedFileActionsForPatient(NoahAction noahActionJournal);

        void SetFileActions(List<NoahAction> fileActionsToBeAdded, List<NoahAction> fileActionsToBeDeleted);

        void Dispose();

        NoahAction GetNoahActionForAttachedFile(int id);

        void DisconnectFromNoahAtStartUp();

        bool IsDirty { get; }

        bool ShowArchived { get; }

        IEnumerable<JournalTemplate> GetJournalTemplates();
        IManufacturerDataAccess ManufacturerDataAccess { get; }

        Dictionary<int, string> GetManufacturerNameDictionary();

        bool IsSaving { get; }

        bool IsFocusChangeAllowed { get; }

        /// <summary>
        /// The global:: prefix is needed because, inside this namespace, a bare
        /// JournalModule.Infrastructure would bind to Privevex.Noah.JournalModule rather than the
        /// top-level JournalModule namespace.
        /// </summary>
        global::JournalModule.Infrastructure.ModuleConfiguration GetModuleConfiguration();

        void SetModuleConfiguration(global::JournalModule.Infrastructure.ModuleConfiguration mc);

        /// <summary>
        /// When the argument is left out, allowSelectionByUser is true.
        /// </summary>
        NoahPatientModel GetCurrentPatient(bool allowSelectionByUser = true);

        bool Connect2Noah();

        int GetLanguageId();

        int GetRegionId();

        int SaveAction(NoahAction action, bool isJournalAction);

        int SaveAction();

        void SetActionId(int value);

        void SetpublicBlob(string value);

        void SetDescription(string value);

        void SetEvaluationTimeStamp(DateTime dateTime);

        event EventHandler EventFromNoah;
        NoahProperties NoahProperties { get; }

        IViewDialog ViewDialog { get; }

        /// <summary>
        /// Localized texts; the first uses the user's language.
        /// </summary>
        string GetResourceString(string key);
        string GetResourceTexts(string key, int languageId);

        void SaveJournalTemplates(List<JournalTemplate> templates);
        IEnumerable<JournalTemplate> GetTemplateCategories();
        void DeleteJournalTemplate(int categoryId);

        bool GetUserAreaRulePermission(NoahModuleAreas area, NoahModuleRules rule, string filterName);
        void ExecuteIfInUIThread(Action action);
        object RequestData(FullAddressRequest request);
        void CloseNoah();

        /// <summary>
        /// Returns 1 for OK and 2 for Cancel.
        /// </summary>
        int ShowBoxMessageBox(string text, string caption, PromptBox.PBoxButton button);

        /// <summary>
        /// The settings window the module has open, if any.
        /// </summary>
        object AutomatedCloseView { get; set; }
        void CallbackModuleFunction(CallBackFunctions function);

        /// <summary>
        /// Asks Noah to carry out an action such as NoahAction.CloseAction.
        /// </summary>
        void FireActionEvent(NoahAction action, DoParam param);

        /// <summary>
        /// Calls back whenever the action kind named in param.Action happens.
        /// </summary>
        void GetActionInfo(DoParam param, Action<DidParam> callback);
        /// <summary>
        /// These overloads differ only in the callback's parameter type, so an untyped lambda such
        /// as p =&gt; ... is ambiguous among them; callers must give the lambda parameter a type.
        /// </summary>
        void GetActionInfo(DoParam param, Action<PrepareParam> callback);
        void GetActionInfo(DoParam param, Action<CanSetActionParam> callback);
        void GetActionInfo(DoParam param, Action<DoParam<NoahAction>> callback);
    }

    /// <summary>
    /// The two interfaces do not link IView.ViewModel and IViewModel.View, so setting one side does
    /// not set the other.
    /// </summary>
    public interface IView
    {
        IViewModel ViewModel { get; set; }

        event NoahJournalEvent NoahJournalViewEvent;
    }

    public interface IShellView : IView
    {
    }

    public interface IViewDialog
    {
        ReadOnlyCollection<FrameworkElement> Views { get; }

        void Register(FrameworkElement view);

        void Unregister(FrameworkElement view);

        /// <summary>
        /// Opens a window of type T modally for the view model, owned by the window of the registered
        /// view whose DataContext is ownerViewModel. T = Window opens the window that IViewMappings
        /// maps the view model's type to.
        /// </summary>
        bool? ShowDialog<T>(object ownerViewModel, object viewModel) where T : Window;

        /// <summary>
        /// When languageID is omitted it is 1033.
        /// </summary>
        MessageBoxResult ShowDialogMessageBox(object ownerViewModel, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID = 1033);

        /// <summary>
        /// Returns the option chosen: 0 edit, 1 copy, 2 new, 3 cancel (also when the window is
        /// closed with no option chosen).
        /// </summary>
        int ShowReadOnlyDialogWithTitle(string ReadOnlyConfirmationDescription, string ReadOnlyConfirmationOptionEdit, string ReadOnlyConfirmationOptionEditToolTip, string ReadOnlyConfirmationOptionCopy, string ReadOnlyConfirmationOptionCopyToolTip, string ReadOnlyConfirmationOptionNew, string ReadOnlyConfirmationOptionNewToolTip, string ReadOnlyConfirmationCancel, string title, int langaugeId);

        MessageBoxResult ShowErrorMessageBox(string message, string caption);
    }

    public interface IViewModel
    {
        IView View { get; set; }
    }

    /// <summary>
    /// Declares the same member as IViewModel but does not inherit it, so an object that implements
    /// only this interface is not an IViewModel.
    /// </summary>
    public interface IViewModelRichText
    {
        IView View { get; set; }
    }

    /// <summary>
    /// This enum and ViewLayoutEnum list the same two modes in opposite order: DetailedView is 0
    /// here while Mixed is 0 there, so casting one enum's value to the other swaps the mode.
    /// </summary>
    public enum NoahJournalModuleViewMode
    {
        DetailedView,
        MixedView
    }

    public enum ViewLayoutEnum
    {
        Mixed,
        Detailed
    }

    public class NoahNotifyCollectionChangedEventArgs : NotifyCollectionChangedEventArgs
    {
        /// <summary>
        /// The base constructor that takes only an action accepts Reset alone; any other action
        /// throws ArgumentException.
        /// </summary>
        public NoahNotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action)
            : base(action)
        {
        }

        /// <summary>
        /// A settable sender carried with the event arguments, since the base type has none.
        /// </summary>
        public object Sender { get; set; }
    }

    public class StackPanelRegionAdapter : RegionAdapterBase<StackPanel>
    {
        public StackPanelRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, StackPanel regionTarget)
        {
            // The handler runs on every change and walks all region views, not just the changed
            // ones. It skips any that are not FrameworkElement and appends the others only if the
            // panel lacks them. For example, with region views A and B where B is already a child,
            // A is added after B. It never removes children. Views already in the region when
            // Adapt runs appear only after the next change.
            region.Views.CollectionChanged += (s, e) =>
            {
                foreach (var vm in region.Views)
                {
                    var view = vm as FrameworkElement;

                    if (view != null && !regionTarget.Children.Contains(view))
                        regionTarget.Children.Add(view);
                }
            };
        }

        /// <summary>
        /// Returns a plain Region, which in Prism does not limit the region to one active view,
        /// unlike SingleActiveRegion.
        /// </summary>
        protected override IRegion CreateRegion()
        {
            return new Region();
        }
    }
}
