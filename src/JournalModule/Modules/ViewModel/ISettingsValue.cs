/*
 * Contract exposing one read-write string property, SettingsValue, on implementing types.
 */
namespace JournalModule.Modules.ViewModel
{
    public interface ISettingsValue
    {
        string SettingsValue { get; set; }
    }
}
