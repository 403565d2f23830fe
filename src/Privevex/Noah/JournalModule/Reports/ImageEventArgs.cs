using System;

namespace Privevex.Noah.JournalModule.Reports
{
    /// <summary>
    /// Lets the handler supply the bitmap of a report image.
    /// </summary>
    public class ImageEventArgs : EventArgs
    {
        public ReportImage Image { get; set; }
    }

    /// <summary>
    /// Tells that a report image could not be loaded.
    /// </summary>
    public class ImageErrorEventArgs : EventArgs
    {
    }
}
