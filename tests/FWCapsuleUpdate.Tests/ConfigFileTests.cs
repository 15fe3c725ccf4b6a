/*
 * Checks that ConfigFile reads Config.ini-style settings. Section and key names match whatever
 * their case, text after ';' is dropped, an absent key reads as empty, and a missing file gives
 * empty values.
 */
using System.IO;
using FWUpdate;
using Xunit;

namespace FWCapsuleUpdate.Tests
{
    public class ConfigFileTests
    {
        [Fact]
        public void ReadsSettingsByCaseInsensitiveSectionAndKey()
        {
            string sFile = Path.GetTempFileName();
            File.WriteAllText(sFile, "; package\n[settings]\nVERSION = 16.1.25.2000 ; ME\n[Inf]\nConsumer=Consumer.inf\nCorporate=Corporate.inf\n[MEInfo]\nx64=MEInfoWin64.exe\n");

            ConfigFile objConfigFile = new ConfigFile(sFile);
            Assert.Equal("16.1.25.2000", objConfigFile.MEVersion);
            Assert.Equal("MEInfoWin64.exe", objConfigFile.MEInfo);
            Assert.Equal("", objConfigFile.PMCVersion);
            // The second argument picks which [Inf] entry Inf returns: 1 gives Corporate and 0
            // gives Consumer here.
            Assert.Equal("Corporate.inf", new ConfigFile(sFile, 1).Inf);
            Assert.Equal("Consumer.inf", new ConfigFile(sFile, 0).Inf);

            File.Delete(sFile);
            Assert.Equal("", new ConfigFile(sFile).MEVersion);
        }
    }
}
