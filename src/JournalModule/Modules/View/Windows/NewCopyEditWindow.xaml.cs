using System.Windows;

namespace JournalModule.Modules.View.Windows
{
    public partial class NewCopyEditAction : Window
    {
        /// <summary>
        /// The three flags are exclusive: each button sets only its own flag before closing. All
        /// remain false on Cancel or when the window is closed another way, so callers must treat
        /// that as no choice.
        /// </summary>
        public bool NewButtonClick { get; private set; }

        public bool CopyButtonClick { get; private set; }

        public bool EditButtonClick { get; private set; }

        /// <summary>
        /// Parameterless form leaves every caption and tooltip unset.
        /// </summary>
        public NewCopyEditAction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Text parameters come in groups of three per action: first line, wrapped second line and
        /// tooltip; cancelText labels the cancel button.
        /// </summary>
        public NewCopyEditAction(string captionText,
                                 string newText1, string newText2, string newTextToolTip,
                                 string copyText1, string copyText2, string copyTextToolTip,
                                 string editText1, string editText2, string editTextToolTip,
                                 string cancelText)
        {
            InitializeComponent();
            CaptionTextBlock.Text = captionText;
            NewTextBlock1.Text = newText1;
            NewTextBlock2.Text = newText2;
            NewButton.ToolTip = newTextToolTip;
            CopyTextBlock1.Text = copyText1;
            CopyTextBlock2.Text = copyText2;
            CopyButton.ToolTip = copyTextToolTip;
            EditTextBlock1.Text = editText1;
            EditTextBlock2.Text = editText2;
            EditButton.ToolTip = editTextToolTip;
            CancelTextBlock.Text = cancelText;
        }

        /// <summary>
        /// Closes with all flags still false, which the caller reads as cancel.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void NewButton_OnClick(object sender, RoutedEventArgs e)
        {
            NewButtonClick = true;
            Close();
        }

        private void CopyButton_OnClick(object sender, RoutedEventArgs e)
        {
            CopyButtonClick = true;
            Close();
        }

        private void EditButton_OnClick(object sender, RoutedEventArgs e)
        {
            EditButtonClick = true;
            Close();
        }

        /// <summary>
        /// An option the caller gave no text for (e.g. copy, where copying is not offered) is not
        /// shown.
        /// </summary>
        private void NewCopyEditAction_OnLoaded(object sender, RoutedEventArgs e)
        {
            NewButton.Visibility = string.IsNullOrEmpty(NewTextBlock1.Text) ? Visibility.Collapsed : Visibility.Visible;
            CopyButton.Visibility = string.IsNullOrEmpty(CopyTextBlock1.Text) ? Visibility.Collapsed : Visibility.Visible;
            EditButton.Visibility = string.IsNullOrEmpty(EditTextBlock1.Text) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
