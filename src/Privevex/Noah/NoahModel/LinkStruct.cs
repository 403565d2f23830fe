namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// A header field of the printout and the value or format it shows.
    /// </summary>
    public struct LinkStruct
    {
        public string ParamName;
        public string ParamValue;
    }
}
