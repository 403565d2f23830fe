/*
 * Gives static access to localized strings, error entries and help files through one shared
 * LocTextExtension. SetLanguage changes the language for every caller, and Get returns the text
 * for a resource key. GetError turns an error resource into an ID, a title and a message, and uses
 * a fatal-error entry when the resource cannot be parsed. It then reports the resulting ID to the
 * optional callback. LoadHelpText opens a topic in a compiled help file chosen by language.
 */
using System;
using System.IO;

namespace Privevex.Noah.InternalComponents
{
    public static class Text
    {
        public static void Init(string resourceName, string errorMessageRes)
        {
            ResourceName = resourceName;
            ErrorMessagesRes = errorMessageRes;
        }

        public static void SetLanguage(int LCID)
        {
            _locText.LanguageID = LCID;
        }

        public static string Get(string ResNameResID)
        {
            return _locText.GetText(ResNameResID);
        }

        static bool GetError2(string ResID, out int ErrorID, out string Titel, out string Msg)
        {
            // An error entry is the text "ErrorID|Title|Message" under the key ErrorMessagesRes + ResID.
            string[] entry = Get(ErrorMessagesRes + ResID).Split('|');
            ErrorID = 0;
            Titel = null;
            Msg = null;
            // Anything other than exactly three parts, or a first part that is not a number,
            // fails, so a message that contains '|' fails too; "7|Save failed|Retry" gives ErrorID
            // 7.
            if (entry.Length != 3 || !int.TryParse(entry[0], out ErrorID))
                return false;
            Titel = entry[1];
            Msg = entry[2];
            return true;
        }

        static void FatalError(string ResName, out int ErrorID, out string Title, out string Msg)
        {
            // -1 marks errors whose resource entry could not be read; the message is then the
            // resource ID itself.
            ErrorID = -1;
            Title = Get("FatalError");
            Msg = ResName;
        }

        public static void GetError(string ResID, out int ErrorID, out string Titel, out string Msg, Action<int> EqatecNoah4ErrorLog)
        {
            if (!GetError2(ResID, out ErrorID, out Titel, out Msg))
                FatalError(ResID, out ErrorID, out Titel, out Msg);
            // The callback gets the final ID, so entries that could not be read are reported as
            // -1.
            if (EqatecNoah4ErrorLog != null)
                EqatecNoah4ErrorLog(ErrorID);
        }

        static string BuildHelpFileName(string applicationDir, string HelpFileNamePrefix)
        {
            // The help file of the current language, else the one without a language.
            string fileName = Path.Combine(applicationDir, HelpFileNamePrefix + _locText.LanguageID + ".chm");
            // With prefix "Help" and language 1031, Help1031.chm is tried first, then Help.chm.
            return File.Exists(fileName) ? fileName : Path.Combine(applicationDir, HelpFileNamePrefix + ".chm");
        }

        public static bool LoadHelpText(HelpTextID ht, string HelpFileNamePrefix)
        {
            return LoadHelpText(ht, AppDomain.CurrentDomain.BaseDirectory, HelpFileNamePrefix);
        }

        public static bool LoadHelpText(HelpTextID ht, string LocationToNoahInst, string HelpFileNamePrefix)
        {
            string fileName = BuildHelpFileName(LocationToNoahInst, HelpFileNamePrefix);
            // The language-neutral file may be missing too; then no help window opens and false is
            // returned.
            if (!File.Exists(fileName))
                return false;
            // The HelpTextID value is passed as the topic number.
            System.Windows.Forms.Help.ShowHelp(null, fileName, System.Windows.Forms.HelpNavigator.TopicId, (int)ht);
            return true;
        }

        static LocTextExtension _locText = new LocTextExtension();
        static string ResourceName = "Privevex.Noah.Control.Resources.Resources";
        static string ErrorMessagesRes = "Privevex.Noah.Control.Resources.ErrorMessages-";
    }
}
