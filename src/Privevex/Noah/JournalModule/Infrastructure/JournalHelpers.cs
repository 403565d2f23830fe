using System;
using System.Text;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    public static class JournalHelpers
    {
        /// <summary>
        /// Builds a document from journal text, one paragraph per line, in the given font and
        /// colours. The text is UTF-16 when unicode is set, else Latin-1.
        /// </summary>
        public static FlowDocument ParseJournalText(byte[] text, bool unicode, FontFamily fontFamily, double? fontSize, Brush foreground, Brush background)
        {
            FlowDocument document = new FlowDocument();
            if (fontFamily != null)
                document.FontFamily = fontFamily;
            if (fontSize.HasValue)
                document.FontSize = fontSize.Value;
            if (foreground != null)
                document.Foreground = foreground;
            if (background != null)
                document.Background = background;

            string value = text == null ? String.Empty : (unicode ? Encoding.Unicode : Encoding.Latin1).GetString(text);
            foreach (string line in value.Replace("\r\n", "\n").Split('\n'))
                document.Blocks.Add(new Paragraph(new Run(line)));
            return document;
        }

        /// <summary>
        /// Applies the chosen font, size and colours to the selected text; what is not chosen
        /// stays.
        /// </summary>
        public static void ApplyFont(RichTextBox richTextBox, FontFamily fontFamily, double? fontSize, Brush foreground, Brush background)
        {
            if (fontFamily != null)
                richTextBox.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, fontFamily);
            if (fontSize.HasValue)
                richTextBox.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, fontSize.Value);
            if (foreground != null)
                richTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, foreground);
            if (background != null)
                richTextBox.Selection.ApplyPropertyValue(TextElement.BackgroundProperty, background);
        }
    }
}
