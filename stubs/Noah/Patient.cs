// Stand-in for the Noah host program: a patient as Noah keeps it.
using System;
using System.Xml.Serialization;

namespace Noah
{
    public class Patient
    {
        [XmlAttribute] public int Id { get; set; }
        [XmlAttribute] public string Title { get; set; }
        [XmlAttribute] public string FirstName { get; set; }
        [XmlAttribute] public string LastName { get; set; }
        [XmlAttribute(DataType = "date")] public DateTime BirthDate { get; set; }

        /// <summary>
        /// "M", "F" or "?".
        /// </summary>
        [XmlAttribute] public string Gender { get; set; }
        [XmlAttribute] public string SocialSecNo { get; set; }
        [XmlAttribute] public string Address { get; set; }
        [XmlAttribute] public string City { get; set; }
        [XmlAttribute] public string State { get; set; }
        [XmlAttribute] public string Country { get; set; }
        [XmlAttribute] public int CountryId { get; set; }
        [XmlAttribute] public string TelNo { get; set; }
        [XmlAttribute] public string MobileNo { get; set; }
        [XmlAttribute] public string FaxNo { get; set; }
    }
}
