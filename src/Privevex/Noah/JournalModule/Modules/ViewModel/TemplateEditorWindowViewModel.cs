/*
 * Backs the template editor window: it fills the view's RichTextBox from a JournalTemplate, tracks
 * whether the subject or the text has changed, and writes both back on save. The constructor loads
 * the template's RTF, or parses its plain text when no RTF is stored, then takes RTF and subject
 * snapshots, and only afterwards attaches the TextChanged and SelectionChanged handlers. Each text
 * change compares the current RTF with the snapshot byte by byte. That result, together with the
 * subject, sets IsDirty, which feeds SaveCommand's can-execute and decides whether WindowClosing
 * prompts. The font, size and colour properties work both ways: a selection change copies the
 * selection's values into them under the _ignoreFontChanges counter, and a toolbar change goes
 * through ChangeFont to the selection.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Privevex.Noah.JournalModule.Infrastructure;
using JournalModule.Modules.View.Windows;
using Privevex.Noah.JournalModule.Modules.View.Windows;
using Microsoft.Practices.Prism.Events;

namespace Privevex.Noah.JournalModule.Modules.ViewModel
{
    public class TemplateEditorWindowViewModel : ViewModelBase
    {
        private IModuleAPIService _moduleApiService;
        /// <summary>
        /// The editor control, taken from the view in the constructor through rText; every document
        /// read, write and selection query in this class goes through it.
        /// </summary>
        private RichTextBox _RBoxText;
        private IEventAggregator _eventAggregator;

        private Dispatcher _dispatcher;
        TemplateEditorWindow _view;

        /// <summary>
        /// Becomes true only when WindowClosing lets the window close; nothing in this class sets
        /// it back.
        /// </summary>
        private bool _isClosing = false;
        private int _ignoreTextChanged = 0;
        private int _keepTextUnchanged = 0;
        private int _ignoreSelectionChanged = 0;
        /// <summary>
        /// A counter rather than a flag: rText_SelectionChanged raises it by one and lowers it by
        /// one around its four assignments, and ChangeFont does nothing while it is above 0.
        /// </summary>
        private int _ignoreFontChanges = 0;

        /// <summary>
        /// Initial labels for the toolbar's symbol properties; each property setter notifies only
        /// when the new text differs.
        /// </summary>
        private string _CharacterSymbol = "A";
        private string _FontSymbol = "Tt";
        private string _BoldSymbol = "B";
        private string _ItalicSymbol = "I";
        private string _UnderLineSymbol = "U";

        private FontFamily _newActionFontFamily = null;

        /// <summary>
        /// The subject at load or last save. A text change compares Subject with it, so a changed
        /// subject keeps IsDirty true even when the text matches its snapshot.
        /// </summary>
        private string _orgSubjectText = null;
        /// <summary>
        /// The editor's text as RTF when it was loaded or last saved.
        /// </summary>
        private string _orgRichText = null;
        /// <summary>
        /// Read by SaveCommand's can-execute and by WindowClosing to decide whether to prompt.
        /// </summary>
        private bool _isDirty;

        /// <summary>
        /// The resource texts and tool tips are read here, with the user's language. The view
        /// gets this view model as its data context and shows the template's subject and text:
        /// its RTF when it has one, else its plain text.
        /// </summary>
        public TemplateEditorWindowViewModel(TemplateEditorWindow view, IModuleAPIService moduleApiService, IEventAggregator eventAggregator, JournalTemplate template)
        {
            _view = view;
            _moduleApiService = moduleApiService;
            _eventAggregator = eventAggregator;
            Template = template;
            // Stored before any GetResource call further down, since that method reads it.
            _LanguageID = moduleApiService.GetLanguageId();

            _view.ViewModel = this;
            _view.DataContext = this;
            // Must come before the document is loaded below, because SetRichText and the parsed
            // document are applied through _RBoxText.
            rText = _view.RichText;
            _fontFamilies = Fonts.SystemFontFamilies;
            // Nullable, so FontSize can hold null for a selection with mixed sizes.
            _fontSizes = new List<double?> { 8, 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36 };
            // This one list also serves Backgrounds.
            _foregrounds = new List<Brush> { Brushes.Black, Brushes.White, Brushes.Red, Brushes.Green, Brushes.Blue, Brushes.Yellow, Brushes.Orange, Brushes.Purple };
            // Assigned to the fields directly, bypassing the Subject setter, so loading does not
            // set IsDirty.
            _subject = _orgSubjectText = template.Description;
            // Any non-null RTF array is loaded as RTF, even an empty one; plain text is parsed
            // only when no RTF is stored.
            if (template.JournalTextRTF != null)
                SetRichText(template.JournalTextRTF);
            else
                _RBoxText.Document = JournalHelpers.ParseJournalText(template.JournalText, true, null, null, null, null);
            // Taken after loading and before TextChanged is subscribed, so the load itself never
            // runs the dirty check and later text is compared with exactly this RTF.
            _orgRichText = GetRichText();
            _RBoxText.TextChanged += _RBoxText_TextChanged;
            _RBoxText.SelectionChanged += rText_SelectionChanged;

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

        private string GetResource(string value)
        {
            return _moduleApiService.GetResourceTexts(value, _LanguageID);
        }

        /// <summary>
        /// Written by the Subject setter, the text-change handler, Save and OnDiscardCommand.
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
        public string Subject
        {
            get { return _subject; }
            set
            {
                // Any differing value marks the template dirty, even one equal to _orgSubjectText.
                // E.g. changing "A" to "B" and back to "A" leaves IsDirty true until the next text
                // change recomputes it from both subject and text.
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
        /// not mark the template dirty. Text typed back to what was loaded is no change.
        /// </summary>
        private void _RBoxText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_ignoreTextChanged < 1)
            {
                // The subject is compared here too, so an unchanged text with a new subject still
                // gives true.
                IsDirty = RichTextChanged(sender, e, GetResource("MODULE_DIALOG_EXTRACTION_TEXT_CHANGED"), true) || Subject != _orgSubjectText;
            }
        }

        /// <summary>
        /// Whether the editor's text differs from the text loaded or last saved.
        /// </summary>
        private bool RichTextChanged(object sender, TextChangedEventArgs e, string changedDescription, bool forceDialog = false, bool hideCopyOption = false)
        {
            return RichTextDifferent(_orgRichText);
        }

        private bool RichTextDifferent(string text)
        {
            // The whole document as RTF, decoded as ASCII by GetRichText.
            string richText = GetRichText();
            if (richText != null)
            {
                // Both strings go through ToBlob, so equal strings give equal byte arrays; the
                // comparison then walks them byte by byte.
                return !ByteArraysEqual(ToBlob(richText), ToBlob(text));
            }

            return false;
        }

        private bool ByteArraysEqual(byte[] b1, byte[] b2)
        {
            // The same reference, both null included, counts as equal without looking at the
            // bytes.
            if (b1 == b2) return true;
            if (b1 == null || b2 == null) return false;
            // Checking the lengths first keeps b2[i] inside its bounds in the loop.
            if (b1.Length != b2.Length) return false;
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Gives the selected text the font, size and colours chosen in the toolbar; not while
        /// they are being taken from the selection.
        /// </summary>
        private void ChangeFont()
        {
            // The counter check stops rText_SelectionChanged from writing the selection's own
            // values back; a null editor is skipped too.
            if (_ignoreFontChanges > 0 || _RBoxText == null)
                return;
            // All four values are passed together, so a change to one property hands over the
            // other three as they currently stand, null ones included.
            JournalHelpers.ApplyFont(_RBoxText, FontFamily, FontSize, Foreground, Background);
        }

        private void ClearControl()
        {

        }


        /// <summary>
        /// Replaces the whole document: the range covers all existing content, so Load overwrites
        /// it instead of inserting at the caret.
        /// </summary>
        private void SetRichText(byte[] publicData)
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(publicData))
            {
                // Load on a range from ContentStart to ContentEnd replaces everything in the
                // document; in the constructor this runs before TextChanged is subscribed.
                new TextRange(_RBoxText.Document.ContentStart, _RBoxText.Document.ContentEnd).Load(memoryStream, System.Windows.DataFormats.Rtf);
                memoryStream.Close();
            }
        }

        /// <summary>
        /// Serializes the whole document as RTF, leaving the user's selection as it is. RTF is
        /// written as 7-bit text without a preamble.
        /// </summary>
        private string GetRichText()
        {
            // Starts empty; the bytes written by Save replace it.
            byte[] publicData = Encoding.ASCII.GetBytes(string.Empty);
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                new TextRange(_RBoxText.Document.ContentStart, _RBoxText.Document.ContentEnd).Save(memoryStream, System.Windows.DataFormats.Rtf);
                memoryStream.Flush();
                publicData = memoryStream.ToArray();
                memoryStream.Close();
            }
            // ASCII decoding turns any byte above 127 into '?', so the string matches the stream
            // exactly only for 7-bit RTF.
            return Encoding.ASCII.GetString(publicData);
        }

        private string GetResources(string value)
        {
            return _moduleApiService.GetResourceTexts(value, _LanguageID);
        }

        /// <summary>
        /// Set once from the view in the constructor; the TextChanged and SelectionChanged handlers
        /// stay on the box that was current at that moment.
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
        /// Read-only; the constructor fills them for the toolbar's combo boxes.
        /// </summary>
        public ICollection<FontFamily> FontFamilies
        {
            get { return _fontFamilies; }
        }

        /// <summary>
        /// Sizes in WPF device-independent units, offered by the size combo box.
        /// </summary>
        public List<double?> FontSizes
        {
            get { return _fontSizes; }
        }

        public List<Brush> Foregrounds
        {
            get { return _foregrounds; }
        }

        /// <summary>
        /// Returns the same list as Foregrounds, so both colour pickers offer the same eight
        /// brushes.
        /// </summary>
        public List<Brush> Backgrounds
        {
            get { return _foregrounds; }
        }

        private void rText_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The toolbar shows the font, size and colours of the selection, without applying them
        /// back; a mixed value shows as none.
        /// </summary>
        private void rText_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Raised before and lowered after the four assignments, so each setter's ChangeFont
            // returns at once and the selection is not rewritten with its own values.
            _ignoreFontChanges++;
            // GetPropertyValue gives DependencyProperty.UnsetValue for a mixed selection, and the
            // as cast turns that into null.
            FontFamily = _RBoxText.Selection.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily;
            object fontSize = _RBoxText.Selection.GetPropertyValue(TextElement.FontSizeProperty);
            // Only a boxed double becomes a size; e.g. a selection holding text sized 12 and 14
            // gives null.
            FontSize = fontSize is double ? (double?)fontSize : null;
            Foreground = _RBoxText.Selection.GetPropertyValue(TextElement.ForegroundProperty) as Brush;
            Background = _RBoxText.Selection.GetPropertyValue(TextElement.BackgroundProperty) as Brush;
            _ignoreFontChanges--;
        }

        public System.Windows.Media.FontFamily FontFamily
        {
            get { return _fontFamily; }
            set
            {
                // The setters act only on a different value, so choosing the value already shown
                // does not call ChangeFont.
                if (value != _fontFamily)
                {
                    _fontFamily = value;
                    OnPropertyChanged("FontFamily");
                    // The notification comes first; then the selection is restyled unless
                    // _ignoreFontChanges is raised.
                    ChangeFont();
                }
            }
        }

        public double? FontSize
        {
            get { return _fontSize; }
            set
            {
                // Lifted comparison: null and 12 differ, so going from a mixed selection to 12
                // applies the size, while 12 to 12 does nothing.
                if (value != _fontSize)
                {
                    _fontSize = value;
                    OnPropertyChanged("FontSize");
                    ChangeFont();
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
                    ChangeFont();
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
                    ChangeFont();
                }
            }
        }

        /// <summary>
        /// Filled once by LoadToolTips in the constructor; these properties have no setter and
        /// raise no notification.
        /// </summary>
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
        /// The template passed to the constructor; Save writes into this same object before
        /// publishing it.
        /// </summary>
        public JournalTemplate Template { get; private set; }

        public ICommand SaveCommand
        {
            get
            {
                // Created on first read, with a can-execute that reports IsDirty.
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(() => OnSaveCommand(null), () => OnSaveCommandCanExecute(null));

                return _saveCommand;
            }
        }

        /// <summary>
        /// ISO-8859-1 gives one byte per character; here it prepares both sides of the RTF
        /// comparison.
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
        /// Puts the subject and the text (plain, and as RTF) into the template, publishes it on the
        /// event aggregator for whoever keeps it, and clears the dirty flag. The result of the
        /// publish is not checked, and the method always returns true.
        /// </summary>
        private bool Save()
        {
            // The plain text of the whole document, stored as JournalText.
            string text = new TextRange(_RBoxText.Document.ContentStart, _RBoxText.Document.ContentEnd).Text;
            // The range ends the last paragraph with a line break that is not part of the text.
            if (text.EndsWith("\r\n"))
                text = text.Substring(0, text.Length - 2);
            // The snapshots are refreshed first, so text edited after saving is compared with what
            // was saved and not with what was loaded.
            _orgSubjectText = Subject;
            _orgRichText = GetRichText();
            Template.Description = Subject;
            // The plain text is stored as UTF-16 little-endian bytes and the RTF as ASCII bytes,
            // so the two fields use different encodings.
            Template.JournalText = Encoding.Unicode.GetBytes(text);
            Template.JournalTextRTF = Encoding.ASCII.GetBytes(_orgRichText);
            _eventAggregator.GetEvent<DoAddOrUpdateJournalTemplate>().Publish(new DoParam<JournalTemplate>(Template));
            // Once cleared, SaveCommand's can-execute reports false until the next change.
            IsDirty = false;
            return true;
        }


        private bool OnSaveCommandCanExecute(object obj)
        {
            return IsDirty;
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

        private void OnDiscardCommand(object obj)
        {
            // Cleared before Close, so WindowClosing, which the view calls on closing, finds
            // nothing to ask about and the edits are dropped.
            IsDirty = false;
            _view.Close();
        }

        private bool OnDiscardCommandCanExecute(object obj)
        {
            // Discarding is allowed at all times, even when nothing has changed.
            return true;
        }

        /// <summary>
        /// Called by the view when it closes. Unsaved changes are saved, discarded or keep the
        /// window open, as the user answers.
        /// </summary>
        public bool WindowClosing()
        {
            // A clean editor closes without a prompt.
            if (IsDirty)
            {
                // The prompt offers Save, Discard and Cancel, labelled with the localized button
                // texts.
                SaveOrDiscardMessageBox.Results result = SaveOrDiscardMessageBox.ShowDialog(EditTemplateText,
                    GetResource("MODULE_PROMPT_BOX_CAPTION_UNSAVED_CHANGES_TEMPLATE"), GetResource("MODULE_WINDOW_MESSAGE_TEMPLATE_SAVE_TEMPLATE_CHANGES"),
                    SaveButtonText, DiscardButtonText, GetResource("MODULE_WINDOW_BUTTON_CANCEL"), MessageBoxImage.Question);
                // Returns before _isClosing is set, so a later close attempt will ask again.
                if (result == SaveOrDiscardMessageBox.Results.Cancel)
                    return false;
                // Only OK saves; any answer other than Cancel or OK closes the window with the
                // changes dropped.
                if (result == SaveOrDiscardMessageBox.Results.OK)
                    Save();
            }
            _isClosing = true;
            return true;
        }

        /// <summary>
        /// Called once, from the constructor. Because the tool-tip properties raise no
        /// notification, values assigned later would not reach a bound view.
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
