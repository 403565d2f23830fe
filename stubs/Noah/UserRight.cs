// Stand-in for the Noah host program: one area/rule right of the Noah user.
using System.Xml.Serialization;

namespace Noah
{
    public class UserRight
    {
        [XmlAttribute] public string Area { get; set; }
        [XmlAttribute] public string Rule { get; set; }
        [XmlAttribute] public string FilterName { get; set; }
    }
}
