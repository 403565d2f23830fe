using System;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Privevex.Noah.ExternalComponents;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// One selectable patient field, with the text shown in its selection box and the label printed
    /// beside it.
    /// </summary>
    public class PrintConfigurationComboBoxSelection
    {        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PrintConfigurationComboBoxSelection() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PrintConfigurationComboBoxSelection(PatientMemberName patienMember, string comboboxText, string labelText) { }

        public PatientMemberName PatientMember;
        public string LabelText; // text to label 
        public string ComboboxText; //text to selectionbox
    }

    /// <summary>
    /// The serialized settings for one region: headlines, logo, patient name labels and the chosen
    /// patient fields.
    /// </summary>
    public class PrintConfigurationData
    {        
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PrintConfigurationData() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PrintConfigurationData(string headLine1, string headLine2, BitmapImage userLogo, string patientNameLabel,
            PatientMemberName[] selectedPatientMember, PrintConfigurationComboBoxSelection[] comboBoxSelections, string patientNameLabel2, bool includeFooterOnAdditionalPages) { }

        /// <summary>
        /// Copies UserLogo into UserLogoBA so the logo is part of the serialized data.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ImageToBuffer() { }

        public string HeadLine1;        
        public string HeadLine2;
        /// <summary>
        /// The bitmap is left out of the XML; UserLogoBA carries the logo bytes instead.
        /// </summary>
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
        /// <summary>
        /// Stored with the data header, so the value changes when the layout of the stored data
        /// changes.
        /// </summary>
        static readonly int Version = 1;
        /// <summary>
        /// Kept equal to PrintConfigurationXML.NoOfComboboxSelections.
        /// </summary>
        static readonly int NoOfComboboxSelections = 9;

        /// <summary>
        /// LoadDefaultCnf, ForceLoadXMLDefault and LoadDefaultUserLogo choose which source the
        /// initial settings are loaded from.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public PrintConfiguration(IManufacturerDataAccess manufacturerDataAccess, int languageID, int regionID, ComponentName componentName, bool LoadDefaultCnf, bool ForceLoadXMLDefault, bool LoadDefaultUserLogo) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetString(string strID) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetStringFromName(PatientMemberName id) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetLabelTextFromName(PatientMemberName id) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void MapNameEnumToComboboxText(PrintConfigurationComboBoxSelection[] comboSelections) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void MapNameEnumToLabelText(PrintConfigurationComboBoxSelection[] comboSelections) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void DefaultPrintConfiguration() { }

        /// <summary>
        /// The Default flag decides whether the key is built for the default settings or for the
        /// current ones.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        string MakeKey(bool Default) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        PrintConfigurationData GetPrintConfigurationData(byte[] ba) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal void SetComboBoxLabelText(PatientMemberName PatientMemberName, string Text) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public string GetComboBoxLabelText(PatientMemberName PatientMemberName) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void GetDefaultCnf(bool LoadDefaultUserLogo) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        bool GetCompanyDefaultCnf() { return true; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        void TrimCnfData() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void GetCnf(bool LoadDefaultUserLogo) { }

        /// <summary>
        /// Default chooses whether the settings are written to the default entry or to the current
        /// one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void PutCnf(bool Default) { }

        /// <summary>
        /// Default chooses whether the default entry or the current one is deleted.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DelCnf(bool Default) { }

        public PrintConfigurationData CnfData;
        /// <summary>
        /// These fields are static, so every instance shares the region and language set by the
        /// last one constructed.
        /// </summary>
        static int RegionID;
        public static int LanguageID;
        /// <summary>
        /// Retrieved once, when the type is first used.
        /// </summary>
        static System.Reflection.Assembly ExecutingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

        string ComponentName1;
        ComponentName ComponentName;
        IManufacturerDataAccess ManufacturerDataAccess;

    }
}
