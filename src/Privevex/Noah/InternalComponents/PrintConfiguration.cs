/*
 * Loads, normalizes and stores a print setup for each component and region: headlines, a user
 * logo, two patient name labels and formats, and nine patient fields with their labels. The
 * constructor picks the source: the built-in defaults from PrintConfigurationXML, a stored
 * "Default" entry, or a stored "Current" entry, falling back in that order. Stored entries pass
 * through ManufacturerData's versioned, hash-checked XML layout. TrimCnfData then forces the
 * arrays to nine slots and replaces null texts and formats, so later code can index them without
 * checks. LanguageID and RegionID are static, so each new instance changes them for all others.
 */
using System;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Privevex.Noah.JournalModule.Infrastructure;

namespace Privevex.Noah.InternalComponents
{
    public class PrintConfigurationComboBoxSelection
    {        
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild selections from
        /// stored XML.
        /// </summary>
        public PrintConfigurationComboBoxSelection() { }

        public PrintConfigurationComboBoxSelection(PatientMemberName patienMember, string comboboxText, string labelText)
        {
            PatientMember = patienMember;
            ComboboxText = comboboxText;
            LabelText = labelText;
        }

        public PatientMemberName PatientMember;
        public string LabelText; // text to label 
        public string ComboboxText; //text to selectionbox
    }

    public class PrintConfigurationData
    {        
        
        /// <summary>
        /// Used by XmlSerializer when decoding a stored entry.
        /// </summary>
        public PrintConfigurationData() { }

        public PrintConfigurationData(string headLine1, string headLine2, BitmapImage userLogo, string patientNameLabel,
            PatientMemberName[] selectedPatientMember, PrintConfigurationComboBoxSelection[] comboBoxSelections, string patientNameLabel2, bool includeFooterOnAdditionalPages)
        {
            HeadLine1 = headLine1;
            HeadLine2 = headLine2;
            UserLogo = userLogo;
            PatientNameLabel = patientNameLabel;
            SelectedPatientMember = selectedPatientMember;
            ComboBoxSelections = comboBoxSelections;
            PatientNameLabel2 = patientNameLabel2;
            IncludeFooterOnAdditionalPages = includeFooterOnAdditionalPages;
            // Derives UserLogoBA from the logo at once; only the byte array is serialized, since
            // UserLogo carries XmlIgnore.
            ImageToBuffer();
        }

        public void ImageToBuffer()
        {
            // A null UserLogo gives a null UserLogoBA.
            UserLogoBA = ManufacturerData.ImageToBuffer(UserLogo);
        }

        public string HeadLine1;        
        public string HeadLine2;
        [XmlIgnore]
        public BitmapImage UserLogo;
        public byte[] UserLogoBA;
        public string PatientNameLabel;
        public PatientNameFormat PatientNameFormat;
        public PatientMemberName[] SelectedPatientMember;
        public PrintConfigurationComboBoxSelection[] ComboBoxSelections;
        public string PatientNameLabel2;
        public PatientNameFormat PatientNameFormat2;
        public bool IncludeFooterOnAdditionalPages;
    }

    public class PrintConfiguration
    {
        static readonly int Version = 1;
        static readonly int NoOfComboboxSelections = 9;

        public PrintConfiguration(IManufacturerDataAccess manufacturerDataAccess, int languageID, int regionID, ComponentName componentName, bool LoadDefaultCnf, bool ForceLoadXMLDefault, bool LoadDefaultUserLogo)
        {
            ManufacturerDataAccess = manufacturerDataAccess;
            LanguageID = languageID;
            RegionID = regionID;
            ComponentName = componentName;
            // ComponentName1 holds the enum name for the CalledFrom text passed to
            // ManufacturerData.
            ComponentName1 = componentName.ToString();
            // The built-in defaults, the stored default entry, or the stored current entry
            // (falling back to the default one).
            if (ForceLoadXMLDefault)
                DefaultPrintConfiguration();
            else if (LoadDefaultCnf)
                GetDefaultCnf(LoadDefaultUserLogo);
            else
                GetCnf(LoadDefaultUserLogo);
        }

