using System.Windows.Media.Imaging;

namespace Privevex.Noah.NoahModel
{
    /// <summary>
    /// Request and response of the signature calls.
    /// </summary>
    public class RefreshData
    {
        public LockTransactionMode TransactionMode { get; set; }
        public DataAccessCheckKind CheckKind { get; set; }
        public BitmapImage UserSignatureImage { get; set; }
    }
}
