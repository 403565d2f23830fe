// Stand-in for the Noah host program: a manufacturer Noah knows.
using System.Xml.Serialization;

namespace Noah
{
    public class Manufacturer
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Name { get; set; }
    }
}
