namespace Privevex.Noah.NoahModel
{
    public static class UserData
    {
        /// <summary>
        /// The user who is logged in; the start sets it.
        /// </summary>
        public static CurrentUser User { get; set; } = new CurrentUser();
    }
}
