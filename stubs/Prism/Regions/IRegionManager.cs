// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.IRegionManager, which holds the named regions.
namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}
