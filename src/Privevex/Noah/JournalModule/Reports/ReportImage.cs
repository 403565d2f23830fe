using System.Windows.Media.Imaging;

namespace Privevex.Noah.JournalModule.Reports
{
    /// <summary>
    /// An image placed on a report, with its title.
    /// </summary>
    public class ReportImage
    {
        public BitmapImage BitmapImage { get; set; }
        public string Title { get; set; }
    }

    /// <summary>
    /// The signature image of a report.
    /// </summary>
    public class PrivevexImageModel : ReportImage
    {
    }
}
