// Stand-in for the Noah host program: the contents of its database as read at start from
// patients.xml (the user, the patients, the open patient, template categories and manufacturers).
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Noah
{
    [XmlRoot("Noah")]
    public class NoahData
    {
        /// <summary>
        /// The patient open when the host starts; 0 for none.
        /// </summary>
        [XmlAttribute]
        public int CurrentPatientId { get; set; }

        public NoahUser User { get; set; }

        public List<Patient> Patients { get; set; } = new List<Patient>();

        [XmlArrayItem("Category")]
        public List<TemplateCategory> TemplateCategories { get; set; } = new List<TemplateCategory>();

        public List<Manufacturer> Manufacturers { get; set; } = new List<Manufacturer>();
    }
}
