using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Privevex.Noah.JournalModule.Infrastructure;
using Unity;

namespace Privevex.Noah.JournalModule
{
    /// <summary>
    /// The start: builds the container, the shell and its regions, and initializes the modules.
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            LocaleResourceWrapper.Initialize(typeof(App).Assembly);

            IUnityContainer container = new UnityContainer();
            ServiceLocator.Container = container;
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            IRegionManager regionManager = new RegionManager();
            container.RegisterInstance(regionManager);

            Shell shell = new Shell();
            StackPanelRegionAdapter adapter = new StackPanelRegionAdapter(new RegionBehaviorFactory());
            foreach (string regionName in new[] { RegionNames.PatientBanner, RegionNames.DateSubject, RegionNames.RichText, RegionNames.AttachedFiles, RegionNames.StatusStrip, RegionNames.ActionList })
                regionManager.Regions.Add(adapter.Initialize((StackPanel)shell.FindName(regionName), regionName));

            container.Resolve<CustomMessageService.CustomMessageService>().Initialize();
            container.Resolve<global::ModuleJournalModulePrismStyle.ModuleJournalModulePrismStyle>().Initialize();

            shell.Show();
        }
    }
}
