using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Management;
using log4net;
using System.Runtime.CompilerServices;
using Privevex.Noah.ExternalComponents;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Gives access to localized strings, error texts and help files for the current language.
    /// </summary>
    public static class Text
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Init(string resourceName, string errorMessageRes) { }

        /// <summary>
        /// LCID is a Windows locale identifier.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void SetLanguage(int LCID) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string Get(string ResNameResID) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static bool GetError2(string ResID, out int ErrorID, out string Titel, out string Msg) { ErrorID = 0; Titel = null; Msg = null; return true; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static void FatalError(string ResName, out int ErrorID, out string Title, out string Msg) { ErrorID = 0; Title = null; Msg = null; }

        /// <summary>
        /// The callback receives the error ID, so the caller can log it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void GetError(string ResID, out int ErrorID, out string Titel, out string Msg, Action<int> EqatecNoah4ErrorLog) { ErrorID = 0; Titel = null; Msg = null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static string BuildHelpFileName(string applicationDir, string HelpFileNamePrefix) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool LoadHelpText(HelpTextID ht, string HelpFileNamePrefix) { return true; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool LoadHelpText(HelpTextID ht, string LocationToNoahInst, string HelpFileNamePrefix) { return true; }

        /// <summary>
        /// Shared by all callers, so the language set by SetLanguage applies to every text lookup.
        /// </summary>
        static LocTextExtension _locText = new LocTextExtension();
        /// <summary>
        /// Resource base names; the error resource name ends in a hyphen so that a suffix is
        /// appended to it.
        /// </summary>
        static string ResourceName = "Privevex.Noah.Control.Resources.Resources";
        static string ErrorMessagesRes = "Privevex.Noah.Control.Resources.ErrorMessages-";
    }
}
