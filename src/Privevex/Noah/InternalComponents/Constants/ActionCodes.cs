namespace Privevex.Noah.InternalComponents.Constants
{
    /// <summary>
    /// Journal action kinds; each value is the one-letter code stored as the action's ElementType.
    /// </summary>
    public enum ActionCodes
    {
        Text = 'T',
        Noah2 = 'N',
        Photo = 'F',
        Signature = 'S',
        ScreenShot = 'C',
        ScannedDocument = 'D',
        Image = 'I'
    }
}
