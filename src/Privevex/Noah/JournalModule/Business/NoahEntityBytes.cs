using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.JournalModule.Business
{
    /// <summary>
    /// Packs a journal template into the blob stored as a journal entry's public data: a header of
    /// HeaderSize bytes whose int at offset 12 is the length of the first part, the first part (the
    /// four-digit format version), then the XML
    /// &lt;Root&gt;&lt;ActionElement&gt;&lt;JournalRtf&gt;text&lt;/JournalRtf&gt;&lt;/ActionElement&gt;&lt;/Root&gt;,
    /// all text in UTF-16.
    /// </summary>
    public static class NoahEntityBytes
    {
        public const int HeaderSize = 170;
        private const int SizeOffset = 12;
        private const string FormatVersion = "0001";

        public static byte[] DataToEntityData(JournalTemplate template)
        {
            string text = template.JournalText == null ? String.Empty : Encoding.Unicode.GetString(template.JournalText);
            XElement root = new XElement("Root", new XElement("ActionElement", new XElement("JournalRtf", text)));
            byte[] firstPart = Encoding.Unicode.GetBytes(FormatVersion);
            byte[] xml = Encoding.Unicode.GetBytes(root.ToString(SaveOptions.DisableFormatting));

            byte[] data = new byte[HeaderSize + firstPart.Length + xml.Length];
            BitConverter.GetBytes(firstPart.Length).CopyTo(data, SizeOffset);
            firstPart.CopyTo(data, HeaderSize);
            xml.CopyTo(data, HeaderSize + firstPart.Length);
            return data;
        }

        /// <summary>
        /// The journal text the blob holds.
        /// </summary>
        public static string EntityDataToText(byte[] data)
        {
            return EntityDataToXml(data, true).Descendants("JournalRtf").First().Value;
        }

        /// <summary>
        /// The XML after the first part; whitespace between elements is kept when asked.
        /// </summary>
        public static XElement EntityDataToXml(byte[] data, bool preserveWhitespace)
        {
            int start = HeaderSize + BitConverter.ToInt32(data, SizeOffset);
            string xml = Encoding.Unicode.GetString(data, start, data.Length - start);
            return XElement.Parse(xml, preserveWhitespace ? LoadOptions.PreserveWhitespace : LoadOptions.None);
        }
    }
}
