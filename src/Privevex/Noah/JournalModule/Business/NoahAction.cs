using System;

namespace Privevex.Noah.JournalModule.Business
{
    /// <summary>
    /// One journal entry or attached file as Noah stores it for the patient. The static members
    /// name the kinds of action the module and Noah tell each other about; they are compared by
    /// reference.
    /// </summary>
    public class NoahAction
    {
        #region Action kinds

        public static readonly NoahAction NoChange = new NoahAction();
        public static readonly NoahAction Print = new NoahAction();
        public static readonly NoahAction CloseAction = new NoahAction();
        public static readonly NoahAction DidChangePatient = new NoahAction();
        public static readonly NoahAction DidUpdatePatient = new NoahAction();
        public static readonly NoahAction PrepareSaveAction = new NoahAction();
        public static readonly NoahAction CanSetAction = new NoahAction();
        public static readonly NoahAction DoSetAction = new NoahAction();

        /// <summary>
        /// What saving the entry does with an attached file: store it in Noah, or remove it.
        /// </summary>
        public static readonly NoahAction AddFile = new NoahAction();
        public static readonly NoahAction DeleteFile = new NoahAction();

        #endregion

        #region Properties

        /// <summary>
        /// Noah's id of the action; 0 until it is saved.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The saved entity is the action itself, so this is its Id.
        /// </summary>
        public int EntityId
        {
            get { return Id; }
        }

        public int ModuleId { get; set; }
        public short CommandCode { get; set; }
        public short FormatCode { get; set; }
        public string Description { get; set; }
        public byte[] PublicData { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime LastModified { get; set; }

        /// <summary>
        /// One-letter kind of the element ("T" for a journal text).
        /// </summary>
        public string ElementType { get; set; }

        public string KartDate { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Specialty { get; set; }
        public string PrintName { get; set; }
        public string Context { get; set; }
        public string Acronym { get; set; }
        public string StaffName { get; set; }
        public string StaffRoleName { get; set; }
        public string Extras { get; set; }
        public bool HasFamilyindex { get; set; }
        public bool PrintPrivate { get; set; }

        /// <summary>
        /// True for an entry that exists only in the module and is not stored in Noah.
        /// </summary>
        public bool IsVirtual { get; set; }

        #endregion
    }
}
