using System.Windows;

namespace Privevex.Noah.InternalComponents
{
    public partial class ReadOnlyModeDialogWindow : Window
    {
        /// <summary>
        /// Check if the user clicked on the Edit option.
        /// </summary>
        public static readonly DependencyProperty IsEditCheckedProperty =
                          DependencyProperty.Register("IsEditChecked", typeof(bool), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(false));

        /// <summary>
        /// Check if the user clicked on the Copy option.
        /// </summary>
        public static readonly DependencyProperty IsCopyCheckedProperty =
                          DependencyProperty.Register("IsCopyChecked", typeof(bool), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(false));

        /// <summary>
        /// Check if the user clicked on the New option.
        /// </summary>
        public static readonly DependencyProperty IsNewCheckedProperty =
                          DependencyProperty.Register("IsNewChecked", typeof(bool), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(false));

        /// <summary>
        /// Check if the user clicked on the Cancel option.
        /// </summary>
        public static readonly DependencyProperty IsCancelCheckedProperty =
                          DependencyProperty.Register("IsCancelChecked", typeof(bool), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets the title. It hides Window.Title; each change is handed on to Window.Title,
        /// so the window caption shows it.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
                          DependencyProperty.Register("Title", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty, (d, e) => ((Window)d).Title = (string)e.NewValue));

        /// <summary>
        /// Gets or sets the LanguageID.
        /// </summary>
        public static readonly DependencyProperty LanguageIDProperty = DependencyProperty.Register("LanguageID", typeof(int), typeof(ReadOnlyModeDialogWindow), new PropertyMetadata(0));

        #region Confirmation

