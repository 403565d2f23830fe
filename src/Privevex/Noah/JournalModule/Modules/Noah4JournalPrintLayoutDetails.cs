/*
 * Holds per-page print layout values for journal printing.
 */
using System.Windows;

namespace Privevex.Noah.JournalModule.Modules
{
    public class Noah4JournalPrintLayoutDetails
    {
        /// <summary>
        /// Each RichTextBox pair gives one box's visibility and its size.
        /// </summary>
        public int PageNumber { get; set; }
        public Visibility RichTextBox1 { get; set; }
        public int RichTextBox1Size { get; set; }
        public Visibility RichTextBox2 { get; set; }
        public int RichTextBox2Size { get; set; }
        public Visibility RichTextBox3 { get; set; }
        public int RichTextBox3Size { get; set; }
        public Visibility RichTextBox4 { get; set; }
        public int RichTextBox4Size { get; set; }

        /// <summary>
        /// The action laid out, and the widths of its three columns in percent.
        /// </summary>
        public int NoahActionId { get; set; }
        public double FirstColumnSize { get; set; }
        public double SecondColumnSize { get; set; }
        public double ThirdColumnSize { get; set; }
        public Noah4JournalPrintLayoutDetails()
        {
        }
    }
}
