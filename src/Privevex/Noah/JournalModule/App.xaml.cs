/*
 * Startup wires the module by hand in a fixed order: localized resources first, then the Unity
 * container with the event aggregator, region manager and module API service, then the shell and
 * its six StackPanel regions, then the message and style modules, and only then the Noah
 * connection and language. Closing Noah closes the shell.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Noah;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.NoahModel;
using Privevex.Noah.JournalModule.Infrastructure;
using Unity;

namespace Privevex.Noah.JournalModule
{
    /// <summary>
    /// The start: builds the container, the shell and its regions, initializes the modules, and
    /// connects to Noah once the views listen, so they show the open patient.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            LocaleResourceWrapper.Initialize(typeof(App).Assembly);

            IUnityContainer container = new UnityContainer();
            ServiceLocator.Container = container;
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            IRegionManager regionManager = new RegionManager();
            container.RegisterInstance(regionManager);
            NoahHost noah = new NoahHost(Path.Combine(AppContext.BaseDirectory, "NoahStore.xml"));
            ModuleAPIService moduleApiService = new ModuleAPIService(container.Resolve<IEventAggregator>(), container, noah);
            container.RegisterInstance<IModuleAPIService>(moduleApiService);
            // DataAccessHandler gets the API service's manufacturer-data storage through a static,
            // set here before any module is initialized.
            DataAccessHandler.ManufacturerDataAccess = moduleApiService.ManufacturerDataAccess;

            Shell shell = new Shell();
            noah.Closing += (s, a) => shell.Close();
            StackPanelRegionAdapter adapter = new StackPanelRegionAdapter(new RegionBehaviorFactory());
            // Each region name must name a StackPanel in the shell, or the cast fails or the
            // adapter gets null.
            foreach (string regionName in new[] { RegionNames.PatientBanner, RegionNames.DateSubject, RegionNames.RichText, RegionNames.AttachedFiles, RegionNames.StatusStrip, RegionNames.ActionList })
                regionManager.Regions.Add(adapter.Initialize((StackPanel)shell.FindName(regionName), regionName));

            container.Resolve<CustomMessageService.CustomMessageService>().Initialize();
            container.Resolve<global::ModuleJournalModulePrismStyle.ModuleJournalModulePrismStyle>().Initialize();
            // The language id is read from the service after connecting, so Text.SetLanguage comes
            // after Connect2Noah.
            moduleApiService.Connect2Noah();
            Text.SetLanguage(moduleApiService.GetLanguageId());

            shell.Show();
        }
    }
}
