/*
 * Tests reading the per-region default patient fields for printing, and writing the print
 * configuration profile to disk. The second test touches the user's real profile file. It saves
 * any existing content first, then in finally either puts that content back or deletes the file it
 * created.
 */
using System.IO;
using System.Xml;
using Privevex.Noah.InternalComponents;
using Xunit;

namespace JournalModule.Tests
{
    public class PrintConfigurationXMLTests
    {
        [Fact]
        public void ListedRegionGetsItsOwnDefaultsAndUnknownRegionThoseOfRegionZero()
        {
            PatientMemberName[] selected;

            // Region 1030 is listed, so the read succeeds with its own eight fields, the fifth
            // being SSNumber.
            Assert.True(PrintConfigurationXML.ReadPrintConfiguration(1030, out selected));
            Assert.Equal(PatientMemberName.SSNumber, selected[4]);
            Assert.Equal(8, selected.Length);

            // An unlisted region reports false but still fills selected with region zero's list.
            Assert.False(PrintConfigurationXML.ReadPrintConfiguration(9999, out selected));
            Assert.Equal(PrintConfigurationXML.RegionSelectionXML[0].PatientMemberNames, selected);
        }

        [Fact]
        public void WrittenProfileIsReadBack()
        {
            bool shared = PrintConfigurationXML.UseSharedProfile;
            // Forces the per-user profile so the shared one is left untouched; the old flag is put
            // back in finally.
            PrintConfigurationXML.UseSharedProfile = false;
            // A profile the user already has is put back afterwards.
            MemoryStream existing = null;
            using (Stream stream = PrintConfigurationXML.GetPrintConfigurationProfileStream())
                if (stream != null)
                    stream.CopyTo(existing = new MemoryStream());
            try
            {
                PrintConfigurationXML.WritePrintConfigurationXML();
                var document = new XmlDocument();
                using (Stream stream = PrintConfigurationXML.GetPrintConfigurationProfileStream())
                    document.Load(stream);
                PatientMemberName[] selected;

                Assert.True(PrintConfigurationXML.ReadConfigurationXML(document.DocumentElement, 4105, out selected));
                Assert.Equal(PrintConfigurationXML.RegionSelectionXML[4].PatientMemberNames, selected);
            }
            finally
            {
                string path = null;
                // The path is found only when the profile stream is a FileStream; otherwise
                // nothing is restored or deleted.
                using (var stream = PrintConfigurationXML.GetPrintConfigurationProfileStream() as FileStream)
                    if (stream != null)
                        path = stream.Name;
                if (path != null && existing != null)
                    File.WriteAllBytes(path, existing.ToArray());
                else if (path != null)
                    File.Delete(path);
                PrintConfigurationXML.UseSharedProfile = shared;
            }
        }
    }
}
