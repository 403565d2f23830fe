namespace Privevex.Noah.JournalModule.Business
{
    /// <summary>
    /// Properties of the Noah session the module is connected to.
    /// </summary>
    public class NoahProperties
    {
    }
}