        public static string GetString(string strID)
        {
            return LocaleResourceWrapper.GetResource(strID, LanguageID);
        }

        public static string GetStringFromName(PatientMemberName id)
        {
            // None maps to an empty string without a resource lookup; other members use their enum
            // name as the key, e.g. "City".
            return id == PatientMemberName.None ? string.Empty : GetString(id.ToString());
        }

        public static string GetLabelTextFromName(PatientMemberName id)
        {
            // The label key is the enum name plus "Label", e.g. "BirthDateLabel".
            return id == PatientMemberName.None ? string.Empty : GetString(id + "Label");
        }

        void MapNameEnumToComboboxText(PrintConfigurationComboBoxSelection[] comboSelections)
        {
            foreach (PrintConfigurationComboBoxSelection selection in comboSelections)
                selection.ComboboxText = GetStringFromName(selection.PatientMember);
        }

        void MapNameEnumToLabelText(PrintConfigurationComboBoxSelection[] comboSelections)
        {
            foreach (PrintConfigurationComboBoxSelection selection in comboSelections)
                selection.LabelText = GetLabelTextFromName(selection.PatientMember);
        }

        void DefaultPrintConfiguration()
        {
            PatientMemberName[] selected;
            PrintConfigurationXML.ReadPrintConfiguration(RegionID, out selected);
            // The built-in region rows hold fewer names than NoOfComboboxSelections; resizing pads
            // the tail with the enum's default value, and cuts a longer list from the profile XML
            // down to nine.
            Array.Resize(ref selected, NoOfComboboxSelections);
            PrintConfigurationComboBoxSelection[] selections = selected.Select(name => new PrintConfigurationComboBoxSelection(name, null, null)).ToArray();
            MapNameEnumToComboboxText(selections);
            MapNameEnumToLabelText(selections);
            // Both name labels start from the same resource text; the logo is null, so UserLogoBA
            // is null too.
            CnfData = new PrintConfigurationData(string.Empty, string.Empty, null, GetString("PatientNameLabel"), selected, selections, GetString("PatientNameLabel"), false);
            CnfData.PatientNameFormat = PatientNameFormat.Default;
            CnfData.PatientNameFormat2 = PatientNameFormat.Default;
        }

        string MakeKey(bool Default)
        {
            // Default and Current for one component and region are separate entries whose keys
            // differ only in the last part.
            return Util.MakeManufacturerSetupKey(ManufacturerDataType.PrintConfiguration, ComponentName, new[] { RegionID.ToString(), Default ? "Default" : "Current" });
        }

        PrintConfigurationData GetPrintConfigurationData(byte[] ba)
        {
            int version;
            byte[] md5;
            // Throws CryptographicException when the stored hash does not match the bytes.
            byte[] xml = ManufacturerData.GetDataFromByteArrayWithHeader("PrintConfiguration " + ComponentName1, ba, out version, out md5);
            PrintConfigurationData data = (PrintConfigurationData)ManufacturerData.DecodeObjectXMLByteArray(xml, typeof(PrintConfigurationData));
            // UserLogo is not serialized, so it is rebuilt from the decoded bytes; a missing or
            // empty array gives a null logo.
            data.UserLogo = ManufacturerData.ImageFromBuffer(data.UserLogoBA);
            return data;
        }

        internal void SetComboBoxLabelText(PatientMemberName PatientMemberName, string Text)
        {
            // Every slot that holds the member is updated, not only the first.
            foreach (PrintConfigurationComboBoxSelection selection in CnfData.ComboBoxSelections.Where(c => c.PatientMember == PatientMemberName))
                selection.LabelText = Text;
        }

        public string GetComboBoxLabelText(PatientMemberName PatientMemberName)
        {
            // Returns the first matching slot's label, or null when no slot holds the member.
            PrintConfigurationComboBoxSelection selection = CnfData.ComboBoxSelections.FirstOrDefault(c => c.PatientMember == PatientMemberName);
            return selection != null ? selection.LabelText : null;
        }

