// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.RegionBehaviorFactory, the plainest
// factory: there are no region behaviours in this stand-in, so it holds nothing.
namespace Microsoft.Practices.Prism.Regions
{
    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
    }
}
