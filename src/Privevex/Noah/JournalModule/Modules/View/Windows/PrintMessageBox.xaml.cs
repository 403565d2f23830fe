/*
 * A modal three-button question that offers to print the current journal entry, print all entries,
 * or cancel, plus static helpers that show other message boxes. A caller creates the window, sets
 * LanguageID and calls the instance ShowDialog. When the window loads, the caption and button
 * texts are read in that language into the dependency properties. Each button closes the window
 * and records OK, Yes or Cancel in MessageBoxResult, which the caller reads after ShowDialog
 * returns. The static Show and ShowDialog methods create no PrintMessageBox; they hand their
 * arguments to MessageBoxEx or to the standard WPF MessageBox.
 */
using System.Windows;

using System.Windows.Media;

using MessageBox = System.Windows.MessageBox;
using Privevex.Noah.InternalComponents.Extentions;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Modules.View.Windows
{
    /// <summary>
    /// Interaction logic for PrintMessageBox.xaml
    /// </summary>
    public partial class PrintMessageBox : System.Windows.Window
    {
        private MessageBoxResult _result;

        public PrintMessageBox()
        {
            this.InitializeComponent();
        }

        #region "Properties"

        /// <summary>
        /// Stays None until a button is clicked, so closing the window from its frame reads as
        /// neither OK nor Yes.
        /// </summary>
        public MessageBoxResult MessageBoxResult {
            get
            {
                return _result;
            }

            // The setter is private, so only the button handlers below can change the result;
            // callers can only read it.
            private set
            {
                _result = value;
            }
        }

        /// <summary>
        /// Declared with the same name as Window.Title, this property hides it. Setting Title
        /// through a PrintMessageBox reference writes this separate dependency property, not the
        /// one Window.Title uses.
        /// </summary>
        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(PrintMessageBox), new PropertyMetadata(default(string)));


        public string Print
        {
            get => (string) GetValue(PrintProperty);
            set => SetValue(PrintProperty, value);
        }
        public static readonly DependencyProperty PrintProperty =
            DependencyProperty.Register("Print", typeof(string), typeof(PrintMessageBox), new PropertyMetadata(default(string)));

        public string PrintAll
        {
            get => (string)GetValue(PrintAllProperty);
            set => SetValue(PrintAllProperty, value);
        }
        public static readonly DependencyProperty PrintAllProperty =
            DependencyProperty.Register("PrintAll", typeof(string), typeof(PrintMessageBox), new PropertyMetadata(default(string)));

        
        
        public string Cancel
        {
            get => (string) GetValue(CancelProperty);
            set => SetValue(CancelProperty, value);
        }
        public static readonly DependencyProperty CancelProperty =
            DependencyProperty.Register("Cancel", typeof(string), typeof(PrintMessageBox), new PropertyMetadata(default(string)));

        

        /// <summary>
        /// The default is 0. The load handler reads it once, so it must be set before the window is
        /// shown.
        /// </summary>
        public int LanguageID {
            get => (int) GetValue(LanguageIDProperty);
            set => SetValue(LanguageIDProperty, value);
        }
        public static readonly DependencyProperty LanguageIDProperty =
            DependencyProperty.Register("LanguageID", typeof(int), typeof(PrintMessageBox), new PropertyMetadata(0));

        

        public MessageBoxResult DefaultResult {
            get => (MessageBoxResult) GetValue(DefaultResultProperty);
            set => SetValue(DefaultResultProperty, value);
        }
        public static readonly DependencyProperty DefaultResultProperty =
            DependencyProperty.Register("DefaultResult", typeof(MessageBoxResult), typeof(PrintMessageBox), new UIPropertyMetadata(MessageBoxResult.None));

        
        
        public string Message {
            get => (string) GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(PrintMessageBox), new UIPropertyMetadata(string.Empty));

        

        public string Caption {
            get => (string) GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(PrintMessageBox), new UIPropertyMetadata(string.Empty));

        #endregion

        #region "Display functions"

        /// <summary>
        /// AllowAlwaysOnTop "1" in the app settings routes the message through MessageBoxEx; any
        /// other value, including a missing key, uses the standard WPF box. No result is returned
        /// either way.
        /// </summary>
        public static void Show(string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            string allowAlwaysOnTop = System.Configuration.ConfigurationManager.AppSettings.Get("AllowAlwaysOnTop");

            // The comparison is exact, so values such as "true" or " 1" fall through to the
            // standard box.
            if (allowAlwaysOnTop == "1")
            {
                PrintMessageBox.ShowDialogAlwaysOnTop(message, caption, button, icon);
            }
            else
            {
                MessageBox.Show(message, caption, button, icon);
            }
        }

        public static MessageBoxResult ShowDialog(string message)
        {            
            // Shows an OK-only information box with no owner and no caption.
            return MessageBoxEx.Show(null, message, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Same as the overload below, except that the owner window is passed on instead of null.
        /// </summary>
        public static MessageBoxResult ShowDialog(System.Windows.Window owner, string message, string caption,
                                        MessageBoxButton button, MessageBoxImage icon, int languageID)
        {
            return MessageBoxEx.Show(owner, message, caption, button, icon, languageID);
        }


        public static MessageBoxResult ShowDialog(string message, string caption, 
                                        MessageBoxButton button, MessageBoxImage icon, int languageID)
        {

            return MessageBoxEx.Show(null, message, caption, button, icon, languageID);
        }

        /// <summary>
        /// Unlike the ShowDialog overloads, no language id is passed. Show calls this and discards
        /// the returned result.
        /// </summary>
        public static MessageBoxResult ShowDialogAlwaysOnTop(string message, string caption,
                                        MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBoxEx.Show(null, message, caption, button, icon);
        }

        /// <summary>
        /// The title goes to MessageBoxEx as the last argument, after languageID.
        /// </summary>
        public static MessageBoxResult ShowDialogWithTitle(string title, string message, string caption,
                                       MessageBoxButton button, MessageBoxImage icon, int languageID)
        {
            return MessageBoxEx.Show(null, message, caption, button, icon, languageID,title);
        }

        /// <summary>
        /// Only Question maps to an image. Every other value gives null, which leaves the image
        /// empty. The load handler always asks for Question.
        /// </summary>
        private static ImageSource GetSystemImage(MessageBoxImage icon)
        {
            switch (icon)
            {
                case MessageBoxImage.Question:
                    return System.Drawing.SystemIcons.Question.ToImageSource();
                default:
                    return null;
            }
        }
        #endregion

        /// <summary>
        /// The caller sets only LanguageID: the caption and the button texts are read in that
        /// language when the box opens, with the question icon.
        /// </summary>
        private void PrintMessageBox_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The English phrases serve as the resource keys, and the caption holds the question
            // itself.
            Caption = LocaleResourceWrapper.GetResource("Print the current entry or all entries?", LanguageID);
            Print = LocaleResourceWrapper.GetResource("Print", LanguageID);
            PrintAll = LocaleResourceWrapper.GetResource("Print all", LanguageID);
            Cancel = LocaleResourceWrapper.GetResource("Cancel", LanguageID);
            imgIcon.Source = GetSystemImage(MessageBoxImage.Question);
        }

        /// <summary>
        /// The caller reads MessageBoxResult only after ShowDialog returns. OK means "print only
        /// the current entry".
        /// </summary>
        private void print_Click(object sender, RoutedEventArgs e)
        {
            // Close ends the modal loop, but ShowDialog returns only after this handler finishes,
            // so the result set on the next line still reaches the caller.
            this.Close();
            MessageBoxResult = MessageBoxResult.OK;
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Cancel is neither OK nor Yes, so the journal window's Print sends nothing to the
            // printer.
            MessageBoxResult = MessageBoxResult.Cancel;
        }

        /// <summary>
        /// Yes stands for "print all"; Print in the journal window prints every action only on this
        /// value.
        /// </summary>
        private void printAll_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            MessageBoxResult = MessageBoxResult.Yes;
        }
    }
}
