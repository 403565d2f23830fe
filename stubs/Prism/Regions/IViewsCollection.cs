// Stand-in for Prism 4: Microsoft.Practices.Prism.Regions.IViewsCollection, a region's views, which
// tell of their changes.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
    }
}
