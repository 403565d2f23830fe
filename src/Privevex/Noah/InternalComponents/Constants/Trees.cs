namespace Privevex.Noah.InternalComponents.Constants
{
    public static class Trees
    {
        /// <summary>
        /// The tree family whose entries are printed only when private specialties are printed.
        /// </summary>
        public const string AlwaysPrivateFamily = "Private";
    }
}
