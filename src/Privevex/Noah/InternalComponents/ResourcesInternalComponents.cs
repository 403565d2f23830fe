/*
 * Holds one resource manager, created on first use of the class and bound to this assembly, plus
 * each key of the table as a constant equal to its own name; PrintConfig.GetInternalString falls
 * back to the key itself when the table has no text for it.
 */
using System.Resources;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// The keys of the internal-components string table (ResourcesInternalComponents.resx); the
    /// texts are read through GetInternalString.
    /// </summary>
    public static class ResourcesInternalComponents
    {
        /// <summary>
        /// The base name must equal the embedded table's full name, namespace included, for any
        /// lookup to find it.
        /// </summary>
        public static readonly ResourceManager ResourceManager =
            new ResourceManager("Privevex.Noah.InternalComponents.ResourcesInternalComponents", typeof(ResourcesInternalComponents).Assembly);

        public const string PageSetup1 = "PageSetup1";
        public const string PageSetup2 = "PageSetup2";
        public const string PageSetup3 = "PageSetup3";
        public const string PrintOptionsHeader = "PrintOptionsHeader";
        public const string PrintOptionsSignature = "PrintOptionsSignature";
        public const string MsgDlgResetPrintConfigText = "MsgDlgResetPrintConfigText";
        public const string MsgDlgResetPrintConfigTitle = "MsgDlgResetPrintConfigTitle";
        public const string QueryRemovePFSHeaderImage = "QueryRemovePFSHeaderImage";
        public const string QueryRemovePCLPHeaderImage = "QueryRemovePCLPHeaderImage";
        public const string QueryRemovePCSPHeaderImage = "QueryRemovePCSPHeaderImage";
    }
}
