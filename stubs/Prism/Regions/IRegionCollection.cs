// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.IRegionCollection, regions by name.
namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionCollection
    {
        /// <summary>Throws KeyNotFoundException for an unknown name.</summary>
        IRegion this[string regionName] { get; }

        /// <summary>Adds the region under its Name; throws ArgumentException when the name is taken.</summary>
        void Add(IRegion region);
    }
}
