// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.Region, a region that holds any number of
// views at once.
namespace Microsoft.Practices.Prism.Regions
{
    public class Region : IRegion
    {
        private readonly ViewsCollection _views = new ViewsCollection();

        public string Name { get; set; }

        public IViewsCollection Views
        {
            get { return _views; }
        }

        public void Add(object view)
        {
            _views.Add(view);
        }
    }
}