        void GetDefaultCnf(bool LoadDefaultUserLogo)
        {
            // With no stored default the built-in one is used; a stored default keeps its logo
            // only when LoadDefaultUserLogo is set.
            if (!GetCompanyDefaultCnf())
                DefaultPrintConfiguration();
            else if (!LoadDefaultUserLogo)
            {
                CnfData.UserLogo = null;
                CnfData.UserLogoBA = null;
            }
        }

        bool GetCompanyDefaultCnf()
        {
            byte[] ba = ManufacturerDataAccess.GetData(MakeKey(true));
            if (ba == null)
                return false;
            CnfData = GetPrintConfigurationData(ba);
            TrimCnfData();
            return true;
        }

        void TrimCnfData()
        {
            PatientMemberName[] selected = CnfData.SelectedPatientMember ?? new PatientMemberName[0];
            PrintConfigurationComboBoxSelection[] selections = CnfData.ComboBoxSelections ?? new PrintConfigurationComboBoxSelection[0];
            // Stored arrays of any length, or none at all, become exactly nine slots: longer ones
            // are cut and shorter ones padded.
            Array.Resize(ref selected, NoOfComboboxSelections);
            Array.Resize(ref selections, NoOfComboboxSelections);
            for (int i = 0; i < NoOfComboboxSelections; i++)
            {
                if (selections[i] == null)
                    selections[i] = new PrintConfigurationComboBoxSelection(selected[i], GetStringFromName(selected[i]), GetLabelTextFromName(selected[i]));
                // Labels are non-null and trimmed afterwards, also in slots that came from
                // storage.
                selections[i].LabelText = selections[i].LabelText != null ? selections[i].LabelText.Trim() : string.Empty;
            }
            CnfData.SelectedPatientMember = selected;
            CnfData.ComboBoxSelections = selections;
            CnfData.HeadLine1 = (CnfData.HeadLine1 ?? string.Empty).Trim();
            CnfData.HeadLine2 = (CnfData.HeadLine2 ?? string.Empty).Trim();
            CnfData.PatientNameLabel = (CnfData.PatientNameLabel ?? string.Empty).Trim();
            CnfData.PatientNameLabel2 = (CnfData.PatientNameLabel2 ?? string.Empty).Trim();
            // Stored data without a name format element decodes to null here, so Default fills it
            // in.
            CnfData.PatientNameFormat = CnfData.PatientNameFormat ?? PatientNameFormat.Default;
            CnfData.PatientNameFormat2 = CnfData.PatientNameFormat2 ?? PatientNameFormat.Default;
        }

        public void GetCnf(bool LoadDefaultUserLogo)
        {
            // A stored current entry is used with its logo; LoadDefaultUserLogo matters only when
            // falling back to the default entry.
            byte[] ba = ManufacturerDataAccess.GetData(MakeKey(false));
            if (ba == null)
            {
                GetDefaultCnf(LoadDefaultUserLogo);
                return;
            }
            CnfData = GetPrintConfigurationData(ba);
            TrimCnfData();
        }

        public void PutCnf(bool Default)
        {
            // Refreshes the bytes from UserLogo first, so a logo changed since loading is what
            // gets written.
            CnfData.ImageToBuffer();
            ManufacturerDataAccess.PutData(MakeKey(Default), ManufacturerData.MakeArrayWithHeader("PrintConfiguration " + ComponentName1, Version, CnfData));
        }

        public void DelCnf(bool Default)
        {
            // Only the chosen entry is removed; after deleting the current one, GetCnf falls back
            // to the default path.
            ManufacturerDataAccess.DeleteData(MakeKey(Default));
        }

        public PrintConfigurationData CnfData;
        /// <summary>
        /// Static and set by every constructor; MakeKey and DefaultPrintConfiguration read it.
        /// </summary>
        static int RegionID;
        /// <summary>
        /// Static and set by every constructor; the static GetString helpers depend on it.
        /// </summary>
        public static int LanguageID;
        static System.Reflection.Assembly ExecutingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

        string ComponentName1;
        ComponentName ComponentName;
        IManufacturerDataAccess ManufacturerDataAccess;

    }
}
