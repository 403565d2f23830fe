namespace Privevex.Noah.JournalModule.Business
{
    /// <summary>
    /// An image action; its title names the attached picture.
    /// </summary>
    public class ImageModel : NoahAction
    {
        public string Title { get; set; }
    }
}
