using System.Windows.Media.Imaging;
using Privevex.Noah.NoahModel;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Storage for manufacturer data: signature images and byte blobs stored by key.
    /// </summary>
    public interface IManufacturerDataAccess
    {
        void SaveSignature(BitmapImage image, RefreshData input, out ExecResult result);
        bool GetSignature(int userId, PrintConfig config, out RefreshData output, out ExecResult result);
        /// <summary>
        /// Returns null when nothing is stored under the key.
        /// </summary>
        byte[] GetData(string key);
        void PutData(string key, byte[] data);
        void DeleteData(string key);
    }
}
