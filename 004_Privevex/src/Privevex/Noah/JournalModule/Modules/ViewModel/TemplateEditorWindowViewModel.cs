using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Privevex.Noah.JournalModule.Infrastructure;
using JournalModule.Modules.View.Windows;
using Microsoft.Practices.Prism.Events;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    /// <summary>
    /// View-model for the template editor window: holds the template being edited, the localized
    /// labels and tool tips, and the save and discard commands.
    /// </summary>
    public class TemplateEditorWindowViewModel : ViewModelBase
    {
        private IModuleAPIService _moduleApiService;
        private RichTextBox _RBoxText;
        private IEventAggregator _eventAggregator;

        private Dispatcher _dispatcher;
        TemplateEditorWindow _view;

        /// <summary>
        /// Set once the window starts closing; IsDirty checks it so that nothing further is done
        /// after closing has begun.
        /// </summary>
        private bool _isClosing = false;
        /// <summary>
        /// Counters rather than flags so nested sections can each raise and lower them; any value
        /// of 1 or more suppresses the matching handler.
        /// </summary>
        private int _ignoreTextChanged = 0;
        private int _keepTextUnchanged = 0;
        private int _ignoreSelectionChanged = 0;
        private int _ignoreFontChanges = 0;

        private string _CharacterSymbol = "A";
        private string _FontSymbol = "Tt";
        private string _BoldSymbol = "B";
        private string _ItalicSymbol = "I";
        private string _UnderLineSymbol = "U";

        private FontFamily _newActionFontFamily = null;

        private string _orgSubjectText = null;
        private bool _isDirty;

        /// <summary>
        /// The resource texts and tool tips are read here, with the LanguageID in effect at
        /// construction time. A LanguageID assigned later does not reload them.
        /// </summary>
        public TemplateEditorWindowViewModel(TemplateEditorWindow view, IModuleAPIService moduleApiService, IEventAggregator eventAggregator, JournalTemplate template)
        {
            _view = view;
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            Template = template;

            // Starts clean; only later edits to Subject or the rich text mark the template dirty.
            IsDirty = false;

            _subjectText = GetResource("MODULE_WINDOW_TEMPLATE_TITLE_SUBJECT");
            _editTemplateText = GetResource("MODULE_WINDOW_TEMPLATE_TITLE_EDIT_TEMPLATE");
            _saveButtonText = GetResource("MODULE_WINDOW_BUTTON_SAVE");
            _discardButtonText = GetResource("MODULE_WINDOW_BUTTON_DISCARD");
            LoadToolTips();
        }

        private int _LanguageID;
        public int LanguageID
        {
            get { return _LanguageID; }
            set { _LanguageID = value; }
        }

        /// <summary>
        /// Looks up a localized text by key for the current LanguageID.
        /// </summary>
        private string GetResource(string value)
        {
            return _moduleApiService.GetResourceTexts(value, _LanguageID);
        }

        /// <summary>
        /// Private: outside code cannot read whether the editor holds unsaved changes. Save clears
        /// it.
        /// </summary>
        private bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                if (_isClosing)
                    return;

            }
        }

        private string _editTemplateText;
        public string EditTemplateText
        {
            get { return _editTemplateText; }
            set
            {
                if (value != _editTemplateText)
                {
                    _editTemplateText = value;
                    OnPropertyChanged("EditTemplateText");
                }
            }
        }

        private string _subject;
        /// <summary>
        /// Any change to Subject, including the first assignment after construction, marks the
        /// template dirty. Assigning an equal value does not.
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set
            {
                if (value != _subject)
                {
                    _subject = value;
                    OnPropertyChanged("Subject");
                    IsDirty = true;
                }
            }
        }



        private string _subjectText;
        public string SubjectText
        {
            get { return _subjectText; }
            set
            {
                if (value != _subjectText)
                {
                    _subjectText = value;
                    OnPropertyChanged("SubjectText");
                }
            }
        }

        private string _saveButtonText;
        public string SaveButtonText
        {
            get { return _saveButtonText; }
            set
            {
                if (value != _saveButtonText)
                {
                    _saveButtonText = value;
                    OnPropertyChanged("SaveButtonText");
                }
            }
        }

        private string _discardButtonText;
        public string DiscardButtonText
        {
            get { return _discardButtonText; }
            set
            {
                if (value != _discardButtonText)
                {
                    _discardButtonText = value;
                    OnPropertyChanged("DiscardButtonText");
                }
            }
        }

        private ICollection<FontFamily> _fontFamilies;
        private List<double?> _fontSizes;
        private List<Brush> _foregrounds;
        private FontFamily _fontFamily;
        private double? _fontSize;
        private Brush _foreground;
        private Brush _background;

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
        /// Text changes made while _ignoreTextChanged is 1 or more, such as programmatic loads, do
        /// not mark the template dirty.
        /// </summary>
        private void _RBoxText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_ignoreTextChanged < 1)
            {
                IsDirty = true;
                RichTextChanged(sender, e, GetResource("MODULE_DIALOG_EXTRACTION_TEXT_CHANGED"), true);
            }
        }

        /// <summary>
        /// Accepts a RichTextBox or a plain TextBox as sender and always returns true.
        /// </summary>
        private bool RichTextChanged(object sender, TextChangedEventArgs e, string changedDescription, bool forceDialog = false, bool hideCopyOption = false)
        {
            Control rtBox = null;
            if (sender.GetType() == typeof(RichTextBox))
            {
                rtBox = (RichTextBox)sender;
            }
            else if (sender.GetType() == typeof(TextBox))
            {
                rtBox = (TextBox)sender;
            }

            return true;
        }

        /// <summary>
        /// Compares the editor's current RTF with the given text byte by byte after Latin-1
        /// encoding. It returns false, meaning no difference, when the editor yields null.
        /// </summary>
        private bool RichTextDifferent(string text)
        {
            string rText = GetRichText();
            if (rText != null)
            {
                return !ByteArraysEqual(ToBlob(rText), ToBlob(text));
            }

            return false;
        }

        /// <summary>
        /// Same reference or both null counts as equal. One null, or a different length, counts as
        /// unequal. Otherwise every byte must match.
        /// </summary>
        private bool ByteArraysEqual(byte[] b1, byte[] b2)
        {
            if (b1 == b2) return true;
            if (b1 == null || b2 == null) return false;
            if (b1.Length != b2.Length) return false;
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i]) return false;
            }
            return true;
        }

        private void ChangeFont()
        {
        }

        private void ClearControl()
        {

        }


        /// <summary>
        /// Replaces the whole document. Selecting everything first makes Load overwrite all
        /// existing content instead of inserting at the caret.
        /// </summary>
        private void SetRichText(byte[] publicData)
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(publicData))
            {
                _RBoxText.SelectAll();
                _RBoxText.Selection.Load(memoryStream, System.Windows.DataFormats.Rtf);
                memoryStream.Close();
            }
        }

        /// <summary>
        /// Serializes the whole document as RTF. SelectAll is needed because Save writes only the
        /// current selection. As a side effect, the editor's selection is left covering all text.
        /// </summary>
        private string GetRichText()
        {
            byte[] publicData = Encoding.ASCII.GetBytes(string.Empty);
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                _RBoxText.SelectAll();
                _RBoxText.Selection.Save(memoryStream, System.Windows.DataFormats.Rtf);
                memoryStream.Flush();
                publicData = memoryStream.ToArray();
                memoryStream.Close();
            }
            // Skips the length of the UTF-8 preamble, 3 bytes, before decoding. For a 100-byte
            // stream, 97 bytes starting at offset 3 are decoded.
            return Encoding.UTF8.GetString(publicData, UTF8Encoding.UTF8.GetPreamble().Length, publicData.Length - UTF8Encoding.UTF8.GetPreamble().Length);
        }

        private string GetResources(string value)
        {
            return _moduleApiService.GetResourceTexts(value, _LanguageID);
        }

        /// <summary>
        /// The view hands its RichTextBox in here. SetRichText and GetRichText use it, so it must
        /// be set before either is called.
        /// </summary>
        public RichTextBox rText
        {
            get { return _RBoxText; }
            set
            {
                if (value != _RBoxText)
                {
                    _RBoxText = value;
                    OnPropertyChanged("rText");
                }
            }
        }

        public string FontSymbol
        {
            get { return _FontSymbol; }
            set
            {
                if (value != _FontSymbol)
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
                if (value != _CharacterSymbol)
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
                if (value != _BoldSymbol)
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
                if (value != _ItalicSymbol)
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
                if (value != _UnderLineSymbol)
                {
                    _UnderLineSymbol = value;
                    OnPropertyChanged("UnderLineSymbol");
                }
            }
        }

        /// <summary>
        /// Read-only and not filled in this class, so these lists stay null unless set elsewhere.
        /// </summary>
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

        public List<Brush> Backgrounds
        {
            get { return _foregrounds; }
        }

        private void rText_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void rText_SelectionChanged(object sender, RoutedEventArgs e)
        {

        }

        public System.Windows.Media.FontFamily FontFamily
        {
            get { return _fontFamily; }
            set
            {
                if (value != _fontFamily)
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
                if (value != _fontSize)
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
                if (value != _foreground)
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
                if (value != _background)
                {
                    _background = value;
                    OnPropertyChanged("Background");
                }
            }
        }

        public string FontToolTip { get { return _FontToolTip; } }
        public string FontSizeToolTip { get { return _FontSizeToolTip; } }
        public string FontColorToolTip { get { return _FontColorToolTip; } }
        public string TextHighlightColorToolTip { get { return _TextHighlightColorToolTip; } }
        public string BoldToolTip { get { return _BoldToolTip; } }
        public string ItalicToolTip { get { return _ItalicToolTip; } }
        public string UnderlineToolTip { get { return _UnderlineToolTip; } }
        public string IncreaseFontSizeToolTip { get { return _IncreaseFontSizeToolTip; } }
        public string DecreaseFontSizeToolTip { get { return _DecreaseFontSizeToolTip; } }
        public string BulletsToolTip { get { return _BulletsToolTip; } }
        public string NumberingToolTip { get { return _NumberingToolTip; } }
        public string AlignLeftToolTip { get { return _AlignLeftToolTip; } }
        public string AlignCenterToolTip { get { return _AlignCenterToolTip; } }
        public string AlignRightToolTip { get { return _AlignRightToolTip; } }
        public string AlignJustifyToolTip { get { return _AlignJustifyToolTip; } }
        public string IncreaseIndentationToolTip { get { return _IncreaseIndentationToolTip; } }
        public string DecreaseIndentationToolTip { get { return _DecreaseIndentationToolTip; } }
        public string UndoToolTip { get { return _UndoToolTip; } }
        public string RedoToolTip { get { return _RedoToolTip; } }
        public string CopyToolTip { get { return _CopyToolTip; } }
        public string CutToolTip { get { return _CutToolTip; } }
        public string PasteToolTip { get { return _PasteToolTip; } }

        /// <summary>
        /// Set only in the constructor. Save publishes this same instance.
        /// </summary>
        public JournalTemplate Template { get; private set; }

        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(() => OnSaveCommand(null), () => OnSaveCommandCanExecute(null));

                return _saveCommand;
            }
        }

        /// <summary>
        /// Latin-1 maps each character to exactly one byte. Characters above 255 cannot be
        /// represented and are replaced, so two strings that differ only there compare equal.
        /// </summary>
        public byte[] ToBlob(string value)
        {
            return Encoding.GetEncoding("iso-8859-1").GetBytes(value);
        }

        private void OnSaveCommand(object obj)
        {
            Save();
        }

        /// <summary>
        /// Publishes the template on the event aggregator and clears the dirty flag right away. The
        /// result of the publish is not checked, and the method always returns true.
        /// </summary>
        private bool Save()
        {
            _eventAggregator.GetEvent<DoAddOrUpdateJournalTemplate>().Publish(new DoParam<JournalTemplate>(Template));
            IsDirty = false;
            return true;
        }


        private bool OnSaveCommandCanExecute(object obj)
        {
            return true;
        }

        private ICommand _saveCommand;
        private ICommand _discardCommand;

        public ICommand DiscardCommand
        {
            get
            {
                if (_discardCommand == null)
                    _discardCommand = new RelayCommand(() => OnDiscardCommand(null), () => OnDiscardCommandCanExecute(null));

                return _discardCommand;
            }
        }

        /// <summary>
        /// Closes the window without saving. Unsaved edits are dropped without a prompt.
        /// </summary>
        private void OnDiscardCommand(object obj)
        {
            _view.Close();
        }

        private bool OnDiscardCommandCanExecute(object obj)
        {
            return true;
        }

        /// <summary>
        /// Called by the view when it closes. It only records the closing state and always allows
        /// the close.
        /// </summary>
        public bool WindowClosing()
        {
            _isClosing = true;
            return true;
        }

        /// <summary>
        /// Fills the backing fields directly without change notifications. Bindings therefore see
        /// these values only if this runs before the view binds, as it does from the constructor.
        /// </summary>
        private void LoadToolTips()
        {
            _FontToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_FONT_STYLE");
            _FontSizeToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_FONT_SIZE");
            _FontColorToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_FONT_COLOR");
            _TextHighlightColorToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_TEXT_HIGHLIGHTER_COLOR");
            _BoldToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_BOLD");
            _ItalicToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_ITALIC");
            _UnderlineToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_UNDERLINE");
            _IncreaseFontSizeToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_INCREASE_FONT_SIZE");
            _DecreaseFontSizeToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_DECREASE_FONT_SIZE");
            _BulletsToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_BULLETS");
            _NumberingToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_NUMBERING");
            _AlignLeftToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_ALIGN_LEFT");
            _AlignCenterToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_ALIGN_CENTER");
            _AlignRightToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_ALIGN_RIGHT");
            _AlignJustifyToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_JUSTIFY");
            _IncreaseIndentationToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_INCREASE_INDENTATION");
            _DecreaseIndentationToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_DECREASE_INDENTATION");
            _UndoToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_UNDO");
            _RedoToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_REDO");
            _CopyToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_COPY");
            _CutToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_CUT");
            _PasteToolTip = GetResource("MODULE_JOURNAL_EDIT_WINDOW_TAG_PASTE");
        }
    }
}
