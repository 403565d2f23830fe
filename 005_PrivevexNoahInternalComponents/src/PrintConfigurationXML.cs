using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.CompilerServices;
using Privevex.Noah.ExternalComponents;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Pairs a region ID with its default order of patient fields.
    /// </summary>
    public class RegionSelectionXML
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public RegionSelectionXML(int regionID, PatientMemberName[] patientMemberNames) { }
        public int RegionID;
        /// <summary>
        /// PatientMember None marks an empty slot in the order.
        /// </summary>
        public PatientMemberName[] PatientMemberNames;
    }

    /// <summary>
    /// Builds and reads the print configuration XML and its schema, with built-in defaults for each
    /// region.
    /// </summary>
    public static class PrintConfigurationXML
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static void CreateSchemaEnumDef<T>(StreamWriter sw) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void WritePrintconfigurationXSD() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void WritePrintConfigurationXML() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool PatientMemberUsedInXML(PatientMemberName patientmmMemberName) { return true; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static Stream GetPrintConfigurationProfileStream() { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static PatientMemberName[] GetComboboxSelectionsOrder(XmlNode Node, int RegionID) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool ReadConfigurationXML(XmlNode Node, int RegionID, out PatientMemberName[] selectedPatientMember) { selectedPatientMember = null; return true; }

        /// <summary>
        /// The selected patient fields for the region are returned through the out parameter, and
        /// the bool is the method's result.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool ReadPrintConfiguration(int RegionID, out PatientMemberName[] SelectedPatientMember) { SelectedPatientMember = null; return true; }

        /// <summary>
        /// Kept equal to the constant of the same name in PrintConfiguration; changing only one of
        /// them lets the two classes disagree on the slot count.
        /// </summary>
        public static int NoOfComboboxSelections = 9;
        static int XMLFileVersion = 1;

        /// <summary>
        /// Each entry holds eight patient fields for one region ID, while NoOfComboboxSelections is
        /// 9, so an entry does not fill every selection slot.
        /// </summary>
        public static RegionSelectionXML[] RegionSelectionXML = {
            new RegionSelectionXML(0, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.City, PatientMemberName.BirthDate, PatientMemberName.None, PatientMemberName.None, PatientMemberName.Referral}),
            new RegionSelectionXML(1030, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.City, PatientMemberName.SSNumber, PatientMemberName.None, PatientMemberName.None, PatientMemberName.Referral}),
            new RegionSelectionXML(1031, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.City, PatientMemberName.BirthDate, PatientMemberName.None, PatientMemberName.None, PatientMemberName.Referral}),
            new RegionSelectionXML(1033, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.None, PatientMemberName.BirthDate, PatientMemberName.SSNumber, PatientMemberName.None, PatientMemberName.Referral}),
            new RegionSelectionXML(4105, new PatientMemberName[]{PatientMemberName.Address1,PatientMemberName.Address2,PatientMemberName.PostalCode, PatientMemberName.Province, PatientMemberName.BirthDate, PatientMemberName.SSNumber, PatientMemberName.None, PatientMemberName.Referral})
        };

        /// <summary>
        /// Counts the PatientMemberName enum values and subtracts five; adding or removing enum
        /// members changes this count.
        /// </summary>
        public static int NoPatientMemberUsedInComboBoxSelect = typeof(PatientMemberName).GetEnumValues().GetLength(0) - 5;

        public static bool UseSharedProfile = true;
        static string UseProfileName = "PlugInWin8";
    }
}
