namespace Privevex.Noah.AppService
{
    /// <summary>
    /// What the app service does with the data it is given.
    /// </summary>
    public enum NoahCommand
    {
        OutputToFile
    }
}
