using System;
using System.Linq;
using System.Xml.Linq;
using Privevex.Noah.JournalModule.Business;

namespace Privevex.Noah.JournalModule.Extentions
{
    /// <summary>
    /// Reads the XML of a journal entry blob.
    /// </summary>
    public static class ParseXmlHelper
    {
        /// <summary>
        /// The first element of that name in the entry's XML; printWord keeps the whitespace
        /// between elements as stored.
        /// </summary>
        public static XElement AsWorkingElem(string element, byte[] data, bool printWord)
        {
            return NoahEntityBytes.EntityDataToXml(data, printWord).DescendantsAndSelf(element).First();
        }

        /// <summary>
        /// The value of the named child element, or an empty string when there is none.
        /// </summary>
        public static string GetElementValue(this XElement element, string name)
        {
            XElement child = element.Element(name);
            return child == null ? String.Empty : child.Value;
        }
    }
}
