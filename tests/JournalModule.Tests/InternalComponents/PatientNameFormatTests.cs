/*
 * Checks that PatientNameFormat joins first, middle and last names in the order and with the
 * separators its parts name, using both Default and a last-name-first format.
 */
using Privevex.Noah.InternalComponents;
using Xunit;

namespace JournalModule.Tests
{
    public class PatientNameFormatTests
    {
        [Fact]
        public void FormatsPutThePartsInTheirOrderWithTheirSeparators()
        {
            var lastFirst = new PatientNameFormat
            {
                Part1 = PatientNameFormat.Part.LastName, Separator1 = PatientNameFormat.Separator.Comma,
                Part2 = PatientNameFormat.Part.FirstName, Separator2 = PatientNameFormat.Separator.Blank,
                Part3 = PatientNameFormat.Part.MiddleName
            };

            Assert.Equal("Ann Marie Smith", PatientNameFormat.Default.FormattedName("Ann", "Marie", "Smith"));
            Assert.Equal("Smith, Ann Marie", lastFirst.FormattedName("Ann", "Marie", "Smith"));
        }

        [Fact]
        public void MissingPartsAreLeftOutWithTheirSeparators()
        {
            Assert.Equal("Ann Smith", PatientNameFormat.Default.FormattedName("Ann", null, "Smith"));
            // Empty strings are treated like null: with only the last name left, no separator
            // appears at all.
            Assert.Equal("Smith", PatientNameFormat.Default.FormattedName("", "", "Smith"));
        }
    }
}
