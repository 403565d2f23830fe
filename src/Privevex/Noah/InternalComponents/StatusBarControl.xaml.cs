/*
 * Provides a status bar user control whose settings are dependency properties. They are a language
 * ID, commands for mixed view, detail view, help, settings and the about-module action, visibility
 * values for help, settings and about, checked flags for the views and buttons, and a module name.
 * The code-behind has no logic of its own beyond these values and an Error event that callers
 * raise through OnErrorHandler. Two converters turn a language ID and a resource key into
 * localized text through LocaleResourceWrapper.GetResource. The multi-value converter also fills
 * the text's format placeholders from further bound values.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Interaction logic for StatusBarControl.xaml
    /// </summary>
    public partial class StatusBarControl : UserControl
    {
        // Initializes a new instance of the StatusBarControl class
		public StatusBarControl()
		{
			// InitializeComponent loads the control's XAML; none of the properties below is
			// touched here, so each starts at its registered default.
			InitializeComponent();
		}
		
        #region StatusBarControl Events

        /// <summary>
        /// Declared with ControlsErrorEventHandler, so subscribers receive the sender and a
        /// ControlsErrorEventArgs.
        /// </summary>
        public event ControlsErrorEventHandler Error;
		/// <summary>
		/// Public, so code outside the control can raise Error through it. The argument is
		/// converted with as, so any EventArgs that is not a ControlsErrorEventArgs reaches the
		/// handlers as null rather than throwing.
		/// </summary>
		public void OnErrorHandler(EventArgs eventargs)
		{
			// With no subscribers the event is null and nothing happens.
			if (Error != null)
				Error(this, eventargs as ControlsErrorEventArgs);
		}

        #endregion

        #region Dependency Properties.

        #region int LanguageID         Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty LanguageIDProperty =
            DependencyProperty.Register(
                    "LanguageID",
                    typeof(int),
                    typeof(StatusBarControl),
                    new PropertyMetadata(0));

        // Gets or sets the LanguageID.
        public int LanguageID
        {
            // Defaults to 0. Both converters in this file also fall back to language 0 whenever
            // the bound value is not an int.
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

        #region ICommand MixedViewCommand Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty MixedViewCommandProperty =
            DependencyProperty.Register(
                    "MixedViewCommand",
                    typeof(ICommand),
                    typeof(StatusBarControl),
                    new PropertyMetadata(null));

        // Gets or sets the MixedViewCommand.
        public ICommand MixedViewCommand
        {
            // Defaults to null, as do DetailViewCommand, HelpCommand, SettingsCommand and
            // AboutModuleCommand; nothing in this class sets any of them.
            get
            {
                return (ICommand)GetValue(MixedViewCommandProperty);
            }
            set
            {
                SetValue(MixedViewCommandProperty, value);
            }
        }
        #endregion


        #region ICommand DetailViewCommand Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty DetailViewCommandProperty =
            DependencyProperty.Register(
                    "DetailViewCommand",
                    typeof(ICommand),
                    typeof(StatusBarControl),
                    new PropertyMetadata(null));

        // Gets or sets the DetailViewCommand.
        public ICommand DetailViewCommand
        {
            // No change callback is registered for any property here, so assigning a new value
            // runs no code in this class.
            get
            {
                return (ICommand)GetValue(DetailViewCommandProperty);
            }
            set
            {
                SetValue(DetailViewCommandProperty, value);
            }
        }
        #endregion

        #region ICommand HelpCommand Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty HelpCommandProperty =
            DependencyProperty.Register(
                    "HelpCommand",
                    typeof(ICommand),
                    typeof(StatusBarControl),
                    new PropertyMetadata(null));

        // Gets or sets the HelpCommand.
        public ICommand HelpCommand
        {
            get
            {
                return (ICommand)GetValue(HelpCommandProperty);
            }
            set
            {
                SetValue(HelpCommandProperty, value);
            }
        }
        #endregion

        #region Visibility HelpVisibility    Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty HelpVisibilityProperty =
            DependencyProperty.Register(
                    "HelpVisibility",
                    typeof(Visibility),
                    typeof(StatusBarControl),
                    new PropertyMetadata(Visibility.Visible));

        // Gets or sets the HelpVisibility.
        public Visibility HelpVisibility
        {
            // Defaults to Visible, as do SettingsVisibility and AboutModuleVisibility; none of the
            // three is derived from whether its matching command is set.
            get
            {
                return (Visibility)GetValue(HelpVisibilityProperty);
            }
            set
            {
                SetValue(HelpVisibilityProperty, value);
            }
        }
        #endregion

        #region ICommand SettingsCommand Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty SettingsCommandProperty =
            DependencyProperty.Register(
                    "SettingsCommand",
                    typeof(ICommand),
                    typeof(StatusBarControl),
                    new PropertyMetadata(null));

        // Gets or sets the SettingsCommand.
        public ICommand SettingsCommand
        {
            get
            {
                return (ICommand)GetValue(SettingsCommandProperty);
            }
            set
            {
                SetValue(SettingsCommandProperty, value);
            }
        }
        #endregion

        #region Visibility SettingsVisibility Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty SettingsVisibilityProperty =
            DependencyProperty.Register(
                    "SettingsVisibility",
                    typeof(Visibility),
                    typeof(StatusBarControl),
                    new PropertyMetadata(Visibility.Visible));

        // Gets or sets the SettingsVisibility.
        public Visibility SettingsVisibility
        {
            get
            {
                return (Visibility)GetValue(SettingsVisibilityProperty);
            }
            set
            {
                SetValue(SettingsVisibilityProperty, value);
            }
        }
        #endregion

        #region ICommand AboutModuleCommand    Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty AboutModuleCommandProperty =
            DependencyProperty.Register(
                    "AboutModuleCommand",
                    typeof(ICommand),
                    typeof(StatusBarControl),
                    new PropertyMetadata(null));

        // Gets or sets the AboutModuleCommand.
        public ICommand AboutModuleCommand
        {
            get
            {
                return (ICommand)GetValue(AboutModuleCommandProperty);
            }
            set
            {
                SetValue(AboutModuleCommandProperty, value);
            }
        }
        #endregion

        #region Visibility AboutModuleVisibility Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty AboutModuleVisibilityProperty =
            DependencyProperty.Register(
                    "AboutModuleVisibility",
                    typeof(Visibility),
                    typeof(StatusBarControl),
                    new PropertyMetadata(Visibility.Visible));

        // Gets or sets the AboutModuleVisibility.
        public Visibility AboutModuleVisibility
        {
            get
            {
                return (Visibility)GetValue(AboutModuleVisibilityProperty);
            }
            set
            {
                SetValue(AboutModuleVisibilityProperty, value);
            }
        }
        #endregion

        #region bool IsCheckedMixedView Dependency Property

        /// <summary>
        /// Each of the four checked flags is a separate property with default false and no change
        /// callback, so setting one to true does not clear any other.
        /// </summary>
        public static readonly DependencyProperty IsCheckedMixedViewProperty =
            DependencyProperty.Register(
                    "IsCheckedMixedView",
                    typeof(bool),
                    typeof(StatusBarControl),
                    new PropertyMetadata(false));

        // Gets or sets the IsCheckedMixedView.
        public bool IsCheckedMixedView
        {
            get
            {
                return (bool)GetValue(IsCheckedMixedViewProperty);
            }
            set
            {
                SetValue(IsCheckedMixedViewProperty, value);
            }
        }
        #endregion

        #region bool IsCheckedDetailView Dependency Property

        public static readonly DependencyProperty IsCheckedDetailViewProperty =
            DependencyProperty.Register(
                    "IsCheckedDetailView",
                    typeof(bool),
                    typeof(StatusBarControl),
                    new PropertyMetadata(false));

        // Gets or sets the IsCheckedDetailView.
        public bool IsCheckedDetailView
        {
            get
            {
                return (bool)GetValue(IsCheckedDetailViewProperty);
            }
            set
            {
                SetValue(IsCheckedDetailViewProperty, value);
            }
        }
        #endregion

        #region bool IsCheckedSettingsButton Dependency Property

        /// <summary>
        /// Follows the same pattern as the view flags: default false, independent of them.
        /// </summary>
        public static readonly DependencyProperty IsCheckedSettingsButtonProperty =
            DependencyProperty.Register(
                    "IsCheckedSettingsButton",
                    typeof(bool),
                    typeof(StatusBarControl),
                    new PropertyMetadata(false));

        // Gets or sets the IsCheckedSettingsButton.
        public bool IsCheckedSettingsButton
        {
            get
            {
                return (bool)GetValue(IsCheckedSettingsButtonProperty);
            }
            set
            {
                SetValue(IsCheckedSettingsButtonProperty, value);
            }
        }
        #endregion

        #region bool IsCheckedAboutModuleButton Dependency Property

        public static readonly DependencyProperty IsCheckedAboutModuleButtonProperty =
            DependencyProperty.Register(
                    "IsCheckedAboutModuleButton",
                    typeof(bool),
                    typeof(StatusBarControl),
                    new PropertyMetadata(false));

        // Gets or sets the IsCheckedAboutModuleButton.
        public bool IsCheckedAboutModuleButton
        {
            get
            {
                return (bool)GetValue(IsCheckedAboutModuleButtonProperty);
            }
            set
            {
                SetValue(IsCheckedAboutModuleButtonProperty, value);
            }
        }
        #endregion

        #region string ModuleName          Dependency Property


        // Dependency property helper instance
        public static readonly DependencyProperty ModuleNameProperty =
            DependencyProperty.Register(
                    "ModuleName",
                    typeof(string),
                    typeof(StatusBarControl),
                    new PropertyMetadata(null));

        // Gets or sets the ModuleName.
        public string ModuleName
        {
            // Defaults to null and has no change callback, so it holds only what a binding or
            // caller assigns.
            get
            {
                return (string)GetValue(ModuleNameProperty);
            }
            set
            {
                SetValue(ModuleNameProperty, value);
            }
        }
        #endregion

        #endregion
    }


    /// <summary>
    /// Internal Value Converter Class
    /// </summary>
    public class InternalLocaleKeyToValueConverter : IValueConverter
    {
        /// <summary>
        /// Initialized once for the type on first use; GetExecutingAssembly here yields the
        /// assembly that contains this converter.
        /// </summary>
        private static System.Reflection.Assembly ExecutingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

        /// <summary>
        /// For example, value 2 with parameter "OK" calls GetResource("OK", 2). A null or non-int
        /// value, such as one from an unset binding, uses language 0. A parameter that is not a
        /// string throws InvalidCastException at the cast.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // value is the language id, parameter the resource key.
            return LocaleResourceWrapper.GetResource((string)parameter, value is int ? (int)value : 0);
        }

        /// <summary>
        /// Text cannot be turned back into a language ID, so this throws; a binding that writes
        /// back through this converter would raise NotSupportedException when the target changes.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    /// <summary>
    /// Internal tooltip converter class
    /// </summary>
    public class StatusBarTooltipMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Initialized once for this type, separately from the field of the same name in
        /// InternalLocaleKeyToValueConverter.
        /// </summary>
        private static System.Reflection.Assembly ExecutingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

        /// <summary>
        /// values must hold at least one element, because values[0] is read without a check; an
        /// empty array throws IndexOutOfRangeException. A non-int language value falls back to 0
        /// here as well.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] is the language id; parameter is the resource key of the tooltip, whose
            // text takes the further values as format arguments.
            string text = LocaleResourceWrapper.GetResource((string)parameter, values[0] is int ? (int)values[0] : 0);
            // The remaining values fill the placeholders in order. For example, with values {1,
            // "Journal"} and a resource text "About {0}", the result is "About Journal". A
            // placeholder index beyond the supplied values, such as {1} in that case, makes
            // string.Format throw FormatException, while extra values are ignored.
            return string.Format(text, values.Skip(1).ToArray());
        }

        /// <summary>
        /// Only one-way use is supported; writing back to the sources throws NotSupportedException.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
