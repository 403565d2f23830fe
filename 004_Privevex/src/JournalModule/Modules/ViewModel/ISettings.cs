namespace JournalModule.Modules.ViewModel
{
    public interface ISettings : ISaveSettings, IResetSettings, ICloseSettings
    {
        /// <summary>
        /// True when values differ from what was stored; settable so saves and resets can clear it.
        /// </summary>
        bool IsDirty { get; set; }
    }
}
