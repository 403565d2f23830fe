using System;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    /// <summary>
    /// A view tells its presenter what happened; isClosing is true when the window closes.
    /// </summary>
    public delegate void NoahJournalEvent(bool isClosing, object sender, EventArgs e);

    /// <summary>
    /// Asks the settings window to close.
    /// </summary>
    public delegate void CloseWindowDelegate();

    public enum NoahModuleAreas
    {
        JournalNotes
    }

    public enum NoahModuleRules
    {
        Filter, DeleteFiltered
    }

    public enum CallBackFunctions
    {
        ShowJournalSettingsCancelledMessage
    }

    /// <summary>
    /// Marks an object that opened a settings view.
    /// </summary>
    public interface IViewCaller
    {
    }
}
