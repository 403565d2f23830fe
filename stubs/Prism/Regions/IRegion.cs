// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.IRegion, a named place that holds views.
namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        void Add(object view);
    }
}
