// Stand-in for the Noah host program: a category that journal templates are filed under.
using System.Xml.Serialization;

namespace Noah
{
    public class TemplateCategory
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Name { get; set; }
    }
}