        /// <summary>
        /// Gets the cancel option text.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyConfirmationCancelProperty =
                          DependencyProperty.Register("ReadOnlyConfirmationCancel", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the description about what this dialog options are about.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyConfirmationDescriptionProperty =
                          DependencyProperty.Register("ReadOnlyConfirmationDescription", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the option to copy the record.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyConfirmationOptionCopyProperty =
                          DependencyProperty.Register("ReadOnlyConfirmationOptionCopy", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the tooltip for the copy command.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyConfirmationOptionCopyToolTipProperty =
                          DependencyProperty.Register("ReadOnlyConfirmationOptionCopyToolTip", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the edit record option.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyConfirmationOptionEditProperty =
                          DependencyProperty.Register("ReadOnlyConfirmationOptionEdit", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the tooltip for the edit command.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyConfirmationOptionEditToolTipProperty =
                          DependencyProperty.Register("ReadOnlyConfirmationOptionEditToolTip", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the option for creating a new record.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyConfirmationOptionNewProperty =
                          DependencyProperty.Register("ReadOnlyConfirmationOptionNew", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the tooltip for the new command.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyConfirmationOptionNewToolTipProperty =
                          DependencyProperty.Register("ReadOnlyConfirmationOptionNewToolTip", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        #endregion

        #region Read Only Mode (old)

        /// <summary>
        /// Gets the read only mode title
        /// </summary>
        public static readonly DependencyProperty ReadOnlyModeProperty =
                          DependencyProperty.Register("ReadOnlyMode", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the message about what this dialog options are about.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyModeDescriptionProperty =
                          DependencyProperty.Register("ReadOnlyModeDescription", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the cancel option text.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyModeOptionCancelProperty =
                          DependencyProperty.Register("ReadOnlyModeOptionCancel", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the no option text.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyModeOptionNoProperty =
                          DependencyProperty.Register("ReadOnlyModeOptionNo", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets the yes option text.
        /// </summary>
        public static readonly DependencyProperty ReadOnlyModeOptionYesProperty =
                          DependencyProperty.Register("ReadOnlyModeOptionYes", typeof(string), typeof(ReadOnlyModeDialogWindow), new UIPropertyMetadata(string.Empty));
        #endregion

        /// <summary>
        /// Starts as No, so closing the window without pressing yes, no or cancel reads as No.
        /// </summary>
        private MessageBoxResult _result = MessageBoxResult.No;

        /// <summary>
        /// Class Dialog Constructor.
        /// </summary>
        public ReadOnlyModeDialogWindow()
        {
            // The XAML binds every text and radio button to this window by element name, so values
            // set after construction still reach the controls through their dependency properties.
            InitializeComponent();
        }

        public MessageBoxResult MessageBoxResult
        {
            get { return _result; }
            private set { _result = value; }
        }
        /// <summary>
        /// Get or sets if the user wants to edit the record,
        /// </summary>
        public bool IsEditChecked
        {
            get { return (bool)GetValue(IsEditCheckedProperty); }
            set { SetValue(IsEditCheckedProperty, value); }
        }
        /// <summary>
        /// Get or sets if the user wants to copy the record,
        /// </summary>
        public bool IsCopyChecked
        {
            get { return (bool)GetValue(IsCopyCheckedProperty); }
            set { SetValue(IsCopyCheckedProperty, value); }
        }
        /// <summary>
        /// Get or sets if the user wants to create a new record,
        /// </summary>
        public bool IsNewChecked
        {
            get { return (bool)GetValue(IsNewCheckedProperty); }
            set { SetValue(IsNewCheckedProperty, value); }
        }
        /// <summary>
        /// Get or sets if the user wants to cancel,
        /// </summary>
        public bool IsCancelChecked
        {
            get { return (bool)GetValue(IsCancelCheckedProperty); }
            set { SetValue(IsCancelCheckedProperty, value); }
        }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        /// <summary>
        /// Gets or sets the LanguageID.
        /// </summary>
        public int LanguageID
        {
            get { return (int)GetValue(LanguageIDProperty); }
            set { SetValue(LanguageIDProperty, value); }
        }
        #region Read Only Mode Confirmation

        /// <summary>
        /// Gets the cancel option text.
        /// </summary>
        public string ReadOnlyConfirmationCancel
        {
            get { return (string)GetValue(ReadOnlyConfirmationCancelProperty); }
            set { SetValue(ReadOnlyConfirmationCancelProperty, value); }
        }
        /// <summary>
        /// Gets the description about what this dialog options are about.
        /// </summary>
        public string ReadOnlyConfirmationDescription
        {
            get { return (string)GetValue(ReadOnlyConfirmationDescriptionProperty); }
            set { SetValue(ReadOnlyConfirmationDescriptionProperty, value); }
        }
        /// <summary>
        /// Gets the copy record option.
        /// </summary>
        public string ReadOnlyConfirmationOptionCopy
        {
            get { return (string)GetValue(ReadOnlyConfirmationOptionCopyProperty); }
            set { SetValue(ReadOnlyConfirmationOptionCopyProperty, value); }
        }
        /// <summary>
        /// Gets the tooltip for the copy command.
        /// </summary>
        public string ReadOnlyConfirmationOptionCopyToolTip
        {
            get { return (string)GetValue(ReadOnlyConfirmationOptionCopyToolTipProperty); }
            set { SetValue(ReadOnlyConfirmationOptionCopyToolTipProperty, value); }
        }
        /// <summary>
        /// Gets the edit record option.
        /// </summary>
        public string ReadOnlyConfirmationOptionEdit
        {
            get { return (string)GetValue(ReadOnlyConfirmationOptionEditProperty); }
            set { SetValue(ReadOnlyConfirmationOptionEditProperty, value); }
        }

        /// <summary>
        /// Gets the tooltip for the edit command.
        /// </summary>
        public string ReadOnlyConfirmationOptionEditToolTip
        {
            get { return (string)GetValue(ReadOnlyConfirmationOptionEditToolTipProperty); }
            set { SetValue(ReadOnlyConfirmationOptionEditToolTipProperty, value); }
        }
        /// <summary>
        /// Gets the option for creating a new record.
        /// </summary>
        public string ReadOnlyConfirmationOptionNew
        {
            get { return (string)GetValue(ReadOnlyConfirmationOptionNewProperty); }
            set { SetValue(ReadOnlyConfirmationOptionNewProperty, value); }
        }
        /// <summary>
        /// Gets the tooltip for the new command.
        /// </summary>
        public string ReadOnlyConfirmationOptionNewToolTip
        {
            get { return (string)GetValue(ReadOnlyConfirmationOptionNewToolTipProperty); }
            set { SetValue(ReadOnlyConfirmationOptionNewToolTipProperty, value); }
        }
        #endregion
        #region Read Only Mode (old type)

        /// <summary>
        /// Gets the read only mode title
        /// </summary>
        public string ReadOnlyMode
        {
            get { return (string)GetValue(ReadOnlyModeProperty); }
            set { SetValue(ReadOnlyModeProperty, value); }
        }

        /// <summary>
        /// Gets the message about the read only mode.
        /// </summary>
        public string ReadOnlyModeDescription
        {
            get { return (string)GetValue(ReadOnlyModeDescriptionProperty); }
            set { SetValue(ReadOnlyModeDescriptionProperty, value); }
        }

        /// <summary>
        /// Gets the cancel option.
        /// </summary>
        public string ReadOnlyModeOptionCancel
        {
            get { return (string)GetValue(ReadOnlyModeOptionCancelProperty); }
            set { SetValue(ReadOnlyModeOptionCancelProperty, value); }
        }

        /// <summary>
        /// Gets the no option text.
        /// </summary>
        public string ReadOnlyModeOptionNo
        {
            get { return (string)GetValue(ReadOnlyModeOptionNoProperty); }
            set { SetValue(ReadOnlyModeOptionNoProperty, value); }
        }

        /// <summary>
        /// Gets the Yes option text.
        /// </summary>
        public string ReadOnlyModeOptionYes
        {
            get { return (string)GetValue(ReadOnlyModeOptionYesProperty); }
            set { SetValue(ReadOnlyModeOptionYesProperty, value); }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Shows the old read-only mode question: its description with yes, no and cancel buttons
        /// in place of the four confirmation options. Returns the button pressed (No when the
        /// window is closed without one).
        /// </summary>
        public static MessageBoxResult ShowDialog(int languageID)
        {
            var dlg = new ReadOnlyModeDialogWindow();
            dlg.LanguageID = languageID;
            // Each text is looked up by key through Language.GetMessage, so this overload does not
            // depend on strings passed in by the caller.
            dlg.ReadOnlyMode = InternalComponents.Language.GetMessage("sys_AltADispafromRevmode");
            dlg.ReadOnlyModeDescription = InternalComponents.Language.GetMessage("InformationRevModeA");
            dlg.ReadOnlyModeOptionCancel = InternalComponents.Language.GetMessage("sys_cancel");
            dlg.ReadOnlyModeOptionNo = InternalComponents.Language.GetMessage("sys_OptionN");
            dlg.ReadOnlyModeOptionYes = InternalComponents.Language.GetMessage("sys_OptionY");
            dlg.Title = dlg.ReadOnlyMode;
            // Only the yes/no/cancel panel is shown, not the four confirmation options.
            foreach (UIElement element in dlg.rootPanel.Children)
                element.Visibility = element == dlg.readOnlyModePanel ? Visibility.Visible : Visibility.Collapsed;
 
            // Blocks until the window closes. No Owner is set, so CenterOwner has no owner window
            // to center on.
            dlg.ShowDialog();
 
            return dlg.MessageBoxResult;
        }
        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns></returns>
        public static int ShowDialog(string ReadOnlyConfirmationDescription, string ReadOnlyConfirmationOptionEdit, string ReadOnlyConfirmationOptionEditToolTip,
            string ReadOnlyConfirmationOptionCopy, string ReadOnlyConfirmationOptionCopyToolTip, string ReadOnlyConfirmationOptionNew,
            string ReadOnlyConfirmationOptionNewToolTip, string ReadOnlyConfirmationCancel, string title, int langaugeId)
        {
            var dlg = new ReadOnlyModeDialogWindow();
            dlg.Title = title;
            dlg.LanguageID = langaugeId;
            dlg.ReadOnlyConfirmationDescription = ReadOnlyConfirmationDescription;
            dlg.ReadOnlyConfirmationOptionCopy = ReadOnlyConfirmationOptionCopy;
            dlg.ReadOnlyConfirmationOptionCopyToolTip = ReadOnlyConfirmationOptionCopyToolTip;
            dlg.ReadOnlyConfirmationOptionEdit = ReadOnlyConfirmationOptionEdit;
            dlg.ReadOnlyConfirmationOptionEditToolTip = ReadOnlyConfirmationOptionEditToolTip;
            dlg.ReadOnlyConfirmationOptionNew = ReadOnlyConfirmationOptionNew;
            dlg.ReadOnlyConfirmationOptionNewToolTip = ReadOnlyConfirmationOptionNewToolTip;
            dlg.ReadOnlyConfirmationCancel = ReadOnlyConfirmationCancel;
 
            // The radio buttons share a parent panel and no group name, so WPF lets only one stay
            // checked. The two-way IsChecked bindings leave that one choice in the Is...Checked
            // properties after the window closes; it counts only when OK closed the window.
            if (dlg.ShowDialog() != true) return 3;
 
            // The checks run in the fixed order edit, copy, new, cancel, so if more than one flag
            // were true, the first in that order would win.
            if (dlg.IsEditChecked) return 0;
            if (dlg.IsCopyChecked) return 1;
            if (dlg.IsNewChecked) return 2;
            if (dlg.IsCancelChecked) return 3;
 
            // Nothing was chosen, which happens when OK is pressed with no option checked. This is
            // treated the same as cancel, as is closing the window without OK.
            return 3;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Closes the window as accepted. The chosen option is read from the bound check flags, not
        /// from the result property.
        /// </summary>
        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Yes, no or cancel of the old read-only mode question: the button's Tag is the result.
        /// </summary>
        private void OnOptionClicked(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = (MessageBoxResult)((FrameworkElement)sender).Tag;
            Close();
        }

        #endregion
    }
}
