using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Resources;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View;
using JournalModule.Modules.ViewModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using System.Diagnostics;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// View model for the template manager: holds the editable template list, its selection and
    /// order, and saves or reloads it through the module API service.
    /// </summary>
    public class TemplateManagerViewModel : ViewModelBase, ISettings, ISaveSettings, IResetSettings, ICloseSettings
    {
        IModuleAPIService _moduleApiService;
        IEventAggregator _eventAggregator;
        string _saveText;
        string _closeText;
        bool initialIsShowArchivedChecked;
        SubscriptionToken SubscriptionToken_PrepareSwitchSettingsType;
        SubscriptionToken SubscriptionToken_DoUnsubscribeSettingsEvents;
        EventHandler _saveSettings;
        EventHandler _closeSettingsView;

        public TemplateManagerViewModel(IModuleAPIService moduleApiService,
                                        IEventAggregator eventAggregator)
        {
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;

            // Subscriptions are kept as tokens so DoUnsubscribeSettingsEvents can remove both
            // handlers from the event aggregator.
            SubscriptionToken_PrepareSwitchSettingsType =
                _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Subscribe(PrepareSwitchSettingsType);
            SubscriptionToken_DoUnsubscribeSettingsEvents =
                _eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Subscribe(DoUnsubscribeSettingsEvents);

            // Templates must be loaded before any command runs; the commands read Templates
            // without a null check.
            LoadTemplates();

            LanguageID = moduleApiService.GetLanguageId();
        }

        /// <summary>
        /// Replaces the list with the stored templates in sort order, dropping what was not
        /// stored. A null result leaves the list unchanged.
        /// </summary>
        private void LoadTemplates()
        {
            List<JournalTemplate> lst = _moduleApiService.GetJournalTemplates()?.ToList();
            if (lst != null)
                Templates = new ObservableCollection<JournalTemplate>(lst.OrderBy(x => x.SortOrder));
        }

        private bool _isDirty;
        /// <summary>
        /// True while the list holds changes that are not stored; OK is enabled only then.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Matches on CategoryId: an existing entry is overwritten in place with Assign, so the
        /// same object stays in the list and any binding to it keeps working; otherwise the
        /// template is appended.
        /// </summary>
        private void AddOrUpdateJournalTemplate(JournalTemplate template)
        {
            JournalTemplate templateExist = _templates.FirstOrDefault(item => item.CategoryId == template.CategoryId);
            if (templateExist == null)
                _templates.Add(template);
            else
                templateExist.Assign(template);
        }

        /// <summary>
        /// Saves the whole list, then raises SettingsSaved with null sender and args, which the
        /// host treats as the signal to close.
        /// </summary>
        public void SaveSettings()
        {
            SaveSettingsWithoutClose();

            if (_saveSettings != null)
                _saveSettings(null, null);
        }

        /// <summary>
        /// The save of the page's editable bar: stores the list and closes the page.
        /// </summary>
        public void EditableBarSave(object owner)
        {
            SaveSettings();
        }

        public void SaveSettingsWithoutClose()
        {
            _moduleApiService.SaveJournalTemplates(Templates.ToList());

            IsDirty = false;
        }

        public event EventHandler SettingsSaved
        {
            add
            {
                _saveSettings += value;
            }

            remove
            {
                _saveSettings -= value;
            }
        }

        /// <summary>
        /// Reloads the stored templates, dropping the changes that were not stored.
        /// </summary>
        public void Reset()
        {
            LoadTemplates();
            IsDirty = false;
        }

        /// <summary>
        /// There are no built-in templates: the stored ones are the defaults, so this is Reset.
        /// </summary>
        public void ResetToDefault()
        {
            Reset();
        }

        public void PreSaveSettings(List<SettingType> settings, ref IModuleAPIService moduleAPIService)
        {
            if (IsDirty && moduleAPIService.ShowBoxMessageBox(moduleAPIService.GetResourceString("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_TEMPLATE_CHANGES"),
                    moduleAPIService.GetResourceString("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_TEMPLATE"), DialogInterop.DialogForm.PromptBox.PBoxButton.OKCancel) == 1)
                SaveSettingsWithoutClose();
        }

        public event EventHandler CloseSettingsView
        {
            add
            {
                _closeSettingsView += value;
            }

            remove
            {
                _closeSettingsView -= value;
            }
        }

        #region Interface-Implementierungen

        private string GetResource(string value)
        {
            string returnValue;

            // Resources are looked up under "<assembly short name>.Resources.resources"; the short
            // name is the part of the full name before the first comma.
            returnValue = new ResourceManager(this.GetType().Assembly.FullName.Split(',')[0] + ".Resources.resources", this.GetType().Assembly).GetString(value);
            // An unknown key falls back to the key itself, so the caller always gets a non-null
            // string.
            if (returnValue == null)
                return value;
            else
                return returnValue;
        }

        public int LanguageID { get; set; }

        #endregion

        #region Commands

        DelegateCommand<object> _okCommand;
        public DelegateCommand<object> OkCommand
        {
            get
            {
                return _okCommand ?? (_okCommand = new DelegateCommand<object>(OnOkCommand, CanExecuteOkCommand));
            }
        }
        private void OnOkCommand(object obj)
        {
            SaveSettings();
        }
        private bool CanExecuteOkCommand(object arg)
        {
            return IsDirty;
        }
 
        DelegateCommand<object> _cancelCommand;
        public DelegateCommand<object> CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new DelegateCommand<object>(OnCancelCommand));
            }
        }
        /// <summary>
        /// Discards unsaved edits by reloading, then raises CloseSettingsView so the host closes
        /// the view, as it does after OK.
        /// </summary>
        private void OnCancelCommand(object obj)
        {
            if (IsDirty)
                Reset();

            if (_closeSettingsView != null)
                _closeSettingsView(this, EventArgs.Empty);
        }

        /// <summary>
        /// Resolves a SortOrder collision after t changed: t keeps its value and the templates
        /// from there on move one step each until the values differ again. Example: t=20, u=20,
        /// v=21 gives u=21 and v=22.
        /// </summary>
        private void CheckAndFixSortOrder(JournalTemplate t)
        {
            int sortOrder = t.SortOrder;
            foreach (JournalTemplate t1 in Templates.Where(x => x.CategoryId != t.CategoryId && x.SortOrder >= t.SortOrder).OrderBy(x => x.SortOrder).ToList())
            {
                if (t1.SortOrder > sortOrder)
                    break;
                t1.SortOrder = ++sortOrder;
            }
        }

        /// <summary>
        /// Swaps the sort order of the selected template with its neighbour in the list (one up
        /// for -1, one down for 1) and shows the list in the new order.
        /// </summary>
        private void MoveSelectedTemplate(int step)
        {
            JournalTemplate t = SelectedTemplate;
            List<JournalTemplate> lst = new List<JournalTemplate>(Templates.OrderBy(x => x.SortOrder));
            int i = lst.IndexOf(t);

            // Nothing to do at the top or the bottom of the list.
            if (i + step < 0 || i + step >= lst.Count)
                return;

            // Switch SortOrder of the two templates
            JournalTemplate t1 = lst[i + step];
            int tmp = t.SortOrder;
            t.SortOrder = t1.SortOrder;
            t1.SortOrder = tmp;

            // Assigning a new collection raises the Templates change notification so the list view
            // re-reads the order.
            Templates = new ObservableCollection<JournalTemplate>(lst.OrderBy(x => x.SortOrder));
            SelectedTemplate = t;
            IsDirty = true;

            RefreshButtons();
        }

        DelegateCommand<object> _upCommand;

        public DelegateCommand<object> UpCommand
        {
            get
            {
                return _upCommand ?? (_upCommand = new DelegateCommand<object>(OnUpCommand, CanExecuteUpCommand));
            }
        }
        private void OnUpCommand(object obj)
        {
            Debug.Assert(SelectedTemplate != null);

            MoveSelectedTemplate(-1);
        }
        private bool CanExecuteUpCommand(object arg)
        {
            return SelectedTemplate != null;
        }

        DelegateCommand<object> _downCommand;
        public DelegateCommand<object> DownCommand
        {
            get
            {
                return _downCommand ?? (_downCommand = new DelegateCommand<object>(OnDownCommand, CanExecuteDownCommand));
            }
        }
        private void OnDownCommand(object obj)
        {
            Debug.Assert(SelectedTemplate != null);

            MoveSelectedTemplate(1);
        }
        private bool CanExecuteDownCommand(object arg)
        {
            return SelectedTemplate != null;
        }

        DelegateCommand<object> _activeCommand;
        public DelegateCommand<object> ActiveCommand
        {
            get
            {
                return _activeCommand ?? (_activeCommand = new DelegateCommand<object>(OnActiveCommand, CanExecuteActiveCommand));
            }
        }
        private void OnActiveCommand(object obj)
        {
            Debug.Assert(SelectedTemplate != null);

            // Store SelectedTemplate as a list of one object
            IEnumerable<JournalTemplate> templates =
                from item in Templates
                where item.CategoryId == SelectedTemplate.CategoryId
                select item;

            JournalTemplate t = templates.FirstOrDefault();
            t.Active = !t.Active;

            CheckAndFixSortOrder(t);

            AddOrUpdateJournalTemplate(t);

            IsDirty = true;

            // If more than one row exists, refresh the ListView to refresh the SortOrder because a change of "Active" affects that.
            if (_templates.Count > 1)
                Templates = new ObservableCollection<JournalTemplate>(Templates.OrderBy(x => x.SortOrder));

            SelectedTemplate = t;

            RefreshButtons();
        }
        private bool CanExecuteActiveCommand(object arg)
        {
            return SelectedTemplate != null;
        }

        DelegateCommand<object> _editCommand;
        public DelegateCommand<object> EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new DelegateCommand<object>(OnEditCommand, CanExecuteEditCommand));
            }
        }
        private void OnEditCommand(object obj)
        {
            Debug.Assert(SelectedTemplate != null);

            TemplateEditDialog dialog = new TemplateEditDialog();

            // The dialog edits a copy, so Cancel leaves the selected template untouched.
            JournalTemplate t = new JournalTemplate();
            if (SelectedTemplate != null)
                t.Assign(SelectedTemplate);

            List<JournalTemplate> cats = new List<JournalTemplate>(
                                            _moduleApiService.GetTemplateCategories()
                                        );

            // Left outer join keeping only categories that have no template yet, i.e. the free
            // categories.
            var q = from tc in cats
                    join t1 in Templates on tc.CategoryId equals t1.CategoryId into st
                    from x in st.DefaultIfEmpty()
                    where x == null
                    select tc;
            List<JournalTemplate> list = new List<JournalTemplate>();
            // For an existing category the dialog gets a stub for its own category only, so the
            // edited template cannot take another template's place; otherwise it is offered the
            // free categories.
            if (t.CategoryId > 0)
                list.Add(new JournalTemplate { CategoryId = t.CategoryId, CategoryName = t.CategoryName });
            else
                list.AddRange(q);

            dialog.TemplateManagerDialog.Templates = list;
            dialog.TemplateManagerDialog.Template = t;
            dialog.TemplateManagerDialog.IsNew = false;
            dialog.Owner = Application.Current.MainWindow;

            dialog.ShowDialog();

            if (dialog.DialogResult == true)
            {
                t = dialog.TemplateManagerDialog.Template;
                // The edited copy is merged back by CategoryId after any SortOrder collision is
                // resolved.
                CheckAndFixSortOrder(t);
                AddOrUpdateJournalTemplate(t);
                IsDirty = true;

                // If more than one row exists, refresh the ListView to refresh the SortOrder because change in SortOrder affects that.
                if (_templates.Count > 1)
                    Templates = new ObservableCollection<JournalTemplate>(Templates.OrderBy(x => x.SortOrder));
            }

            RefreshButtons();
        }
        private bool CanExecuteEditCommand(object arg)
        {
            return SelectedTemplate != null;
        }

        DelegateCommand<object> _deleteCommand;
        public DelegateCommand<object> DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new DelegateCommand<object>(OnDeleteCommand, CanExecuteDeleteCommand));
            }
        }
        private void OnDeleteCommand(object obj)
        {
            Debug.Assert(SelectedTemplate != null);

            // Store SelectedTemplate as a list of one object
            IEnumerable<JournalTemplate> templates =
                from item in Templates
                where item.CategoryId == SelectedTemplate.CategoryId
                select item;
            int itm = Templates.IndexOf(Templates.FirstOrDefault(x => x.CategoryId == SelectedTemplate.CategoryId));
            List<JournalTemplate> lst = new List<JournalTemplate>(Templates);

            // Remove entry from view
            JournalTemplate t = templates.FirstOrDefault();
            // Deletion goes straight to the service here and is not postponed until save, so
            // Cancel cannot bring the template back.
            t.Deleted = true;
            lst.Remove(t);

            // Then delete it from database
            _moduleApiService.DeleteJournalTemplate(t.CategoryId);

            Templates = new ObservableCollection<JournalTemplate>(lst);

            // Check if last list entry was deleted and deduct one position to make the last element selected
            if (itm >= Templates.Count())
                itm--;
            if (itm < 0)
                itm = 0;

            SelectedTemplate = Templates.ElementAtOrDefault(itm);

            IsDirty = true;

            RefreshButtons();
        }
        private bool CanExecuteDeleteCommand(object arg)
        {
            return SelectedTemplate != null;
        }

        DelegateCommand<object> _addCommand;
        public DelegateCommand<object> AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new DelegateCommand<object>(OnAddCommand));
            }
        }
        /// <summary>
        /// Only free categories are offered. A new template is active and placed 10 above the
        /// current maximum, e.g. max 30 gives 40, or 10 for an empty list.
        /// </summary>
        private void OnAddCommand(object obj)
        {
            TemplateEditDialog dialog = new TemplateEditDialog();

            List<JournalTemplate> cats = new List<JournalTemplate>(
                                            _moduleApiService.GetTemplateCategories()
                                        );

            var q = from tc in cats
                    join t in Templates on tc.CategoryId equals t.CategoryId into st
                    from x in st.DefaultIfEmpty()
                    where x == null
                    select tc;

            dialog.TemplateManagerDialog.Templates = new List<JournalTemplate>(q.ToList());
            dialog.Owner = Application.Current.MainWindow;

            dialog.ShowDialog();

            if (dialog.DialogResult == true)
            {
                dialog.TemplateManagerDialog.Template.Active = true;
                dialog.TemplateManagerDialog.Template.SortOrder = (Templates.Count > 0 ? Templates.Max(t => t.SortOrder) : 0) + 10;

                Templates.Add(dialog.TemplateManagerDialog.Template);
                IsDirty = true;

                // Set before sorting; the new template has the highest value, so it stays last
                // after OrderBy.
                SelectedTemplate = Templates.Last();
            }
            // Refresh the ListView to refresh the SortOrder
            Templates = new ObservableCollection<JournalTemplate>(Templates.OrderBy(x => x.SortOrder));
            RefreshButtons();
        }
        private bool CanExecuteAddCommand(object arg)
        {
            return true;
        }
        #endregion

        #region Properties
        public string SaveText 
        {
            get
            {
                return _saveText;
            }
            set
            {
                _saveText = value;
                OnPropertyChanged("SaveText");
            }
        }
        public string CloseText
        {
            get
            {
                return _closeText;
            }
            set
            {
                _closeText = value;
                OnPropertyChanged("CloseText");
            }
        }

        /// <summary>
        /// The settings window switches to another page after it asked whether to store this
        /// page's changes: what the user chose not to store is dropped.
        /// </summary>
        private void PrepareSwitchSettingsType(PrepareParam obj)
        {
            if (IsDirty)
                Reset();
        }

        // Used as binding target for the Templates list
        ObservableCollection<JournalTemplate> _templates;
        public ObservableCollection<JournalTemplate> Templates
        {
            get
            {
                return _templates;
            }
            set
            {
                _templates = value;
                OnPropertyChanged("Templates");
            }
        }

        private JournalTemplate _selectedTemplate;
        public JournalTemplate SelectedTemplate
        {
            get
            {
                return _selectedTemplate;
            }
            set
            {
                _selectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");

                RefreshButtons();
            }
        }

        /// <summary>
        /// Commands only re-query CanExecute when told to, and every enable state depends on
        /// SelectedTemplate.
        /// </summary>
        private void RefreshButtons()
        {
            UpCommand.RaiseCanExecuteChanged();
            DownCommand.RaiseCanExecuteChanged();
            ActiveCommand.RaiseCanExecuteChanged();
            EditCommand.RaiseCanExecuteChanged();
            DeleteCommand.RaiseCanExecuteChanged();
        }
        #endregion

        /// <summary>
        /// Removes both subscriptions, including this handler's own, so the view model stops
        /// receiving settings events.
        /// </summary>
        private void DoUnsubscribeSettingsEvents(DoParam obj)
        {
            if (SubscriptionToken_PrepareSwitchSettingsType != null)
                _eventAggregator.GetEvent<PrepareSwitchSettingsType>().Unsubscribe(SubscriptionToken_PrepareSwitchSettingsType);
            if (SubscriptionToken_DoUnsubscribeSettingsEvents != null)
                _eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Unsubscribe(SubscriptionToken_DoUnsubscribeSettingsEvents);
        }
    }
}
