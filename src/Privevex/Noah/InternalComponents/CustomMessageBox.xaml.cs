/*
 * Shows a message in a WPF window with OK, Yes, No and Cancel buttons and records which button was
 * clicked. The static Show and ShowDialog methods are the entry points. Show uses an app setting
 * to choose between this window's path and the standard MessageBox. The ShowDialog overloads hand
 * their arguments to MessageBoxEx.Show and return its result. The window keeps its settings as
 * dependency properties. When it loads, it reads MessageBoxButton, LanguageID and MessageBoxImage
 * to pick the visible buttons, their localized texts and the icon, and a button click stores the
 * matching result in MessageBoxResult before closing the window.
 */
using System.Windows;
using System.Windows.Media;
using Privevex.Noah.InternalComponents.Extentions;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Interaction logic for CustomMessageBox.xaml
    /// </summary>
    public partial class CustomMessageBox : Window
    {
        /// <summary>
        /// Stays None unless one of the click handlers runs, so closing the window any other way,
        /// such as from its title bar, leaves the answer at None.
        /// </summary>
        private MessageBoxResult _result = MessageBoxResult.None;

        /// <summary>
        /// InitializeComponent builds the XAML-declared elements, among them _ok, _yes, _no,
        /// _cancel and imgIcon, that CustomMessageBox_OnLoaded and the click handlers use.
        /// </summary>
        public CustomMessageBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the MessageBoxResult.
        /// </summary>
        public MessageBoxResult MessageBoxResult
        {
            // Read it after the window has closed; until a button is clicked it holds the None
            // that _result starts with.
            get
            {
                return _result;
            }
            // Private so that only the click handlers inside this class can record the answer.
            private set
            {
                _result = value;
            }
        }

        #region Dependency Property

        #region Title Dependency Property

        /// <summary>
        /// Registered with CustomMessageBox as owner, so it is a separate property from
        /// Window.TitleProperty. This CLR property hides Window.Title; each change is handed on to
        /// Window.Title, so the window caption shows it.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(CustomMessageBox), new PropertyMetadata(null, (d, e) => ((Window)d).Title = (string)e.NewValue));

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        #endregion  Title Dependency Property        

        #region int LanguageID Dependency Property
        // Dependency property helper instance
        public static readonly DependencyProperty LanguageIDProperty =
            DependencyProperty.Register(
                    "LanguageID",
                    typeof(int),
                    typeof(CustomMessageBox),
                    new PropertyMetadata(0));
        /// <summary>
        /// Gets or sets the LanguageID.
        /// </summary>
        public int LanguageID
        {
            // Read only in CustomMessageBox_OnLoaded, so changing it after the window has loaded
            // does not relabel the buttons; when unset, 0 is the language passed to the resource
            // lookup.
            get
            {
                return (int)GetValue(LanguageIDProperty);
            }
            set
            {
                SetValue(LanguageIDProperty, value);
            }
        }
        #endregion

        #region DefaultResult Dependency Property

        /// <summary>
        /// The default is None.
        /// </summary>
        public static readonly DependencyProperty DefaultResultProperty = DependencyProperty.Register("DefaultResult", typeof(MessageBoxResult), typeof(CustomMessageBox), new UIPropertyMetadata(MessageBoxResult.None));

        /// <summary>
        /// Gets or sets the default message box result.
        /// </summary>
        public MessageBoxResult DefaultResult
        {
            get
            {
                return (MessageBoxResult)GetValue(DefaultResultProperty);
            }
            set
            {
                SetValue(DefaultResultProperty, value);
            }
        }

        #endregion

        #region Message Dependency Property
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(CustomMessageBox), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }
            set
            {
                SetValue(MessageProperty, value);
            }
        }

        #endregion

        #region Caption Dependency Property
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(CustomMessageBox), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the caption text.
        /// </summary>
        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }
            set
            {
                SetValue(CaptionProperty, value);
            }
        }

        #endregion

        #region MessageBoxButton Dependency Property
        /// <summary>
        /// Defaults to OK, which is neither a Yes/No choice nor includes Cancel, so with this value
        /// the Loaded handler shows the OK button alone.
        /// </summary>
        public static readonly DependencyProperty MessageBoxButtonProperty = DependencyProperty.Register("MessageBoxButton", typeof(MessageBoxButton), typeof(CustomMessageBox), new UIPropertyMetadata(MessageBoxButton.OK));

        /// <summary>
        /// Gets or sets the message box button
        /// </summary>
        public MessageBoxButton MessageBoxButton
        {
            get
            {
                return (MessageBoxButton)GetValue(MessageBoxButtonProperty);
            }
            set
            {
                SetValue(MessageBoxButtonProperty, value);
            }
        }

        #endregion

        #region MessageBoxImage Dependency Property
        /// <summary>
        /// Defaults to None, for which GetSystemImage returns null and the icon image gets no
        /// source.
        /// </summary>
        public static readonly DependencyProperty MessageBoxImageProperty = DependencyProperty.Register("MessageBoxImage", typeof(MessageBoxImage), typeof(CustomMessageBox), new UIPropertyMetadata(MessageBoxImage.None));

        /// <summary>
        /// Gets or sets the message box icon.
        /// </summary>
        public MessageBoxImage MessageBoxImage
        {
            get
            {
                return (MessageBoxImage)GetValue(MessageBoxImageProperty);
            }
            set
            {
                SetValue(MessageBoxImageProperty, value);
            }
        }

        #endregion

        #endregion

        #region ShowDialog

        /// <summary>
        /// Returns void, so callers of Show get no MessageBoxResult back. Use a ShowDialog overload
        /// when the answer matters. AllowAlwaysOnTop "1" in the app settings shows this box on top;
        /// any other value, including a missing key, uses the standard WPF box.
        /// </summary>
        public static void Show(string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // The match is an exact, case-sensitive string comparison, so values such as "true" or
            // " 1" take the standard MessageBox branch. On either branch the result of the box is
            // discarded.
            if (System.Configuration.ConfigurationManager.AppSettings.Get("AllowAlwaysOnTop") == "1")
                ShowDialogAlwaysOnTop(message, caption, button, icon);
            else
                MessageBox.Show(message, caption, button, icon);
        }

        /// <summary>
        /// Passes no owner and no caption, with an OK button and the information icon, and returns
        /// whatever MessageBoxEx.Show gives back.
        /// </summary>
        public static MessageBoxResult ShowDialog(string message)
        {
            return MessageBoxEx.Show(null, message, MessageBoxButton.OK, MessageBoxImage.Information);
        }

		/// <summary>
		/// The only overload here that passes an owner window on to MessageBoxEx.Show; all the
		/// others pass null.
		/// </summary>
		public static MessageBoxResult ShowDialog(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID)
		{
            return MessageBoxEx.Show(owner, message, caption, button, icon, languageID);
		}

        public static MessageBoxResult ShowDialog(string message, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID)
        {
            return MessageBoxEx.Show(null, message, caption, button, icon, languageID);
        }

        /// <summary>
        /// Unlike the other overloads, passes no language ID; this is the call Show makes when
        /// AllowAlwaysOnTop is "1".
        /// </summary>
        public static MessageBoxResult ShowDialogAlwaysOnTop(string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBoxEx.Show(null, message, caption, button, icon);
        }

        /// <summary>
        /// Works like the owner-less overload with a language ID, and passes the title as an extra
        /// last argument to MessageBoxEx.Show.
        /// </summary>
        public static MessageBoxResult ShowDialogWithTitle(string title, string message, string caption, MessageBoxButton button, MessageBoxImage icon, int languageID)
        {
            return MessageBoxEx.Show(null, message, caption, button, icon, languageID, title);
        }

        #endregion

        #region GetSystemImage

        /// <summary>
        /// The system icon that icon names; null for None.
        /// </summary>
        private static ImageSource GetSystemImage(MessageBoxImage icon)
        {
            // MessageBoxImage has aliases with equal values: Hand and Stop equal Error,
            // Exclamation equals Warning, and Asterisk equals Information, so those aliases also
            // match the cases below. None, and any value outside these, falls to default. Each
            // icon is turned into a WPF ImageSource through the ToImageSource extension.
            switch (icon)
            {
                case MessageBoxImage.Error:
                    return System.Drawing.SystemIcons.Error.ToImageSource();
                case MessageBoxImage.Question:
                    return System.Drawing.SystemIcons.Question.ToImageSource();
                case MessageBoxImage.Warning:
                    return System.Drawing.SystemIcons.Warning.ToImageSource();
                case MessageBoxImage.Information:
                    return System.Drawing.SystemIcons.Information.ToImageSource();
                default:
                    return null;
            }
        }

        #endregion


        #region Event Handlers

        /// <summary>
        /// Shows the buttons that MessageBoxButton asks for, their texts in the box's language, and
        /// the icon.
        /// </summary>
        private void CustomMessageBox_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Yes and No replace OK for YesNo and YesNoCancel, and Cancel is added for OKCancel
            // and YesNoCancel. For example, YesNoCancel gives Yes, No and Cancel; OKCancel gives
            // OK and Cancel; YesNo gives Yes and No; OK gives OK alone.
            bool yesNo = MessageBoxButton == MessageBoxButton.YesNo || MessageBoxButton == MessageBoxButton.YesNoCancel;
            _ok.Visibility = yesNo ? Visibility.Collapsed : Visibility.Visible;
            _yes.Visibility = _no.Visibility = yesNo ? Visibility.Visible : Visibility.Collapsed;
            _cancel.Visibility = MessageBoxButton == MessageBoxButton.OKCancel || MessageBoxButton == MessageBoxButton.YesNoCancel ? Visibility.Visible : Visibility.Collapsed;
            // All four texts are set whether or not their buttons are visible, each looked up by
            // its key in LanguageID's language.
            _ok.Content = LocaleResourceWrapper.GetResource("OK", LanguageID);
            _yes.Content = LocaleResourceWrapper.GetResource("Yes", LanguageID);
            _no.Content = LocaleResourceWrapper.GetResource("No", LanguageID);
            _cancel.Content = LocaleResourceWrapper.GetResource("Cancel", LanguageID);
            imgIcon.Source = GetSystemImage(MessageBoxImage);
        }

        /// <summary>
        /// The result is set before Close, so it is already in place when the window has closed and
        /// the caller reads MessageBoxResult. All four handlers follow this pattern, each with its
        /// own value.
        /// </summary>
        private void ok_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.OK;
            Close();
        }

        private void yes_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.Yes;
            Close();
        }

        private void no_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.No;
            Close();
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult = MessageBoxResult.Cancel;
            Close();
        }

        #endregion
    }
}
