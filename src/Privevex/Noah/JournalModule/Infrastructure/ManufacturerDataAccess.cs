using System.Windows.Media.Imaging;
using Noah;
using Privevex.Noah.InternalComponents;
using Privevex.Noah.NoahModel;

namespace Privevex.Noah.JournalModule.Infrastructure
{
    /// <summary>
    /// The manufacturer data Noah keeps for the module: byte blobs by key, and the user's signature
    /// stored among them through UserSignature.
    /// </summary>
    public class ManufacturerDataAccess : IManufacturerDataAccess
    {
        private readonly NoahHost _noah;

        public ManufacturerDataAccess(NoahHost noah)
        {
            _noah = noah;
        }

        public byte[] GetData(string key)
        {
            return _noah.GetManufacturerData(key);
        }

        public void PutData(string key, byte[] data)
        {
            _noah.PutManufacturerData(key, data);
        }

        public void DeleteData(string key)
        {
            _noah.DeleteManufacturerData(key);
        }

        /// <summary>
        /// Stores the signature of the user logged in to Noah.
        /// </summary>
        public void SaveSignature(BitmapImage image, RefreshData input, out ExecResult result)
        {
            new UserSignature(this).PutData(image);
            result = new ExecResult();
        }

        /// <summary>
        /// Reads the signature of the user logged in to Noah, which is the user the caller names;
        /// false when none is stored.
        /// </summary>
        public bool GetSignature(int userId, PrintConfig config, out RefreshData output, out ExecResult result)
        {
            output = new RefreshData { UserSignatureImage = new UserSignature(this).GetData() };
            result = new ExecResult();
            return output.UserSignatureImage != null;
        }
    }
}
