/*
 * Contract for two save operations plus a SettingsSaved event; ISettings joins it with the reset
 * and close contracts.
 */
using System;

namespace JournalModule.Modules.ViewModel
{
    public interface ISaveSettings
    {
        void SaveSettings();
        void SaveSettingsWithoutClose();

        event EventHandler SettingsSaved;
    }
}
