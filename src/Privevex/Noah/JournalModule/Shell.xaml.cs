using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Infrastructure;
using JournalModule.Infrastructure;
using JournalModule.Modules.View.Windows;
using JournalModule.Modules.ViewModel;
using Microsoft.Practices.Prism.Events;
using Noah.Utilities.Internal;

namespace Privevex.Noah.JournalModule
{
    /// <summary>
    /// <para>Description: 公共/类（Shell），对应的Xaml为：Shell.xaml.</para>
    /// </summary>
    public partial class Shell : Window, IShellView
    {
        private NoahJournalEvent _NoahJournalEvents;


        /// <summary>
        /// Explicit add/remove accessors keep the handler list in _NoahJournalEvents, which
        /// OnNoahJournalViewEvent invokes directly.
        /// </summary>
        public event NoahJournalEvent NoahJournalViewEvent
        {
            add
            {
                NoahJournalEvent eventOld = this._NoahJournalEvents;
                NoahJournalEvent eventSeen;
                NoahJournalEvent eventNew;
                // Lock-free update: combine against a snapshot, then publish it only if the field
                // still holds that snapshot; if another thread changed it first, retry from the
                // value it returned. Adding or removing a null handler leaves the list unchanged.
                do
                {
                    eventSeen = eventOld;
                    eventNew = (NoahJournalEvent)Delegate.Combine(eventSeen, value);
                    eventOld = System.Threading.Interlocked.CompareExchange(ref this._NoahJournalEvents, eventNew, eventSeen);
                } while ((object)eventOld != eventSeen);
            }
            remove
            {
                NoahJournalEvent eventOld = this._NoahJournalEvents;
                NoahJournalEvent eventSeen;
                NoahJournalEvent eventNew;
                do
                {
                    // Delegate.Remove drops the last matching occurrence only, so a handler added
                    // twice must be removed twice.
                    eventSeen = eventOld;
                    eventNew = (NoahJournalEvent)Delegate.Remove(eventSeen, value);
                    eventOld = System.Threading.Interlocked.CompareExchange(ref this._NoahJournalEvents, eventNew, eventSeen);
                } while ((object)eventOld != eventSeen);
            }
        }

        /// <summary>
        /// 功能：构造函数.
        /// </summary>
        public Shell()
        {
            // The exception handler is registered after the XAML tree is built.
            this.InitializeComponent();

            // 异常处理
            this.AddHandler(BasicExceptionEvent.ExceptionEvent, new EventHandler<EventArgs>(this.ControlsErrorHandler));

            this.ApplyModuleConfiguration(ServiceLocator.GetService<IModuleAPIService>().GetModuleConfiguration());

            // The status strip's jobs that end in the shell.
            IEventAggregator eventAggregator = ServiceLocator.GetService<IEventAggregator>();
            eventAggregator.GetEvent<CommandDoShowSettings>().Subscribe(this.DoShowSettings);
            eventAggregator.GetEvent<DoShowAboutBox>().Subscribe(this.DoShowAboutBox);
            eventAggregator.GetEvent<DoShowHelp>().Subscribe(this.DoShowHelp);
            eventAggregator.GetEvent<DoSetViewLayout>().Subscribe(p => this.ViewLayout = p.Value);
        }

        /// <summary>
        /// The layout of the journal: the entry list beside the entry (Mixed) or the entry alone
        /// (Detailed); the width of the entry list follows it.
        /// </summary>
        public static readonly DependencyProperty ViewLayoutProperty = DependencyProperty.Register("ViewLayout", typeof(ViewLayoutEnum), typeof(Shell));

        public ViewLayoutEnum ViewLayout
        {
            get { return (ViewLayoutEnum)this.GetValue(ViewLayoutProperty); }
            set { this.SetValue(ViewLayoutProperty, value); }
        }

        /// <summary>
        /// The status strip's settings button lets the user choose the page (popupModuleSettings);
        /// a request that names its page opens the settings window on it.
        /// </summary>
        private void DoShowSettings(DoShowSettingsParam param)
        {
            if (param.Sender is StatusBarControl)
            {
                this.popupModuleSettings.PlacementTarget = (UIElement)param.Sender;
                this.popupModuleSettings.IsOpen = true;
                return;
            }

            IModuleAPIService moduleApiService = ServiceLocator.GetService<IModuleAPIService>();
            IEventAggregator eventAggregator = ServiceLocator.GetService<IEventAggregator>();
            JournalSettingsWindowViewModel viewModel = new JournalSettingsWindowViewModel(moduleApiService, eventAggregator,
                (JournalSettingsWindowViewModel.Tab)Enum.Parse(typeof(JournalSettingsWindowViewModel.Tab), param.StartupTab.ToString()));
            JournalSettingsWindow window = new JournalSettingsWindow { Owner = this, DataContext = viewModel };

            // The settings view model closes the window it finds here.
            moduleApiService.AutomatedCloseView = window;
            window.ShowDialog();
            moduleApiService.AutomatedCloseView = null;
            eventAggregator.GetEvent<DoUnsubscribeSettingsEvents>().Publish(new DoParam { Sender = viewModel });
        }

        private void buttonModulePreferences_Click(object sender, RoutedEventArgs e)
        {
            this.ShowSettingsPage(sender, DoShowSettingsParam.Tab.Archive);
        }

