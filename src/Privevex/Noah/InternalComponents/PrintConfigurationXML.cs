/*
 * Supplies the default patient field order for each region in print setups. The order comes from a
 * profile XML file on disk or else from the built-in RegionSelectionXML table, and the table and a
 * matching XSD can be written to the profile location. Reading goes from ReadPrintConfiguration
 * through ReadConfigurationXML to GetComboboxSelectionsOrder. The requested region is tried first
 * and then region 0, first in the file and then in the table. The file holds a root element with a
 * Version attribute, and Region elements with an ID attribute and up to nine PatientMember
 * elements, each naming an enum member.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;

namespace Privevex.Noah.InternalComponents
{
    public class RegionSelectionXML
    {
        public RegionSelectionXML(int regionID, PatientMemberName[] patientMemberNames)
        {
            RegionID = regionID;
            PatientMemberNames = patientMemberNames;
        }
        public int RegionID;
        public PatientMemberName[] PatientMemberNames;
    }

    public static class PrintConfigurationXML
    {
        /// <summary>
        /// Emits an xs:simpleType that lists every name of enum T as an allowed string, so the
        /// schema rejects names the enum does not have.
        /// </summary>
        private static void CreateSchemaEnumDef<T>(StreamWriter sw)
        {
            sw.WriteLine("  <xs:simpleType name=\"" + typeof(T).Name + "\">");
            sw.WriteLine("    <xs:restriction base=\"xs:string\">");
            foreach (string name in Enum.GetNames(typeof(T)))
                sw.WriteLine("      <xs:enumeration value=\"" + name + "\"/>");
            sw.WriteLine("    </xs:restriction>");
            sw.WriteLine("  </xs:simpleType>");
        }

        public static void WritePrintconfigurationXSD()
        {
            // The schema sits next to the profile, with the same name and an .xsd extension.
            string fileName = Path.ChangeExtension(ProfileFileName, ".xsd");
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            using (var sw = new StreamWriter(fileName))
            {
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                sw.WriteLine("<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" elementFormDefault=\"qualified\">");
                CreateSchemaEnumDef<PatientMemberName>(sw);
                sw.WriteLine("  <xs:element name=\"" + RootElement + "\">");
                sw.WriteLine("    <xs:complexType>");
                sw.WriteLine("      <xs:sequence>");
                sw.WriteLine("        <xs:element name=\"" + RegionElement + "\" minOccurs=\"0\" maxOccurs=\"unbounded\">");
                sw.WriteLine("          <xs:complexType>");
                sw.WriteLine("            <xs:sequence>");
                // maxOccurs follows NoOfComboboxSelections, so the schema allows at most nine
                // fields per region.
                sw.WriteLine("              <xs:element name=\"" + MemberElement + "\" type=\"PatientMemberName\" minOccurs=\"0\" maxOccurs=\"" + NoOfComboboxSelections + "\"/>");
                sw.WriteLine("            </xs:sequence>");
                sw.WriteLine("            <xs:attribute name=\"ID\" type=\"xs:int\" use=\"required\"/>");
                sw.WriteLine("          </xs:complexType>");
                sw.WriteLine("        </xs:element>");
                sw.WriteLine("      </xs:sequence>");
                sw.WriteLine("      <xs:attribute name=\"Version\" type=\"xs:int\"/>");
                sw.WriteLine("    </xs:complexType>");
                sw.WriteLine("  </xs:element>");
                sw.WriteLine("</xs:schema>");
            }
        }

        public static void WritePrintConfigurationXML()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ProfileFileName));
            using (XmlWriter writer = XmlWriter.Create(ProfileFileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement(RootElement);
                writer.WriteAttributeString("Version", XMLFileVersion.ToString());
                // Writes the built-in table as it is, so the file reproduces the in-code defaults
                // until someone edits it.
                foreach (RegionSelectionXML region in RegionSelectionXML)
                {
                    writer.WriteStartElement(RegionElement);
                    writer.WriteAttributeString("ID", region.RegionID.ToString());
                    foreach (PatientMemberName name in region.PatientMemberNames)
                        writer.WriteElementString(MemberElement, name.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        public static bool PatientMemberUsedInXML(PatientMemberName patientmmMemberName)
        {
            // Accepts values from 0 up to NoPatientMemberUsedInComboBoxSelect inclusive; if the
            // enum's values ran from 0 to 19, the bound would be 15 and values 16 to 19 would be
            // rejected.
            return (int)patientmmMemberName >= 0 && (int)patientmmMemberName <= NoPatientMemberUsedInComboBoxSelect;
        }

        public static Stream GetPrintConfigurationProfileStream()
        {
            // Null when no profile exists; the caller's using statement accepts a null stream.
            return File.Exists(ProfileFileName) ? File.OpenRead(ProfileFileName) : null;
        }

        public static PatientMemberName[] GetComboboxSelectionsOrder(XmlNode Node, int RegionID)
        {
            // Looks for a Region child whose ID attribute equals the region, as in
            // Region[@ID='1033']; no match gives null, which callers read as no entry.
            XmlNode region = Node.SelectSingleNode(RegionElement + "[@ID='" + RegionID + "']");
            if (region == null)
                return null;
            // A name that is unknown or not offered in the selection boxes leaves its slot empty.
            return region.SelectNodes(MemberElement).Cast<XmlNode>().Select(n =>
            {
                PatientMemberName name;
                // Enum.TryParse also accepts numeric text, and the range check then bounds it.
                return Enum.TryParse(n.InnerText.Trim(), out name) && PatientMemberUsedInXML(name) ? name : PatientMemberName.None;
            }).ToArray();
        }

        public static bool ReadConfigurationXML(XmlNode Node, int RegionID, out PatientMemberName[] selectedPatientMember)
        {
            selectedPatientMember = GetComboboxSelectionsOrder(Node, RegionID);
            // True only for the region's own entry; region 0's list comes back with false, and
            // null comes back if region 0 is missing too.
            if (selectedPatientMember != null)
                return true;
            selectedPatientMember = GetComboboxSelectionsOrder(Node, 0);
            return false;
        }

        /// <summary>
        /// The selected patient fields for the region are returned through the out parameter, from
        /// the profile XML when there is one, else from the built-in table; a region without an
        /// entry gets region 0's. The bool tells whether the region had its own entry.
        /// </summary>
        public static bool ReadPrintConfiguration(int RegionID, out PatientMemberName[] SelectedPatientMember)
        {
            using (Stream stream = GetPrintConfigurationProfileStream())
            {
                if (stream != null)
                {
                    var document = new XmlDocument();
                    document.Load(stream);
                    bool found = ReadConfigurationXML(document.DocumentElement, RegionID, out SelectedPatientMember);
                    // Falls through to the built-in table only when the file had neither the
                    // region nor region 0.
                    if (SelectedPatientMember != null)
                        return found;
                }
            }
            RegionSelectionXML region = RegionSelectionXML.FirstOrDefault(r => r.RegionID == RegionID);
            // ToArray returns a new array, so callers cannot alter the static table; a region
            // without a row gets entry 0, the region 0 row.
            SelectedPatientMember = (region ?? RegionSelectionXML[0]).PatientMemberNames.ToArray();
            return region != null;
        }

        /// <summary>
        /// Caps the PatientMember elements allowed by the written schema.
        /// </summary>
        public static int NoOfComboboxSelections = 9;
        static int XMLFileVersion = 1;

        /// <summary>
        /// Each row holds eight names, one fewer than the nine slots, so readers pad them; the
        /// region 0 row has to stay first because ReadPrintConfiguration falls back to index 0.
        /// </summary>
        public static RegionSelectionXML[] RegionSelectionXML = {
            new RegionSelectionXML(0, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.City, PatientMemberName.BirthDate, PatientMemberName.None, PatientMemberName.None, PatientMemberName.Referral}),
            new RegionSelectionXML(1030, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.City, PatientMemberName.SSNumber, PatientMemberName.None, PatientMemberName.None, PatientMemberName.Referral}),
            new RegionSelectionXML(1031, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.City, PatientMemberName.BirthDate, PatientMemberName.None, PatientMemberName.None, PatientMemberName.Referral}),
            new RegionSelectionXML(1033, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.None, PatientMemberName.BirthDate, PatientMemberName.SSNumber, PatientMemberName.None, PatientMemberName.Referral}),
            new RegionSelectionXML(4105, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.Province, PatientMemberName.BirthDate, PatientMemberName.SSNumber, PatientMemberName.None, PatientMemberName.Referral})
        };

        /// <summary>
        /// Computed once from the enum's value count minus five; PatientMemberUsedInXML uses it as
        /// its upper bound.
        /// </summary>
        public static int NoPatientMemberUsedInComboBoxSelect = typeof(PatientMemberName).GetEnumValues().GetLength(0) - 5;

        /// <summary>
        /// Read again on every ProfileFileName access, so changing it redirects later reads and
        /// writes of both the XML and the XSD.
        /// </summary>
        public static bool UseSharedProfile = true;
        static string UseProfileName = "PlugInWin8";

        const string RootElement = "PrintConfiguration";
        const string RegionElement = "Region";
        const string MemberElement = "PatientMember";

        /// <summary>
        /// The profile XML: shared by all users of the machine, or the current user's own.
        /// </summary>
        static string ProfileFileName
        {
            get
            {
                string folder = Environment.GetFolderPath(UseSharedProfile ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData);
                // A fixed vendor folder and UseProfileName sit between the base folder and the
                // file name.
                return Path.Combine(folder, "Privevex", UseProfileName, "PrintConfiguration.xml");
            }
        }
    }
}
