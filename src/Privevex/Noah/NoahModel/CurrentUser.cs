namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// The user who is logged in.
    /// </summary>
    public class CurrentUser
    {
        public int UserId { get; set; }
    }
}
