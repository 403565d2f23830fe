// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.IRegionBehaviorFactory. The module only
// passes it to RegionAdapterBase, and this stand-in attaches no region behaviours, so it has no members.
namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionBehaviorFactory
    {
    }
}
