/*
 * Checks that FWVersion parses a four-field dotted version into Major, Minor, Hotfix and Build,
 * and that a bad string sets ReturnCode false.
 */
using FWUpdate;
using Xunit;

namespace FWCapsuleUpdate.Tests
{
    public class FWVersionTests
    {
        [Fact]
        public void ReadsFourFields()
        {
            FWVersion objVersion = new FWVersion("16.1.25.1234");
            Assert.True(objVersion.ReturnCode);
            Assert.Equal(new[] { 16, 1, 25, 1234 }, new[] { objVersion.Major, objVersion.Minor, objVersion.Hotfix, objVersion.Build });
        }

        /// <summary>
        /// A non-numeric field is named in ErrorMessage, while a string with the wrong field count
        /// gets the general message instead.
        /// </summary>
        [Theory]
        [InlineData("x.1.25.1234", "major")]
        [InlineData("16.1..1234", "hotfix")]
        [InlineData("16.1.25", "Incorrect or missing paramaters")]
        public void BadVersionNamesTheFailingField(string sVersion, string sExpected)
        {
            FWVersion objVersion = new FWVersion(sVersion);
            Assert.False(objVersion.ReturnCode);
            Assert.Contains(sExpected, objVersion.ErrorMessage);
        }
    }
}
