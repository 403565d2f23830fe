using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Controls;
using Privevex.Noah.JournalModule.Modules.ViewModel;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;

namespace JournalModule.Modules.View.Windows
{
    /// <summary>
    /// Interaction logic for TemplateEditorWindow.xaml
    /// </summary>
    public partial class TemplateEditorWindow : Window, IRichTextEditorView
    {
        #region Constructor
        /// <summary>
        /// Window for editing journal text templates; its TemplateEditorWindowViewModel makes itself
        /// the data context, so bindings in the XAML resolve against the view model.
        /// </summary>
        public TemplateEditorWindow()
        {
            InitializeComponent();
        }

        #endregion

        #region IView Members

        public event NoahJournalEvent NoahJournalViewEvent;
        public IViewModel ViewModel { get; set; }

        #endregion

        #region IRichTextEditorView Members

        /// <summary>
        /// Exposes the template's rich text box so the view model can read and change the formatted
        /// text without reaching into the window.
        /// </summary>
        public System.Windows.Controls.RichTextBox RichText => rBox;

        /// <summary>
        /// The template editor offers no template list of its own.
        /// </summary>
        public System.Windows.Data.CollectionViewSource TemplateItems { get; } = new System.Windows.Data.CollectionViewSource();

        #endregion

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
        /// Hides the toolbar's overflow area and clears the main panel margin so the formatting
        /// combos sit flush; template parts that are missing are skipped.
        /// </summary>
        void tlbRTBToolbar_Loaded(object sender, RoutedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;

            if (toolBar != null)
            {
                var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;

                if (overflowGrid != null)
                {
                    overflowGrid.Visibility = Visibility.Collapsed;
                }

                var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;

                if (mainPanelBorder != null)
                {
                    mainPanelBorder.Margin = new Thickness();
                }
            }
        }

        /// <summary>
        /// Lets the view model keep the window open; ViewModel must be set before the window
        /// closes, or this throws.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = !((TemplateEditorWindowViewModel)ViewModel).WindowClosing();
        }
    }
}
