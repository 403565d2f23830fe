using System;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;
using System.Security.Cryptography;
using System.Security;
using System.Runtime.CompilerServices;
using Privevex.Noah.ExternalComponents;

namespace Privevex.Noah.InternalComponents
{
    /// <summary>
    /// Holds the signature image as bytes so it can be serialized.
    /// </summary>
    public class UserSignatureData
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public UserSignatureData() { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public UserSignatureData(byte[] signatureBA) { }

        public byte[] SignatureBA; 
    }

    /// <summary>
    /// Stores and loads the user's signature image through the manufacturer data access passed to
    /// the constructor.
    /// </summary>
    public class UserSignature
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public UserSignature(IManufacturerDataAccess manufacturerDataAccess) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        string MakeKey() { return null; }

        /// <summary>
        /// The version read with the stored data.
        /// </summary>
        public int Version;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void PutData(BitmapImage Signature) { }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public BitmapImage GetData() { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void DeleteData() { }

        IManufacturerDataAccess ManufacturerDataAccess;
    }
}
