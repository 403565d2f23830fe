using System.Collections.Generic;
using Privevex.Noah.JournalModule.Infrastructure;

namespace JournalModule.Modules.ViewModel
{
    public interface ISettings : ISaveSettings, IResetSettings, ICloseSettings
    {
        /// <summary>
        /// True when values differ from what was stored; settable so saves and resets can clear it.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Asks whether unsaved changes of the given kinds are to be saved, and saves them if so.
        /// </summary>
        void PreSaveSettings(List<SettingType> settings, ref IModuleAPIService moduleAPIService);
    }
}
