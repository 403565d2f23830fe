/*
 * Contract for two parameterless operations, Reset and ResetToDefault, that return nothing.
 */
namespace JournalModule.Modules.ViewModel
{
    public interface IResetSettings
    {
        void Reset();
        void ResetToDefault();
    }
}
