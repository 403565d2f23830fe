// Stand-in for Prism 4: the region list behind Microsoft.Practices.Prism.Regions.RegionManager
// (internal here): regions kept by name.
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    internal sealed class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();

        public IRegion this[string regionName]
        {
            get
            {
                lock (_regions)
                    return _regions[regionName];
            }
        }

        public void Add(IRegion region)
        {
            lock (_regions)
                _regions.Add(region.Name, region);
        }
    }
}
