// Stand-in for the Noah host program: an action Noah stores for a patient on behalf of a module.
using System;

namespace Noah
{
    public class PatientAction
    {
        public int Id { get; set; }
        public int PatientId { get; set; }
        public int ModuleId { get; set; }
        public short CommandCode { get; set; }
        public short FormatCode { get; set; }
        public string Description { get; set; }
        public byte[] PublicData { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime ChangeDate { get; set; }

        /// <summary>
        /// The action this one belongs to (an attached file's journal entry); 0 for none.
        /// </summary>
        public int ParentId { get; set; }

        public PatientAction Copy()
        {
            return (PatientAction)MemberwiseClone();
        }
    }
}
