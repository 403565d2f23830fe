// Stand-in for the Noah host program: what it stores for the modules (the patients' actions with
// their earlier versions, module data and manufacturer data) in the form written to the store file.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Noah
{
    public class NoahStore
    {
        public int LastActionId { get; set; }

        public List<PatientAction> Actions { get; set; } = new List<PatientAction>();

        public List<ActionVersions> EarlierVersions { get; set; } = new List<ActionVersions>();

        public List<StoredData> ModuleData { get; set; } = new List<StoredData>();

        public List<StoredData> ManufacturerData { get; set; } = new List<StoredData>();
    }

    /// <summary>
    /// The versions an action had before its updates, newest first.
    /// </summary>
    public class ActionVersions
    {
        [XmlAttribute] public int ActionId { get; set; }
        public List<PatientAction> Versions { get; set; } = new List<PatientAction>();
    }

    public class StoredData
    {
        [XmlAttribute] public string Key { get; set; }
        public byte[] Data { get; set; }
    }
}
