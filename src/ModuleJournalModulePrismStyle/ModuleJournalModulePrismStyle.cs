
/*
 * Builds the module's user interface when Prism initializes it. The Unity container supplies the
 * shared services, each journal view is paired with a new view model and placed in its named
 * region, and the status strip's buttons publish events through the event aggregator. The
 * constructor only stores the container and region manager, and all work happens when Initialize
 * calls RegisterViewsAndServices. The layout buttons go through SetViewLayout, which keeps the two
 * toggle states exclusive and announces the chosen layout.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.JournalModule.Infrastructure;
using Privevex.Noah.JournalModule.Modules.View.Controls;
using Privevex.Noah.JournalModule.Modules.ViewModel;
using Unity;

namespace ModuleJournalModulePrismStyle
{
    /// <summary>
    /// Prism module entry point; gets the Unity container and region manager through constructor
    /// injection.
    /// </summary>
    public class ModuleJournalModulePrismStyle : IModule
    {
        #region Fields
        private IUnityContainer _unityContainer;
        private IRegionManager _regionManager;
        #endregion Fields

        #region Initialization

        /// <summary>
        /// Prism's container calls this with its own container and region manager, both kept for
        /// use during Initialize.
        /// </summary>
        public ModuleJournalModulePrismStyle(IUnityContainer container, IRegionManager regionManager)
        {
            _unityContainer = container;
            _regionManager = regionManager;
        }

        #region IModule Members

        /// <summary>
        /// Called to intialize the module. Fires on ModuleManager.Run()
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
	
        #endregion

        #endregion Initialization

        #region Methods

        /// <summary>
        /// Puts each view, with its view model, in its region of the shell; the status strip's
        /// buttons publish their events.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            // One instance of each service is shared by every view model and the status strip;
            // resolving fails if they were not registered before the module initializes.
            IModuleAPIService moduleApiService = _unityContainer.Resolve<IModuleAPIService>();
            IEventAggregator eventAggregator = _unityContainer.Resolve<IEventAggregator>();

            // Each view is created before its view model because the view model takes the view in
            // its constructor.
            PatientBannerView patientBannerView = new PatientBannerView();
            // Only the patient banner also gets a dialog service from the container.
            AddView(RegionNames.PatientBanner, patientBannerView, new PatientBannerViewModel(patientBannerView, moduleApiService, eventAggregator, _unityContainer.Resolve<IViewDialog>()));
            DatePickerSubjectView datePickerSubjectView = new DatePickerSubjectView();
            AddView(RegionNames.DateSubject, datePickerSubjectView, new DatePickerSubjectViewModel(datePickerSubjectView, moduleApiService, eventAggregator));
            RichTextEditorView richTextEditorView = new RichTextEditorView();
            AddView(RegionNames.RichText, richTextEditorView, new RichTextEditorViewModel(richTextEditorView, moduleApiService, eventAggregator));
            AttachedFilesView attachedFilesView = new AttachedFilesView();
            AddView(RegionNames.AttachedFiles, attachedFilesView, new AttachedFilesViewModel(attachedFilesView, moduleApiService, eventAggregator));
            ActionListView actionListView = new ActionListView();
            AddView(RegionNames.ActionList, actionListView, new ActionListViewModel(actionListView, moduleApiService, eventAggregator));

            // The status strip has no view model; its commands are lambdas that capture statusBar
            // and eventAggregator.
            StatusBarControl statusBar = new StatusBarControl();
            statusBar.LanguageID = moduleApiService.GetLanguageId();
            // Uses the assembly's simple name, without version or culture.
            statusBar.ModuleName = typeof(ModuleJournalModulePrismStyle).Assembly.GetName().Name;
            statusBar.SettingsCommand = new DelegateCommand(() => eventAggregator.GetEvent<CommandDoShowSettings>().Publish(new DoShowSettingsParam { Sender = statusBar }));
            statusBar.AboutModuleCommand = new DelegateCommand(() => eventAggregator.GetEvent<DoShowAboutBox>().Publish(new DoParam { Sender = statusBar }));
            statusBar.HelpCommand = new DelegateCommand(() => eventAggregator.GetEvent<DoShowHelp>().Publish(new DoParam { Sender = statusBar }));
            // Mixed layout starts pressed; the detailed flag is left at its default here.
            statusBar.IsCheckedMixedView = true;
            statusBar.MixedViewCommand = new DelegateCommand(() => SetViewLayout(statusBar, eventAggregator, ViewLayoutEnum.Mixed));
            statusBar.DetailViewCommand = new DelegateCommand(() => SetViewLayout(statusBar, eventAggregator, ViewLayoutEnum.Detailed));
            // Added to its region directly instead of through AddView because it has no view
            // model.
            _regionManager.Regions[RegionNames.StatusStrip].Add(statusBar);
            // The print service is built from the same module and event services and registered as
            // an instance at the end of setup.
            _unityContainer.RegisterInstance(new NoahPrintService(moduleApiService, eventAggregator));
        }

        /// <summary>
        /// Presses the layout's button of the status strip, releases the other one and sets the layout.
        /// </summary>
        private static void SetViewLayout(StatusBarControl statusBar, IEventAggregator eventAggregator, ViewLayoutEnum layout)
        {
            // For example, Detailed sets the mixed flag to false and the detailed flag to true
            // before publishing.
            statusBar.IsCheckedMixedView = layout == ViewLayoutEnum.Mixed;
            statusBar.IsCheckedDetailView = layout == ViewLayoutEnum.Detailed;
            eventAggregator.GetEvent<DoSetViewLayout>().Publish(new DoParam<ViewLayoutEnum>(layout) { Sender = statusBar });
        }

        private void AddView(string regionName, IView view, IViewModel viewModel)
        {
            // The view model is set before the view is added, so the view already has it when the
            // region receives it.
            view.ViewModel = viewModel;
            // A region name the shell does not define makes this indexer throw.
            _regionManager.Regions[regionName].Add(view);
        }

        private object GetEmptyResult()
		{
            return null;
        }

		#endregion Methods
	}
}
