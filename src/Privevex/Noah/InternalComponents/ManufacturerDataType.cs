namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// The kind of a manufacturer-data entry; the first part of its setup key.
    /// </summary>
    public enum ManufacturerDataType
    {
        PrintConfiguration,
        UserSignature,
        PrintConfig
    }
}
