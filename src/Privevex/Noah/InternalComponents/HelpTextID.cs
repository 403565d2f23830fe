namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Help topics; the value is the topic id in the help file.
    /// </summary>
    public enum HelpTextID
    {
        Journal = 1
    }
}
