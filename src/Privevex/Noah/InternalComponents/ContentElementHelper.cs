using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Privevex.Noah.InternalComponents
{
    public static class ContentElementHelper
    {
        /// <summary>
        /// The content of the ListViewItem under the point (relative to the list view); null over
        /// empty space.
        /// </summary>
        public static object GetContentElementFromPoint(ListView listView, Point point)
        {
            HitTestResult hit = VisualTreeHelper.HitTest(listView, point);
            DependencyObject element = hit != null ? hit.VisualHit : null;
            while (element != null && element != listView)
            {
                ListViewItem item = element as ListViewItem;
                if (item != null)
                    return item.Content;
                element = VisualTreeHelper.GetParent(element);
            }
            return null;
        }
    }
}
