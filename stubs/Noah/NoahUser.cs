// Stand-in for the Noah host program: the user logged in to Noah, with the rights given to them.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Noah
{
    public class NoahUser
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public int LanguageId { get; set; }
        [XmlAttribute] public int RegionId { get; set; }

        [XmlElement("Right")]
        public List<UserRight> Rights { get; set; } = new List<UserRight>();

        /// <summary>
        /// True when the user holds the rule in the area for the named filter.
        /// </summary>
        public bool HasRight(string area, string rule, string filterName)
        {
            return Rights.Any(r => r.Area == area && r.Rule == rule && r.FilterName == filterName);
        }
    }
}
