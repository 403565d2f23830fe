// Stand-in for the Noah host program the module connects to, in process. Patients, the user,
// template categories and manufacturers are read at start from patients.xml beside the program.
// Actions, module data and manufacturer data are written after each change to the store file given
// at construction and read from it at the next start; without a store file they live only in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Noah
{
    public class NoahHost
    {
        private readonly NoahData _data;
        private readonly List<PatientAction> _actions = new List<PatientAction>();
        private readonly Dictionary<int, List<PatientAction>> _earlierVersions = new Dictionary<int, List<PatientAction>>();
        private readonly Dictionary<string, byte[]> _moduleData = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, byte[]> _manufacturerData = new Dictionary<string, byte[]>();
        private int _lastActionId;
        private readonly string _storePath;

        /// <summary>
        /// Keeps actions, module data and manufacturer data in the file at storePath (read when it
        /// exists); without one they are kept only in memory.
        /// </summary>
        public NoahHost(string storePath = null)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, "patients.xml")))
                _data = (NoahData)new XmlSerializer(typeof(NoahData)).Deserialize(stream);
            CurrentPatient = _data.Patients.FirstOrDefault(p => p.Id == _data.CurrentPatientId);
            _storePath = storePath;
            if (_storePath != null && File.Exists(_storePath))
                ReadStore();
        }

        /// <summary>
        /// Raised when another patient is opened, the open one is closed or its data changes.
        /// </summary>
        public event EventHandler<PatientChangedEventArgs> PatientChanged;

        /// <summary>
        /// Raised when a module asks Noah to close.
        /// </summary>
        public event EventHandler Closing;

        #region Patients

        public IList<Patient> Patients
        {
            get { return _data.Patients; }
        }

        /// <summary>
        /// The open patient; null when none is open.
        /// </summary>
        public Patient CurrentPatient { get; private set; }

        public void SelectPatient(int patientId)
        {
            CurrentPatient = _data.Patients.First(p => p.Id == patientId);
            PatientChanged?.Invoke(this, new PatientChangedEventArgs(CurrentPatient, false));
        }

        /// <summary>
        /// Replaces the stored record of the patient with the same id.
        /// </summary>
        public void UpdatePatient(Patient patient)
        {
            _data.Patients[_data.Patients.FindIndex(p => p.Id == patient.Id)] = patient;
            if (CurrentPatient != null && CurrentPatient.Id == patient.Id)
            {
                CurrentPatient = patient;
                PatientChanged?.Invoke(this, new PatientChangedEventArgs(patient, true));
            }
        }

        public void ClosePatient()
        {
            CurrentPatient = null;
            PatientChanged?.Invoke(this, new PatientChangedEventArgs(null, false));
        }

        #endregion

        #region Actions

        /// <summary>
        /// Copies of the patient's actions in the order they were added.
        /// </summary>
        public IList<PatientAction> GetActions(int patientId)
        {
            return _actions.Where(a => a.PatientId == patientId).Select(a => a.Copy()).ToList();
        }

        /// <summary>
        /// A copy of the action; null when there is none with that id.
        /// </summary>
        public PatientAction GetAction(int actionId)
        {
            return _actions.FirstOrDefault(a => a.Id == actionId)?.Copy();
        }

        /// <summary>
        /// Stores a copy under a new id and returns the id. A creation date left at its default
        /// becomes now; the change date is always now.
        /// </summary>
        public int AddAction(PatientAction action)
        {
            PatientAction stored = action.Copy();
            stored.Id = ++_lastActionId;
            stored.ChangeDate = DateTime.Now;
            if (stored.CreateDate == default(DateTime))
                stored.CreateDate = stored.ChangeDate;
            _actions.Add(stored);
            WriteStore();
            return stored.Id;
        }

        /// <summary>
        /// Replaces the stored action with the same id by a copy and keeps the version it replaces.
        /// False when there is no such action.
        /// </summary>
        public bool UpdateAction(PatientAction action)
        {
            int index = _actions.FindIndex(a => a.Id == action.Id);
            if (index < 0)
                return false;
            if (!_earlierVersions.ContainsKey(action.Id))
                _earlierVersions[action.Id] = new List<PatientAction>();
            _earlierVersions[action.Id].Insert(0, _actions[index]);
            _actions[index] = action.Copy();
            _actions[index].ChangeDate = DateTime.Now;
            WriteStore();
            return true;
        }

        /// <summary>
        /// Removes the action with its earlier versions; false when there is no such action.
        /// </summary>
        public bool DeleteAction(int actionId)
        {
            _earlierVersions.Remove(actionId);
            bool removed = _actions.RemoveAll(a => a.Id == actionId) > 0;
            WriteStore();
            return removed;
        }

        /// <summary>
        /// Copies of the versions an action had before its updates, newest first.
        /// </summary>
        public IList<PatientAction> GetEarlierVersions(int actionId)
        {
            List<PatientAction> versions;
            if (!_earlierVersions.TryGetValue(actionId, out versions))
                return new List<PatientAction>();
            return versions.Select(a => a.Copy()).ToList();
        }

        #endregion

        #region Module and manufacturer data

        /// <summary>
        /// Null when nothing is stored under the key.
        /// </summary>
        public byte[] GetModuleData(string key)
        {
            byte[] data;
            return _moduleData.TryGetValue(key, out data) ? data : null;
        }

        public void PutModuleData(string key, byte[] data)
        {
            _moduleData[key] = data;
            WriteStore();
        }

        public void DeleteModuleData(string key)
        {
            _moduleData.Remove(key);
            WriteStore();
        }

        /// <summary>
        /// Null when nothing is stored under the key.
        /// </summary>
        public byte[] GetManufacturerData(string key)
        {
            byte[] data;
            return _manufacturerData.TryGetValue(key, out data) ? data : null;
        }

        public void PutManufacturerData(string key, byte[] data)
        {
            _manufacturerData[key] = data;
            WriteStore();
        }

        public void DeleteManufacturerData(string key)
        {
            _manufacturerData.Remove(key);
            WriteStore();
        }

        #endregion

        #region User, lists and closing

        public NoahUser User
        {
            get { return _data.User; }
        }

        public IList<TemplateCategory> TemplateCategories
        {
            get { return _data.TemplateCategories; }
        }

        public IList<Manufacturer> Manufacturers
        {
            get { return _data.Manufacturers; }
        }

        /// <summary>
        /// Asks Noah to close: the open patient is closed, then Closing is raised.
        /// </summary>
        public void Close()
        {
            if (CurrentPatient != null)
                ClosePatient();
            Closing?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Store file

        private void ReadStore()
        {
            NoahStore store;
            using (FileStream stream = File.OpenRead(_storePath))
                store = (NoahStore)new XmlSerializer(typeof(NoahStore)).Deserialize(stream);
            _lastActionId = store.LastActionId;
            _actions.AddRange(store.Actions);
            foreach (ActionVersions versions in store.EarlierVersions)
                _earlierVersions[versions.ActionId] = versions.Versions;
            foreach (StoredData data in store.ModuleData)
                _moduleData[data.Key] = data.Data;
            foreach (StoredData data in store.ManufacturerData)
                _manufacturerData[data.Key] = data.Data;
        }

        /// <summary>
        /// Writes the whole store to the store file; nothing without one.
        /// </summary>
        private void WriteStore()
        {
            if (_storePath == null)
                return;
            NoahStore store = new NoahStore
            {
                LastActionId = _lastActionId,
                Actions = _actions,
                EarlierVersions = _earlierVersions.Select(p => new ActionVersions { ActionId = p.Key, Versions = p.Value }).ToList(),
                ModuleData = _moduleData.Select(p => new StoredData { Key = p.Key, Data = p.Value }).ToList(),
                ManufacturerData = _manufacturerData.Select(p => new StoredData { Key = p.Key, Data = p.Value }).ToList()
            };
            using (FileStream stream = File.Create(_storePath))
                new XmlSerializer(typeof(NoahStore)).Serialize(stream, store);
        }

        #endregion
    }
}
