/*
 * Runs the whole program end to end. Each case copies the test output folder, with the exe, the
 * stubs and their sample .txt files, into a fresh temp folder, edits it, runs it, and checks the
 * exit code and printed text.
 */
using System;
using System.Diagnostics;
using System.IO;
using FWUpdate;
using Xunit;

namespace FWCapsuleUpdate.Tests
{
    /// <summary>
    /// Runs the built exe under Mono as the README does, each case in a package folder of its own
    /// holding the shipped Config.ini (ME 16.1.25.2008, PMC 160.1.0.1030) and sample machine.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// With no MEInfo.txt written, the sample one reports ME 16.1.25.1234, below the package's
        /// 2008, so the exit is 0. In the third case ME's hotfix 26 &gt; 25 decides 1 before PMC's
        /// lower build counts. In the fourth, ME ties and PMC's 1040 &gt; 1030 decides.
        /// </summary>
        [Theory]
        [InlineData(null, 0, "ME FW: installed 16.1.25.1234, package 16.1.25.2008")]
        [InlineData("FW Version: 16.1.25.2008\nPMC FW Version: 160.1.0.1030", 6, "Firmware version is the same (6)")]
        [InlineData("FW Version: 16.1.26.0\nPMC FW Version: 160.1.0.1020", 1, "Firmware is not applicable (1)")]
        [InlineData("FW Version: 16.1.25.2008\nPMC FW Version: 160.1.0.1040", 1, "PMC FW: installed 160.1.0.1040")]
        public void FirstDifferingComponentDecides(string sMEInfo, int iExpected, string sExpected)
        {
            int iExit;
            string sOutput = RunPackage(sPackage => { if (sMEInfo != null) File.WriteAllText(Path.Combine(sPackage, "MEInfo.txt"), sMEInfo); }, out iExit);
            Assert.Equal(iExpected, iExit);
            Assert.Contains(sExpected, sOutput);
        }

        /// <summary>
        /// The stub turns the two BIOSVersion lines into a two-entry array. Both N2H cases exit 1
        /// with the below-minimum message, while the R0W BIOS passes even with EC minor 5.
        /// </summary>
        [Theory]
        [InlineData("N2HET45W (1.30 )", 16, 1)]
        [InlineData("N2HET45W (1.31 )", 5, 1)]
        [InlineData("R0WET45W (1.10 )", 5, 0)]
        public void BIOSAndECMinimumsHoldOnN2HSystems(string sBIOSVersion, int iECMinor, int iExpected)
        {
            int iExit;
            string sOutput = RunPackage(sPackage => File.WriteAllText(Path.Combine(sPackage, "Win32_BIOS.txt"),
                "BIOSVersion=OEM - 1310\nBIOSVersion=" + sBIOSVersion + "\nEmbeddedControllerMajorVersion=1\nEmbeddedControllerMinorVersion=" + iECMinor + "\n"), out iExit);
            Assert.Equal(iExpected, iExit);
            Assert.Equal(iExpected == 1, sOutput.Contains("The BIOS or EC version is below the minimum."));
        }

        [Fact]
        public void MissingRequiredFileStops()
        {
            int iExit;
            // pnputil.exe counts as a required file, so deleting it stops the run before any
            // version is read.
            string sOutput = RunPackage(sPackage => File.Delete(Path.Combine(sPackage, "pnputil.exe")), out iExit);
            Assert.Equal((int)ExitCode.NOT_SUPPORTED_HW, iExit);
            Assert.Contains("The required files are missing", sOutput);
        }

        [Fact]
        public void MalformedPackageVersionIsNotApplicable()
        {
            int iExit;
            string sOutput = RunPackage(sPackage =>
            {
                string sConfig = Path.Combine(sPackage, "Config.ini");
                // Making the minor field of the package's ME version non-numeric makes FWVersion
                // fail on it. The run then ends as not applicable, with a message that names the
                // minor field.
                File.WriteAllText(sConfig, File.ReadAllText(sConfig).Replace("Version=16.1.25.2008", "Version=16.x.25.2008"));
            }, out iExit);
            Assert.Equal(1, iExit);
            Assert.Contains("Please check minor version.", sOutput);
        }

        [Fact]
        public void StartedFromAnotherFolderFindsTheToolBesideTheExe()
        {
            int iExit;
            // The run starts from the temp folder, so Config.ini and the firmware-info tool must
            // be found from the exe's location, not the working directory.
            string sOutput = RunPackage(sPackage => { }, out iExit, Path.GetTempPath());
            Assert.Equal(0, iExit);
            Assert.Contains("ME FW: installed 16.1.25.1234", sOutput);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ToolThatCannotStartOrPrintsNothingIsNotApplicable(bool bKeepRunBit)
        {
            int iExit;
            string sOutput = RunPackage(sPackage =>
            {
                // A new file has no run bit, so the tool cannot start; rewritten in place, it starts and prints nothing.
                string sTool = Path.Combine(sPackage, "MEInfoWin64.exe");
                if (!bKeepRunBit) File.Delete(sTool);
                File.WriteAllText(sTool, "exit 3");
            }, out iExit);
            // Either way the tool gives no version, so the empty string fails FWVersion's field
            // count and the run exits 1.
            Assert.Equal(1, iExit);
            Assert.Contains("Incorrect or missing paramaters.", sOutput);
        }

        private static string RunPackage(Action<string> actEdit, out int iExit, string sWorkingDirectory = null)
        {
            string sPackage = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(sPackage);
            foreach (string sFile in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(sFile, Path.Combine(sPackage, Path.GetFileName(sFile)));
            }
            actEdit(sPackage);
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(sPackage, "FWCapsuleUpdate.exe") + "\"")
            {
                WorkingDirectory = sWorkingDirectory ?? sPackage,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // MONO_IOMAP=all lets Mono map the backslash paths that the program builds, such as
            // the Config.ini path, onto this file system.
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process procRun = Process.Start(startInfo))
            {
                // Output is read to the end before WaitForExit so that a full pipe cannot leave
                // the child process blocked.
                string sOutput = procRun.StandardOutput.ReadToEnd();
                procRun.WaitForExit();
                iExit = procRun.ExitCode;
                Directory.Delete(sPackage, true);
                return sOutput;
            }
        }
    }
}
