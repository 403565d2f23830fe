// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.RegionAdapterBase<T>, which makes a
// region for a host control and ties the two together. T stays generic, so no WPF is referenced.
namespace Microsoft.Practices.Prism.Regions
{
    public abstract class RegionAdapterBase<T> where T : class
    {
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
        }

        /// <summary>Creates the region, names it, adapts it to the host and returns it.</summary>
        public IRegion Initialize(T regionTarget, string regionName)
        {
            IRegion region = CreateRegion();
            region.Name = regionName;
            Adapt(region, regionTarget);
            return region;
        }

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();
    }
}
