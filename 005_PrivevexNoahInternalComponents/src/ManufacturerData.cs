using System;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;
using Privevex.Noah.ExternalComponents;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Packs objects as XML bytes behind a header that carries a version and an MD5 digest.
    /// </summary>
    internal class ManufacturerData
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] Combine(params byte[][] arrays) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string MD5ToString(byte[] MD5) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void PutMD5(byte[] ba, byte[] MD5) { }

        /// <summary>
        /// ExcludeMD5Entry leaves out the stored digest region, so a buffer can be hashed while its
        /// digest is still embedded in it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] CalculateMD5(byte[] Input, bool ExcludeMD5Entry) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] GetMD5(byte[] ba) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void CompareMD5(byte[] MD5FromBytes, byte[] MD5Claculated) { }

        /// <summary>
        /// Offset is passed by ref so that successive calls read consecutive fields from the same
        /// buffer.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] CopyBytes(byte[] Src, int Length, ref int Offset) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] EncodeObjectXMLByteArray(object o) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static object DecodeObjectXMLByteArray(byte[] ba, System.Type ObjType) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] MakeArrayWithHeader(string CalledFrom, int Version, object o) { return null; }

        /// <summary>
        /// CalledFrom, Version and MD5 are the header values written by MakeArrayWithHeader.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] GetDataFromByteArrayWithHeader(string CalledFrom, byte[] ByteArrayWithHeader, out int Version, out byte[] MD5) { Version = 0; MD5 = null; return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static BitmapImage ImageFromBuffer(byte[] bytes) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] ImageToBuffer(BitmapSource bitmapSource) { return null; }

        public static readonly int PRIVEVEXManufacturerID = 1;
        /// <summary>
        /// An MD5 digest is 16 bytes long.
        /// </summary>
        static readonly int MD5Lenght = 16;
        /// <summary>
        /// The stored digest begins at byte 4 of the buffer, so that 16-byte range is the one left
        /// out when ExcludeMD5Entry is set.
        /// </summary>
        static readonly int MD5Offset = 4;
    }
}
