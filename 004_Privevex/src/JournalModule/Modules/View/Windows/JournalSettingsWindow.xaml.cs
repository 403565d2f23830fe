using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Privevex.Noah.JournalModule.Infrastructure;
using System.Windows.Controls.Primitives;

namespace JournalModule.Modules.View.Windows
{
    /// <summary>
    /// Interaction logic for JournalSettingsWindow.xaml
    /// </summary>
    public partial class JournalSettingsWindow : Window
    {
        #region Constructor
        /// <summary>
        /// Settings window with archive, print and template sections chosen by radio buttons in one
        /// group.
        /// </summary>
        public JournalSettingsWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Executes when the close window event is raised
        /// </summary>
        private void JournalSettingsWindow_CloseWindow()
        {
        }

        /// <summary>
        /// Executesred when a control has an error on it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ControlsErrorHandler(object sender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// When loaded subscribe to errors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// When window losses focus, unsubscribe to errors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameworkElement_OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

        private void CanHelpCommandExecute(object sender, CanExecuteRoutedEventArgs e)
        {

        }

        /// <summary>
        /// Registers the control error handler on the window once it is loaded, when its element
        /// tree exists; a sender that is not a FrameworkElement is ignored.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            FrameworkElement window = sender as FrameworkElement;
            if (window != null)
                window.RegisterErrorHandler(ControlsErrorHandler);
        }

        #endregion
    }
}
