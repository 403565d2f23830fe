using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System.Windows.Automation;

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
        /// Currently registers nothing, so initializing this module adds no views or services.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
        }

        private object GetEmptyResult()
		{
            return null;
        }

		#endregion Methods
	}
}
