
/*
 * Fixed codes that identify the module and the formats of its journal entries and attached files.
 */
namespace Privevex.Noah.JournalModule.Infrastructure
{
    public class ModuleInfo
    {
        public const int JournalEntryCode = 256;
        public const int JournalEntryFormat = 100;
        public const int JournalEntryFormatExt = 0;

        public static readonly int manufactureID = 1;
        public static readonly int previousVersionManufactureModuleID = 40;
        public static readonly int manufactureModuleID = 41;
        /// <summary>
        /// Manufacturer in the high 16 bits, module in the low: (1 &lt;&lt; 16) + 41 = 65577, and
        /// the previous version gives 65536 + 40 = 65576.
        /// </summary>
        public static readonly int ModuleID = (ModuleInfo.manufactureID << 16) + ModuleInfo.manufactureModuleID;
        public static readonly int PreviousVersionModuleID = (ModuleInfo.manufactureID << 16) + ModuleInfo.previousVersionManufactureModuleID;
         
        /// <summary>
        /// 256 + 4 = 260; the attached-file format extension reuses the journal entry value 0.
        /// </summary>
        public static readonly short AttachedFileCode = JournalEntryCode + 4;
        public static readonly short AttachedFileFormat = 500;
        public static readonly short AttachedFileFormatExt = JournalEntryFormatExt;
    }
}
