/*
 * Checks a firmware capsule package against this machine and returns the verdict as the exit code.
 * Main runs three gates in order: CommonFunc's required-file check, BIOSECChecker's minimum BIOS
 * and EC check, then a version comparison for each component that Config.ini, found beside the
 * exe, lists. MEFWVersionCheck supplies each installed version and ConfigFile the package's.
 * FWVersion parses both, and any parse failure ends the run as not applicable.
 */
using System;
using System.Windows.Forms;
using FWUpdate;

namespace FWCapsuleUpdate
{
    /// <summary>
    /// Decides whether the firmware capsule package applies to this machine; the exit code is the result
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            CommonFunc objCommonFunc = new CommonFunc();
            // checkRequiredFiles reports through the object's iExitCode and sErrorMessage fields
            // rather than a return value, so those fields are read after the call.
            objCommonFunc.checkRequiredFiles();
            if (objCommonFunc.iExitCode == (int)ExitCode.NOT_SUPPORTED_HW)
            {
                Console.WriteLine(objCommonFunc.sErrorMessage);
                return objCommonFunc.iExitCode;
            }

            if (!new BIOSECChecker().checkBIOSECInformation())
            {
                Console.WriteLine("The BIOS or EC version is below the minimum.");
                return GlobalVar.NOT_APPLICABLE;
            }

            ConfigFile objConfigFile = new ConfigFile(Application.StartupPath + "\\" + "Config.ini");
            // Each component's type with its package version; ME always, the others where Config.ini gives one.
            string[,] aComponents = {
                { "ME", objConfigFile.MEVersion }, { "PMC", objConfigFile.PMCVersion }, { "OEM", objConfigFile.OEMVersion },
                { "ISHC", objConfigFile.ISHCVersion }, { "IUNT", objConfigFile.IUNTVersion }, { "IOM", objConfigFile.IOMVersion },
                { "NPHY", objConfigFile.PHYVersion }, { "TBT", objConfigFile.TBTVersion }, { "PCHC", objConfigFile.PCHCVersion }
            };
            int iResult = GlobalVar.EQUAL_VERSION;
            for (int i = 0; i < aComponents.GetLength(0); i++)
            {
                string sFWType = aComponents[i, 0];
                // Index 0 is ME, which is checked even when its package version is empty. An empty
                // version then fails FWVersion and stops the run.
                if (i > 0 && string.IsNullOrEmpty(aComponents[i, 1])) continue;
                // Null when the tool printed nothing; empty, it fails FWVersion's field count below.
                string sInstalled = new MEFWVersionCheck("", false, sFWType).MEInfoVersion ?? "";
                FWVersion objInstalled = new FWVersion(sInstalled);
                FWVersion objPackage = new FWVersion(aComponents[i, 1]);
                foreach (FWVersion objVersion in new[] { objInstalled, objPackage })
                {
                    if (!objVersion.ReturnCode)
                    {
                        Console.WriteLine(objVersion.ErrorMessage);
                        return GlobalVar.NOT_APPLICABLE;
                    }
                }
                Console.WriteLine(sFWType + " FW: installed " + sInstalled + ", package " + aComponents[i, 1]);

                // The first component whose installed version differs from the package's decides.
                int[] aInstalled = { objInstalled.Major, objInstalled.Minor, objInstalled.Hotfix, objInstalled.Build };
                int[] aPackage = { objPackage.Major, objPackage.Minor, objPackage.Hotfix, objPackage.Build };
                // Once iResult leaves EQUAL_VERSION, this loop does nothing. Later components are
                // still printed and parsed, so a bad version there still returns NOT_APPLICABLE.
                // For example, installed 16.1.25.1234 against package 16.1.25.2008 ties on three
                // fields, and Build 1234 < 2008 gives APPLICABLE.
                for (int j = 0; j < aInstalled.Length && iResult == GlobalVar.EQUAL_VERSION; j++)
                {
                    if (aInstalled[j] < aPackage[j]) iResult = GlobalVar.APPLICABLE;
                    else if (aInstalled[j] > aPackage[j]) iResult = GlobalVar.NOT_APPLICABLE;
                }
            }

            if (iResult == GlobalVar.APPLICABLE) Console.WriteLine("Firmware is applicable (" + iResult + ")");
            else if (iResult == GlobalVar.NOT_APPLICABLE) Console.WriteLine("Firmware is not applicable (" + iResult + ")");
            else Console.WriteLine("Firmware version is the same (" + iResult + ")");
            // EQUAL_VERSION is returned only when every checked component ties; the tests see the
            // three results as exit codes 0, 1 and 6.
            return iResult;
        }
    }
}
