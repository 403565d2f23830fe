// Stand-in for the Noah host program: what Noah tells its modules when the open patient changes.
using System;

namespace Noah
{
    public class PatientChangedEventArgs : EventArgs
    {
        public PatientChangedEventArgs(Patient patient, bool updated)
        {
            Patient = patient;
            Updated = updated;
        }

        /// <summary>
        /// The patient now open; null when the patient was closed.
        /// </summary>
        public Patient Patient { get; private set; }

        /// <summary>
        /// True when the open patient's data changed, false when another patient was opened.
        /// </summary>
        public bool Updated { get; private set; }
    }
}
