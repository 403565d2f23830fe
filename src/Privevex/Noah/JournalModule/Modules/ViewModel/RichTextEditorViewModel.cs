using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Privevex.Noah.JournalModule.Business;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Infrastructure.Interface;
using Privevex.Noah.JournalModule.Modules.View.Controls;
using JournalModule.Infrastructure;
using Microsoft.Practices.Prism.Commands;
using System.Text;
using Microsoft.Practices.Prism.Events;
using System.Windows.Markup;
using JournalModule.Modules.View.Windows;
using PRIVEVEX.Privevex.Noah.BusinessJournal.Modules.Business;
using Privevex.Noah.JournalModule.Modules.View.Windows;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    internal class RichTextEditorViewModel : ViewModelBase, IRichTextEditorViewModel
    {
        IModuleAPIService _moduleApiService;
        RichTextBox _RBoxText;
        IEventAggregator _eventAggregator;
        private Dispatcher _dispatcher;
        private IRichTextEditorView _view;
        /// <summary>
        /// Only tested as LanguageID &gt; 1 when text is parsed, so the default 1033 passes true to
        /// ParseJournalText.
        /// </summary>
        private int _LanguageID = 1033;
        private string _CharacterSymbol;
        private string _FontSymbol;
        private string _BoldSymbol;
        private string _ItalicSymbol;
        private string _UnderLineSymbol;
        private string _HeaderText;

        private bool _isRichTextReadOnly;
        private NoahAction _action;

        /// <summary>
        /// A counter rather than a flag, so nested suppressions each undo only their own increment.
        /// RichTextChanged reports no change while it is above zero.
        /// </summary>
        private int _ignoreTextChanged;
        /// <summary>
        /// While positive, each RichTextChanged call consumes one unit and reports no change.
        /// SetRichText and ClearControl raise it around a document swap.
        /// </summary>
        private int _keepTextUnchanged;
        private int _ignoreSelectionChanged;
        private int _ignoreFontChanges;

        /// <summary>
        /// Records the toolbar font family at the moment a new action was created.
        /// </summary>
        private FontFamily _newActionFontFamily;

        private ICollection<FontFamily> _fontFamilies;
        private List<double?> _fontSizes;

        /// <summary>
        /// Ten fixed brushes. The same list instance is served by both Foregrounds and Backgrounds.
        /// </summary>
        private List<Brush> _foregrounds;

        /// <summary>
        /// Backing field for both Template and DummyTemplate. Code that writes the field directly
        /// raises no notification for either property.
        /// </summary>
        private JournalTemplate _template;

        /// <summary>
        /// Re-entrancy guard for DoInsertJournalTemplate. An insertion published while another is
        /// still running, for instance from a handler of the dirty event, is ignored. The finally
        /// block resets it.
        /// </summary>
        private bool _templateManagerAlreadyRunning;
        /// <summary>
        /// Result of the last template lookup. DoInsertJournalTemplate writes the field directly,
        /// without notification, while DidAddUpdateOrDeleteJournalTemplate writes it through
        /// DummyTemplates.
        /// </summary>
        private List<JournalTemplate> _dummyTemplates;
        private JournalTemplate manageTemplate;
        /// <summary>
        /// Templates built from the configuration's templates for the toolbar.
        /// DoSetModuleConfiguration replaces the list on each reload.
        /// </summary>
        private List<JournalTemplate> _templates;

        private FontFamily _fontFamily;
        private double? _fontSize;
        private Brush _foreground;
        private Brush _background;

        /// <summary>
        /// The tooltips are read once in the constructor. Their properties are get-only and raise
        /// no notifications, so a resource change after construction does not reach the toolbar.
        /// </summary>
        private string _FontToolTip;
        private string _FontSizeToolTip;
        private string _FontColorToolTip;
        private string _TextHighlightColorToolTip;
        private string _BoldToolTip;
        private string _ItalicToolTip;
        private string _UnderlineToolTip;
        private string _IncreaseFontSizeToolTip;
        private string _DecreaseFontSizeToolTip;
        private string _BulletsToolTip;
        private string _NumberingToolTip;
        private string _AlignLeftToolTip;
        private string _AlignCenterToolTip;
        private string _AlignRightToolTip;
        private string _AlignJustifyToolTip;
        private string _IncreaseIndentationToolTip;
        private string _DecreaseIndentationToolTip;
        private string _UndoToolTip;
        private string _RedoToolTip;
        private string _CopyToolTip;
        private string _CutToolTip;
        private string _PasteToolTip;

        /// <summary>
        /// The module configuration the editor's templates and filter come from.
        /// </summary>
        public ModuleConfiguration Config { get; set; }

        /// <summary>
        /// Executed by the constructor's PropertyChanged handler whenever FontFamily, FontSize,
        /// Foreground or Background is set. It runs ChangeFont.
        /// </summary>
        public DelegateCommand FontChangeCommand
        {
            get; set;
        }

        public DelegateCommand CloseCommand
        {
            get; set;
        }

        /// <summary>
        /// Save (also Ctrl+S) and New of the editor's toolbar, and the insertion of the template
        /// chosen there.
        /// </summary>
        public DelegateCommand SaveCommand { get; private set; }
        public DelegateCommand NewCommand { get; private set; }
        public DelegateCommand<JournalTemplate> InsertTemplateCommand { get; private set; }

        /// <summary>
        /// The order matters. Subscriptions come first, then the view and RichTextBox wiring, then
        /// the tooltip strings, and the configuration load comes last, because
        /// DoSetModuleConfiguration uses the service and replaces the placeholder Config.
        /// </summary>
        public RichTextEditorViewModel(IRichTextEditorView view, IModuleAPIService moduleApiService,IEventAggregator eventAggregator)
        {
            this._moduleApiService = moduleApiService;
            this._eventAggregator = eventAggregator;
            // Subscribed with Prism's defaults, so the handler runs on the publisher's thread and
            // the subscription holds only a weak reference.
            this._eventAggregator.GetEvent<DoSetTextInBlob>().Subscribe(DoSetTextInBlob);
            // These subscriptions keep the subscriber alive (keepSubscriberReferenceAlive = true)
            // and run on the UI thread, unfiltered.
            this._eventAggregator.GetEvent<DoSetAction>().Subscribe(DoSetAction, ThreadOption.UIThread, true, null);
            this._eventAggregator.GetEvent<PrepareCreateNewAction>().Subscribe(PrepareCreateNewAction, ThreadOption.UIThread, true, null);
            this._eventAggregator.GetEvent<DoSetModuleConfiguration>().Subscribe(DoSetModuleConfiguration);
            this._eventAggregator.GetEvent<DoUpdateSubject>().Subscribe(DoUpdateSubject);
            this._eventAggregator.GetEvent<DidAddUpdateOrDeleteJournalTemplate>().Subscribe(DidAddUpdateOrDeleteJournalTemplate, ThreadOption.UIThread, true, null);
            this._eventAggregator.GetEvent<CanAttachFiles>().Subscribe(CanAttachFiles, ThreadOption.UIThread, true, null);
            this._eventAggregator.GetEvent<CanDetachFiles>().Subscribe(CanDetachFiles, ThreadOption.UIThread, true, null);
            this._eventAggregator.GetEvent<CanInsertJournalTemplateContent>().Subscribe(CanInsertJournalTemplate);
            this._eventAggregator.GetEvent<DoInsertJournalTemplateContent>().Subscribe(DoInsertJournalTemplate);
            this._eventAggregator.GetEvent<CommandDoAdd>().Subscribe(CommandDoAdd);
            this._eventAggregator.GetEvent<DoCreateNewAction>().Subscribe(DoCreateNewAction);
            this._eventAggregator.GetEvent<DidCreateNewAction>().Subscribe(DidCreateNewAction);
            // SaveAction's boolean result is discarded here. Only the dialog path in
            // DoShowUnsavedDataMessageBox reads it.
            this._eventAggregator.GetEvent<CommandDoSave>().Subscribe(p => SaveAction());
            this._eventAggregator.GetEvent<PrepareSaveAction>().Subscribe(PrepareSaveAction);
            this._eventAggregator.GetEvent<DoShowUnsavedDataMessageBox>().Subscribe(DoShowUnsavedDataMessageBox);
            this._view = view;
            this._view.DataContext = this;
            // Assigned before the PropertyChanged handler below is attached. The "rText"
            // notification it raises is not one of the four font names anyway.
            rText = view.RichText;
            rText.TextChanged += _RBoxText_TextChanged;
            rText.PreviewTextInput += rText_PreviewTextInput;
            // The fonts installed on the machine, offered as the toolbar's font list.
            _fontFamilies = Fonts.SystemFontFamilies;
            _fontSizes = new List<double?> { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36, 48, 72 };
            FontChangeCommand = new DelegateCommand(ChangeFont);
            // A font, size or colour chosen in the toolbar is applied to the selected text.
            PropertyChanged += (s, e) =>
            {
                // This runs for every assignment that changes one of the four properties, whether
                // from a binding or from code. ChangeFont itself skips read-only entries.
                if (e.PropertyName == "FontFamily" || e.PropertyName == "FontSize" || e.PropertyName == "Foreground" || e.PropertyName == "Background")
                    FontChangeCommand.Execute();
            };
            // Save is offered while there are unsaved changes.
            SaveCommand = new DelegateCommand(() => _eventAggregator.GetEvent<CommandDoSave>().Publish(new DoParam { Sender = this }), () => _moduleApiService.IsDirty);
            // The Save predicate reads _moduleApiService.IsDirty at each query. Re-querying
            // whenever the dirty event is published keeps the button's enabled state in step with
            // the service.
            _eventAggregator.GetEvent<DoSetActionIsDirty>().Subscribe(p => SaveCommand.RaiseCanExecuteChanged());
            NewCommand = new DelegateCommand(() => _eventAggregator.GetEvent<CommandDoAdd>().Publish(new DoParam { Sender = this }));
            InsertTemplateCommand = new DelegateCommand<JournalTemplate>(InsertJournalTemplate);
            // The main window tells its views when it closes; unsaved changes are asked about first.
            IShellView shell = Application.Current == null ? null : Application.Current.MainWindow as IShellView;
            if (shell != null)
                shell.NoahJournalViewEvent += Shell_NoahJournalViewEvent;
            _foregrounds = new List<Brush>();
            _foregrounds.Add(Brushes.White);
            _foregrounds.Add(Brushes.SaddleBrown);
            _foregrounds.Add(Brushes.SpringGreen);
            _foregrounds.Add(Brushes.Magenta);
            _foregrounds.Add(Brushes.Peru);
            _foregrounds.Add(Brushes.Orange);
            _foregrounds.Add(Brushes.Lavender);
            _foregrounds.Add(Brushes.Blue);
            _foregrounds.Add(Brushes.Yellow);
            _foregrounds.Add(Brushes.Purple);
            // A placeholder until the configuration load at the end of the constructor replaces
            // it. A null configuration from the service leaves this placeholder in place.
            Config = new ModuleConfiguration();
            _ignoreTextChanged = 0;
            _keepTextUnchanged = 0;
            _ignoreSelectionChanged = 0;

            _templates = new List<JournalTemplate>();

            _FontToolTip = moduleApiService.GetResourceString("BusinessJournalModule_FontToolTip");
            _FontSizeToolTip = moduleApiService.GetResourceString("BusinessJournalModule_FontSizeToolTip");
            _FontColorToolTip = moduleApiService.GetResourceString("BusinessJournalModule_FontColorToolTip");
            _TextHighlightColorToolTip = moduleApiService.GetResourceString("BusinessJournalModule_TextHighlightColorToolTip");
            _BoldToolTip = moduleApiService.GetResourceString("BusinessJournalModule_BoldToolTip");
            _ItalicToolTip = moduleApiService.GetResourceString("BusinessJournalModule_ItalicToolTip");
            _UnderlineToolTip = moduleApiService.GetResourceString("BusinessJournalModule_UnderlineToolTip");
            _IncreaseFontSizeToolTip = moduleApiService.GetResourceString("BusinessJournalModule_IncreaseFontSizeToolTip");
            _DecreaseFontSizeToolTip = moduleApiService.GetResourceString("BusinessJournalModule_DecreaseFontSizeToolTip");
            _BulletsToolTip = moduleApiService.GetResourceString("BusinessJournalModule_BulletsToolTip");
            _NumberingToolTip = moduleApiService.GetResourceString("BusinessJournalModule_NumberingToolTip");
            _AlignLeftToolTip = moduleApiService.GetResourceString("BusinessJournalModule_AlignLeftToolTip");
            _AlignCenterToolTip = moduleApiService.GetResourceString("BusinessJournalModule_AlignCenterToolTip");
            _AlignRightToolTip = moduleApiService.GetResourceString("BusinessJournalModule_AlignRightToolTip");
            _AlignJustifyToolTip = moduleApiService.GetResourceString("BusinessJournalModule_AlignJustifyToolTip");
            _IncreaseIndentationToolTip = moduleApiService.GetResourceString("BusinessJournalModule_IncreaseIndentationToolTip");
            _DecreaseIndentationToolTip = moduleApiService.GetResourceString("BusinessJournalModule_DecreaseIndentationToolTip");
            _UndoToolTip = moduleApiService.GetResourceString("BusinessJournalModule_UndoToolTip");
            _RedoToolTip = moduleApiService.GetResourceString("BusinessJournalModule_RedoToolTip");
            _CopyToolTip = moduleApiService.GetResourceString("BusinessJournalModule_CopyToolTip");
            _CutToolTip = moduleApiService.GetResourceString("BusinessJournalModule_CutToolTip");
            _PasteToolTip = moduleApiService.GetResourceString("BusinessJournalModule_PasteToolTip");

            // Goes through the same handler that the DoSetModuleConfiguration event uses, so
            // templates and filter permissions are ready before any action is set.
            DoSetModuleConfiguration(new DoParam<ModuleConfiguration>(moduleApiService.GetModuleConfiguration()));
        }

        /// <summary>
        /// Writes the published text into the current template as UTF-16 bytes after removing NUL
        /// characters. For example, "ab\0" becomes "ab", stored as 4 bytes. The handler does
        /// nothing when the parameter is not a string parameter, when the value is null, or when
        /// there is no current template.
        /// </summary>
        private void DoSetTextInBlob(DoParam obj)
        {
            var textParam = obj as DoParam<string>;
            if (textParam == null || textParam.Value == null || _template == null)
                return;
            string text = textParam.Value.Replace("\0", "");
            _template.JournalText = Encoding.Unicode.GetBytes(text);
        }

        private void DoUpdateSubject(GetParam<string> obj)
        {
            // This fills the caller's parameter with the current template title; without a template
            // the caller's default stays.
            if (obj != null && _template != null)
                obj.Value = _template.Description;
        }

        private void CanAttachFiles(CanParam obj)
        {
            // Files can be attached only to an action.
            if (Action == null)
            {
                obj.Cant();
            }
        }

        private void CanDetachFiles(CanParam obj)
        {
            if (Action == null)
            {
                obj.Cant();
            }
        }

        /// <summary>
        /// This editor never blocks creation: it sets Preparing, and CommandDoAdd reads that flag
        /// after the publish returns.
        /// </summary>
        private void PrepareCreateNewAction(PrepareParam obj)
        {
            obj.Preparing = true;
        }

        /// <summary>
        /// Runs after DoCreateNewAction has set the new action. It records the toolbar font and
        /// opens the editor for writing.
        /// </summary>
        private void DidCreateNewAction(DidParam obj)
        {
            _newActionFontFamily = FontFamily;
            IsRichTextReadOnly = false;
        }



        /// <summary>
        /// obj itself is dereferenced, so publishers must send a parameter, even when its Value is
        /// null.
        /// </summary>
        private void DoSetAction(DoParam<NoahAction> obj)
        {
            if (obj.Value != null)
            {
                Action = obj.Value;
            }
            else
            {
                Action = null;
            }

            // The editor shows the entry's text, which is in its blob (a new entry has none). An
            // entry of an earlier day opens read-only; with no entry there is nothing to write in.
            _template = null;
            // The lookup passes no template, and only the first result's text is shown. An empty
            // list shows an empty document through SetRichText(null).
            List<JournalTemplate> texts = Action == null ? new List<JournalTemplate>() : NoahJournalTemplate.GetJournalTemplate(Action, Action.EntityId, Config, null, false);
            SetRichText(texts.Count > 0 ? texts[0].JournalText : null);
            // Example: with no action the editor is read-only. An unsaved action (Id 0) is
            // editable. A saved action is editable only if the service says it is from today.
            IsRichTextReadOnly = Action == null || (Action.Id != 0 && !_moduleApiService.IsActionFromToday(Action));
            // The shown text now matches what is stored, and SetRichText suppressed the
            // TextChanged, so the dirty flag is cleared explicitly.
            _eventAggregator.GetEvent<DoSetActionIsDirty>().Publish(new DoParam<bool>(false) { Sender = this });
        }

        /// <summary>
        /// Saves the entry shown: the views hand their parts to the module API service
        /// (PrepareSaveAction), the service stores the entry in Noah and answers its id
        /// (DoSaveAction), the attached files follow and the list reloads (DidSaveAction); then the
        /// saved entry is set. False when there is no entry to save.
        /// </summary>
        private bool SaveAction()
        {
            if (Action == null)
                return false;
            // Prepare must come before Do, because PrepareSaveAction hands the id and text to the
            // service that the Do subscribers store. DoSaveAction's subscribers write the saved id
            // into save.Value.
            _eventAggregator.GetEvent<PrepareSaveAction>().Publish(new PrepareParam { Sender = this });
            GetParam<int> save = new GetParam<int>(0) { Sender = this };
            _eventAggregator.GetEvent<DoSaveAction>().Publish(save);
            _eventAggregator.GetEvent<DidSaveAction>().Publish(new DidParam { Sender = this });
            // Reloading the saved action through DoSetAction also clears the dirty flag. First
            // throws InvalidOperationException if no action of the patient has the returned id.
            _eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(_moduleApiService.GetActionsForPatient().First(a => a.Id == save.Value)) { Sender = this });
            return true;
        }

        /// <summary>
        /// The entry is saved with the editor's text, under its id (0 for a new entry).
        /// </summary>
        private void PrepareSaveAction(PrepareParam obj)
        {
            // The text handed over is GetEntryText's, so the trailing CRLF of the last paragraph
            // is not stored.
            _moduleApiService.SetActionId(Action == null ? 0 : Action.Id);
            _moduleApiService.SetpublicBlob(GetEntryText());
        }

        /// <summary>
        /// New: once unsaved changes are saved or discarded, a new entry is prepared, created and set;
        /// nothing without an open patient.
        /// </summary>
        private void CommandDoAdd(DoParam obj)
        {
            // obj is never read, which is why rText_PreviewTextInput can call this with null.
            if (_moduleApiService.GetCurrentPatient(false) == null)
                return;
            if (!_eventAggregator.UnsavedDataHandled(_moduleApiService, this))
                return;
            PrepareParam prepare = new PrepareParam { Sender = this };
            _eventAggregator.GetEvent<PrepareCreateNewAction>().Publish(prepare);
            // Stops when Preparing is false after every subscriber has run.
            if (!prepare.Preparing)
                return;
            _eventAggregator.GetEvent<DoCreateNewAction>().Publish(new DoParam { Sender = this });
            _eventAggregator.GetEvent<DidCreateNewAction>().Publish(new DidParam { Sender = this });
        }

        /// <summary>
        /// A new entry is a journal text of today; Noah gives it an id when it is saved.
        /// </summary>
        private void DoCreateNewAction(DoParam obj)
        {
            _eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(new NoahActionModel { ElementType = "T", CreateDateTime = DateTime.Now }) { Sender = this });
        }

        /// <summary>
        /// A new entry of today with the subject and text of the one shown; it is not saved yet.
        /// </summary>
        private void CopyAction()
        {
            // The text is captured first because publishing DoSetAction replaces the document with
            // the new action's stored text. Action.Description is still read from the old action,
            // since the argument is built before the publish. The dirty flag is set last because
            // DoSetAction cleared it.
            string text = GetEntryText();
            _eventAggregator.GetEvent<DoSetAction>().Publish(new DoParam<NoahAction>(new NoahActionModel { ElementType = "T", CreateDateTime = DateTime.Now, Description = Action.Description }) { Sender = this });
            SetRichText(Encoding.Unicode.GetBytes(text));
            _eventAggregator.GetEvent<DoSetActionIsDirty>().Publish(new DoParam<bool>(true) { Sender = this });
        }

        /// <summary>
        /// Asks whether the unsaved changes are saved or discarded; Cancel (or a save that did not
        /// happen) keeps them and cancels what asked.
        /// </summary>
        private void DoShowUnsavedDataMessageBox(DoMessageBoxParam obj)
        {
            SaveOrDiscardMessageBox.Results result = SaveOrDiscardMessageBox.ShowDialog(GetResources("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_JOURNAL"), GetResources("MODULE_PROMPT_BOX_CAPTION_CONFIRMATION"),
                GetResources("MODULE_WINDOW_MESSAGE_SAVE_JOURNAL_CHANGES"), GetResources("MODULE_WINDOW_BUTTON_SAVE"), GetResources("MODULE_WINDOW_BUTTON_DISCARD"), GetResources("MODULE_WINDOW_BUTTON_CANCEL"), MessageBoxImage.Question);
            // OK saves, and the caller is cancelled when SaveAction returns false (no action).
            // Discard clears the dirty flag. Any other result, including closing the dialog,
            // cancels the caller.
            if (result == SaveOrDiscardMessageBox.Results.OK)
                obj.Cancel = !SaveAction();
            else if (result == SaveOrDiscardMessageBox.Results.Discard)
                _eventAggregator.GetEvent<DoSetActionIsDirty>().Publish(new DoParam<bool>(false) { Sender = this });
            else
                obj.Cancel = true;
            // Marked as handled on every branch, whichever button was chosen.
            obj.MarkAsHandled();
        }

        /// <summary>
        /// Only a closing notification that carries CancelEventArgs is acted on. Any other event
        /// from the shell is ignored.
        /// </summary>
        private void Shell_NoahJournalViewEvent(bool isClosing, object sender, EventArgs e)
        {
            CancelEventArgs closing = e as CancelEventArgs;
            if (isClosing && closing != null)
                closing.Cancel = !_eventAggregator.UnsavedDataHandled(_moduleApiService, this);
        }

        /// <summary>
        /// Typing in an entry shown read-only offers to edit it (when editing it is allowed), to copy
        /// it into a new entry or to start a new one.
        /// </summary>
        private void rText_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Editable entries and an empty editor pass through untouched, so normal typing is
            // unaffected.
            if (!IsRichTextReadOnly || Action == null)
                return;
            // The edit label is passed as null when the service reports the action as not
            // editable. The owner is the window containing the editor.
            NewCopyEditAction dialog = new NewCopyEditAction(GetResources("MODULE_JOURNAL_READ_ONLY_DESCRIPTION"),
                GetResources("MODULE_JOURNAL_READ_ONLY_OPTION_NEW"), null, null,
                GetResources("MODULE_JOURNAL_READ_ONLY_OPTION_COPY"), null, null,
                _moduleApiService.IsActionEditable(Action) ? GetResources("MODULE_JOURNAL_READ_ONLY_OPTION_EDIT") : null, null, null,
                GetResources("MODULE_WINDOW_BUTTON_CANCEL")) { Owner = Window.GetWindow(rText) };
            dialog.ShowDialog();
            // Only one branch runs. Cancel leaves the entry read-only.
            if (dialog.EditButtonClick)
                IsRichTextReadOnly = false;
            else if (dialog.CopyButtonClick)
                CopyAction();
            else if (dialog.NewButtonClick)
                CommandDoAdd(null);
        }


        /// <summary>
        /// A null Value keeps the previous Config and templates.
        /// </summary>
        private void DoSetModuleConfiguration(DoParam<ModuleConfiguration> obj)
        {
            if (obj.Value != null)
            {
                Config = obj.Value;
                // Each flag stays true only if the configuration sets it and the user holds the
                // matching permission for the filter. Because && short-circuits, a flag that is
                // false skips the permission query. For example, FilterWhenRequired true without
                // the Filter permission becomes false.
                Config.FilterWhenRequired = Config.FilterWhenRequired && _moduleApiService.GetUserAreaRulePermission(NoahModuleAreas.JournalNotes, NoahModuleRules.Filter, Config.FilterName);
                Config.DeleteFiltered = Config.DeleteFiltered && _moduleApiService.GetUserAreaRulePermission(NoahModuleAreas.JournalNotes, NoahModuleRules.DeleteFiltered, Config.FilterName);

                // Clears the current template because the template set is about to be rebuilt.
                _template = null; Noah.JournalModule.Business.NoahJournalTemplate.SetTemplateImageFromBlob(Config.DefaultTemplate);

                var templates = new List<JournalTemplate>();

                // Each configured template becomes a JournalTemplate(1) carrying its filter values
                // and its text encoded as UTF-16.
                Config.Templates.ForEach(x => templates.Add(new JournalTemplate(1) { FilterValues = x.FilterValues, JournalText = Encoding.Unicode.GetBytes(x.JournalText) }));

                if (Config.FolderImageBlob != null)
                {
                    // The folder image is serialized to XAML once, and every template gets that
                    // same stream object, rewound to its start.
                    var memoryStream = new MemoryStream();
                    XamlWriter.Save(Config.FolderImageBlob, memoryStream);
                    memoryStream.Seek(0, SeekOrigin.Begin);

                    templates.ForEach(x => x.Image = memoryStream);                    
                }

                // Always a new list instance, so Templates always notifies here.
                Templates = templates;
            }
        }

        private void FillModuleConfiguration(FillParam<ModuleConfiguration> obj)
        {
            obj.Value = Config;
        }

        private void CanInsertJournalTemplate(CanParam obj)
        {
            // A template goes only into an entry that may be written in.
            if (Action == null || IsRichTextReadOnly)
                obj.Cant();
        }

        /// <summary>
        /// Inserts the template chosen in the toolbar when the entry allows it.
        /// </summary>
        private void InsertJournalTemplate(JournalTemplate template)
        {
            CanParam can = new CanParam { Sender = this };
            _eventAggregator.GetEvent<CanInsertJournalTemplateContent>().Publish(can);
            if (can.Can)
                _eventAggregator.GetEvent<DoInsertJournalTemplateContent>().Publish(new DoParam<JournalTemplate>(template) { Sender = this });
        }

        private void DoInsertJournalTemplate(DoParam<JournalTemplate> obj)
        {
            // Nested or repeated insertions while one is running are ignored, which keeps the text
            // swap and dirty publication from re-entering this path.
            if (!_templateManagerAlreadyRunning)
            {
                if (obj != null && obj.Value != null)
                {
                    try
                    {
                        _templateManagerAlreadyRunning = true;
                        // Opens the editor before the template text is shown, so the inserted
                        // entry can be written in at once.
                        IsRichTextReadOnly = false;

                        // This path dereferences Action, so it expects a current action. The copy of
                        // the chosen template becomes both the current and the managed template, and
                        // its text the entry's. An empty or null result clears the current template.
                        _dummyTemplates = NoahJournalTemplate.GetJournalTemplate(Action, Action.EntityId, Config, obj.Value, false);
                        if (_dummyTemplates != null && _dummyTemplates.Count > 0)
                        {
                            _template = _dummyTemplates.First();
                            manageTemplate = _template;


                            NoahJournalTemplate.AddNoahJournalTemplate(_template);
                            // SetRichText suppresses the TextChanged, so the change is flagged
                            // dirty explicitly on the next line.
                            SetRichText(_template.JournalText);
                            _eventAggregator.GetEvent<DoSetActionIsDirty>().Publish(new DoParam<bool>(true) { Sender = this });
                        }
                        else
                        {
                            _template = null;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        // Runs on success and on exception, so a failed lookup does not leave
                        // insertions blocked.
                        _templateManagerAlreadyRunning = false;
                    }
                }
            }
        }

        /// <summary>
        /// _RBoxText_TextChanged publishes this event with null, so an edit only refreshes
        /// DummyTemplates and does not reload the configuration.
        /// </summary>
        private void DidAddUpdateOrDeleteJournalTemplate(DoParam obj)
        {
            // A stored template changed, so the editor offers the templates anew; an edit of the
            // text publishes no parameter.
            if (obj != null)
                DoSetModuleConfiguration(new DoParam<ModuleConfiguration>(_moduleApiService.GetModuleConfiguration()));
            if (Action != null)
            {
                // A saved entity is looked up directly. With EntityId 0, the list comes from the
                // module's filter on the action and configuration.
                if (Action.EntityId != 0)
                {
                    DummyTemplates = NoahJournalTemplate.GetJournalTemplate(Action, Action.EntityId, Config, null, false);
                }
                else
                {
                    // The Select passes every item through unchanged. Its only effect is the
                    // ModuleType assertion, which runs only in debug builds.
                    DummyTemplates = _eventAggregator.GetListBasedOnFilter(Action, Config).Select(temp =>
                    {
                        Debug.Assert(temp.ModuleType == 1);
                        return temp;
                    }).ToList();
                }
            }
        }

        /// <summary>
        /// Bound by the view. It notifies only on a real change, so setting the same value twice
        /// raises one notification.
        /// </summary>
        public bool IsRichTextReadOnly
        {
            get { return _isRichTextReadOnly; }
            set
            {
                if (_isRichTextReadOnly != value)
                {
                    _isRichTextReadOnly = value;
                    OnPropertyChanged("IsRichTextReadOnly");
                }
            }
        }


        #region Internal RichText handling methods

        /// <summary>
        /// Virtual actions are skipped entirely: they are never marked dirty and never drop their
        /// template.
        /// </summary>
        private void _RBoxText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Action != null && Action.IsVirtual == true)
                return;
            // A real edit marks the action dirty and blanks the template's Description, which
            // DoUpdateSubject passes to callers. It then publishes a template refresh with a null
            // parameter.
            if (RichTextChanged(sender, e, "RichTextBox Entered/Pasted"))
            {
                _eventAggregator.GetEvent<DoSetActionIsDirty>().Publish(new DoParam<bool>(true) { Sender = this });
                if (_template != null) _template.Description = "";
                _eventAggregator.GetEvent<DidAddUpdateOrDeleteJournalTemplate>().Publish(null);
            }

            // Once the text no longer matches the current template, the template list's pending
            // new item is cancelled and the template is dropped.
            if (_template != null && RichTextDifferent(GetRichText()))
            {
                OnPropertyChanged("Template");
                _moduleApiService.ExecuteIfInUIThread(() => ((IEditableCollectionView)_view.TemplateItems.View).CancelNew());
                _template = null;
            }
        }

        /// <summary>
        /// Returns true only for a change that counts as the user's edit. A pending
        /// _keepTextUnchanged unit is consumed first, and a raised _ignoreTextChanged blocks the
        /// check.
        /// </summary>
        private bool RichTextChanged(object sender, TextChangedEventArgs e, string changedDescription, bool forceDialog = false, bool hideCopyOption = false)
        {
            if (_keepTextUnchanged > 0)
            {
                _keepTextUnchanged--;
                return false;
            }

            if (_ignoreTextChanged > 0)
                return false;

            // Raised for the duration of the check so that any TextChanged raised meanwhile is
            // ignored. Each return path below lowers it again.
            _ignoreTextChanged++;
            var textRange = new TextRange(
                // TextPointer to the start of content in the RichTextBox.
                _RBoxText.Document.ContentStart,
                // TextPointer to the end of content in the RichTextBox.
                _RBoxText.Document.ContentEnd
                );

            string insertTextNote = GetRichText();

            if (forceDialog == false)
            {
                string library = _template != null ? _template.Library : null;
                string name = _template != null ? _template.Name : null;
                // A named template whose filter values the configuration no longer offers is
                // dropped before the comparison.
                if (Action != null && library != null && name != null && Config != null && CheckValidTemplate(Config, _template) == false)
                    _template = null;

                // Text still equal to the current template means the template's own insertion
                // raised the event, so it is not counted as an edit.
                if (Action != null && _template != null)
                    if (_template.JournalText != null && RichTextDifferent(insertTextNote) == false)
                    {
                        _ignoreTextChanged--;
                        return false;
                    }
            }

            // Any real edit unlocks the editor, which is also how typing after an allowed edit
            // stays writable.
            IsRichTextReadOnly = false;
            _ignoreTextChanged--;
            return true;
        }

        /// <summary>
        /// Returns false when text equals the template's JournalText, its RTF text, or either of
        /// those plus a trailer. Without a template, txt1 is null while GetRichText never returns
        /// null, so the result is true.
        /// </summary>
        private bool RichTextDifferent(string text)
        {
            string txt1 = _template != null && _template.JournalText != null ? Encoding.Unicode.GetString(_template.JournalText) : null;
            if (text == txt1) return false;

            if (_template != null && _template.JournalTextRTF != null)
            {
                string txt2 = Encoding.Unicode.GetString(_template.JournalTextRTF);
                if (text == txt2) return false;

                // Also accepts the template text followed by a reply-style trailer: a line break
                // (unless txt1 already ends in CRLF), a separator line, header field 3 without
                // angle brackets, then header field 0 with a fixed suffix. Only a template that
                // carries mail header fields has the trailer.
                if (_template.mailHeaderInfo == null) return true;
                // Example: for txt1 "Note", the trailer starts with "\r\n". For "Note\r\n" it does
                // not, so no blank line is doubled.
                string trailer = (txt1 == null || !txt1.EndsWith("\r\n")) ? "\r\n" : "";

                trailer += "--------------- Original Message --------------- " + "\r\n";

                // Trim removes all leading '<' and then all trailing '>', so "<<id>>" becomes
                // "id".
                trailer += _template.mailHeaderInfo[3].Trim('<').Trim('>') + "\r\n";
                trailer += _template.mailHeaderInfo[0] + " no longer exists\r\n";

                // A null txt1 simply becomes the trailer, because string concatenation treats null
                // as empty.
                txt1 += trailer;
                txt2 += trailer;
                if (text == txt1) return false;
                if (text == txt2) return false;
            }

            return true;
        }

        /// <summary>
        /// A template is still valid while the configuration offers a template with its filter.
        /// </summary>
        private bool CheckValidTemplate(ModuleConfiguration config, JournalTemplate template)
        {
            // A template counts as valid when any configured template's FilterValues compares
            // equal with ==.
            return config.Templates.Any(x => x.FilterValues == template.FilterValues);
        }

        /// <summary>
        /// Public wrapper that returns ToBlob's entity bytes for the given text.
        /// </summary>
        public byte[] SetpublicBlob(string value)
        {
            return ToBlob(value);
        }

        /// <summary>
        /// Returns true for the same reference, including two nulls, and false when only one is
        /// null or the lengths differ. Otherwise it compares byte by byte and stops at the first
        /// mismatch. For example, {1,2} and {1,3} differ at index 1.
        /// </summary>
        private bool ByteArraysEqual(byte[] b1, byte[] b2)
        {
            if (b1 == b2) return true;
            if (b1 == null || b2 == null) return false;
            if (b1.Length != b2.Length) return false;
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i])
                    return false;
            }
            return true;
        }

        void ChangeFont()
        {
            // A read-only entry is not changed.
            if (IsRichTextReadOnly)
                return;
            // Applies all four current toolbar values together, not only the one that changed.
            JournalHelpers.ApplyFont(rText, FontFamily, FontSize, Foreground, Background);
        }

        /// <summary>
        /// Same counter pattern as SetRichText, but with an empty FlowDocument.
        /// </summary>
        void ClearControl()
        {
            _ignoreTextChanged++;
            _keepTextUnchanged++;
            rText.Document = new FlowDocument();
            _keepTextUnchanged--;
            _ignoreTextChanged--;
        }

        /// <summary>
        /// Shows the text (UTF-16) in the current font and colours; as in ClearControl, the swap is
        /// no edit.
        /// </summary>
        void SetRichText(byte[] text)
        {
            // Example: with the default LanguageID of 1033, true is passed to the parser. Both
            // counters are lowered in reverse order once the swap is done.
            _ignoreTextChanged++;
            _keepTextUnchanged++;
            rText.Document = JournalHelpers.ParseJournalText(text, LanguageID > 1, FontFamily, FontSize, Foreground, Background);
            _keepTextUnchanged--;
            _ignoreTextChanged--;
        }

        /// <summary>
        /// The editor's text without the line break that ends its last paragraph.
        /// </summary>
        string GetEntryText()
        {
            // Removes one CRLF whatever the template. With an RTF-backed template, GetRichText has
            // already removed one, so "a\r\n\r\n" becomes "a".
            string text = GetRichText();
            return text.EndsWith("\r\n") ? text.Substring(0, text.Length - 2) : text;
        }

        /// <summary>
        /// Re-parses the template's JournalText only when its RTF bytes decode to text containing
        /// "&lt;html". Unlike SetRichText, it raises neither counter, so the swap's TextChanged
        /// goes through RichTextChanged.
        /// </summary>
        void ParseJournalText()
        {
            if (Template != null && Template.JournalTextRTF != null && Encoding.Unicode.GetString(Template.JournalTextRTF).Contains("<html"))
            {
                rText.Document = JournalHelpers.ParseJournalText(Template.JournalText, LanguageID > 1, FontFamily, FontSize, Foreground, Background);
            }
        }


        /// <summary>
        /// Template here is the _template field, so whether the trailing line break is kept depends
        /// on the current template.
        /// </summary>
        private string GetRichText()
        {
            string text = new TextRange(rText.Document.ContentStart, rText.Document.ContentEnd).Text;

            if (Template != null && Template.JournalTextRTF != null)
            {
                // With an RTF-backed template, the trailing line break is dropped, since
                // TextRange.Text ends the last paragraph with one. For example "Hi\r\n" becomes
                // "Hi". Single-character text is left alone.
                if (text.Length > 1 &&
                    text.EndsWith("\r\n"))
                {
                    text = text.Substring(0, text.Length - 2);
                }
            }

            return text;
        }

        string GetResources(string value)
        {
            // A missing resource becomes an empty string, so dialog captions and button labels are
            // never null.
            return _moduleApiService.GetResourceString(value) ?? string.Empty;
        }

        /// <summary>
        /// A patient change always drops the current template. Only true locks the editor; false
        /// leaves the read-only state as it is.
        /// </summary>
        public void ChangePatient(bool value)
        {
            _template = null;
            if (value)
            {
                IsRichTextReadOnly = true;
            }
        }
        #endregion

        #region PublicProperties

        public int LanguageID
        {
            get { return _LanguageID; }
            set
            {
                if (_LanguageID != value)
                {
                    _LanguageID = value;
                    OnPropertyChanged("LanguageID");
                }
            }
        }

        /// <summary>
        /// The same RichTextBox that RichTextChanged reads as _RBoxText. Replacing it does not move
        /// the TextChanged and PreviewTextInput handlers attached in the constructor.
        /// </summary>
        public RichTextBox rText
        {
            get { return _RBoxText; }
            set
            {
                if (_RBoxText != value)
                {
                    _RBoxText = value;
                    OnPropertyChanged("rText");
                }
            }
        }



        /// <summary>
        /// Notifies only when a different instance is set. Setting the same action again raises
        /// nothing, but DoSetAction still reloads the text.
        /// </summary>
        public NoahAction Action
        {
            get { return _action; }
            set
            {
                if (_action != value)
                {
                    _action = value;
                    OnPropertyChanged("Action");
                }
            }
        }

        public string HeaderText
        {
            get { return _HeaderText; }
            set
            {
                if (_HeaderText != value)
                {
                    _HeaderText = value;
                    OnPropertyChanged("HeaderText");
                }
            }
        }

        public string FontSymbol
        {
            get { return _FontSymbol; }
            set
            {
                if (_FontSymbol != value)
                {
                    _FontSymbol = value;
                    OnPropertyChanged("FontSymbol");
                }
            }
        }
        public string CharacterSymbol
        {
            get { return _CharacterSymbol; }
            set
            {
                if (_CharacterSymbol != value)
                {
                    _CharacterSymbol = value;
                    OnPropertyChanged("CharacterSymbol");
                }
            }
        }

        public string BoldSymbol
        {
            get { return _BoldSymbol; }
            set
            {
                if (_BoldSymbol != value)
                {
                    _BoldSymbol = value;
                    OnPropertyChanged("BoldSymbol");
                }
            }
        }

        public string ItalicSymbol
        {
            get { return _ItalicSymbol; }
            set
            {
                if (_ItalicSymbol != value)
                {
                    _ItalicSymbol = value;
                    OnPropertyChanged("ItalicSymbol");
                }
            }
        }

        public string UnderLineSymbol
        {
            get { return _UnderLineSymbol; }
            set
            {
                if (_UnderLineSymbol != value)
                {
                    _UnderLineSymbol = value;
                    OnPropertyChanged("UnderLineSymbol");
                }
            }
        }
        public ICollection<FontFamily> FontFamilies
        {
            get { return _fontFamilies; }
        }

        public List<double?> FontSizes
        {
            get { return _fontSizes; }
        }

        public List<Brush> Foregrounds
        {
            get { return _foregrounds; }
        }

        /// <summary>
        /// Returns the foreground list itself, so the highlight picker offers the same ten brushes.
        /// </summary>
        public List<Brush> Backgrounds
        {
            get { return _foregrounds; }
        }

        /// <summary>
        /// Shares _template with DummyTemplate. Setting either property notifies only its own name.
        /// </summary>
        public JournalTemplate Template
        {
            get { return _template; }
            set
            {
                if (_template != value)
                {
                    _template = value;
                    this.OnPropertyChanged("Template");
                }
            }
        }

        /// <summary>
        /// Each read refreshes JournalTextStr from JournalText decoded as UTF-16 before returning
        /// the shared template.
        /// </summary>
        public JournalTemplate DummyTemplate
        {
            get
            {
                if (_template != null && _template.JournalText != null)
                    _template.JournalTextStr = Encoding.Unicode.GetString(_template.JournalText);

                return _template;
            }
            set
            {
                if (_template != value)
                {
                    _template = value;
                    this.OnPropertyChanged("DummyTemplate");
                }
            }
        }

        public List<JournalTemplate> DummyTemplates
        {
            get { return _dummyTemplates; }
            set
            {
                if (_dummyTemplates != value)
                {
                    _dummyTemplates = value;
                    OnPropertyChanged("DummyTemplates");
                }
            }
        }

        /// <summary>
        /// Builds a FlowDocument from the text with the current font settings, serializes it to
        /// XAML as the template's image, and packs the text and image into entity bytes.
        /// </summary>
        public byte[] ToBlob(string value)
        {
            MemoryStream memoryStream = new MemoryStream();
            var document = JournalHelpers.ParseJournalText(Encoding.Unicode.GetBytes(value), LanguageID > 1, FontFamily, FontSize, Foreground, Background);
            XamlWriter.Save(document, memoryStream);
            memoryStream.Seek(0, SeekOrigin.Begin);

            JournalTemplate template = new JournalTemplate(0)
            {
                JournalText = Encoding.Unicode.GetBytes(value),
                Image = memoryStream
            };

            // A new, default configuration is used here instead of Config.
            var dummyConfig = new ModuleConfiguration();
            return NoahEntityBytes.DataToEntityData(NoahJournalTemplate.GetBusinessJournalTemplate(template, dummyConfig, null, null));
        }

        public List<JournalTemplate> Templates
        {
            get { return _templates; }
            set
            {
                if (_templates != value)
                {
                    _templates = value;
                    OnPropertyChanged("Templates");
                }
            }
        }
        #endregion

        private void rText_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void rText_SelectionChanged(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Like FontSize, Foreground and Background, a change to this property triggers
        /// FontChangeCommand through the constructor's PropertyChanged handler.
        /// </summary>
        public FontFamily FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (_fontFamily != value)
                {
                    _fontFamily = value;
                    OnPropertyChanged("FontFamily");
                }
            }
        }

        public double? FontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize != value)
                {
                    _fontSize = value;
                    OnPropertyChanged("FontSize");
                }
            }
        }

        public Brush Foreground
        {
            get { return _foreground; }
            set
            {
                if (_foreground != value)
                {
                    _foreground = value;
                    OnPropertyChanged("Foreground");
                }
            }
        }

        public Brush Background
        {
            get { return _background; }
            set
            {
                if (_background != value)
                {
                    _background = value;
                    OnPropertyChanged("Background");
                }
            }
        }


        public string FontToolTip
        {
            get { return _FontToolTip; }
        }

        public string FontSizeToolTip
        {
            get { return _FontSizeToolTip; }
        }

        public string FontColorToolTip
        {
            get { return _FontColorToolTip; }
        }

        public string TextHighlightColorToolTip
        {
            get { return _TextHighlightColorToolTip; }
        }

        public string BoldToolTip
        {
            get { return _BoldToolTip; }
        }

        public string ItalicToolTip
        {
            get { return _ItalicToolTip; }
        }

        public string UnderlineToolTip
        {
            get { return _UnderlineToolTip; }
        }

        public string IncreaseFontSizeToolTip
        {
            get { return _IncreaseFontSizeToolTip; }
        }

        public string DecreaseFontSizeToolTip
        {
            get { return _DecreaseFontSizeToolTip; }
        }

        public string BulletsToolTip
        {
            get { return _BulletsToolTip; }
        }

        public string NumberingToolTip
        {
            get { return _NumberingToolTip; }
        }

        public string AlignLeftToolTip
        {
            get { return _AlignLeftToolTip; }
        }

        public string AlignCenterToolTip
        {
            get { return _AlignCenterToolTip; }
        }

        public string AlignRightToolTip
        {
            get { return _AlignRightToolTip; }
        }

        public string AlignJustifyToolTip
        {
            get { return _AlignJustifyToolTip; }
        }

        public string IncreaseIndentationToolTip
        {
            get { return _IncreaseIndentationToolTip; }
        }

        public string DecreaseIndentationToolTip
        {
            get { return _DecreaseIndentationToolTip; }
        }

        public string UndoToolTip
        {
            get { return _UndoToolTip; }
        }

        public string RedoToolTip
        {
            get { return _RedoToolTip; }
        }

        public string CopyToolTip
        {
            get { return _CopyToolTip; }
        }

        public string CutToolTip
        {
            get { return _CutToolTip; }
        }

        public string PasteToolTip
        {
            get { return _PasteToolTip; }
        }
    }
}
