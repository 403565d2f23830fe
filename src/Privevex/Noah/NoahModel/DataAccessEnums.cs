namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// How a data-access call locks what it changes.
    /// </summary>
    public enum LockTransactionMode
    {
        LockManual
    }

    /// <summary>
    /// Which checks a data-access call makes before it runs.
    /// </summary>
    public enum DataAccessCheckKind
    {
        NoDataAccessCheck
    }

    /// <summary>
    /// The outcome of a data-access call or of a question to the user.
    /// </summary>
    public enum eMethodCallbackResult
    {
        OK,
        Cancel,
        Error
    }
}
