/*
 * An observable collection that also reports changes inside its items. It subscribes to each
 * item's PropertyChanged when the item enters and unsubscribes when it leaves. An item's property
 * change is raised as a Replace at that item's index, so bound lists refresh the row.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public sealed class ViewableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public ViewableCollection()
        {
            // Listening to its own CollectionChanged routes every add, remove, replace and move
            // through the subscription bookkeeping.
            CollectionChanged += ViewableCollection_CollectionChanged;
        }

        private void ViewableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems)
                    item.PropertyChanged -= item_PropertyChanged;
            }

            if (e.NewItems != null)
            {
                foreach (T item in e.NewItems)
                    item.PropertyChanged += item_PropertyChanged;
            }
        }

        /// <summary>
        /// Clear raises a Reset that names no old items, so their handlers are taken off here.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (T item in this)
                item.PropertyChanged -= item_PropertyChanged;
            base.ClearItems();
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The Replace names the same item as old and new, and it also reaches the handler
            // above, which unsubscribes and resubscribes that item, leaving it subscribed once.
            // For a duplicate, IndexOf gives its first position.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Replace, sender, sender, IndexOf((T)sender)));
        }
    }
}
