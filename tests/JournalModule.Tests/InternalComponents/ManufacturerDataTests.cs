/*
 * Round-trips a UserSignatureData through ManufacturerData's header format and checks that a
 * changed buffer is refused.
 */
using System;
using System.Security.Cryptography;
using Privevex.Noah.InternalComponents;
using Xunit;

namespace JournalModule.Tests
{
    public class ManufacturerDataTests
    {
        [Fact]
        public void HeaderRoundTripGivesVersionDigestAndPayload()
        {
            var stored = new UserSignatureData(new byte[] { 1, 2, 3 });

            byte[] buffer = ManufacturerData.MakeArrayWithHeader("test", 7, stored);
            int version;
            byte[] md5;
            byte[] payload = ManufacturerData.GetDataFromByteArrayWithHeader("test", buffer, out version, out md5);
            var read = (UserSignatureData)ManufacturerData.DecodeObjectXMLByteArray(payload, typeof(UserSignatureData));

            // The first four bytes of the buffer hold the version, and the MD5 handed back equals
            // GetMD5 of the whole buffer.
            Assert.Equal(7, BitConverter.ToInt32(buffer, 0));
            Assert.Equal(7, version);
            Assert.Equal(ManufacturerData.GetMD5(buffer), md5);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.SignatureBA);
        }

        [Fact]
        public void TamperedBufferIsRefused()
        {
            byte[] buffer = ManufacturerData.MakeArrayWithHeader("test", 1, new UserSignatureData(new byte[] { 1, 2, 3 }));
            // Flipping one bit ten bytes from the end must make the read throw
            // CryptographicException instead of returning the payload.
            buffer[buffer.Length - 10] ^= 0x20;
            int version;
            byte[] md5;

            Assert.Throws<CryptographicException>(() => ManufacturerData.GetDataFromByteArrayWithHeader("test", buffer, out version, out md5));
        }
    }
}
