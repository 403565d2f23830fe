/*
 * Checks Util's setup-key building and its mapping of numeric gender codes to GenderEnum.
 */
using Privevex.Noah.ExternalComponents;
using Privevex.Noah.InternalComponents;
using Xunit;

namespace JournalModule.Tests
{
    public class UtilTests
    {
        [Fact]
        public void SetupKeyJoinsTypeComponentAndSubKeys()
        {
            Assert.Equal("PrintConfiguration-JournalModule-1030-Default",
                Util.MakeManufacturerSetupKey(ManufacturerDataType.PrintConfiguration, ComponentName.JournalModule, new[] { "1030", "Default" }));
            // A null component name is left out along with its dash, so only the type and the
            // sub-key are joined.
            Assert.Equal("UserSignature-42", Util.MakeManufacturerSetupKey(ManufacturerDataType.UserSignature, null, new[] { "42" }));
        }

        [Fact]
        public void GenderCodesMapToGenderEnum()
        {
            Assert.Equal(GenderEnum.Unknown, Util.ToGenderEnum(0));
            Assert.Equal(GenderEnum.Male, Util.ToGenderEnum(1));
            Assert.Equal(GenderEnum.Female, Util.ToGenderEnum(2));
            // Code 9 gives Empty, which is distinct from the Unknown given for 0.
            Assert.Equal(GenderEnum.Empty, Util.ToGenderEnum(9));
        }
    }
}
