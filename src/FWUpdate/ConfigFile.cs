/*
 * Reads installer settings from an INI file into read-only properties, trimming every value. The
 * single-argument constructor loads the firmware component versions and the MEInfo tool path. The
 * two-argument constructor loads the INF for the Consumer or Corporate flavour and the PnpUtil
 * path. Properties that the chosen constructor does not read stay null, so callers must use the
 * constructor that fills what they need.
 */
using System;
using System.Windows.Forms;


namespace FWUpdate
{
    /// <summary>
    /// Class for read config
    /// </summary>
    public class ConfigFile
    {
        /// <summary>
        /// Initilize config.ini for reading the param
        /// </summary>
        /// <param name="sFile">Path for config.ini</param>
        /// <param name="iMEInfoWin">0 for Consumer(WIN) and 1 for Corp</param>
        public ConfigFile(string sFile, int iMEInfoWin)
        {
            IniFile iniConfig = new IniFile(sFile, ";");

            OEMID = iniConfig.GetValue("Settings", "OEMID", "").Trim();
            MEVersion = iniConfig.GetValue("Settings", "Version", "").Trim();
            AdditionalParams = iniConfig.GetValue("UpdateParams", "Params", "").Trim();
            // Any value other than 1 selects the Consumer INF, not only 0.
            if (iMEInfoWin == 1)
            {
                Inf = iniConfig.GetValue("Inf", "Corporate", "").Trim();
            }
            else
            {
                Inf = iniConfig.GetValue("Inf", "Consumer", "").Trim();
            }
            
            // Picks the key by the operating system's bitness, not the running process's, so a
            // 32-bit process on 64-bit Windows still gets the x64 entry.
            if (Environment.Is64BitOperatingSystem)
            {
                PnpUtilExe = iniConfig.GetValue("PnpUtil", "x64", "").Trim();
            }
            else
            {
                PnpUtilExe = iniConfig.GetValue("PnpUtil", "x32", "").Trim();
            }
        }

        /// <summary>
        /// Initilize config.ini for reading the param
        /// </summary>
        /// <param name="sFile">Path for config.ini</param>
        public ConfigFile(string sFile)
        {
            // Reads the same OEMID, Version and Params keys as the other constructor, plus one
            // version key per firmware component under Settings.
            IniFile iniConfig = new IniFile(sFile, ";");
            OEMID = iniConfig.GetValue("Settings", "OEMID", "").Trim();
            MEVersion = iniConfig.GetValue("Settings", "Version", "").Trim();
            PMCVersion = iniConfig.GetValue("Settings", "PMCVer", "").Trim();
            OEMVersion = iniConfig.GetValue("Settings", "OEMVer", "").Trim();
            ISHCVersion = iniConfig.GetValue("Settings", "ISHCVer", "").Trim();
            IUNTVersion = iniConfig.GetValue("Settings", "IUNTVer", "").Trim();
            IOMVersion = iniConfig.GetValue("Settings", "IOMVer", "").Trim();
            PHYVersion = iniConfig.GetValue("Settings", "PHYVer", "").Trim();
            TBTVersion = iniConfig.GetValue("Settings", "TBTVer", "").Trim();
            PCHCVersion = iniConfig.GetValue("Settings", "PCHCVer", "").Trim();
            AdditionalParams = iniConfig.GetValue("UpdateParams", "Params", "").Trim();
            // MEInfo follows the same bitness rule as PnpUtilExe in the other constructor.
            if (Environment.Is64BitOperatingSystem)
            {
                MEInfo = iniConfig.GetValue("MEInfo", "x64", "").Trim();
            }
            else
            {
                MEInfo = iniConfig.GetValue("MEInfo", "x32", "").Trim();
            }
        }

        /// <summary>
        /// Set only inside the constructors; no property has a setter.
        /// </summary>
        public string OEMID { get; }

        public string MEVersion { get; }

        public string PMCVersion { get; }

        public string OEMVersion { get; }

        public string ISHCVersion { get; }

        public string IUNTVersion { get; }

        public string IOMVersion { get; }

        public string PHYVersion { get; }

        public string TBTVersion { get; }

        public string PCHCVersion { get; }

        public string Inf { get; }

        public string PnpUtilExe { get; }

        public string MEInfo { get; }



        public string AdditionalParams { get; }
    }
}
