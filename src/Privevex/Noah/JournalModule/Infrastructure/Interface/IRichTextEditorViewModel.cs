namespace Privevex.Noah.JournalModule.Infrastructure.Interface
{
    /// <summary>
    /// The view model of the journal entry editor.
    /// </summary>
    public interface IRichTextEditorViewModel : IViewModel
    {
    }
}
