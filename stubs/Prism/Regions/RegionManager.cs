// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.RegionManager, which holds the named regions.
namespace Microsoft.Practices.Prism.Regions
{
    public class RegionManager : IRegionManager
    {
        private readonly RegionCollection _regions = new RegionCollection();

        public IRegionCollection Regions
        {
            get { return _regions; }
        }
    }
}
