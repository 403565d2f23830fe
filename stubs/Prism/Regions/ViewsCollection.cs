// Stand-in for Prism 4: the views list behind Microsoft.Practices.Prism.Regions.Region (internal
// here): read-only to callers, changed by its region, raising CollectionChanged on each change.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Microsoft.Practices.Prism.Regions
{
    internal sealed class ViewsCollection : IViewsCollection
    {
        private readonly List<object> _views = new List<object>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        internal void Add(object view)
        {
            _views.Add(view);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, view, _views.Count - 1));
        }

        public IEnumerator<object> GetEnumerator()
        {
            return _views.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
