using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Privevex.Noah.InternalComponents.Extentions
{
    public static class IconExtensions
    {
        /// <summary>
        /// The whole icon at its native size as a WPF image.
        /// </summary>
        public static ImageSource ToImageSource(this System.Drawing.Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
