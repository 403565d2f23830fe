using System.Windows;
using System.Windows.Media;

namespace Privevex.Noah.JournalModule.Modules.View.Windows
{
    /// <summary>
    /// Interaction logic for OkCancelMessageBox.xaml
    /// </summary>
    public partial class OkCancelMessageBox : Window
    {
        #region Results enum

        /// <summary>
        /// Outcome of the dialog; Cancel also covers closing without pressing a button.
        /// </summary>
        public enum Results { OK, Cancel }

        #endregion

        #region Constructor
        public OkCancelMessageBox()
        {
            InitializeComponent();
        }
        #endregion

        #region Result

        /// <summary>
        /// Null until a button is pressed; stays null when the window is closed by its close
        /// button.
        /// </summary>
        public Results? Result { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds, fills and shows the box modally, blocking until it closes. A null Result maps to
        /// Cancel, so only an explicit OK press returns OK.
        /// </summary>
        public static Results ShowDialog(string titleText, string captionText, string messageText, string okText, string cancelText, MessageBoxImage icon)
        {
            var messageBox = new OkCancelMessageBox { Title = titleText };
            messageBox.CaptionTextBlock.Text = captionText;
            messageBox.MessageTextBox.Text = messageText;
            messageBox.OKButton.Content = okText;
            messageBox.CancelButton.Content = cancelText;
            messageBox.imgIcon.Source = GetSystemImage(icon);
            messageBox.ShowDialog();
            return messageBox.Result ?? Results.Cancel;
        }

        /// <summary>
        /// Turns a message box icon into a WPF image; icons other than the four handled ones give
        /// null, which leaves the image empty.
        /// </summary>
        private static ImageSource GetSystemImage(MessageBoxImage icon)
        {
            System.Drawing.Icon systemIcon;
            switch (icon)
            {
                case MessageBoxImage.Error:
                    systemIcon = System.Drawing.SystemIcons.Error;
                    break;
                case MessageBoxImage.Question:
                    systemIcon = System.Drawing.SystemIcons.Question;
                    break;
                case MessageBoxImage.Warning:
                    systemIcon = System.Drawing.SystemIcons.Warning;
                    break;
                case MessageBoxImage.Information:
                    systemIcon = System.Drawing.SystemIcons.Information;
                    break;
                default:
                    return null;
            }
            // Empty rect and empty size options take the whole icon at its native size.
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(systemIcon.Handle, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        #endregion

        #region Event handlers

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            Result = Results.OK;
            Close();
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            Result = Results.Cancel;
            Close();
        }

        #endregion
    }
}
