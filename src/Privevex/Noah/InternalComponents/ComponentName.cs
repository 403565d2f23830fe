namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Names the program component whose manufacturer-data keys are built.
    /// </summary>
    public enum ComponentName
    {
        JournalModule
    }
}
