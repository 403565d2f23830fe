using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JournalModule.Modules.ViewModel;
using Microsoft.Practices.Prism.Events;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Infrastructure;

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

        /// <summary>
        /// True while Window_Closing hands the close to the view model; _closeAllowed is set once
        /// the view model agrees.
        /// </summary>
        private bool _isClosing;
        private bool _closeAllowed;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Executes when the close window event is raised
        /// </summary>
        private void JournalSettingsWindow_CloseWindow()
        {
            _closeAllowed = true;
            if (!_isClosing)
                Close();
        }

        /// <summary>
        /// Every close is first handed to the view model (DoCloseSettingsWindow): it closes at once
        /// (CloseWindow) or asks about unsaved changes and closes with a DialogResult; otherwise
        /// the window stays open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (_closeAllowed)
                return;

            _isClosing = true;
            ServiceLocator.GetService<IEventAggregator>().GetEvent<DoCloseSettingsWindow>().Publish(new DoParam { Sender = this, PassedData = false });
            _isClosing = false;
            e.Cancel = !_closeAllowed && DialogResult == null;
        }

        /// <summary>
        /// Raised when a control has an error on it; a control that reports a save without a
        /// message has none to show.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ControlsErrorHandler(object sender, EventArgs eventArgs)
        {
            ControlsErrorEventArgs error = eventArgs as ControlsErrorEventArgs;
            if (error != null && string.IsNullOrEmpty(error.ErrorMessage))
                return;

            ServiceLocator.GetService<IViewDialog>().ShowErrorMessageBox(error != null ? error.ErrorMessage : GlobalResources.GetText("MODULE_WINDOW_MESSAGE_CONTROLS_ERROR"), GlobalResources.GetText("MODULE_PROMPT_BOX_CAPTION_ERROR"));
        }

        /// <summary>
        /// When loaded subscribe to errors of the page's control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            PrintConfigureControl control = ((ContentControl)sender).Content as PrintConfigureControl;
            if (control != null)
                control.Error += ControlsErrorHandler;
        }

        /// <summary>
        /// When the page goes, unsubscribe to errors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrameworkElement_OnUnloaded(object sender, RoutedEventArgs e)
        {
            PrintConfigureControl control = ((ContentControl)sender).Content as PrintConfigureControl;
            if (control != null)
                control.Error -= ControlsErrorHandler;
        }

        private void CanHelpCommandExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// F1 opens the module's help.
        /// </summary>
        private void HelpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ServiceLocator.GetService<IEventAggregator>().GetEvent<DoShowHelp>().Publish(new DoParam { Sender = this });
        }

        /// <summary>
        /// Registers the control error handler on the window once it is loaded, when its element
        /// tree exists; a sender that is not a FrameworkElement is ignored. The window closes when
        /// its view model asks.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            FrameworkElement window = sender as FrameworkElement;
            if (window != null)
                window.RegisterErrorHandler(ControlsErrorHandler);
            ((JournalSettingsWindowViewModel)DataContext).CloseWindow += JournalSettingsWindow_CloseWindow;
        }

        #endregion
    }
}
