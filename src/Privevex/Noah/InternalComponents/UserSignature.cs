/*
 * Stores, reads and deletes one signature image per user, under a key built from the current
 * user's ID. The image is PNG-encoded, wrapped in UserSignatureData, serialized to XML and packed
 * by ManufacturerData with a version and MD5 header. GetData reverses these steps and fills
 * Version from the header.
 */
using System.Windows.Media.Imaging;
using Privevex.Noah.NoahModel;

namespace Privevex.Noah.InternalComponents
{
    public class UserSignatureData
    {
        public UserSignatureData() { }

        public UserSignatureData(byte[] signatureBA)
        {
            SignatureBA = signatureBA;
        }

        public byte[] SignatureBA; 
    }

    public class UserSignature
    {
        public UserSignature(IManufacturerDataAccess manufacturerDataAccess)
        {
            ManufacturerDataAccess = manufacturerDataAccess;
        }

        string MakeKey()
        {
            // One signature per user, shared by all components.
            return Util.MakeManufacturerSetupKey(ManufacturerDataType.UserSignature, null, new[] { UserData.User.UserId.ToString() });
        }

        /// <summary>
        /// Set by GetData from the stored header; stays 0 until a read gets that far.
        /// </summary>
        public int Version;

        public void PutData(BitmapImage Signature)
        {
            UserSignatureData data = new UserSignatureData(ManufacturerData.ImageToBuffer(Signature));
            ManufacturerDataAccess.PutData(MakeKey(), ManufacturerData.MakeArrayWithHeader("UserSignature.PutData", DataVersion, data));
        }

        public BitmapImage GetData()
        {
            byte[] ba = ManufacturerDataAccess.GetData(MakeKey());
            // No stored entry gives null; a stored entry with empty image bytes also ends as null
            // through ImageFromBuffer.
            if (ba == null)
                return null;
            byte[] md5;
            // Throws CryptographicException when the stored hash does not match the bytes.
            byte[] xml = ManufacturerData.GetDataFromByteArrayWithHeader("UserSignature.GetData", ba, out Version, out md5);
            UserSignatureData data = (UserSignatureData)ManufacturerData.DecodeObjectXMLByteArray(xml, typeof(UserSignatureData));
            return ManufacturerData.ImageFromBuffer(data.SignatureBA);
        }

        public void DeleteData()
        {
            ManufacturerDataAccess.DeleteData(MakeKey());
        }

        IManufacturerDataAccess ManufacturerDataAccess;
        /// <summary>
        /// The version written with the data.
        /// </summary>
        const int DataVersion = 1;
    }
}
