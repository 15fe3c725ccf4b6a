/*
 * Checks that the files named in Config.ini exist in the startup directory. These are the MEInfo
 * tool from the general reading, plus the Consumer and Corporate INF files and the PnpUtil
 * executable from the two flavour-specific readings. Any missing file sets iExitCode and
 * sErrorMessage, yet the method still returns true.
 */
using System.IO;
using System.Windows.Forms;
namespace FWUpdate
{
    class CommonFunc
    {
        /// <summary>
        /// Holds 20 until a failed file check replaces it with NOT_SUPPORTED_HW.
        /// </summary>
        public int iExitCode = 20;
        public string sErrorMessage;
        public bool checkRequiredFiles()
        {
            bool bReturn = false;
            ConfigFile objConfigFile = new ConfigFile(Application.StartupPath +  "\\" + "Config.ini");
            // Reading 0 selects the Consumer INF and reading 1 the Corporate INF; both pick the
            // PnpUtil key by OS bitness.
            ConfigFile objConfigFileConsumer = new ConfigFile(Application.StartupPath + "\\" + "Config.ini", 0);
            ConfigFile objConfigFileCorp = new ConfigFile(Application.StartupPath + "\\" + "Config.ini", 1);

            // All files are resolved against the startup path, as Config.ini is.
            if (File.Exists(CreateStringPath(objConfigFile.MEInfo)))
            {

                if (File.Exists(CreateStringPath(objConfigFileConsumer.Inf)) && File.Exists(CreateStringPath(objConfigFileCorp.Inf)))
                {
                    if (File.Exists(CreateStringPath(objConfigFileConsumer.PnpUtilExe)) && File.Exists(CreateStringPath(objConfigFileCorp.PnpUtilExe)))
                    {
                        bReturn = true;
                    }
                    else
                    {
                        bReturn = false;
                    }
                }
                else
                {
                    bReturn = false;
                }
            }
            else
            {
                bReturn = false;

            }

            if (!bReturn)
            {
                iExitCode = (int)ExitCode.NOT_SUPPORTED_HW;
                sErrorMessage = "The required files are missing from the driver installation package." + System.Environment.NewLine + "Please check the files and try again.";
            }

            bReturn = true; // To handle the case where INF checks has been disabled.

            return bReturn;
        }

        /// <summary>
        /// Joins a name from Config.ini onto the startup directory with a backslash. An empty name
        /// yields the directory path with a trailing backslash, which File.Exists reports as false.
        /// </summary>
        private string CreateStringPath(string sFileName)
        {
            return Application.StartupPath + "\\" + sFileName;
        }
        
    }
}
