/*
 * Packs objects into a versioned, MD5-checked byte layout for stored data and unpacks them again,
 * and converts WPF bitmaps to and from byte arrays. The layout is a 4-byte version from
 * BitConverter, then a 16-byte MD5 slot at offset 4, then the object's XML; the hash covers every
 * byte except the slot itself. MakeArrayWithHeader writes this layout.
 * GetDataFromByteArrayWithHeader reads the header, verifies the hash and hands back the XML for
 * DecodeObjectXMLByteArray.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;

namespace Privevex.Noah.InternalComponents
{
    internal class ManufacturerData
    {
        public static byte[] Combine(params byte[][] arrays)
        {
            return arrays.SelectMany(a => a).ToArray();
        }

        public static string MD5ToString(byte[] MD5)
        {
            return Convert.ToHexString(MD5);
        }

        public static void PutMD5(byte[] ba, byte[] MD5)
        {
            Buffer.BlockCopy(MD5, 0, ba, MD5Offset, MD5Lenght);
        }

        public static byte[] CalculateMD5(byte[] Input, bool ExcludeMD5Entry)
        {
            if (!ExcludeMD5Entry)
                return System.Security.Cryptography.MD5.HashData(Input);
            // Hashes bytes 0 to 3 joined with everything from offset 20 on, so the stored hash
            // never depends on itself; for a 100-byte array, 84 bytes are hashed.
            return System.Security.Cryptography.MD5.HashData(Combine(Input.Take(MD5Offset).ToArray(), Input.Skip(MD5Offset + MD5Lenght).ToArray()));
        }

        public static byte[] GetMD5(byte[] ba)
        {
            int offset = MD5Offset;
            // CopyBytes advances its ref offset, so a local copy is passed and MD5Offset stays
            // unchanged.
            return CopyBytes(ba, MD5Lenght, ref offset);
        }

        public static void CompareMD5(byte[] MD5FromBytes, byte[] MD5Claculated)
        {
            if (!MD5FromBytes.SequenceEqual(MD5Claculated))
                throw new CryptographicException("MD5 mismatch: stored " + MD5ToString(MD5FromBytes) + ", calculated " + MD5ToString(MD5Claculated));
        }

        public static byte[] CopyBytes(byte[] Src, int Length, ref int Offset)
        {
            byte[] result = new byte[Length];
            // Throws when Src holds fewer than Offset + Length bytes; Offset moves only after a
            // successful copy, so consecutive calls read consecutive fields.
            Buffer.BlockCopy(Src, Offset, result, 0, Length);
            Offset += Length;
            return result;
        }

        public static byte[] EncodeObjectXMLByteArray(object o)
        {
            using (var stream = new MemoryStream())
            {
                new XmlSerializer(o.GetType()).Serialize(stream, o);
                return stream.ToArray();
            }
        }

        public static object DecodeObjectXMLByteArray(byte[] ba, System.Type ObjType)
        {
            using (var stream = new MemoryStream(ba))
                return new XmlSerializer(ObjType).Deserialize(stream);
        }

        public static byte[] MakeArrayWithHeader(string CalledFrom, int Version, object o)
        {
            // The MD5 slot starts as 16 zero bytes and is filled after hashing; the hash leaves
            // the slot out anyway.
            byte[] ba = Combine(BitConverter.GetBytes(Version), new byte[MD5Lenght], EncodeObjectXMLByteArray(o));
            PutMD5(ba, CalculateMD5(ba, true));
            return ba;
        }

        /// <summary>
        /// Version and MD5 are the header values written by MakeArrayWithHeader.
        /// </summary>
        public static byte[] GetDataFromByteArrayWithHeader(string CalledFrom, byte[] ByteArrayWithHeader, out int Version, out byte[] MD5)
        {
            int offset = 0;
            Version = BitConverter.ToInt32(CopyBytes(ByteArrayWithHeader, sizeof(int), ref offset), 0);
            MD5 = CopyBytes(ByteArrayWithHeader, MD5Lenght, ref offset);
            CompareMD5(MD5, CalculateMD5(ByteArrayWithHeader, true));
            // Everything after the 20 header bytes is the XML; arrays shorter than 20 bytes throw
            // in CopyBytes before any hash check.
            return CopyBytes(ByteArrayWithHeader, ByteArrayWithHeader.Length - offset, ref offset);
        }

        public static BitmapImage ImageFromBuffer(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            var image = new BitmapImage();
            image.BeginInit();
            // OnLoad reads the whole stream during EndInit, so the image no longer needs the
            // MemoryStream; Freeze then makes it read-only and usable from other threads.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(bytes);
            image.EndInit();
            image.Freeze();
            return image;
        }

        public static byte[] ImageToBuffer(BitmapSource bitmapSource)
        {
            if (bitmapSource == null)
                return null;
            // Always encodes as PNG, whatever format the source had.
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }

        public static readonly int PRIVEVEXManufacturerID = 1;
        static readonly int MD5Lenght = 16;
        static readonly int MD5Offset = 4;
    }
}