        private void buttonPrintConfig_Click(object sender, RoutedEventArgs e)
        {
            this.ShowSettingsPage(sender, DoShowSettingsParam.Tab.Print);
        }

        private void ShowSettingsPage(object sender, DoShowSettingsParam.Tab tab)
        {
            this.popupModuleSettings.IsOpen = false;
            ServiceLocator.GetService<IEventAggregator>().GetEvent<CommandDoShowSettings>().Publish(new DoShowSettingsParam { Sender = sender, StartupTab = tab });
        }

        /// <summary>
        /// The status strip's settings and about buttons are released when their popup closes.
        /// </summary>
        private void popupModuleSettings_Closed(object sender, EventArgs e)
        {
            ((StatusBarControl)this.popupModuleSettings.PlacementTarget).IsCheckedSettingsButton = false;
        }

        private void popupAboutBox_Closed(object sender, EventArgs e)
        {
            ((StatusBarControl)this.popupAboutBox.PlacementTarget).IsCheckedAboutModuleButton = false;
        }

        /// <summary>
        /// Shows the module's name and version beside the status strip's button.
        /// </summary>
        private void DoShowAboutBox(DoParam param)
        {
            System.Reflection.AssemblyName name = typeof(Shell).Assembly.GetName();
            this.textAboutBox.Text = name.Name + " " + name.Version;
            this.popupAboutBox.PlacementTarget = param.Sender as UIElement;
            this.popupAboutBox.IsOpen = true;
        }

        /// <summary>
        /// Opens the module's help file (JournalModule.chm beside the program, in the user's
        /// language when there is one); says so when there is none.
        /// </summary>
        private void DoShowHelp(DoParam param)
        {
            if (!Text.LoadHelpText(HelpTextID.Journal, "JournalModule"))
                ServiceLocator.GetService<IViewDialog>().ShowErrorMessageBox(GlobalResources.GetText("MODULE_WINDOW_MESSAGE_NO_HELP"), GlobalResources.GetText("MODULE_PROMPT_BOX_CAPTION_ERROR"));
        }

        /// <summary>
        /// Places and sizes the window and sets its font as the stored configuration says; what
        /// it does not hold keeps the window's default.
        /// </summary>
        private void ApplyModuleConfiguration(ModuleConfiguration configuration)
        {
            if (configuration.Left.HasValue)
                this.Left = configuration.Left.Value;
            if (configuration.Top.HasValue)
                this.Top = configuration.Top.Value;
            if (configuration.Width.HasValue)
                this.Width = configuration.Width.Value;
            if (configuration.Height.HasValue)
                this.Height = configuration.Height.Value;
            if (configuration.FontFamily != null)
                this.FontFamily = new FontFamily(configuration.FontFamily);
            if (configuration.FontSize.HasValue)
                this.FontSize = configuration.FontSize.Value;
            this.WindowState = configuration.WindowState;
        }

        private void CanFindCommandExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 功能：ViewModel.
        /// </summary>
        public IViewModel ViewModel
        {
            get;
            set;
        }

        /// <summary>
        /// 功能：触发当前视图事件.
        /// </summary>
        /// <param name="e">该事件的参数.</param>
        protected virtual void OnNoahJournalViewEvent(bool isClosing, EventArgs e = null)
        {
            // A null field means no subscribers, and raising then does nothing. The check and the
            // call read the field separately, so a concurrent last removal between them can leave
            // the call on null.
            if (this._NoahJournalEvents != null)
            {
                this._NoahJournalEvents(isClosing, this, e);
            }
        }

        /// <summary>
        /// 功能：窗口关闭.
        /// </summary>
        /// <param name="sender">事件参数.</param>
        private void shellWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The views are told first; one of them may cancel the close.
            this.OnNoahJournalViewEvent(true, e);
            if (e.Cancel)
                return;

            // A maximized or minimized window stores the bounds it returns to, and opens again
            // maximized or normal.
            IModuleAPIService moduleApiService = ServiceLocator.GetService<IModuleAPIService>();
            ModuleConfiguration configuration = moduleApiService.GetModuleConfiguration();
            Rect bounds = this.WindowState == WindowState.Normal ? new Rect(this.Left, this.Top, this.ActualWidth, this.ActualHeight) : this.RestoreBounds;
            configuration.Left = bounds.Left;
            configuration.Top = bounds.Top;
            configuration.Width = bounds.Width;
            configuration.Height = bounds.Height;
            configuration.WindowState = this.WindowState == WindowState.Minimized ? WindowState.Normal : this.WindowState;
            configuration.FontFamily = this.FontFamily.Source;
            configuration.FontSize = this.FontSize;
            moduleApiService.SetModuleConfiguration(configuration);

            ServiceLocator.GetService<IEventAggregator>().GetEvent<DidClose>().Publish(new DidParam { Sender = this });
        }

        /// <summary>
        /// 功能：处理控件的异常.
        /// </summary>
        /// <param name="sender">事件触发对象.</param>
        /// <param name="eventArgs">事件传递的参数.</param>
        private void ControlsErrorHandler(object sender, EventArgs eventArgs)
        {
            ServiceLocator.GetService<IViewDialog>().ShowErrorMessageBox(GlobalResources.GetText("MODULE_WINDOW_MESSAGE_CONTROLS_ERROR"), GlobalResources.GetText("MODULE_PROMPT_BOX_CAPTION_ERROR"));
        }
    }
}
