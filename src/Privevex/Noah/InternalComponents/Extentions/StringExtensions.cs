namespace Privevex.Noah.InternalComponents.Extentions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The first character; '\0' for a null or empty string.
        /// </summary>
        public static char ToChar(this string value)
        {
            return string.IsNullOrEmpty(value) ? '\0' : value[0];
        }
    }
}
