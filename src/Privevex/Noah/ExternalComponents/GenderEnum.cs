namespace Privevex.Noah.ExternalComponents
{
    /// <summary>
    /// Patient gender; Empty when none is recorded.
    /// </summary>
    public enum GenderEnum
    {
        Male,
        Female,
        Unknown,
        Empty
    }
}
