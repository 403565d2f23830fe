namespace JournalModule.Modules.ViewModel
{
    /// <summary>
    /// The kinds of settings whose unsaved changes are checked before saving.
    /// </summary>
    public enum SettingType
    {
        OTPO
    }
}
